<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.Budgeting.BudgetViewer_Category" %>
<wx:Tree ID="trCategory" runat="server" Rule="OnShowCategoryDetails" />
<wx:UserControlContainer ID="uccCategoryInfo" runat="server" />
