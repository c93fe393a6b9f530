<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.Budgeting.DuplicateBudget" %>
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="button1" runat="server" Text="Duplicate" Rule="OnDuplicate" />
</wx:NavigationBar>
<wx:GroupArea ID="GACreateBudget" runat="server" Title="New budget">
  <wx:EditBox ID="ebBudgetID" runat="server" Label="Budget ID" Bind="BudgetID" />
  <wx:EditBox ID="ebDescription" runat="server" Label="Description" Bind="Description" />
  <wx:EditBox ID="ebStartDate" runat="server" Label="Start date" Bind="StartDate" Type="Date" />
  <wx:EditBox ID="ebEndDate" runat="server" Label="End date" Bind="EndingDate" Type="Date" />
  <wx:EditBox ID="ebOrgName" runat="server" Label="Organization name" />
  <wx:HTMLComments ID="ebComments" runat="server" Label="Comments" Bind="Comments" />
</wx:GroupArea>
<wx:Label ID="Label1" runat="server" Text="Copy:" />
<wx:RadioButtonArray ID="rbaOptions" runat="server">
  <wx:CheckBox ID="chkAllocation" runat="server" Text="Allocations" />
  <wx:CheckBox ID="chkBudgetNumbers" runat="server" Text="Budget numbers" />
  <wx:CheckBox ID="chkEmployeeAccess" runat="server" Text="Employee access" />
</wx:RadioButtonArray>
