<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.Budgeting.AddSubCategory" %>
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="button1" runat="server" Text="Save" Rule="SaveSubCatNode" />
</wx:NavigationBar>
<wx:GroupBox ID="GroupBox1" runat="server" Title="Category">
  <wx:EditBox ID="ebCatID" runat="server" Label="Category ID" Bind="CategoryID" CompListID="Category" />
  <wx:EditBox ID="ebDescription" runat="server" Label="Description" Bind="Description" CompListID="Category" />
</wx:GroupBox>
