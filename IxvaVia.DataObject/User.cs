/*
 * Loads one member record from jcms_normal_user through a caller-supplied DbOperHandler. GetAll
 * issues SELECT * for one id and copies the first matching row into the twenty-two properties.
 * Numeric columns go through Validator.StrToInt and date columns through Validator.StrToDate. Each
 * Get* method runs its own single-column query on the same table and returns the value directly,
 * leaving the object's properties unchanged. Every query resets the handler, assigns SqlCmd, calls
 * GetDataTable and reads only row 0. A missing row yields an empty string, 0 or the current time.
 */
using System;
using System.Data;
using Jalronia.DataOper;
using Jalronia.Common;

namespace IxvaVia.DataObject
{
	/// <summary>
	/// User类
	/// </summary>
	public class User
	{
        #region 属性变量区
        /// <summary>
        /// Holds the id text as given to GetAll; it stays "0" until a row is found.
        /// </summary>
        private string m_Id = "0";
		private string m_UserName = String.Empty;
		private string m_UserPass = String.Empty;
		private string m_Question = String.Empty;
		private string m_Answer = String.Empty;
		/// <summary>
		/// The int fields Sex, Group, State and Login all start at 0, the same value the getters
		/// return for a missing row.
		/// </summary>
		private int m_Sex = 0;
		private string m_Email = String.Empty;
		private int m_Group = 0;
		private int m_State = 0;
		private string m_Cookies = String.Empty;
		/// <summary>
		/// Both DateTime fields are set to the moment the object is built, and they keep that value
		/// if GetAll finds no row.
		/// </summary>
		private DateTime m_RegTime = DateTime.Now;
		private string m_RegIp = String.Empty;
		private DateTime m_LastTime = DateTime.Now;
		private string m_LastIp = String.Empty;
		private string m_HomePage = String.Empty;
		private string m_TrueName = String.Empty;
		private string m_QQ = String.Empty;
		/// <summary>
		/// The contact fields QQ, ICQ and MSN start empty and are stored as plain text.
		/// </summary>
		private string m_ICQ = String.Empty;
		private string m_MSN = String.Empty;
		private string m_BirthDay = String.Empty;
		/// <summary>
		/// BirthDay is kept as text; it is never parsed into a date, unlike RegTime and LastTime.
		/// </summary>
		private string m_ComeFrom = String.Empty;
		private int m_Login = 0;
		#endregion

        #region 存储器区
        /// <summary>
        /// 自动编号
        /// </summary>
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }
        /// <summary>
        /// 密码
        /// </summary>
        public string UserPass
        {
            get { return m_UserPass; }
            set { m_UserPass = value; }
        }
        /// <summary>
        /// 密码提示问题
        /// </summary>
        public string Question
        {
            get { return m_Question; }
            set { m_Question = value; }
        }
        /// <summary>
        /// 密码回答
        /// </summary>
        public string Answer
        {
            get { return m_Answer; }
            set { m_Answer = value; }
        }
        /// <summary>
        /// 性别
        /// </summary>
        public int Sex
        {
            get { return m_Sex; }
            set { m_Sex = value; }
        }
        /// <summary>
        /// EMAIL
        /// </summary>
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }
        /// <summary>
        /// 用户级别
        /// </summary>
        public int Group
        {
            get { return m_Group; }
            set { m_Group = value; }
        }
        /// <summary>
        /// 用户是否被锁定,如果为-1,则被锁定
        /// </summary>
        public int State
        {
            get { return m_State; }
            set { m_State = value; }
        }
        /// <summary>
        /// Cookies
        /// </summary>
        public string Cookies
        {
            get { return m_Cookies; }
            set { m_Cookies = value; }
        }
        /// <summary>
        /// 注册时间
        /// </summary>
        public DateTime RegTime
        {
            get { return m_RegTime; }
            set { m_RegTime = value; }
        }
        /// <summary>
        /// 注册IP
        /// </summary>
        public string RegIp
        {
            get { return m_RegIp; }
            set { m_RegIp = value; }
        }
        /// <summary>
        /// 最后登陆时间
        /// </summary>
        public DateTime LastTime
        {
            get { return m_LastTime; }
            set { m_LastTime = value; }
        }
        /// <summary>
        /// 最后登陆IP
        /// </summary>
        public string LastIp
        {
            get { return m_LastIp; }
            set { m_LastIp = value; }
        }
        /// <summary>
        /// 个人主页
        /// </summary>
        public string HomePage
        {
            get { return m_HomePage; }
            set { m_HomePage = value; }
        }
        /// <summary>
        /// 真实姓名
        /// </summary>
        public string TrueName
        {
            get { return m_TrueName; }
            set { m_TrueName = value; }
        }
        /// <summary>
        /// QQ
        /// </summary>
        public string QQ
        {
            get { return m_QQ; }
            set { m_QQ = value; }
        }
        /// <summary>
        /// ICQ
        /// </summary>
        public string ICQ
        {
            get { return m_ICQ; }
            set { m_ICQ = value; }
        }
        /// <summary>
        /// MSN
        /// </summary>
        public string MSN
        {
            get { return m_MSN; }
            set { m_MSN = value; }
        }
        /// <summary>
        /// 出生日期
        /// </summary>
        public string BirthDay
        {
            get { return m_BirthDay; }
            set { m_BirthDay = value; }
        }
        /// <summary>
        /// 来自
        /// </summary>
        public string ComeFrom
        {
            get { return m_ComeFrom; }
            set { m_ComeFrom = value; }
        }
        /// <summary>
        /// 登陆次数
        /// </summary>
        public int Login
        {
            get { return m_Login; }
            set { m_Login = value; }
        }
        #endregion

        #region 构造函数
        public User()
		{            
		}
        #endregion

        #region 公有成员函数区
        /// <summary>
        /// 一次性获得对象所有属性
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        public void GetAll(string _id, DbOperHandler doh)
        {
			// The handler is reset before the new command is assigned. Every query in this class
			// relies on this order because the same handler may be passed from call to call.
			doh.Reset();
			// The WHERE value is whatever Validator.StrToInt returns for _id with 0 as its second
			// argument, so the id text itself never reaches the SQL.
			doh.SqlCmd = "SELECT * FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			// Only row 0 is read. With no row the object is left as it was, so calling GetAll on a
			// reused instance can keep another user's data.
			if (dt.Rows.Count>0)
			{
				DataRow dr = dt.Rows[0];
				// Id is set from the caller's string, not the queried number: GetAll("12abc", doh)
				// stores "12abc" whatever number StrToInt produced for the query.
				this.Id = _id;
				// Text columns use ToString, and a NULL column becomes "" through DBNull.ToString.
				this.UserName = dr["UserName"].ToString();
				this.UserPass = dr["UserPass"].ToString();
				this.Question = dr["Question"].ToString();
				this.Answer = dr["Answer"].ToString();
				// Sex is converted from its text form with 0 as the second argument, so the
				// column's own type does not matter here.
				this.Sex = Validator.StrToInt(dr["Sex"].ToString(),0);
				this.Email = dr["Email"].ToString();
				// Group is a reserved word in SQL, which is why this column is bracketed in the
				// queries; here it is only read from the row by name.
				this.Group = Validator.StrToInt(dr["Group"].ToString(),0);
				// State holds the lock flag described on the State property and follows the same
				// text-to-int conversion as Sex.
				this.State = Validator.StrToInt(dr["State"].ToString(),0);
				this.Cookies = dr["Cookies"].ToString();
				// Both dates pass through their string form before Validator.StrToDate, with
				// DateTime.Now as the second argument.
				this.RegTime = Validator.StrToDate(dr["RegTime"].ToString(),DateTime.Now);
				this.RegIp = dr["RegIp"].ToString();
				this.LastTime = Validator.StrToDate(dr["LastTime"].ToString(), DateTime.Now);
				this.LastIp = dr["LastIp"].ToString();
				this.HomePage = dr["HomePage"].ToString();
				this.TrueName = dr["TrueName"].ToString();
				this.QQ = dr["QQ"].ToString();
				this.ICQ = dr["ICQ"].ToString();
				this.MSN = dr["MSN"].ToString();
				// BirthDay is copied as raw text, so whatever format the column holds reaches
				// callers unchanged.
				this.BirthDay = dr["BirthDay"].ToString();
				this.ComeFrom = dr["ComeFrom"].ToString();
				// Login is converted like the other int columns; with no row it keeps its initial
				// 0.
				this.Login = Validator.StrToInt(dr["Login"].ToString(),0);
			}
        }
        /// <summary>
        /// 获得用户名
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>用户名</returns>
		public string GetUserName(string _id, DbOperHandler doh)
		{
			// Each getter below is a separate round trip. Reading five columns this way runs five
			// queries, while GetAll reads them all in one.
			doh.Reset();
			doh.SqlCmd = "SELECT [UserName] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				// The first row's UserName is returned; NULL gives "".
				return dt.Rows[0]["UserName"].ToString();
			}
				// A missing user and a user with an empty or NULL name both give string.Empty.
				return string.Empty;
		}
        /// <summary>
        /// 获得密码
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>密码</returns>
        public string GetUserPass(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [UserPass] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				// The stored UserPass text is returned exactly as the column holds it; this method
				// adds no conversion.
				return dt.Rows[0]["UserPass"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得密码提示问题
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>密码提示问题</returns>
        public string GetQuestion(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [Question] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				// Question and Answer are read independently, so a caller comparing them makes two
				// queries.
				return dt.Rows[0]["Question"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得回答
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>回答</returns>
        public string GetAnswer(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [Answer] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0]["Answer"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得性别
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>性别</returns>
        public int GetSex(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [Sex] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				// Sex goes through StrToInt with 0 as the second argument, so text that StrToInt
				// cannot read gives the same result as a missing row below.
				return Validator.StrToInt(dt.Rows[0]["Sex"].ToString(),0);
			}
				// With no matching row the result is 0.
				return 0;
		}
        /// <summary>
        /// 获得EMAIL
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>EMAIL</returns>
        public string GetEmail(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [Email] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0]["Email"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得用户级别
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>用户级别</returns>
        public int GetGroup(string _id, DbOperHandler doh)
		{
			doh.Reset();
			// [Group] must stay bracketed because GROUP is an SQL keyword and the query would not
			// parse without the brackets.
			doh.SqlCmd = "SELECT [Group] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return Validator.StrToInt(dt.Rows[0]["Group"].ToString(),0);
			}
				return 0;
		}
        /// <summary>
        /// 获得用户是否被锁定
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>如果为-1,则被锁定</returns>
        public int GetState(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [State] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				// The lock state is converted from text; a missing row returns 0, which is not the
				// locked value -1.
				return Validator.StrToInt(dt.Rows[0]["State"].ToString(),0);
			}
				return 0;
		}
        /// <summary>
        /// 获得Cookies
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>Cookies</returns>
        public string GetCookies(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [Cookies] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				// The Cookies column text is returned as stored.
				return dt.Rows[0]["Cookies"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得注册时间
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>注册时间</returns>
        public DateTime GetRegTime(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [RegTime] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				// NULL becomes "" before StrToDate, which also receives DateTime.Now.
				return Validator.StrToDate(dt.Rows[0]["RegTime"].ToString(),DateTime.Now);
			}
				// A missing row returns the time of this call, which cannot be told apart from a
				// registration made just now.
				return DateTime.Now;
		}
        /// <summary>
        /// 获得注册IP
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>注册IP</returns>
        public string GetRegIp(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [RegIp] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0]["RegIp"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得最后登陆时间
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>最后登陆时间</returns>
        public DateTime GetLastTime(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [LastTime] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				// Same conversion and fallback as GetRegTime, applied to the LastTime column.
				return Validator.StrToDate(dt.Rows[0]["LastTime"].ToString(), DateTime.Now);
			}
				// With no row the current time is returned.
				return DateTime.Now;
		}
        /// <summary>
        /// 获得最后登陆IP
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>最后登陆IP</returns>
        public string GetLastIp(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [LastIp] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0]["LastIp"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得个人主页
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>个人主页</returns>
        public string GetHomePage(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [HomePage] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				// HomePage is returned as stored, with no URL handling here.
				return dt.Rows[0]["HomePage"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得真实姓名
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>真实姓名</returns>
        public string GetTrueName(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [TrueName] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0]["TrueName"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得QQ
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>QQ</returns>
        public string GetQQ(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [QQ] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				// Contact fields come back as text even when they hold numbers.
				return dt.Rows[0]["QQ"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得ICQ
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>ICQ</returns>
        public string GetICQ(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [ICQ] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0]["ICQ"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得MSN
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>MSN</returns>
        public string GetMSN(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [MSN] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0]["MSN"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得出生日期
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>出生日期</returns>
        public string GetBirthDay(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [BirthDay] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				// The birthday string is returned unparsed; callers must handle its format
				// themselves.
				return dt.Rows[0]["BirthDay"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得来自
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>来自</returns>
        public string GetComeFrom(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [ComeFrom] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0]["ComeFrom"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得登陆次数
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
        /// <returns>登陆次数</returns>
        public int GetLogin(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [Login] FROM [jcms_normal_user] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				// The login count is read as text and converted with 0 as the second argument.
				return Validator.StrToInt(dt.Rows[0]["Login"].ToString(),0);
			}
				// A missing user yields 0 logins, the same as a user who has never logged in.
				return 0;
		}
        #endregion
    }
}
