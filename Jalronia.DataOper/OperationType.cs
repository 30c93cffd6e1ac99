using System;

namespace Jalronia.DataOper
{
	/// <summary>
	/// 表单的操作类型
	/// </summary>
	public enum OperationType
	{
		/// <summary>
		/// 只添加
		/// </summary>
		AddOnly,
		/// <summary>
		/// 只修改
		/// </summary>
		ModifyOnly
	}

	/// <summary>
	/// 数据操作事件参数
	/// </summary>
	public class DbOperEventArgs : EventArgs
	{
		/// <summary>
		/// 新记录的Id
		/// </summary>
		public int id;

		public DbOperEventArgs(int _id)
		{
			id = _id;
		}
	}
}
