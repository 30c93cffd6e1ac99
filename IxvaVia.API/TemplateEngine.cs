/*
 * Loads a channel once in the constructor, then answers questions about one content row in that
 * channel's table. It decides whether the visitor's member group may read the row, and fills a
 * template with the row's fields. Both paths go through GetContent, which reuses the handler
 * passed to the constructor.
 */
using System;
using System.Data;
using IxvaVia.DataObject;
using Jalronia.DataOper;
using Jalronia.Common;

namespace IxvaVia.API
{
	/// <summary>
	/// 模板引擎
	/// </summary>
	public class TemplateEngine
	{
		#region 属性变量区
		private DbOperHandler doh;
		private Channel m_Channel = new Channel();
		private bool m_IsHtml = false;
		#endregion

		#region 存储器区
		/// <summary>
		/// 频道
		/// </summary>
		public Channel Channel
		{
			get { return m_Channel; }
		}
		/// <summary>
		/// 是否生成静态页面
		/// </summary>
		public bool IsHtml
		{
			get { return m_IsHtml; }
			set { m_IsHtml = value; }
		}
		#endregion

		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="_doh">数据层操作对象</param>
		/// <param name="channelId">频道ID</param>
		public TemplateEngine(DbOperHandler _doh, string channelId)
		{
			doh = _doh;
			// The Type read here decides which jcms_module_ table every later query reads.
			m_Channel.GetAll(channelId, doh);
		}
		#endregion

		#region 公有成员函数区
		/// <summary>
		/// 访问者能否阅读内容:内容的ReadGroup不高于访问者的会员组(未登录为0)
		/// </summary>
		/// <param name="contentId">内容ID</param>
		/// <param name="classId">栏目ID</param>
		public bool CanReadContent(string contentId, string classId)
		{
			DataTable dt = GetContent("[ReadGroup]", contentId);
			IxvaVia.DataObject.User u = BasicPage.GetCookieUser(doh);
			// A missing row is unreadable. Otherwise ReadGroup 2 needs a member group of 2 or
			// higher, and a visitor who is not logged in counts as group 0, so only ReadGroup 0 or
			// lower is open to them.
			return dt.Rows.Count > 0 && Validator.StrToInt(dt.Rows[0]["ReadGroup"].ToString(), 0) <= (u == null ? 0 : u.Group);
		}
		/// <summary>
		/// 把内容记录的字段填入模板的标签{$_字段名}
		/// </summary>
		/// <param name="page">模板</param>
		/// <param name="contentId">内容ID</param>
		public void ReplaceContentTag(ref string page, string contentId)
		{
			DataTable dt = GetContent("*", contentId);
			foreach (DataColumn dc in dt.Columns)
				page = page.Replace("{$_" + dc.ColumnName + "}", dt.Rows[0][dc].ToString());
		}
		#endregion

		#region 私有成员函数区
		private DataTable GetContent(string fields, string contentId)
		{
			doh.Reset();
			// contentId goes through StrToInt, so the SQL only ever receives a number here.
			doh.SqlCmd = "SELECT " + fields + " FROM [jcms_module_" + m_Channel.Type + "] WHERE [Id]=" + Validator.StrToInt(contentId, 0);
			return doh.GetDataTable();
		}
		#endregion
	}
}
