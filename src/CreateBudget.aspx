<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.Budgeting.CreateBudget" %>
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="button1" runat="server" Text="Save" Rule="OnSaveBudget" />
</wx:NavigationBar>
<wx:GroupArea ID="GACreateBudget" runat="server" Title="Create Budget">
  <wx:EditBox ID="ebBudgetID" runat="server" Label="Budget ID" Bind="BudgetID" />
  <wx:EditBox ID="ebDescription" runat="server" Label="Description" Bind="Description" />
  <wx:EditBox ID="ebStartDate" runat="server" Label="Start date" Bind="StartDate" Type="Date" />
  <wx:EditBox ID="ebEndDate" runat="server" Label="End date" Bind="EndingDate" Type="Date" />
  <wx:EditBox ID="ebOrgName" runat="server" Label="Organization name" />
</wx:GroupArea>
