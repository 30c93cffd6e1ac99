using System;

namespace Jalronia.Common
{
	/// <summary>
	/// 字符串处理类
	/// </summary>
	public static class Strings
	{
		#region 公有成员函数区
		/// <summary>
		/// 把输入的文字转为可以安全显示在页面中的文字(不转换&amp;,再次保存时结果不变)
		/// </summary>
		/// <param name="str">输入的文字</param>
		public static string SafetyStr(string str)
		{
			return str.Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
		}
		#endregion
	}
}
