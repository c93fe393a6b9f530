<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.Budgeting.ShowAllocationHistory" %>
<wx:GroupBox ID="gbHistory" runat="server" Title="Allocation history">
  <wx:Grid ID="gHistory" runat="server" Bind="Histories">
    <wx:GridColumn ID="gcKey" runat="server" Bind="AllocationHistoryKey" IsKey="true" Hidden="true" />
    <wx:GridColumn ID="gcBudget" runat="server" Text="Amount" Bind="AllocationAmount" />
    <wx:GridColumn ID="gcDate" runat="server" Text="Date" Bind="ChangedDateTime" />
    <wx:GridColumn ID="gcEmployee" runat="server" Text="Employee" Bind="Employee.EmployeeID" />
    <wx:GridColumn ID="gcDesc" runat="server" Text="Reason" Bind="ReasonForChange" />
  </wx:Grid>
</wx:GroupBox>
