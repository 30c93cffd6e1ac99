/*
 * Shared page base. Static helpers read cookies, query string and form values as never-null
 * strings, convert ids to numbers and write a final message page. The instance side holds doh,
 * site and channel for one request. ChannelId must be set before LoadSite, which must run before
 * anything touches doh, site or channel. GetContentList builds a WHERE clause from the filters,
 * counts matching rows, fetches one page and returns it as JSON with the paging figures; OwnerSql
 * is the hook subclasses override to narrow that list.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using IxvaVia.DataObject;
using Jalronia.DataOper;
using Jalronia.Common;

namespace IxvaVia.API
{
	/// <summary>
	/// 后台与会员中心页面的基类,也提供前台控件共用的静态函数
	/// </summary>
	public class BasicPage : System.Web.UI.Page
	{
		#region 属性变量区
		public DbOperHandler doh;
		public Site site;
		/// <summary>
		/// Pages set ChannelId and id through Str2Str, so they hold a number's text, with "0"
		/// meaning none.
		/// </summary>
		public string ChannelId = "0";
		public string id = "0";
		/// <summary>
		/// 当前频道
		/// </summary>
		protected Channel channel = new Channel();
		#endregion

		#region 存储器区
		/// <summary>
		/// 频道类型
		/// </summary>
		public string ChannelType
		{
			get { return channel.Type; }
		}
		#endregion

		#region 公有成员函数区
		/// <summary>
		/// 打开web.config中DbPath指定的数据库
		/// </summary>
		public static DbOperHandler OpenDoh()
		{
			// Every call opens a new handler on the DbPath app setting, mapped to a physical path.
			return new DbOperHandler(HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["DbPath"]));
		}
		/// <summary>
		/// 按cookie user_id与user_cookies获得已登录的会员,未登录或cookie不符时返回null
		/// </summary>
		public static IxvaVia.DataObject.User GetCookieUser(DbOperHandler doh)
		{
			IxvaVia.DataObject.User u = new IxvaVia.DataObject.User();
			u.GetAll(Cookie("user_id"), doh);
			string c = Cookie("user_cookies");
			// Returns null when the record is missing (Id "0"), the cookie is empty, or the cookie
			// differs from the stored Cookies.
			return (u.Id != "0" && c != "" && c == u.Cookies) ? u : null;
		}
		/// <summary>
		/// 获得cookie的值,没有时为空字符串
		/// </summary>
		public static string Cookie(string name)
		{
			HttpCookie c = HttpContext.Current.Request.Cookies[name];
			return c == null ? string.Empty : c.Value;
		}
		/// <summary>
		/// 获得QueryString的值
		/// </summary>
		public static string q(string name)
		{
			// A missing key gives "" rather than null, so callers compare with "" directly.
			return HttpContext.Current.Request.QueryString[name] ?? string.Empty;
		}
		/// <summary>
		/// 获得Form的值
		/// </summary>
		public static string f(string name)
		{
			return HttpContext.Current.Request.Form[name] ?? string.Empty;
		}
		/// <summary>
		/// ID转为文字,不是数字时为"0"
		/// </summary>
		public static string Str2Str(string str)
		{
			// The text is converted to an int and back, so the result is always a number's text,
			// with 0 as the fallback when conversion fails.
			return Validator.StrToInt(str, 0).ToString();
		}
		/// <summary>
		/// 文字转为整数,不能转换时返回默认值
		/// </summary>
		public static int Str2Int(string str, int defValue)
		{
			return Validator.StrToInt(str, defValue);
		}
		/// <summary>
		/// 当前页码(QueryString的page),没有时为1
		/// </summary>
		public static int Int_ThisPage()
		{
			// A missing or unparsable page gives 1. GetContentList clamps values below 1 when it
			// computes the offset.
			return Str2Int(q("page"), 1);
		}
		/// <summary>
		/// 截取字符串
		/// </summary>
		public static string GetCutString(string str, int len)
		{
			// Cuts the text to at most len characters; a shorter string comes back whole, e.g. 150
			// characters with len 200.
			return str.Length > len ? str.Substring(0, len) : str;
		}
		/// <summary>
		/// 输出提示信息页面,3秒后转到url,并结束输出
		/// </summary>
		public static void FinalMessage(string msg, string url, int n)
		{
			FinalMessage(msg, url, n, 3);
		}
		/// <summary>
		/// 输出提示信息页面,m秒后转到url,并结束输出
		/// </summary>
		/// <param name="msg">提示信息</param>
		/// <param name="url">转向的地址</param>
		/// <param name="n">信息类型</param>
		/// <param name="m">等待秒数</param>
		public static void FinalMessage(string msg, string url, int n, int m)
		{
			HttpResponse r = HttpContext.Current.Response;
			r.Clear();
			// The refresh meta tag sends the browser to url after m seconds, and the link covers
			// browsers that ignore the tag.
			r.Write("<html><head><meta http-equiv=\"refresh\" content=\"" + m + ";url=" + url + "\" /><title>提示信息</title></head><body><p>" + msg + "</p><a href=\"" + url + "\">" + url + "</a></body></html>");
			// End stops the rest of the page, so callers treat this as the last step of the
			// request.
			r.End();
		}
		#endregion

		#region 受保护成员函数区
		/// <summary>
		/// 打开数据库,读取站点设置和频道
		/// </summary>
		protected void LoadSite()
		{
			// Order matters: Site and Channel both read through this new doh, and the channel
			// lookup uses ChannelId, which pages set beforehand.
			doh = OpenDoh();
			site = new Site(doh);
			channel.GetAll(ChannelId, doh);
		}
		/// <summary>
		/// 按请求的类型拒绝访问:json输出结果,html输出提示页面
		/// </summary>
		protected void Refuse(string msg, string type)
		{
			if (type == "json")
			{
				Response.Clear();
				Response.Write("{result :\"0\",returnval :\"" + msg + "\"}");
				Response.End();
			}
			else
				FinalMessage(msg, site.Dir, 0);
		}
		/// <summary>
		/// 内容列表只列出的记录的附加条件(会员中心为自己的记录)
		/// </summary>
		protected virtual string OwnerSql()
		{
			// Empty here, so the list covers the whole channel. The returned text is appended
			// straight after the ChannelId condition, so an override must start with " AND ".
			return string.Empty;
		}
		/// <summary>
		/// 获得频道内容列表的JSON
		/// </summary>
		/// <param name="type">频道类型</param>
		/// <param name="ClassId">栏目ID,"0"为全部</param>
		/// <param name="field">搜索的字段</param>
		/// <param name="key">搜索的关键词</param>
		/// <param name="date">添加日期</param>
		/// <param name="isPass">是否审核:0否,1是,2全部</param>
		/// <param name="isTop">是否置顶:0否,1是,2全部</param>
		/// <param name="pagesize">每页记录数</param>
		/// <param name="page">页码</param>
		protected string GetContentList(string type, string ClassId, string field, string key, string date, string isPass, string isTop, int pagesize, int page)
		{
			doh.Reset();
			// Starts from the channel and adds each filter only when it is set. ClassId "0", an
			// empty key, an empty date, and "2" for isPass or isTop all mean no filter.
			string where = "[ChannelId]=" + ChannelId + OwnerSql();
			if (ClassId != "0")
				where += " AND [ClassId]=" + ClassId;
			if (key != "")
			{
				where += " AND [" + (field == "" ? "Title" : field.Replace("]", "")) + "] LIKE @key";
				doh.AddConditionParameter("@key", "%" + key + "%");
			}
			if (date != "")
			{
				where += " AND [AddDate] LIKE @date";
				// AddDate is matched as text by its day prefix. The input is parsed, falling back
				// to today, formatted yyyy-MM-dd, and given a trailing %, so any time on that day
				// matches.
				doh.AddConditionParameter("@date", Validator.StrToDate(date, DateTime.Now).ToString("yyyy-MM-dd") + "%");
			}
			if (isPass != "2")
				where += " AND [IsPass]=" + Str2Int(isPass, 0);
			if (isTop != "2")
				where += " AND [IsTop]=" + Str2Int(isTop, 0);
			doh.SqlCmd = "SELECT COUNT(*) FROM [jcms_module_" + type + "] WHERE " + where;
			// No Reset between the count and the page query, so the @key and @date parameters stay
			// in place for both. recordcount is therefore taken over the same rows that the pages
			// are cut from.
			int count = Convert.ToInt32(doh.GetDataTable().Rows[0][0]);
			doh.SqlCmd = "SELECT [Id],[Title],[ClassId],[Editor],[UserId],[AddDate],[IsPass],[IsTop],[IsImg] FROM [jcms_module_" + type + "] WHERE " + where
				+ " ORDER BY [IsTop] DESC,[Id] DESC LIMIT " + pagesize + " OFFSET " + (Math.Max(page, 1) - 1) * pagesize;
			List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
			foreach (DataRow dr in doh.GetDataTable().Rows)
			{
				Dictionary<string, object> row = new Dictionary<string, object>();
				foreach (DataColumn dc in dr.Table.Columns)
					row[dc.ColumnName] = dr[dc];
				rows.Add(row);
			}
			// page is echoed as received, not as the clamped value used for the offset.
			return "{result :\"1\",returnval :\"操作成功\",recordcount :" + count + ",pagesize :" + pagesize + ",page :" + page + ",table :" + new JavaScriptSerializer().Serialize(rows) + "}";
		}
		/// <summary>
		/// 填充频道的栏目下拉列表
		/// </summary>
		protected void getEditDropDownList(ref DropDownList ddlClassId)
		{
			// Lists only classes of the current channel whose IsOut is 0.
			BindList(ddlClassId, "SELECT [Id],[Title] FROM [jcms_normal_class] WHERE [IsOut]=0 AND [ChannelId]=" + ChannelId + " ORDER BY [Id]");
		}
		/// <summary>
		/// 首次打开页面时用SQL的结果(Id与第二列)填充下拉列表,回发时列表由ViewState保持
		/// </summary>
		protected void BindList(DropDownList ddl, string sql)
		{
			// On postback the list keeps its items and selection from ViewState, so it is not
			// re-bound and the user's choice survives.
			if (IsPostBack)
				return;
			doh.Reset();
			doh.SqlCmd = sql;
			DataTable dt = doh.GetDataTable();
			ddl.DataSource = dt;
			// The second column becomes the display text whatever its name, and Id becomes the
			// value, so the SQL must return Id plus one text column after it.
			ddl.DataTextField = dt.Columns[1].ColumnName;
			ddl.DataValueField = "Id";
			ddl.DataBind();
		}
		#endregion
	}
}
