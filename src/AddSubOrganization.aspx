<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.Budgeting.AddSubOrganization" %>
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="button1" runat="server" Text="Save" Rule="SaveSubOrgNode" />
</wx:NavigationBar>
<wx:GroupBox ID="GroupBox1" runat="server" Title="Organization">
  <wx:EditBox ID="ebOrgID" runat="server" Label="Organization ID" Bind="OrganizationID" CompListID="BudgetOrganization" />
  <wx:EditBox ID="ebDescription" runat="server" Label="Description" Bind="Description" CompListID="BudgetOrganization" />
</wx:GroupBox>
