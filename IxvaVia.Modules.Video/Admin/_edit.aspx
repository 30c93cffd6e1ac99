<%@ Page Language="C#" Inherits="IxvaVia.Modules.Video.Admin._edit" ValidateRequest="false" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>视频</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>标题</td><td><asp:TextBox ID="txtTitle" runat="server" Columns="50" /> 颜色 <asp:TextBox ID="txtTColor" runat="server" Columns="8" /></td></tr>
<tr><td>栏目</td><td><asp:DropDownList ID="ddlClassId" runat="server" /> 阅读权限 <asp:DropDownList ID="ddlReadGroup" runat="server" /></td></tr>
<tr><td>来源</td><td><asp:TextBox ID="txtSourceFrom" runat="server" /> 作者 <asp:TextBox ID="txtAuthor" runat="server" /></td></tr>
<tr><td>编辑</td><td><asp:TextBox ID="txtEditor" runat="server" /> 会员ID <asp:TextBox ID="txtUserId" runat="server" Columns="6" /></td></tr>
<tr><td>缩略图</td><td><asp:TextBox ID="txtImg" runat="server" Columns="50" /> <asp:Image ID="Image1" runat="server" AlternateText="上传缩略图" /></td></tr>
<tr><td>置顶</td><td><asp:RadioButtonList ID="rbtnContentTop" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td>标签</td><td><asp:TextBox ID="txtTags" runat="server" Columns="50" /> 以空格或逗号分隔</td></tr>
<tr><td>摘要</td><td><asp:TextBox ID="txtSummary" runat="server" TextMode="MultiLine" Columns="60" Rows="4" /></td></tr>
<tr><td>分页大小</td><td><asp:TextBox ID="txtPageSize" runat="server" Columns="6" /></td></tr>
<tr><td>视频地址</td><td><asp:TextBox ID="txtVideoUrl" runat="server" Columns="80" /> 多个地址以|||分隔 <asp:Label ID="lbVideoUrlMsg" runat="server" /></td></tr>
<tr><td>添加时间</td><td><asp:TextBox ID="txtAddDate" runat="server" /> <asp:CheckBox ID="chkIsEdit" runat="server" Text="已审核" /></td></tr>
<tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></td></tr>
</table>
</form>
</body>
</html>
