using System;

namespace Jalronia.Common
{
	/// <summary>
	/// 常用静态函数类
	/// </summary>
	public static class staticFunction
	{
		#region 公有成员函数区
		/// <summary>
		/// 获得当前时间的文字
		/// </summary>
		/// <param name="type">"time"为日期和时间</param>
		public static string GetNow(string type)
		{
			return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}
		#endregion
	}
}
