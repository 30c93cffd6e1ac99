<%@ Page Language="C#" Inherits="IxvaVia.Modules.Video.User._ajax" %>
