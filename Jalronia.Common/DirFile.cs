using System;
using System.IO;
using System.Web;

namespace Jalronia.Common
{
	/// <summary>
	/// 目录与文件操作类
	/// </summary>
	public static class DirFile
	{
		#region 公有成员函数区
		/// <summary>
		/// 建立目录(已存在时不做任何事)
		/// </summary>
		/// <param name="dir">站点根目录下的相对路径</param>
		public static void CreateDir(string dir)
		{
			Directory.CreateDirectory(Path.Combine(HttpRuntime.AppDomainAppPath, dir));
		}
		#endregion
	}
}
