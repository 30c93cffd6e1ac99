<%@ Control Language="C#" Inherits="IxvaVia.Modules.Video.Controls._content" %><asp:Label ID="lblId" runat="server" Text="{$ChannelId}" Visible="false" />
