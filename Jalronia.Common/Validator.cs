using System;

namespace Jalronia.Common
{
	/// <summary>
	/// 数据验证与转换类
	/// </summary>
	public static class Validator
	{
		#region 公有成员函数区
		/// <summary>
		/// 字符串转为整数,不能转换时返回默认值
		/// </summary>
		/// <param name="str">字符串</param>
		/// <param name="defValue">默认值</param>
		public static int StrToInt(string str, int defValue)
		{
			int i;
			return int.TryParse(str, out i) ? i : defValue;
		}
		/// <summary>
		/// 字符串转为日期,不能转换时返回默认值
		/// </summary>
		/// <param name="str">字符串</param>
		/// <param name="defValue">默认值</param>
		public static DateTime StrToDate(string str, DateTime defValue)
		{
			DateTime d;
			return DateTime.TryParse(str, out d) ? d : defValue;
		}
		/// <summary>
		/// 是否为数字(一个或多个0-9)
		/// </summary>
		/// <param name="str">字符串</param>
		public static bool IsNumeric(string str)
		{
			if (string.IsNullOrEmpty(str))
				return false;
			foreach (char c in str)
			{
				if (c < '0' || c > '9')
					return false;
			}
			return true;
		}
		#endregion
	}
}
