<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.Budgeting.BudgetInfoViewer" %>
<wx:NavigationBar ID="navBar" runat="server">
  <wx:Button ID="button1" runat="server" Text="Save" Rule="OnUpdateBudget" />
  <wx:Button ID="button2" runat="server" Text="Duplicate" Rule="OnDuplicateBudget" />
  <wx:Button ID="button3" runat="server" Text="Previous" Rule="OnPreviousRecord" />
  <wx:Button ID="btnNext" runat="server" Text="Next" Rule="OnNextRecord" />
</wx:NavigationBar>
<wx:GroupArea ID="GABudget" runat="server" Title="Budget">
  <wx:EditBox ID="ebBudgetID" runat="server" Label="Budget ID" Bind="BudgetID" ReadOnly="true" />
  <wx:EditBox ID="ebDescription" runat="server" Label="Description" Bind="Description" />
  <wx:EditBox ID="ebStartDate" runat="server" Label="Start date" Bind="StartDate" Type="Date" />
  <wx:EditBox ID="ebEndDate" runat="server" Label="End date" Bind="EndingDate" Type="Date" />
</wx:GroupArea>
<wx:TabPane ID="tpBudget" runat="server">
  <wx:TabPage ID="tpgOrganization" runat="server" Text="Organizational Hierarchy" SwapRule="SwapRule_Organization" />
  <wx:TabPage ID="tpgCategory" runat="server" Text="Categories" SwapRule="OnSelectCategoryTree" />
  <wx:TabPage ID="tpgComments" runat="server" Text="Comments" SwapRule="SwapRule_Comments" />
</wx:TabPane>
