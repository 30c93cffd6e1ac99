<%@ Page Language="C#" Inherits="IxvaVia.Modules.Video.Admin._ajax" %>
