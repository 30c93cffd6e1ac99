<%@ Page Language="C#" %><%@ Register TagPrefix="ixva" TagName="content" Src="~/modules/video/Controls/_content.ascx" %><ixva:content runat="server" />
