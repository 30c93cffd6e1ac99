/*
 * Reads one setting from a site-relative XML config file, loading the whole file again on every
 * call.
 */
using System;
using System.Web;
using System.Xml;

namespace Jalronia.Common
{
	/// <summary>
	/// XML配置文件读取类
	/// </summary>
	public static class XmlCOM
	{
		#region 公有成员函数区
		/// <summary>
		/// 读取站点配置文件中的一项(文件为path加上.config)
		/// </summary>
		/// <param name="path">站点内的相对路径,如/cmsfile/config/config</param>
		/// <param name="key">配置项名称</param>
		/// <returns>配置项的值,没有该项时返回空字符串</returns>
		public static string ReadConfig(string path, string key)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(HttpContext.Current.Server.MapPath("~" + path + ".config"));
			// The key is evaluated as an XPath under the root element, and when nothing matches an
			// empty string is returned instead of null.
			XmlNode node = doc.DocumentElement.SelectSingleNode(key);
			return node == null ? string.Empty : node.InnerText;
		}
		#endregion
	}
}
