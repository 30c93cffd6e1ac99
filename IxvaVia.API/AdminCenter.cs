/*
 * Base for admin pages. Admin_Load opens the database through LoadSite and matches the admin_id
 * and admin_cookiess cookies against the stored Master record. It then checks a power code against
 * the comma list returned by GetSetting, and refuses with JSON or an HTML page when either check
 * fails. The batch and file helpers rely on doh, channel and site having been filled by that load,
 * so a page calls Admin_Load with isLoad true before anything else. MasterId and MasterName hold
 * the signed-in admin for the rest of the request.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;
using IxvaVia.DataObject;
using Jalronia.DataOper;
using Jalronia.Common;

namespace IxvaVia.API
{
	/// <summary>
	/// 后台管理页面的基类
	/// </summary>
	public class AdminCenter : BasicPage
	{
		#region 属性变量区
		/// <summary>
		/// 管理员ID
		/// </summary>
		public string MasterId = "0";
		/// <summary>
		/// 管理员账号
		/// </summary>
		public string MasterName = string.Empty;
		#endregion

		#region 受保护成员函数区
		/// <summary>
		/// 检查管理员的权限
		/// </summary>
		/// <param name="power">权限代码,如"频道ID-00",空为不检查</param>
		/// <param name="type">拒绝时的输出类型:json或html</param>
		protected void Admin_Load(string power, string type)
		{
			Admin_Load(power, type, false);
		}
		/// <summary>
		/// 页面初始化并检查管理员的登录(cookie admin_id与admin_cookiess)和权限
		/// </summary>
		/// <param name="power">权限代码,空为不检查</param>
		/// <param name="type">拒绝时的输出类型:json或html</param>
		/// <param name="isLoad">是否打开数据库、读取站点设置和频道并检查登录</param>
		protected void Admin_Load(string power, string type, bool isLoad)
		{
			if (isLoad)
			{
				LoadSite();
				Master master = new Master();
				master.GetAll(Cookie("admin_id"), doh);
				string c = Cookie("admin_cookiess");
				// Login holds only when the record exists (Id not "0"), the cookie is not empty
				// and it equals the stored Cookiess. The empty check also refuses a record whose
				// stored value is empty.
				if (master.Id == "0" || c == "" || c != master.Cookiess)
					Refuse("未登录或登录已失效", type);
				MasterId = master.Id;
				MasterName = master.Name;
			}
			// Commas wrap both sides so only whole codes match: with settings "5-00,5-02",
			// searching ",5-02," hits, while ",5-0," cannot match a prefix. An empty power skips
			// the check.
			if (power != "" && ("," + new Master().GetSetting(MasterId, doh) + ",").IndexOf("," + power + ",") < 0)
				Refuse("权限不足", type);
		}
		/// <summary>
		/// 填充栏目与阅读权限下拉列表
		/// </summary>
		protected void getEditDropDownList(ref DropDownList ddlClassId, ref DropDownList ddlReadGroup)
		{
			getEditDropDownList(ref ddlClassId);
			BindList(ddlReadGroup, "SELECT [Id],[GroupName] FROM [jcms_normal_usergroup] ORDER BY [Id]");
		}
		/// <summary>
		/// 批量操作内容:pass审核,nopass取消审核,top置顶,notop取消置顶,move转移栏目,del删除
		/// </summary>
		/// <param name="act">操作</param>
		/// <param name="toClassId">转移到的栏目ID</param>
		/// <param name="ids">以逗号分隔的内容ID</param>
		/// <param name="channelId">频道ID</param>
		/// <param name="channelType">频道类型</param>
		/// <param name="type">拒绝时的输出类型</param>
		protected void BatchContent(string act, string toClassId, string ids, string channelId, string channelType, string type)
		{
			// Deleting needs the channel's -03 power and every other act needs -02. Refuse ends
			// the response, so nothing below runs when the power is missing.
			Admin_Load(channelId + (act == "del" ? "-03" : "-02"), type);
			// Empty pieces are dropped, so "3,,7," yields 3 and 7. A non-numeric id becomes 0.
			foreach (string cid in ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				doh.Reset();
				// Matching ChannelId as well ties each row to the channel whose power was just
				// checked.
				doh.ConditionExpress = "[Id]=@id and [ChannelId]=@channelid";
				doh.AddConditionParameter("@id", Str2Int(cid, 0));
				doh.AddConditionParameter("@channelid", channelId);
				switch (act)
				{
					case "pass": doh.AddFieldItem("IsPass", 1); break;
					case "nopass": doh.AddFieldItem("IsPass", 0); break;
					case "top": doh.AddFieldItem("IsTop", 1); break;
					case "notop": doh.AddFieldItem("IsTop", 0); break;
					case "move": doh.AddFieldItem("ClassId", Str2Int(toClassId, 0)); break;
					// Delete runs at once, and continue skips the Update below. Unknown acts also
					// continue, so they change nothing.
					case "del": doh.Delete("jcms_module_" + channelType); continue;
					default: continue;
				}
				doh.Update("jcms_module_" + channelType);
			}
		}
		/// <summary>
		/// 删除内容的静态页面(频道目录/类型/年-月/类型ID_页码.后缀)
		/// </summary>
		/// <param name="contentId">内容ID</param>
		protected void DeleteContentFile(string contentId)
		{
			// Static pages sit under the site root, then the channel Dir, then the channel Type.
			// With Type video, id 12 and StaticExt ".html", the pattern video12_*.html is searched
			// through every subfolder. The underscore keeps id 12 from matching video123_1.html.
			string dir = Path.Combine(Request.PhysicalApplicationPath, channel.Dir + "/" + channel.Type);
			if (!Directory.Exists(dir))
				return;
			foreach (string file in Directory.GetFiles(dir, channel.Type + contentId + "_*" + site.StaticExt, SearchOption.AllDirectories))
				File.Delete(file);
		}
		#endregion
	}
}
