<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.Budgeting.BudgetViewer_Comments" %>
<wx:HTMLComments ID="HTMLComments1" runat="server" Label="Comments" Bind="Comments" />
