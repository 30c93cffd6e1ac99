/*
 * Runs simple table operations on a SQLite database file, opening and closing a new connection for
 * each statement. Callers set ConditionExpress with named condition parameters and add field
 * name/value pairs. Insert, Update, Delete, Exist and GetValues build SQL from this state, and all
 * of them go through Execute, which attaches every stored parameter. The state stays in place
 * across calls until Reset, so a reused object needs Reset before each new operation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;

namespace Jalronia.DataOper
{
	/// <summary>
	/// 数据库操作类(SQLite),每次操作打开并关闭一次连接
	/// </summary>
	public class DbOperHandler
	{
		#region 属性变量区
		private string m_ConnStr;
		private string m_SqlCmd = string.Empty;
		private string m_ConditionExpress = string.Empty;
		/// <summary>
		/// Condition parameter names must match the placeholders written into ConditionExpress.
		/// </summary>
		private List<SqliteParameter> m_Conditions = new List<SqliteParameter>();
		private List<KeyValuePair<string, object>> m_Fields = new List<KeyValuePair<string, object>>();
		#endregion

		#region 存储器区
		/// <summary>
		/// 要执行的SQL语句(GetDataTable使用)
		/// </summary>
		public string SqlCmd
		{
			get { return m_SqlCmd; }
			set { m_SqlCmd = value; }
		}
		/// <summary>
		/// 条件表达式(不含WHERE)
		/// </summary>
		public string ConditionExpress
		{
			get { return m_ConditionExpress; }
			set { m_ConditionExpress = value; }
		}
		#endregion

		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="dbFile">数据库文件的物理路径</param>
		public DbOperHandler(string dbFile)
		{
			m_ConnStr = "Data Source=" + dbFile + ";Version=3;Default Timeout=30";
		}
		#endregion

		#region 公有成员函数区
		/// <summary>
		/// 清除SQL语句、条件、参数和字段
		/// </summary>
		public void Reset()
		{
			m_SqlCmd = string.Empty;
			m_ConditionExpress = string.Empty;
			m_Conditions.Clear();
			m_Fields.Clear();
		}
		/// <summary>
		/// 添加条件参数
		/// </summary>
		public void AddConditionParameter(string name, object value)
		{
			m_Conditions.Add(new SqliteParameter(name, value));
		}
		/// <summary>
		/// 添加要插入或更新的字段
		/// </summary>
		public void AddFieldItem(string name, object value)
		{
			m_Fields.Add(new KeyValuePair<string, object>(name, value));
		}
		/// <summary>
		/// 执行SqlCmd,返回结果表
		/// </summary>
		public DataTable GetDataTable()
		{
			DataTable dt = new DataTable();
			// The reader is closed before Execute disposes the connection, and the delegate
			// returns null because the table is filled through the captured dt.
			Execute(m_SqlCmd, delegate(SqliteCommand cmd) { using (SqliteDataReader r = cmd.ExecuteReader()) dt.Load(r); return null; });
			return dt;
		}
		/// <summary>
		/// 是否存在符合条件的记录
		/// </summary>
		/// <param name="tableName">表名</param>
		public bool Exist(string tableName)
		{
			// Convert.ToInt32 narrows the COUNT(*) result, and any count above zero gives true.
			return Convert.ToInt32(Execute("SELECT COUNT(*) FROM [" + tableName + "]" + Where(), Scalar)) > 0;
		}
		/// <summary>
		/// 获得第一条符合条件的记录的字段值,没有记录时返回null
		/// </summary>
		/// <param name="tableName">表名</param>
		/// <param name="fields">字段列表,如"Info"或"[Id],[Title]"</param>
		public object[] GetValues(string tableName, string fields)
		{
			// Overwrites SqlCmd. For example, fields "[Id],[Title]" give a two-element array taken
			// from the first matching row.
			m_SqlCmd = "SELECT " + fields + " FROM [" + tableName + "]" + Where() + " LIMIT 1";
			DataTable dt = GetDataTable();
			return dt.Rows.Count > 0 ? dt.Rows[0].ItemArray : null;
		}
		/// <summary>
		/// 插入记录(AddFieldItem添加的字段)
		/// </summary>
		/// <param name="tableName">表名</param>
		/// <returns>新记录的Id</returns>
		public int Insert(string tableName)
		{
			string names = string.Empty, values = string.Empty;
			for (int i = 0; i < m_Fields.Count; i++)
			{
				names += (i > 0 ? "," : "") + "[" + m_Fields[i].Key + "]";
				values += (i > 0 ? "," : "") + "@_f" + i;
			}
			// With fields Title and Hits on table News this runs INSERT INTO [News]
			// ([Title],[Hits]) VALUES (@_f0,@_f1);SELECT last_insert_rowid(), and the scalar
			// returned is the new row id.
			return Convert.ToInt32(Execute("INSERT INTO [" + tableName + "] (" + names + ") VALUES (" + values + ");SELECT last_insert_rowid()", Scalar));
		}
		/// <summary>
		/// 更新符合条件的记录(AddFieldItem添加的字段)
		/// </summary>
		/// <param name="tableName">表名</param>
		/// <returns>更新的记录数</returns>
		public int Update(string tableName)
		{
			string sets = string.Empty;
			for (int i = 0; i < m_Fields.Count; i++)
				sets += (i > 0 ? "," : "") + "[" + m_Fields[i].Key + "]=@_f" + i;
			// When ConditionExpress is empty no WHERE is added, so every row is updated.
			return (int)Execute("UPDATE [" + tableName + "] SET " + sets + Where(), NonQuery);
		}
		/// <summary>
		/// 删除符合条件的记录
		/// </summary>
		/// <param name="tableName">表名</param>
		/// <returns>删除的记录数</returns>
		public int Delete(string tableName)
		{
			// As with Update, an empty condition deletes every row in the table.
			return (int)Execute("DELETE FROM [" + tableName + "]" + Where(), NonQuery);
		}
		#endregion

		#region 私有成员函数区
		private string Where()
		{
			return m_ConditionExpress == "" ? "" : " WHERE " + m_ConditionExpress;
		}
		private static object Scalar(SqliteCommand cmd) { return cmd.ExecuteScalar(); }
		private static object NonQuery(SqliteCommand cmd) { return cmd.ExecuteNonQuery(); }
		/// <summary>
		/// 带上条件参数和字段参数执行一条SQL语句
		/// </summary>
		private object Execute(string sql, Func<SqliteCommand, object> run)
		{
			using (SqliteConnection conn = new SqliteConnection(m_ConnStr))
			using (SqliteCommand cmd = new SqliteCommand(sql, conn))
			{
				foreach (SqliteParameter p in m_Conditions)
					cmd.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value));
				// All condition and field parameters are attached to every statement, whether or
				// not its SQL uses them.
				for (int i = 0; i < m_Fields.Count; i++)
					cmd.Parameters.Add(new SqliteParameter("@_f" + i, m_Fields[i].Value));
				conn.Open();
				return run(cmd);
			}
		}
		#endregion
	}
}
