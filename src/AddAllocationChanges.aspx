<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.Budgeting.AddAllocationChanges" %>
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="button1" runat="server" Text="Save" Rule="OnSaveAllocation" />
</wx:NavigationBar>
<wx:GroupBox ID="gbAllocation" runat="server" Title="Allocation">
  <wx:EditBox ID="ebAmount" runat="server" Label="Amount" Bind="AllocationAmount" Type="Number" />
  <wx:EditBox ID="ebReason" runat="server" Label="Reason for change" Bind="ReasonForChange" />
  <wx:EditBox ID="ebChangeDate" runat="server" Label="Changed" Bind="ChangedDateTime" ReadOnly="true" />
  <wx:EditBox ID="ebChangeBy" runat="server" Label="Changed by" Bind="Employee.EmployeeID" ReadOnly="true" />
</wx:GroupBox>
