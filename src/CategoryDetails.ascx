<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.Budgeting.CategoryDetails" %>
<wx:EditBox ID="ebAllocAmount" runat="server" Label="Allocation" ReadOnly="true" />
<wx:EditBox ID="ebExpend" runat="server" Label="Expenditures" ReadOnly="true" />
<wx:EditBox ID="ebAvailable" runat="server" Label="Available" ReadOnly="true" />
<wx:EditBox ID="ebChildAlloc" runat="server" Label="Child allocations" ReadOnly="true" />
<p>
  <wx:Label ID="lbAlloc" runat="server" Text="Specify allocation" Rule="OnSpecifyAllocation" />
  <wx:Label ID="lbBudget" runat="server" Text="Budget numbers" Rule="OnSpecifyBudgetNum" />
  <wx:Label ID="lbHistory" runat="server" Text="Allocation history" Rule="OnViewAllocHistory" />
</p>
<wx:Grid ID="gBudgetNumbers" runat="server" Title="Budget numbers">
  <wx:GridColumn ID="gcKey" runat="server" IsKey="true" Hidden="true" />
  <wx:GridColumn ID="gcNumber" runat="server" Text="Budget number" />
  <wx:GridColumn ID="gcPrimary" runat="server" Text="Primary" />
</wx:Grid>
