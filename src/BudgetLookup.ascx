<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.Budgeting.BudgetLookup" %>
<wx:SearchGridLayout ID="SearchGridLayout1" runat="server" Title="Budget Lookup">
  <wx:GroupBox ID="GroupBox1" runat="server" Title="Criteria">
    <wx:EditBox ID="ebBudgetID" runat="server" Label="Budget ID" CommonID="Budget.BudgetID" />
    <wx:EditBox ID="ebDescription" runat="server" Label="Description" CommonID="Budget.Description" />
    <wx:CheckBox ID="cbEffOnly" runat="server" Text="Effective only" />
  </wx:GroupBox>
  <wx:NavigationBar ID="NavigationBar1" runat="server">
    <wx:Button ID="button1" runat="server" Text="Search" Rule="OnSearch" />
    <wx:Button ID="button2" runat="server" Text="Delete" Rule="OnDeleteBudget" />
  </wx:NavigationBar>
  <wx:Grid ID="gBudgets" runat="server" Title="Budgets" SelectRows="true" InfoViewer="Welririx.Budgeting.BudgetInfoViewerApplet">
    <wx:GridColumn ID="gcContractKey" runat="server" Bind="Budget.BudgetDefinitionKey" IsKey="true" Hidden="true" />
    <wx:GridColumn ID="gcID" runat="server" Text="Budget ID" Bind="Budget.BudgetID" LinkRule="OnOpenRecord" />
    <wx:GridColumn ID="gcDescription" runat="server" Text="Description" Bind="Budget.Description" />
    <wx:GridColumn ID="gcEffective" runat="server" Text="Effective" Bind="Budget.StartDate" />
    <wx:GridColumn ID="gcExpire" runat="server" Text="Expires" Bind="Budget.EndingDate" />
  </wx:Grid>
</wx:SearchGridLayout>
