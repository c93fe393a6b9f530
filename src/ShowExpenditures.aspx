<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.Budgeting.ShowExpenditures" %>
<wx:GroupBox ID="gbHistory" runat="server" Title="Expenditures">
  <wx:Grid ID="gExpend" runat="server">
    <wx:GridColumn ID="gcKey" runat="server" IsKey="true" Hidden="true" />
    <wx:GridColumn ID="gcTransNum" runat="server" Text="Transaction" />
    <wx:GridColumn ID="gcBgtNum" runat="server" Text="Budget number" />
    <wx:GridColumn ID="gcDesc" runat="server" Text="Description" />
    <wx:GridColumn ID="gcBudget" runat="server" Text="Amount" />
  </wx:Grid>
</wx:GroupBox>
