/*
 * Saves each tag in a list under a channel, skipping any whose channel and title already exist in
 * the tag table.
 */
using System;
using Jalronia.DataOper;

namespace IxvaVia.DataObject
{
	/// <summary>
	/// Tag类
	/// </summary>
	public class Tag
	{
		#region 构造函数
		public Tag()
		{
		}
		#endregion

		#region 公有成员函数区
		/// <summary>
		/// 保存频道的标签,已有的不再保存
		/// </summary>
		/// <param name="channelId">频道ID</param>
		/// <param name="tags">标签列表,以空格或逗号分隔</param>
		/// <param name="doh">数据层操作对象</param>
		public void InsertTag(string channelId, string tags, DbOperHandler doh)
		{
			// Splits on spaces, ASCII commas and full-width commas and drops empty pieces, so "a,
			// b，a" gives a, b, a. The repeated a is skipped by the existence check, because the
			// first one has already been inserted.
			foreach (string tag in tags.Split(new char[] { ' ', ',', '，' }, StringSplitOptions.RemoveEmptyEntries))
			{
				doh.Reset();
				doh.ConditionExpress = "[ChannelId]=@ChannelId and [Title]=@Title";
				doh.AddConditionParameter("@ChannelId", channelId);
				doh.AddConditionParameter("@Title", tag);
				if (doh.Exist("jcms_normal_tag"))
					continue;
				doh.Reset();
				doh.AddFieldItem("ChannelId", channelId);
				doh.AddFieldItem("Title", tag);
				doh.Insert("jcms_normal_tag");
			}
		}
		#endregion
	}
}
