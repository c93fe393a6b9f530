<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.Budgeting.AddBudgetNumberChanges" %>
<wx:GroupBox ID="gbBudget" runat="server" Title="Budget numbers">
  <wx:Grid ID="gBudgets" runat="server" AddRule="OnAddBudgetNumber" DeleteRule="OnDeleteBudgetNumber" PopupRule="OnBudgetNumberPopup">
    <wx:GridColumn ID="gcKey" runat="server" Bind="ExpenditureNumberKey" IsKey="true" Hidden="true" />
    <wx:GridColumn ID="gcBudget" runat="server" Text="Budget number" Bind="BudgetNumber.Code" />
    <wx:GridColumn ID="gcDesc" runat="server" Text="Description" Bind="BudgetNumber.Description" ReadOnly="true" />
    <wx:GridColumn ID="gcBNKey" runat="server" Bind="BudgetNumber.BudgetNumberKey" Hidden="true" />
  </wx:Grid>
</wx:GroupBox>
