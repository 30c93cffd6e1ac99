/*
 * Holds the id, directory and type of one channel, loaded in a single query by GetAll. Until then
 * Id is "0" and the strings are empty.
 */
using System;
using System.Data;
using Jalronia.DataOper;
using Jalronia.Common;

namespace IxvaVia.DataObject
{
	/// <summary>
	/// Channel类
	/// </summary>
	public class Channel
	{
		#region 属性变量区
		private string m_Id = "0";
		private string m_Dir = String.Empty;
		private string m_Type = String.Empty;
		#endregion

		#region 存储器区
		public string Id
		{
			get { return m_Id; }
			set { m_Id = value; }
		}
		/// <summary>
		/// 频道目录(站点根目录下)
		/// </summary>
		public string Dir
		{
			get { return m_Dir; }
			set { m_Dir = value; }
		}
		/// <summary>
		/// 频道类型(模块名,如video,内容表为jcms_module_类型)
		/// </summary>
		public string Type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}
		#endregion

		#region 构造函数
		public Channel()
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
			doh.Reset();
			doh.SqlCmd = "SELECT * FROM [jcms_normal_channel] WHERE [Id]="+Validator.StrToInt(_id,0);
			DataTable dt = doh.GetDataTable();
			if (dt.Rows.Count>0)
			{
				DataRow dr = dt.Rows[0];
				// Id keeps the caller's text rather than the parsed number. When no row matches,
				// all three fields keep their earlier values, so a fresh object still shows Id
				// "0".
				this.Id = _id;
				this.Dir = dr["Dir"].ToString();
				this.Type = dr["Type"].ToString();
			}
		}
		#endregion
	}
}
