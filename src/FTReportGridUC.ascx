<%@ Control Language="C#" Inherits="FTReportGridUC" %>
<div>
    <asp:ImageButton ID="imgExport" runat="server" ImageUrl="~/images/excel.gif" AlternateText="Export" OnClick="imgExport_Click" />
    <asp:TextBox ID="txtEmail" runat="server" />
    <asp:Button ID="btnEmail" runat="server" Text="Email" OnClick="btnEmail_Click" />
    <asp:Label ID="lblMessage" runat="server" EnableViewState="false" />
</div>
<asp:GridView ID="ReportGrid" runat="server" AllowPaging="true" OnRowDataBound="ReportGrid_RowDataBound" OnPageIndexChanging="ReportGrid_PageIndexChanging" />
