/*
 * Admin edit form for one video. Page_Load checks login and the add (-01) or modify (-02) power,
 * fills the drop-downs, and ties each control to a column through WebFormHandler for the record
 * behind btnSave. chkForm is given to the handler as its validator. save_ok runs after an add or
 * modify to set IsImg and AddDate, delete the stale static pages and show the closing message.
 * btnSave_Click cleans the title and tags, cuts the summary and stores the tags.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using IxvaVia.DataObject; 
using IxvaVia.API;
using Jalronia.DataOper; 
using Jalronia.DataOper.UI;
using Jalronia.Common; 

namespace IxvaVia.Modules.Video.Admin
{
	public class _edit : AdminCenter
	{ 
		protected HtmlHead Head1;
		protected HtmlForm form1;
		protected TextBox txtAddDate;
		protected TextBox txtTitle;
		protected TextBox txtTColor;
		protected DropDownList ddlClassId;
		protected DropDownList ddlReadGroup;
		protected TextBox txtSourceFrom;
		protected TextBox txtAuthor;
		protected TextBox txtEditor;
		protected TextBox txtUserId;
		protected TextBox txtImg;
		protected System.Web.UI.WebControls.Image Image1;
		protected RadioButtonList rbtnContentTop;
		protected TextBox txtTags;
		protected TextBox txtSummary;
		protected TextBox txtPageSize;
		protected TextBox txtVideoUrl;
		protected Label lbVideoUrlMsg;
		protected CheckBox chkIsEdit;
		protected Button btnSave;

		protected void Page_Load(object sender, EventArgs e)
		{
			ChannelId=Str2Str(q("ccid"));
			// id "0" means adding a new record; otherwise id is the record being edited.
			id=Str2Str(q("id"));
            //页面权限控制,后缀-01表示添加权限,后缀-02表示修改权限
            if (id == "0")
                Admin_Load(ChannelId + "-01", "html", true);
            else
                Admin_Load(ChannelId + "-02", "html", true);

			//这里写页面代码
            txtEditor.Text = MasterName;

			// Clicking the thumbnail opens the upload window for this channel.
			this.Image1.Attributes.Add("onclick","WinFullOpen('/cmsfile/admin/video2thumb/upload.aspx?ccid="+ChannelId+"');");

            // Must follow Admin_Load, which opened doh; the lists are bound only on first load.
            getEditDropDownList(ref ddlClassId, ref ddlReadGroup);


			doh.Reset();
			//通过这个控件进行数据初始化
            WebFormHandler myContentBind = new WebFormHandler(doh, "jcms_module_video", btnSave);
			myContentBind.AddBind(txtTitle,"Title",true);
			myContentBind.AddBind(txtTColor,"TColor",true);
			myContentBind.AddBind(ddlClassId,"ClassId",false);
            myContentBind.AddBind(ddlReadGroup, "ReadGroup", false);
			myContentBind.AddBind(txtSourceFrom,"SourceFrom",true);
			myContentBind.AddBind(txtAuthor,"Author",true);
			myContentBind.AddBind(txtEditor,"Editor",true);
			myContentBind.AddBind(txtUserId,"UserId",false);
			myContentBind.AddBind(txtTags,"Tags",true);
			myContentBind.AddBind(txtImg,"Img",true);
			myContentBind.AddBind(rbtnContentTop,"SelectedValue","IsTop",false);
			myContentBind.AddBind(chkIsEdit,"1","IsPass",false);
			myContentBind.AddBind(txtPageSize,"PageSize",false); 
			myContentBind.AddBind(txtSummary,"Summary",true);
			// The record's ChannelId comes from the page's ChannelId field, which was taken from
			// ccid.
			myContentBind.AddBind(ref ChannelId,"ChannelId",false);
			myContentBind.AddBind(txtAddDate,"AddDate",true);
            myContentBind.AddBind(txtVideoUrl, "VideoUrl", true); 

			if(this.id=="0")
			{
				myContentBind.Mode=OperationType.AddOnly;
				// New records start marked as passed and stamped with the current time, only on
				// first display so that posted values are not overwritten.
				if(!IsPostBack) chkIsEdit.Checked=true;
				if(!IsPostBack) txtAddDate.Text=staticFunction.GetNow("time");
			}
			else
			{
				// id already went through Str2Str, so the condition text always holds a number.
				myContentBind.ConditionExpress="id="+id;
				myContentBind.Mode=OperationType.ModifyOnly;
			}
            myContentBind.BindBeforeModifyOk += new EventHandler(bind_ok);
			myContentBind.AddOk+=new EventHandler(save_ok);
            myContentBind.ModifyOk += new EventHandler(save_ok);
            myContentBind.validator = new WebFormHandler.Validator(chkForm);
		} 
		
		/// <summary>
		///  绑定后的处理
		/// </summary> 
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void bind_ok(object sender, EventArgs e)
		{
		}
 
		/// <summary>
		/// 表单验证回调
		/// </summary>
		/// <returns></returns>
        protected bool chkForm()
        {
            // Page.IsValid reflects the page's validator controls; any failure there stops the
            // check first.
            if (!this.Page.IsValid)
            {
                return false;
            }

            // An empty video URL is rejected, with a message shown in the label beside the field.
            if (txtVideoUrl.Text.Length == 0)
            {
                lbVideoUrlMsg.Text = "请填写视频地址!";
                return false;
            }
            return true;
		}
 
		/// <summary>
		/// 保存后的处理
		/// </summary> 
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void save_ok(object sender, EventArgs e)
		{ 
			// After an add, the new record's id comes from the event args, so the update and file
			// cleanup below target it.
			if(this.id=="0")
			{
				DbOperEventArgs de=(DbOperEventArgs)e;
				this.id=de.id.ToString(); 
			} 
			doh.Reset();
			doh.ConditionExpress="id=@id";
			doh.AddConditionParameter("@id",this.id);
			// IsImg records whether an image path was entered.
			if(txtImg.Text!="")
			doh.AddFieldItem("IsImg","1");
			else
			doh.AddFieldItem("IsImg","0");
			doh.AddFieldItem("AddDate",txtAddDate.Text);
			doh.Update("jcms_module_video");

            // Deletes every static page of this content, so no page built from the old data stays
            // on disk.
            DeleteContentFile(this.id);
			// FinalMessage ends the response, so nothing runs after this.
			FinalMessage("成功保存","/cmsfile/admin/otherpage/close.htm",0);  
		}



        protected void btnSave_Click(object sender, EventArgs e)
        {
            //在这里做数据格式陷井处理
            txtTitle.Text = Strings.SafetyStr(txtTitle.Text);
            // The summary is capped at 200 characters.
            txtSummary.Text = GetCutString(txtSummary.Text, 200);

            txtTags.Text = Strings.SafetyStr(txtTags.Text);
            Tag tag = new Tag();
            // Tags go to the channel's tag table here; InsertTag skips the ones already stored.
            tag.InsertTag(this.ChannelId, txtTags.Text, this.doh);
        }
	}
}
