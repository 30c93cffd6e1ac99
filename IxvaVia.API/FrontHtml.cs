/*
 * Base for front-end user controls. OnInit opens the control's own database handler and site
 * settings before the control's code runs. Thin wrappers forward to BasicPage's static helpers so
 * controls can call them by the same names. The remaining helpers serve content rendering: logging
 * the visit, loading the default template project's content template, building a page bar,
 * building content URLs, and writing files or redirecting.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using IxvaVia.DataObject;
using Jalronia.DataOper;
using Jalronia.Common;

namespace IxvaVia.API
{
	/// <summary>
	/// 前台页面控件的基类
	/// </summary>
	public class FrontHtml : System.Web.UI.UserControl
	{
		#region 属性变量区
		public DbOperHandler doh;
		public Site site;
		#endregion

		#region 受保护成员函数区
		/// <summary>
		/// 打开数据库并读取站点设置
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			// Set before base.OnInit raises the Init event, so doh and site already exist for
			// every Init handler.
			doh = BasicPage.OpenDoh();
			site = new Site(doh);
			base.OnInit(e);
		}
		protected string q(string name) { return BasicPage.q(name); }
		protected string Str2Str(string str) { return BasicPage.Str2Str(str); }
		protected int Int_ThisPage() { return BasicPage.Int_ThisPage(); }
		protected void FinalMessage(string msg, string url, int n, int m) { BasicPage.FinalMessage(msg, url, n, m); }
		/// <summary>
		/// 记录访问
		/// </summary>
		/// <param name="n">页面类型</param>
		protected void SavePageLog(int n)
		{
			doh.Reset();
			doh.AddFieldItem("Type", n);
			doh.AddFieldItem("Url", Request.RawUrl);
			doh.AddFieldItem("IP", Request.UserHostAddress);
			// AddDate is stored as text in the server's current culture format.
			doh.AddFieldItem("AddDate", DateTime.Now.ToString());
			doh.Insert("jcms_normal_pagelog");
		}
		/// <summary>
		/// 获得频道的内容模板(默认模板方案目录下的"频道类型_content.htm")
		/// </summary>
		/// <param name="te">模板引擎</param>
		/// <param name="dt">内容记录</param>
		/// <param name="PageStr">模板</param>
		/// <param name="ContentList">分页内容列表</param>
		/// <param name="n">模板类型</param>
		protected void GetChannel_Content(TemplateEngine te, DataTable dt, ref string PageStr, ref ArrayList ContentList, int n)
		{
			doh.Reset();
			doh.ConditionExpress = "[IsDefault]=1";
			TemplateProject tp = new TemplateProject();
			// Precondition: at least one template project has IsDefault 1. The first Id returned
			// is used.
			tp.GetAll(doh.GetValues("jcms_normal_templateproject", "[Id]")[0].ToString(), doh);
			// The template path is templates, then the project Dir, then the channel type plus
			// _content.htm, read as UTF-8. For example, Dir default and type video give
			// ~/templates/default/video_content.htm.
			PageStr = File.ReadAllText(Server.MapPath("~/templates/" + tp.Dir + "/" + te.Channel.Type + "_content.htm"), Encoding.UTF8);
		}
		/// <summary>
		/// 获得分页条
		/// </summary>
		/// <param name="mode">样式</param>
		/// <param name="type">输出类型</param>
		/// <param name="step">页码步长</param>
		/// <param name="count">记录数</param>
		/// <param name="pagesize">每页记录数</param>
		/// <param name="current">当前页码</param>
		/// <param name="url">地址,其中的&lt;#page#&gt;换为页码</param>
		protected string getPageBar(int mode, string type, int step, int count, int pagesize, int current, string url)
		{
			// Ceiling division: 45 records at 20 per page give (45+19)/20 = 3 pages. 0 records
			// give 0 pages, so only the total is shown. pagesize must not be 0.
			int pages = (count + pagesize - 1) / pagesize;
			StringBuilder sb = new StringBuilder("<div class=\"pagebar\">共" + pages + "页 ");
			for (int i = 1; i <= pages; i++)
				sb.Append(i == current ? "<b>" + i + "</b> " : "<a href=\"" + url.Replace("<#page#>", i.ToString()) + "\">" + i + "</a> ");
			return sb.Append("</div>").ToString();
		}
		/// <summary>
		/// 获得内容页面的地址(静态页面也经由此地址生成并转向)
		/// </summary>
		/// <param name="page">页码,-1时为&lt;#page#&gt;</param>
		/// <param name="isHtml">是否静态</param>
		/// <param name="channelId">频道ID</param>
		/// <param name="contentId">内容ID</param>
		protected string Go2View(int page, bool isHtml, string channelId, string contentId)
		{
			Channel channel = new Channel();
			channel.GetAll(channelId, doh);
			// A page of -1 leaves the placeholder in the URL for getPageBar to fill per page.
			return site.Dir + channel.Dir + "/content.aspx?ChannelId=" + channelId + "&id=" + contentId + "&page=" + (page < 0 ? "<#page#>" : page.ToString());
		}
		/// <summary>
		/// 保存静态页面
		/// </summary>
		protected void SaveHtmlFile(string text, string path)
		{
			// Overwrites any file already at path.
			File.WriteAllText(path, text, Encoding.UTF8);
		}
		/// <summary>
		/// 页面重定向
		/// </summary>
		protected void RedirectUrl(string url)
		{
			Response.Redirect(url);
		}
		#endregion
	}
}
