/*
 * Loads one template project row from jcms_normal_templateproject through a caller-supplied
 * DbOperHandler. GetAll copies the first matching row into Title, Dir, Info and IsDefault. The
 * Get* methods each run a separate one-column query and return the value without changing the
 * object. Every query converts the id with Validator.StrToInt before building the WHERE clause. It
 * resets the handler before setting SqlCmd.
 */
using System;
using System.Data;
using Jalronia.DataOper;
using Jalronia.Common;

namespace IxvaVia.DataObject
{
	/// <summary>
	/// TemplateProject类
	/// </summary>
	public class TemplateProject
	{
        #region 属性变量区
        private string m_Id = "0";
		private string m_Title = String.Empty;
		private string m_Dir = String.Empty;
		/// <summary>
		/// Unlike the other string fields this one has no initializer, so Info is null until GetAll
		/// finds a row or a caller sets it.
		/// </summary>
		private string m_Info;
		private int m_IsDefault = 0;
		#endregion

        #region 存储器区
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }
        public string Dir
        {
            get { return m_Dir; }
            set { m_Dir = value; }
        }
        public string Info
        {
            get { return m_Info; }
            set { m_Info = value; }
        }
        public int IsDefault
        {
            get { return m_IsDefault; }
            set { m_IsDefault = value; }
        }
        #endregion

        #region 构造函数
        public TemplateProject()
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
			// Reset is called before SqlCmd is set, the same order the getters below keep.
			doh.Reset();
			doh.SqlCmd = "SELECT * FROM [jcms_normal_templateproject] WHERE id="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			// With no matching row nothing is assigned, so the object keeps whatever values it
			// held before.
			if (dt.Rows.Count>0)
			{
				DataRow dr = dt.Rows[0];
				// Id keeps the caller's text: GetAll("3 ", doh) queries with the number from
				// StrToInt but stores "3 " unchanged.
				this.Id = _id;
				this.Title = dr["Title"].ToString();
				this.Dir = dr["Dir"].ToString();
				this.Info = dr["Info"].ToString();
				// IsDefault is read as text and converted with 0 as the second argument, so a
				// stored 0 and an unreadable value give the same result.
				this.IsDefault = Validator.StrToInt(dr["IsDefault"].ToString(),0);
			}
        }
        /// <summary>
        /// 获得
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
		public string GetTitle(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [Title] FROM [jcms_normal_templateproject] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				// A NULL Title reads as "" because DBNull.ToString returns an empty string.
				return dt.Rows[0]["Title"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
		public string GetDir(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [Dir] FROM [jcms_normal_templateproject] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0]["Dir"].ToString();
			}
				return string.Empty;
		}
        /// <summary>
        /// 获得
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
		public string GetInfo(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [Info] FROM [jcms_normal_templateproject] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return dt.Rows[0]["Info"].ToString();
			}
				// A missing row returns string.Empty here, even though the Info property itself
				// starts as null.
				return string.Empty;
		}
        /// <summary>
        /// 获得
        /// </summary>
        /// <param name="_id">主键</param>
        /// <param name="doh">数据层操作对象</param>
		public int GetIsDefault(string _id, DbOperHandler doh)
		{
			doh.Reset();
			doh.SqlCmd = "SELECT [IsDefault] FROM [jcms_normal_templateproject] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0) 
			{
				return Validator.StrToInt(dt.Rows[0]["IsDefault"].ToString(),0);
			}
				// A missing row and a stored 0 both give 0.
				return 0;
		}
        #endregion
    }
}
