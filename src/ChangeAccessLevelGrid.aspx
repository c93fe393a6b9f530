<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.Budgeting.ChangeAccessLevelGrid" %>
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="btnSave" runat="server" Text="Save" Rule="__save" />
</wx:NavigationBar>
<wx:GroupBox ID="gbAccess" runat="server" Title="Employee access">
  <wx:Grid ID="gAccess" runat="server" Bind="Authorizations" Editable="true">
    <wx:GridColumn ID="gcKey" runat="server" Bind="OrganizationAuthorizationKey" IsKey="true" Hidden="true" />
    <wx:GridColumn ID="gcBudget" runat="server" Text="Employee ID" Bind="Employee" />
    <wx:GridColumn ID="gcDesc" runat="server" Text="Access (V view, C change)" Bind="Access" />
    <wx:GridColumn ID="gcOrgKey" runat="server" Bind="OrganizationHeirarchy.OrganizationHeirarchyKey" Hidden="true" />
    <wx:GridColumn ID="gcBgtKey" runat="server" Bind="BudgetDefinition.BudgetDefinitionKey" Hidden="true" />
  </wx:Grid>
</wx:GroupBox>
