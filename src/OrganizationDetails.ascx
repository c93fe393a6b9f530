<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.Budgeting.OrganizationDetails" %>
<wx:Grid ID="gOrgInfo" runat="server" Title="Categories">
  <wx:GridColumn ID="gcCategory" runat="server" Text="Category" LinkRule="OnShowExpenditures" />
  <wx:GridColumn ID="gcAllocation" runat="server" Text="Allocation" />
  <wx:GridColumn ID="gcExpenditures" runat="server" Text="Expenditures" />
  <wx:GridColumn ID="gcAvailable" runat="server" Text="Available" />
  <wx:GridColumn ID="gcChildAlloc" runat="server" Text="Child allocations" />
  <wx:GridColumn ID="gcDescription" runat="server" Text="Description" />
  <wx:GridColumn ID="gcPath" runat="server" Text="Path" />
  <wx:GridColumn ID="gcPrimaryKey" runat="server" IsKey="true" Hidden="true" />
</wx:Grid>
