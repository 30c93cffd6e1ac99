/*
 * Member AJAX endpoint for the video channel, laid out like the admin one but based on UserCenter.
 * Page_Load reads ccid and id, calls User_Load, and dispatches list, delete and title-check
 * operations. Each handler sets _response, and Page_Load writes it once at the end. Listing goes
 * through GetContentList, whose where clause includes OwnerSql().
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

namespace IxvaVia.Modules.Video.User
{
	public class _ajax :IxvaVia.API.UserCenter 
	{

		string _operType=string.Empty;
		string _response=string.Empty;
		
		protected void Page_Load(object sender, EventArgs e)
		{
			ChannelId=Str2Str(q("ccid"));
			id=Str2Str(q("id"));
			//页面权限控制

            User_Load("", "json", true);
			_operType=q("oper");
			switch(_operType)
			{ 
				case "list":
					ajaxGetList();
					break;
				case "del":
					ajaxDel();
					break;
				case "checkname":
					ajaxCheckName();
					break;
				default:
					DefaultResponse();
					break;
			}
			// Written once after the switch; each handler only sets _response.
			Response.Write(_response);
		}
		
		/// <summary>
		/// 返回默认信息
		/// </summary>
		private void DefaultResponse()
		{
			_response="{result :\"0\",returnval :\"未知操作\"}";
		}
 
		private void ajaxCheckName()
		{
			// Same title rule as the admin endpoint: a new record (id "0") is blocked by any same
			// title in the channel, and an edit ignores its own row.
			if(this.id=="0")
			{
				doh.Reset();
				doh.ConditionExpress="[title]=@s1 and channelid="+ChannelId;	
				doh.AddConditionParameter("@s1",q("txtTitle"));								
				if(doh.Exist("jcms_module_video"))
				{
					_response="{result :\"0\",returnval :\"不可添加\"}";
					return ;		
				}
				else
				{										
					_response="{result :\"1\",returnval :\"可以添加\"}";
					return ;
				}
			}
			else
			{
				doh.Reset();
				doh.ConditionExpress="[title]=@s1 and id<>"+this.id+" and channelid="+ChannelId;	
				doh.AddConditionParameter("@s1",q("txtTitle"));									
				if(doh.Exist("jcms_module_video"))
				{
                    _response = "{result :\"0\",returnval :\"不可修改\"}";
					return ;		
				}
				else
				{
					_response="{result :\"1\",returnval :\"可以修改\"}";
					return ;
				}
			}
		}
 
        private void ajaxGetList()
        {
            User_Load("", "json");

            //获取参数
            string ClassId = Str2Str(q("cid"));
            string key = q("k");
            string field = q("f");
            string date = q("d");

            int _Page = Int_ThisPage();
            // Defaults to 20 rows per page. isPass and isTop are passed as "2" so neither one
            // filters.
            int pagesize = Str2Int(q("pagesize"), 20);

            //获取列表
            _response = GetContentList("video", ClassId, field, key, date, "2", "2", pagesize, _Page);
        }
 

 
		private void ajaxDel()
		{
            User_Load("", "json");

			// The target id is read from the posted form, and checkDel receives it with the module
			// name to produce the response text.
			string chkDelId=f("id");
            _response = checkDel(chkDelId, "video");
		}
	}
}
