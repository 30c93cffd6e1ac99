using System;
using System.Web;
using IxvaVia.DataObject;
using Jalronia.DataOper;
using Jalronia.Common;

namespace IxvaVia.API
{
	/// <summary>
	/// 会员中心页面的基类
	/// </summary>
	public class UserCenter : BasicPage
	{
		#region 属性变量区
		/// <summary>
		/// 会员ID
		/// </summary>
		public string UserId = "0";
		/// <summary>
		/// 会员名
		/// </summary>
		public string UserName = string.Empty;
		#endregion

		#region 受保护成员函数区
		/// <summary>
		/// 检查会员的权限
		/// </summary>
		/// <param name="power">权限代码</param>
		/// <param name="type">拒绝时的输出类型:json或html</param>
		protected void User_Load(string power, string type)
		{
			User_Load(power, type, false);
		}
		/// <summary>
		/// 页面初始化并检查会员的登录(cookie user_id与user_cookies),State为-1的会员已被锁定
		/// </summary>
		/// <param name="power">权限代码</param>
		/// <param name="type">拒绝时的输出类型:json或html</param>
		/// <param name="isLoad">是否打开数据库、读取站点设置和频道并检查登录</param>
		protected void User_Load(string power, string type, bool isLoad)
		{
			if (!isLoad)
				return;
			LoadSite();
			IxvaVia.DataObject.User u = GetCookieUser(doh);
			if (u == null)
				Refuse("未登录或登录已失效", type);
			if (u.State == -1)
				Refuse("用户已被锁定", type);
			UserId = u.Id;
			UserName = u.UserName;
		}
		/// <summary>
		/// 只列出会员自己的内容
		/// </summary>
		protected override string OwnerSql()
		{
			return " AND [UserId]=" + UserId;
		}
		/// <summary>
		/// 删除会员自己的内容
		/// </summary>
		/// <param name="contentId">内容ID</param>
		/// <param name="type">频道类型</param>
		/// <returns>结果的JSON</returns>
		protected string checkDel(string contentId, string type)
		{
			OwnContent(contentId);
			if (doh.Delete("jcms_module_" + type) == 0)
				return "{result :\"0\",returnval :\"不能删除别人的内容\"}";
			return "{result :\"1\",returnval :\"成功删除\"}";
		}
		/// <summary>
		/// 修改时检查内容是否为会员自己的,不是时拒绝
		/// </summary>
		/// <param name="contentId">内容ID,"0"为添加</param>
		/// <param name="type">频道类型</param>
		protected void checkEdit(string contentId, string type)
		{
			if (contentId == "0")
				return;
			OwnContent(contentId);
			if (!doh.Exist("jcms_module_" + type))
				Refuse("不能修改别人的内容", "html");
		}
		/// <summary>
		/// 设置条件:会员自己的这条内容
		/// </summary>
		private void OwnContent(string contentId)
		{
			doh.Reset();
			doh.ConditionExpress = "[Id]=@id and [UserId]=@userid";
			doh.AddConditionParameter("@id", contentId);
			doh.AddConditionParameter("@userid", UserId);
		}
		#endregion
	}
}
