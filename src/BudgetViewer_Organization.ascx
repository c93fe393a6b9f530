<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.Budgeting.BudgetViewer_Organization" %>
<wx:Tree ID="trOrganization" runat="server" Rule="OnShowOrgDetails" />
<wx:UserControlContainer ID="uccOrgInfo" runat="server" />
