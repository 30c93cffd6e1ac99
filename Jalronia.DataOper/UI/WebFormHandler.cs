/*
 * Binds page controls, or fixed values, to the columns of one table row through a shared
 * DbOperHandler. The constructor hooks the page's LoadComplete event and the button's Click event.
 * On first load in ModifyOnly mode, the row matching ConditionExpress is read into the controls.
 * On click, the bound values are inserted or updated. Bindings must be added before these events
 * fire, and their order sets the field order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Jalronia.DataOper.UI
{
	/// <summary>
	/// 表单与数据表记录的绑定类:修改时首次打开页面把记录读入控件,点击按钮时把控件的值保存到记录
	/// </summary>
	public class WebFormHandler
	{
		/// <summary>
		/// 表单验证回调,返回false时不保存
		/// </summary>
		public delegate bool Validator();

		#region 属性变量区
		private class Bind
		{
			public object Control;
			public string Property;
			public string Column;
			public bool IsString;
			/// <summary>
			/// Value holds the fixed value for a binding that has no control, and for a CheckBox,
			/// Property holds the value saved when it is checked.
			/// </summary>
			public string Value;
		}
		private DbOperHandler m_doh;
		private string m_TableName;
		private List<Bind> m_Binds = new List<Bind>();
		private OperationType m_Mode = OperationType.AddOnly;
		private string m_ConditionExpress = string.Empty;
		/// <summary>
		/// 表单验证回调
		/// </summary>
		public Validator validator;
		/// <summary>
		/// 修改时记录读入控件后触发
		/// </summary>
		public event EventHandler BindBeforeModifyOk;
		/// <summary>
		/// 添加成功后触发,参数为DbOperEventArgs
		/// </summary>
		public event EventHandler AddOk;
		/// <summary>
		/// 修改成功后触发
		/// </summary>
		public event EventHandler ModifyOk;
		#endregion

		#region 存储器区
		/// <summary>
		/// 操作类型
		/// </summary>
		public OperationType Mode
		{
			get { return m_Mode; }
			set { m_Mode = value; }
		}
		/// <summary>
		/// 修改时的条件表达式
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
		/// <param name="doh">数据库操作对象</param>
		/// <param name="tableName">表名</param>
		/// <param name="btn">保存按钮</param>
		public WebFormHandler(DbOperHandler doh, string tableName, Button btn)
		{
			m_doh = doh;
			m_TableName = tableName;
			btn.Page.LoadComplete += new EventHandler(Page_LoadComplete);
			btn.Click += new EventHandler(btn_Click);
		}
		#endregion

		#region 公有成员函数区
		/// <summary>
		/// 绑定控件(文本框为Text,列表为SelectedValue)
		/// </summary>
		public void AddBind(Control ctl, string column, bool isString)
		{
			// Controls that derive from ListControl bind SelectedValue, and all others bind Text.
			AddBind(ctl, ctl is ListControl ? "SelectedValue" : "Text", column, isString);
		}
		/// <summary>
		/// 绑定控件的属性;CheckBox时第二个参数为选中时保存的值
		/// </summary>
		public void AddBind(Control ctl, string property, string column, bool isString)
		{
			m_Binds.Add(new Bind { Control = ctl, Property = property, Column = column, IsString = isString });
		}
		/// <summary>
		/// 绑定一个变量的值(只用于保存)
		/// </summary>
		public void AddBind(ref string value, string column, bool isString)
		{
			m_Binds.Add(new Bind { Value = value, Column = column, IsString = isString });
		}
		#endregion

		#region 私有成员函数区
		private void Page_LoadComplete(object sender, EventArgs e)
		{
			// Postbacks and non-modify modes skip loading, so values the user has entered are not
			// replaced by the stored row.
			if (((Page)sender).IsPostBack || m_Mode != OperationType.ModifyOnly)
				return;
			// Reset clears state left by earlier operations before the SELECT is set.
			m_doh.Reset();
			m_doh.SqlCmd = "SELECT * FROM [" + m_TableName + "] WHERE " + m_ConditionExpress;
			DataTable dt = m_doh.GetDataTable();
			// When no row matches, the controls stay unchanged and BindBeforeModifyOk is not
			// raised.
			if (dt.Rows.Count == 0)
				return;
			foreach (Bind b in m_Binds)
			{
				if (b.Control == null)
					continue;
				string v = dt.Rows[0][b.Column].ToString();
				if (b.Control is CheckBox)
					((CheckBox)b.Control).Checked = (v == b.Property);
				else
					b.Control.GetType().GetProperty(b.Property).SetValue(b.Control, v, null);
			}
			if (BindBeforeModifyOk != null)
				BindBeforeModifyOk(this, EventArgs.Empty);
		}

		private void btn_Click(object sender, EventArgs e)
		{
			if (validator != null && !validator())
				return;
			m_doh.Reset();
			foreach (Bind b in m_Binds)
			{
				string v = b.Value;
				if (b.Control is CheckBox)
					v = ((CheckBox)b.Control).Checked ? b.Property : "0";
				else if (b.Control != null)
					v = b.Control.GetType().GetProperty(b.Property).GetValue(b.Control, null).ToString();
				// Non-string columns are passed through Validator.StrToInt with a default of 0.
				m_doh.AddFieldItem(b.Column, b.IsString ? (object)v : Jalronia.Common.Validator.StrToInt(v, 0));
			}
			// Any mode other than AddOnly updates the rows that match ConditionExpress.
			if (m_Mode == OperationType.AddOnly)
			{
				// AddOk carries the new row id in DbOperEventArgs.
				int id = m_doh.Insert(m_TableName);
				if (AddOk != null)
					AddOk(this, new DbOperEventArgs(id));
			}
			else
			{
				// This is needed because Reset cleared the handler's condition.
				m_doh.ConditionExpress = m_ConditionExpress;
				m_doh.Update(m_TableName);
				if (ModifyOk != null)
					ModifyOk(this, EventArgs.Empty);
			}
		}
		#endregion
	}
}
