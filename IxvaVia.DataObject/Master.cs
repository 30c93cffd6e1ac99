/*
 * Loads one administrator record from the jcms_normal_master table into a plain object, or reads
 * single columns of it, through a caller-supplied DbOperHandler. GetAll runs one SELECT * and
 * copies the first matching row into the properties. Each Get* method runs its own one-column
 * query and returns the value without touching the object's properties. All methods follow the
 * same order on the handler: Reset, assign SqlCmd, then GetDataTable. Missing rows fall back to an
 * empty string, 0 or the current time.
 */
using System;
using System.Data;
using Jalronia.DataOper;
using Jalronia.Common;

namespace IxvaVia.DataObject
{
	/// <summary>
	/// Master类
	/// </summary>
	public class Master
	{
        #region 属性变量区
        /// <summary>
        /// Holds the id text exactly as passed to GetAll; it stays "0" until GetAll finds a row.
        /// </summary>
        private string m_Id = "0";
		private string m_Name = String.Empty;
		private string m_UserFolder = String.Empty;
		private string m_Password = String.Empty;
		/// <summary>
		/// DateTime.Now in a field initializer is evaluated per instance, so a new Master whose
		/// GetAll finds no row reports its own construction time here and in m_LastTime.
		/// </summary>
		private DateTime m_Regtime = DateTime.Now;
		private string m_Question = String.Empty;
		private string m_Answer = String.Empty;
		private string m_Setting = String.Empty;
		private DateTime m_LastTime = DateTime.Now;
		private string m_LastIP = String.Empty;
		private string m_Cookiess = String.Empty;
		private int m_State = 0;
		#endregion

        #region 存储器区
        /// <summary>
        /// ID
        /// </summary>
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        /// <summary>
        /// 管理员账号
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        public string UserFolder
        {
            get { return m_UserFolder; }
            set { m_UserFolder = value; }
        }
        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }
        public DateTime Regtime
        {
            get { return m_Regtime; }
            set { m_Regtime = value; }
        }
        /// <summary>
        /// 提示问题
        /// </summary>
        public string Question
        {
            get { return m_Question; }
            set { m_Question = value; }
        }
        /// <summary>
        /// 回答
        /// </summary>
        public string Answer
        {
            get { return m_Answer; }
            set { m_Answer = value; }
        }
        public string Setting
        {
            get { return m_Setting; }
            set { m_Setting = value; }
        }
        public DateTime LastTime
        {
            get { return m_LastTime; }
            set { m_LastTime = value; }
        }
        public string LastIP
        {
            get { return m_LastIP; }
            set { m_LastIP = value; }
        }
        public string Cookiess
        {
            get { return m_Cookiess; }
            set { m_Cookiess = value; }
        }
        public int State
        {
            get { return m_State; }
            set { m_State = value; }
        }
        #endregion

        #region 构造函数
        public Master()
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
			// Reset comes before SqlCmd is assigned, the order every query method in this class
			// keeps on the shared handler it is handed.
			doh.Reset();
			// The id is not pasted in as raw text; the WHERE clause gets whatever
			// Validator.StrToInt returns for _id, with 0 as its second argument.
			doh.SqlCmd = "SELECT * FROM [jcms_normal_master] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			// Only the first row is read. With no match the properties keep their current values,
			// so a reused object can keep data from an earlier load.
			if (dt.Rows.Count>0)
			{
				DataRow dr = dt.Rows[0];
				// Id takes the caller's text, not the converted number: GetAll("007", doh) queries
				// Id=7 but sets Id to "007".
				this.Id = _id;
				// A database NULL comes back as DBNull, whose ToString gives an empty string, so
				// NULL text columns become "" rather than null.
				this.Name = dr["Name"].ToString();
				this.UserFolder = dr["UserFolder"].ToString();
				this.Password = dr["Password"].ToString();
				// The date is rebuilt from its string form by Validator.StrToDate, with the
				// current time as second argument.
				this.Regtime = Validator.StrToDate(dr["Regtime"].ToString(), DateTime.Now);
				this.Question = dr["Question"].ToString();
				this.Answer = dr["Answer"].ToString();
				this.Setting = dr["Setting"].ToString();
				this.LastTime = Validator.StrToDate(dr["LastTime"].ToString(),DateTime.Now);
				this.LastIP = dr["LastIP"].ToString();
				this.Cookiess = dr["Cookiess"].ToString();
				// State is stored as text and converted by Validator.StrToInt, with 0 as the
				// second argument.
				this.State = Validator.StrToInt(dr["State"].ToString(),0);
			}
        }
        /// <summary>
        /// 获取名称
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
		public string GetName(string _id, DbOperHandler doh)
		{
			// Unlike GetAll, this query fetches one column and returns it; the Name property is
			// not updated.
			doh.Reset();
			doh.SqlCmd = "SELECT [Name] FROM [jcms_normal_master] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0]["Name"].ToString();
			}
				// Both a missing row and a row with NULL in Name give string.Empty, so callers
				// cannot tell the two apart from this result.
				return string.Empty;
		}
        /// <summary>
        /// 获得
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
		public string GetUserFolder(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [UserFolder] FROM [jcms_normal_master] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0]["UserFolder"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
		public string GetPassword(string _id, DbOperHandler doh)
		{
			doh.Reset();
			// The Password column text is returned as stored, with no change made in this method.
			doh.SqlCmd = "SELECT [Password] FROM [jcms_normal_master] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0]["Password"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
		public DateTime GetRegtime(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [Regtime] FROM [jcms_normal_master] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				// A NULL Regtime becomes "" before it reaches StrToDate, which is also given
				// DateTime.Now.
				return Validator.StrToDate(dt.Rows[0]["Regtime"].ToString(),DateTime.Now);
			}
				// With no row the result is the time of this call, so a missing record looks like
				// a fresh registration.
				return DateTime.Now;
		}
        /// <summary>
        /// 获得提示问题
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
		public string GetQuestion(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [Question] FROM [jcms_normal_master] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0]["Question"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得回答
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
		public string GetAnswer(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [Answer] FROM [jcms_normal_master] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0]["Answer"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
		public string GetSetting(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [Setting] FROM [jcms_normal_master] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0]["Setting"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
		public DateTime GetLastTime(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [LastTime] FROM [jcms_normal_master] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				// Same conversion as GetRegtime, for the LastTime column.
				return Validator.StrToDate(dt.Rows[0]["LastTime"].ToString(),DateTime.Now);
			}
				return DateTime.Now;
		}
        /// <summary>
        /// 获得
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
		public string GetLastIP(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [LastIP] FROM [jcms_normal_master] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0]["LastIP"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
		public string GetCookiess(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [Cookiess] FROM [jcms_normal_master] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0]["Cookiess"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
		public int GetState(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [State] FROM [jcms_normal_master] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				// Stored text is converted with 0 as the second argument.
				return Validator.StrToInt(dt.Rows[0]["State"].ToString(),0);
			}
				// A missing row also yields 0, the same result as a stored State of 0.
				return 0;
		}
        #endregion
    }
}
