<%@ Application Inherits="TORRADOR.ExpenseLogger.WebUI.MvcApplication" Language="C#" %>
