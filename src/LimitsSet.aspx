<%@ Page Language="C#" Src="limitsset.aspx.cs" Inherits="LimitsSet" Title="Limits Set" %>
<%@ Register TagPrefix="uc" TagName="PopupHeader" Src="~/UserControls/PopupHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="FTReportGridUC" Src="~/FTReportGridUC.ascx" %>
<%@ Register TagPrefix="ft" Namespace="FTWebControl" Assembly="FT" %>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="frmLimitsSet" runat="server">
        <uc:PopupHeader ID="PopupHeader1" runat="server" />
        <div id="divRefresh" runat="server">
            <ft:FTWebButton ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
        </div>
        <uc:FTReportGridUC ID="FTReportGridUC1" runat="server" />
        <uc:FTReportGridUC ID="FTReportGridUC2" runat="server" />
    </form>
</body>
</html>
