/*
 * Serves one video content item: it checks the item id and channel, confirms the item is approved,
 * readable and filed under a live class, then either writes freshly rendered HTML or redirects to
 * a stored static copy. Page_Load runs the checks and picks the mode, GetContentStr renders the
 * page, and replaceSingleVideo with JsStringEncode turn the stored clip list into script array
 * assignments. Every query on the shared doh helper starts with doh.Reset(). Each failed check
 * writes a message and ends the response, so the steps after it never run.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using Jalronia.DataOper;
using Jalronia.DataOper.UI;
using IxvaVia.API;
using Jalronia.Common;

namespace IxvaVia.Modules.Video.Controls
{
	public class _content : IxvaVia.API.FrontHtml
	{ 
		protected Label lblId;

		protected void Page_Unload(object sender, System.EventArgs e)
		{
            SavePageLog(2);
		}
 
		protected void Page_Load(object sender, System.EventArgs e)
		{ 
            Server.ScriptTimeout = 8;
			
			int _currentPage=Int_ThisPage();
			string ContentId=Str2Str(q("id"));
			if(ContentId=="0")
			{
                FinalMessage("参数错误!", site.Dir, 0, 8);
				Response.End();
			}
            // If the label still holds its unreplaced placeholder, the channel comes from the
            // query string; otherwise the value fixed in the label is used.
            string ChannelId = lblId.Text == "{$ChannelId}" ? Str2Str(q("ChannelId")) : lblId.Text;
			if(!(Validator.IsNumeric(ChannelId)&&ChannelId!="0"))
			{ 
                FinalMessage("参数错误!", site.Dir, 0, 8);
				Response.End();
			}
			TemplateEngine te=new TemplateEngine(doh,ChannelId);
 
            doh.Reset();
            // The item must be approved (IsPass=1) in this channel; only the class and add date
            // are needed here, for the permission check, the class check and the static path.
            doh.SqlCmd = "SELECT [Id],[ClassId],[AddDate] FROM [jcms_module_" + te.Channel.Type + "] WHERE [ChannelId]=" + ChannelId + " and [IsPass]=1 and [Id]=" + ContentId;
			DataTable dt=doh.GetDataTable();  
            if (dt.Rows.Count == 0)
            {
                FinalMessage("内容不存在或已被删除/转移!", site.Dir, 0, 8);
                Response.End();
            }

			if(!te.CanReadContent(ContentId,dt.Rows[0]["ClassId"].ToString()))
			{ 
                FinalMessage("阅读权限不足!", site.Dir, 0, 8);
				Response.End();
			}

            //查看内容是否存在和是否转入错误的栏目
            doh.Reset();
            // The item's class must be in the same channel with IsOut=0, which catches items moved
            // into a wrong class.
            doh.SqlCmd = "SELECT Id FROM [jcms_normal_class] WHERE [IsOut]=0 AND [ChannelId]=" + ChannelId + " and [Id]=" + dt.Rows[0]["ClassId"].ToString();
            if (doh.GetDataTable().Rows.Count == 0)
            {
                FinalMessage("内容所属栏目有误!", site.Dir, 0, 8);
                Response.End();
            }
            
            string addDate = dt.Rows[0]["AddDate"].ToString();
			dt.Clear();
			dt.Dispose();

			int CreatePages=int.Parse(XmlCOM.ReadConfig("/cmsfile/config/config","CreatePages"));

			// Pages past CreatePages are always rendered live; with CreatePages 3, page 4 is
			// written straight to the response and never stored.
			if((!site.IsHtml)||(_currentPage>CreatePages))
			{ 
				te.IsHtml=false;
                string ReturnHtml = GetContentStr(te, ChannelId, ContentId, _currentPage);
				Response.Write(ReturnHtml);
			} 
			else
			{
				te.IsHtml=true;

				// The add date picks a "yyyy-MM" folder; type "video", id 15, page 2 and StaticExt
				// ".html" give the file name "video15_2.html", and pgCacheUrl below must build the
				// same name.
				string pgCachePath=Request.PhysicalApplicationPath+"\\"
					+te.Channel.Dir+"\\"
					+te.Channel.Type+"\\"
					+Convert.ToDateTime(addDate).ToString("yyyy-MM")+"\\"
					+te.Channel.Type+ContentId+"_"+_currentPage+site.StaticExt;

                //静态页面的访问路径,不含Request.PhysicalApplicationPath
                string pgCacheUrl = site.Dir
                    + te.Channel.Dir + "/"
                    + te.Channel.Type + "/"
                    + Convert.ToDateTime(addDate).ToString("yyyy-MM") + "/"
                   + te.Channel.Type + ContentId + "_" + _currentPage + site.StaticExt;

                // This relative path is pgCachePath without the application root; the folder must
                // exist before the file is saved.
                DirFile.CreateDir(te.Channel.Dir+"/"+te.Channel.Type+"/"+Convert.ToDateTime(addDate).ToString("yyyy-MM"));//建目录
				// An existing file is reused as it is, so later edits to the item only appear once
				// that file is gone.
				if(!File.Exists(pgCachePath))//如果网页不存在则生成网页
				{
                    string PageStr = GetContentStr(te, ChannelId, ContentId, _currentPage); 
					
					SaveHtmlFile(PageStr,pgCachePath);
				}
                RedirectUrl(pgCacheUrl);//页面重定向
			} 
		}
 

        private void replaceSingleVideo(DataTable dt, ref string PageStr, ref ArrayList ContentList)
        {
            //替换数组
            string Content = dt.Rows[0]["VideoUrl"].ToString().Replace("|||", "\r");
            // "a.flv|||b.flv|||" yields two entries; any "\r" already in the data also splits an
            // entry, and empty pieces are dropped.
            string[] arryVideo = Content.Split(new string[] { "\r" }, StringSplitOptions.RemoveEmptyEntries);
            int PageSize = Convert.ToInt32(dt.Rows[0]["PageSize"].ToString());

            string strArryVideo = string.Empty;
            for (int j = 0; j < arryVideo.Length; j++)
            {
                // Script arrays are numbered from 1, so the first clip is videoarr[1].
                strArryVideo +=
                    "videoarr[" + (j + 1) + "] = \"" + JsStringEncode(arryVideo[j]) + "\";\r\ntextarr[" + (j + 1) + "] = \"片段" + (j + 1) + "\";\r\n";
            }

            // The whole script is a single list entry, so it forms one page.
            ContentList.Add(strArryVideo);
        }

        private static string JsStringEncode(string s)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
            foreach (char c in s)
            {
                if (c < 0x20 || c == '"' || c == '\'' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

		protected string GetContentStr(TemplateEngine te,string ChannelId,string ContentId,int _currentPage)
		{
            string PageStr = string.Empty;

			doh.Reset();
            doh.SqlCmd = "SELECT * FROM [jcms_module_" + te.Channel.Type + "] WHERE [ChannelId]=" + ChannelId + " and [IsPass]=1 and [Id]=" + ContentId;
			DataTable dtCont=doh.GetDataTable();

            ArrayList ContentList = new ArrayList(); //分页内容列表

            //栏目模板


            GetChannel_Content(te, dtCont, ref PageStr, ref ContentList, 0);

            //替换标签(在栏目模板生成后进行替换)
            te.ReplaceContentTag(ref PageStr, ContentId);

			//内容模板1
			ContentList.Add(PageStr); 
 

            replaceSingleVideo(dtCont, ref PageStr, ref ContentList);



			dtCont.Clear();
			dtCont.Dispose();

                
			// The page number is capped at the last entry; with two entries, a request for page 5
			// shows page 1.
			if(ContentList.Count-1<_currentPage)
				_currentPage=ContentList.Count-1;

            // Entry 0 is the rendered template; its {$Content} slot takes the chosen entry, and
            // the page bar counts every entry after the template as a page.
            return ContentList[0].ToString().Replace("{$Content}", ContentList[_currentPage].ToString()).Replace("{$_getPageBar()}", getPageBar(0, "html", 2, ContentList.Count - 1, 1, _currentPage, Go2View(-1, site.IsHtml, ChannelId, ContentId)));		
		}
 
	}
}
