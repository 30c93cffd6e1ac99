/*
 * Holds site-wide settings parsed from one packed string rather than from separate columns. The
 * constructor that takes a DbOperHandler reads the Info value of jcms_normal_system and splits it
 * on '§'. It then assigns the parts to properties by fixed position, turning flags and the page
 * size into typed values. UserItem is the one setting read from an XML config file instead. The
 * parameterless constructor leaves every setting at its default.
 */
using System;
using Jalronia.DataOper;
using Jalronia.Common;

namespace IxvaVia.DataObject
{
	/// <summary>
	/// Site类
	/// </summary>
	public class Site
	{
		#region 属性变量区
		/// <summary>
		/// No field has an initializer, so after the parameterless constructor the strings are
		/// null, the bools false and PageCount 0.
		/// </summary>
		private string m_Name;
		private string m_Url;
		private string m_Dir;
		private bool m_IsOpen;
		private string m_CloseMessage;
		private int m_PageCount;
		private string m_KeyWords;
		private string m_Description;
		private bool m_IsTiming;
		private string m_OpenTime;
		private bool m_IsHtml;
		private bool m_AllowReg;
		private bool m_OnlyEmail;
		private bool m_CheckUser;
		private string m_StaticExt;
		private string m_ICP;
		private string m_UserItem;
		#endregion

		#region 存储器区
		/// <summary>
		/// 站点名称
		/// </summary>
		public string Name
		{
			get { return m_Name;}
			set { m_Name = value;}
		}
		/// <summary>
		/// 站点地址
		/// </summary>
		public string Url
		{
			get { return m_Url;}
			set { m_Url = value;}
		}
		/// <summary>
		/// 站点路径
		/// </summary>
		public string Dir
		{
			get { return m_Dir;}
			set { m_Dir = value;}
		}
		/// <summary>
		/// 是否关闭
		/// </summary>
		public bool IsOpen
		{
			get { return m_IsOpen;}
			set { m_IsOpen = value;}
		}
		/// <summary>
		/// 关闭原因
		/// </summary>
		public string CloseMessage
		{
			get { return m_CloseMessage;}
			set { m_CloseMessage = value;}
		}
		/// <summary>
		/// 关键词
		/// </summary>
		public string KeyWords
		{
			get { return m_KeyWords;}
			set { m_KeyWords = value;}
		}
		/// <summary>
		/// 网站描述
		/// </summary>
		public string Description
		{
			get { return m_Description;}
			set { m_Description = value;}
		}
		/// <summary>
		/// 是否定时
		/// </summary>
		public bool IsTiming
		{
			get { return m_IsTiming;}
			set { m_IsTiming = value;}
		}
		/// <summary>
		/// 打开时间
		/// </summary>
		public string OpenTime
		{
			get { return m_OpenTime;}
			set { m_OpenTime = value;}
		}
		/// <summary>
		/// 是否开启Html静态文件
		/// </summary>
		public bool IsHtml
		{
			get { return m_IsHtml;}
			set { m_IsHtml = value;}
		}
		/// <summary>
		/// 是否允许匿名用户发表评论
		/// </summary>
		public bool AllowReg
		{
			get { return m_AllowReg;}
			set { m_AllowReg = value;}
		}
		/// <summary>
		/// 是否仅限注册用户的邮件地址才能留言
		/// </summary>
		public bool OnlyEmail
		{
			get { return m_OnlyEmail;}
			set { m_OnlyEmail = value;}
		}
		/// <summary>
		/// 是否检查发表评论的用户的IP地址和Email地址
		/// </summary>
		public bool CheckUser
		{
			get { return m_CheckUser;}
			set { m_CheckUser = value;}
		}
		/// <summary>
		/// 每页显示记录
		/// </summary>
		public int PageCount
		{
			get { return m_PageCount;}
			set { m_PageCount = value;}
		}
		/// <summary>
		/// 静态文件后缀
		/// </summary>
		public string StaticExt
		{
			get { return m_StaticExt;}
			set { m_StaticExt = value;}
		}
		/// <summary>
		/// 网站备案号
		/// </summary>
		public string ICP
		{
			get { return m_ICP;}
			set { m_ICP = value;}
		}
        /// <summary>
        /// 用户模块项目
        /// </summary>
        public string UserItem
        {
            get { return m_UserItem; }
            set { m_UserItem = value; }
        }
		#endregion

		#region 构造函数
		public Site()
		{
		}
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="doh">数据库执行操作类</param>
        public Site(DbOperHandler doh)
		{
            doh.Reset();
            // Only the first element of the returned array is used below.
            object[] oa = doh.GetValues("jcms_normal_system", "Info");
            // Fields are positional: indexes 0 to 15 must all be present. A string with fewer than
            // 16 parts throws IndexOutOfRangeException at the first missing index. Parts beyond 15
            // are ignored.
            string[] sa = oa[0].ToString().Split('§');
            Name = sa[0];
            // Only the exact text "1" gives true; "true", " 1" or an empty part all give false.
            // OnlyEmail, CheckUser, IsTiming and AllowReg follow the same rule.
            IsOpen = sa[1] == "1";
            CloseMessage = sa[2];
            IsTiming = sa[3] == "1";
            OpenTime = sa[4];
            AllowReg = sa[5] == "1";
            OnlyEmail = sa[6] == "1";
            CheckUser = sa[7] == "1";
            // The page size is converted from text with 20 as the second argument to
            // Validator.StrToInt.
            PageCount = Validator.StrToInt(sa[8], 20);
            Url = sa[9];
            KeyWords = sa[10];
            Description = sa[11];
            // A stored "0" gives IsHtml true, and "1" or any other text gives false.
            IsHtml = sa[12] == "0";//5.0的设置这是反的
            Dir = sa[13];
            StaticExt = sa[14];
            ICP = sa[15];
            // UserItem comes from the XML config node, not from the packed Info string, so
            // changing the database record does not change it.
            UserItem = XmlCOM.ReadConfig("/cmsfile/config/config", "UserItem");
		}
		#endregion
	}
}
