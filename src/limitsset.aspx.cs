/*
 * Shows a user's risk limits in two report grids, fetched from the RMS by BindLimitsSet, which
 * first posts a request for the logged-in user and reads the data set only when that request
 * answers "Y". Table 0 feeds the first grid and table 1 the second. Page_Load binds both on the
 * first request; the refresh button, paging, export and e-mail each fetch a fresh data set instead
 * of keeping one between postbacks. The row events rewrite each rendered row, translating headers
 * through ResourceManager and formatting values as numbers, with -9 and -1 in the second grid
 * shown as "NA" and "NOT SET". The objUser field is filled by BindLimitsSet, so the second grid's
 * row event relies on a fetch having run earlier in the same request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.IO;
using FT;
using FT.Constants;
using FT.GenericBL;
using FT.TradingBL;
using System.Drawing.Imaging;
using System.Web.Caching;
using System.Net.Mail;

/// <summary>
/// Marked with IRequiresSessionState so ASP.NET loads session state for every request to this page.
/// </summary>
public class LimitsSet : FT.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected UserControls_PopupHeader PopupHeader1;
    protected FTWebControl.FTWebButton btnRefresh;
    protected HtmlGenericControl divRefresh;
    protected FTReportGridUC FTReportGridUC1;
    protected FTReportGridUC FTReportGridUC2;
    protected HtmlForm frmLimitsSet;

    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)this.Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    /// <summary>
    /// Logged-in user for the current request; each new page instance starts with it null, and
    /// BindLimitsSet fills it before either grid is bound.
    /// </summary>
    FT.TradingBL.User objUser;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // The handlers are attached on every request, postbacks included, because the page and
            // its controls are built anew each time and the grid events would otherwise reach no
            // handler.
            FTReportGridUC1.gvRowEvent += new EventHandler<GridViewRowEventArgs>(FTReportGridUC1_gvRowEvent);
            FTReportGridUC2.gvRowEvent += new EventHandler<GridViewRowEventArgs>(FTReportGridUC2_gvRowEvent);
            FTReportGridUC2.gvPageEvent += new EventHandler<GridViewPageEventArgs>(FTReportGridUC2_gvPageEvent);
            FTReportGridUC2.gvExportEvent += new EventHandler<ImageClickEventArgs>(FTReportGridUC2_gvExportEvent);
            FTReportGridUC2.gvEmailEvent += new EventHandler<EventArgs>(FTReportGridUC2_gvEmailEvent);
            // Postbacks do not rebind here; the refresh, paging, export and e-mail handlers fetch
            // and bind when they need to.
            if (!Page.IsPostBack)
            {
                // If the fetch fails, BindLimitsSet rethrows, the catch below logs it and both
                // grids stay unbound, with the second grid's message already set.
                System.Data.DataSet dsLimitsSet = BindLimitsSet();
                FTReportGridUC1.BindReportGrid(dsLimitsSet.Tables[0]);
                FTReportGridUC2.BindReportGrid(dsLimitsSet.Tables[1]);
                if (objUser == null)
                {
                    objUser = SessionManager.GetLoggedinUser;
                }
                // The wider 1900-pixel grid goes with the eight extra columns, 19 to 26, that the
                // second grid's row event formats for the same manager versions.
                FTReportGridUC2.Width=Unit.Pixel(1500);

                if (GenericConfigManager.MANAGER_VERSION_10XPLUSCRP_LIST.ContainsKey(objUser.ManagerVersion))
                {
                    FTReportGridUC2.Width = Unit.Pixel(1900);
                }
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("LimitsSet.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);

        }
    }
    System.Data.DataSet BindLimitsSet()
    {
        System.Data.DataSet dsLimitSet = null;
        try
        {
            if (objUser == null)
            {
                objUser = SessionManager.GetLoggedinUser;
            }
            string strStatus = Reports.GenerateRMSQSRequest(objUser.UserInfo.OMConString, objUser.UserId, objUser.GroupId, objUser.UserCode, objUser.GroupCode,
                                            1, objUser.UserInfo.RMSMsmqpath, objUser.ManagerVersion, "");
            // The data set is read only when the request reports "Y". Any other status, like any
            // error here, is logged, shown to the user and thrown on to the caller.
            if (strStatus == "Y")
            {
                dsLimitSet = Reports.GetLimitsSet(objUser.UserInfo.OMConString, objUser.UserId, objUser.GroupId, objUser.ExchangesAllowed, objUser.UserCode, objUser.ManagerVersion);
            }
            else
            {
                throw new Exception("The RMS answered the limits request with status " + strStatus);
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("LimitsSet.aspx", "BindLimitsSet", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            FTReportGridUC2.Message = "The limits could not be fetched from the RMS.";
            // The bare throw keeps the original stack trace, so each caller's own catch logs the
            // error a second time and skips its binding.
            throw;

        }
        // Reached only after a "Y" status; the value is whatever GetLimitsSet returned.
        return dsLimitSet;

    }

    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        try
        {
            // Refresh asks the RMS again and rebinds both grids from the new tables.
            System.Data.DataSet dsLimitsSet = BindLimitsSet();
            FTReportGridUC1.BindReportGrid(dsLimitsSet.Tables[0]);
            FTReportGridUC2.BindReportGrid(dsLimitsSet.Tables[1]);
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("LimitsSet.aspx", "btnRefresh_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    void FTReportGridUC1_gvRowEvent(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                // The first header cell is left empty; columns from 1 get the txtRt class, the
                // same one their data cells receive below.
                e.Row.Cells[0].Text = "";
                e.Row.Cells[0].CssClass = "";
                for (int i = 1; i < e.Row.Cells.Count; i++)
                {
                    e.Row.Cells[i].Attributes.Add("class", "txtRt");
                    for (int j = 0; j < e.Row.Cells.Count; j++)
                    {

                        string cultureHeader = ResourceManager.GetCultureSpecificNames(e.Row.Cells[j].Text);
                        e.Row.Cells[j].Text = cultureHeader;
                    }
                }
            }
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The first column keeps its text with a leading non-breaking space; only columns
                // from 1 are treated as numbers.
                e.Row.Cells[0].Text = "&nbsp;" + e.Row.Cells[0].Text;
                for (int i = 1; i < e.Row.Cells.Count; i++)
                {
                    // GridView renders an empty value as "&nbsp;". Turning it into "0" lets it be
                    // formatted as a number below.
                    if (e.Row.Cells[i].Text.Trim() == "&nbsp;")
                    {
                        e.Row.Cells[i].Text = "0";
                    }
                    if (e.Row.Cells[i].Text.Trim() != "NA" && e.Row.Cells[i].Text.Trim().Length > 0)
                    {
                        e.Row.Cells[i].Text = CommonMethods.FormatNumber(Convert.ToDouble(e.Row.Cells[i].Text), 2);
                    }
                    e.Row.Cells[i].Attributes.Add("class", "txtRt");
                }
            }

        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("LimitsSet.aspx", "FTReportGridUC1_gvRowEvent", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// Holds the last header row seen by the second grid's row event; it is read only inside that
    /// event.
    /// </summary>
    GridViewRow grdRow;
    void FTReportGridUC2_gvPageEvent(object sender, GridViewPageEventArgs e)
    {
        try
        {
            // A page change fetches the whole data set from the RMS again and hands table 1 with
            // the new page index to the grid; the first grid is not rebound here.
            System.Data.DataSet dsLimitsSet = BindLimitsSet();
            FTReportGridUC2.ReportGridPageChange(dsLimitsSet.Tables[1], e.NewPageIndex);
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("LimitsSet.aspx", "FTReportGridUC2_gvPageEvent", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    void FTReportGridUC2_gvRowEvent(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                grdRow = e.Row;
                for (int i = 0; i < grdRow.Cells.Count; i++)
                {
                    string cultureHeader = ResourceManager.GetCultureSpecificNames(grdRow.Cells[i].Text);
                    e.Row.Cells[i].Text = cultureHeader;
                }
            }
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Cells[0].Text = "&nbsp;" + e.Row.Cells[0].Text;
                e.Row.Cells[1].Text = "&nbsp;" + e.Row.Cells[1].Text;
                FillCell(2, Convert.ToDouble(e.Row.Cells[2].Text.Trim()), e);
                FillCell(3, Convert.ToDouble(e.Row.Cells[3].Text.Trim()), e);
                FillCell(5, Convert.ToDouble(e.Row.Cells[5].Text.Trim()), e);
                FillCell(6, Convert.ToDouble(e.Row.Cells[6].Text.Trim()), e);
                FillCell(7, Convert.ToDouble(e.Row.Cells[7].Text.Trim()), e);
                FillCell(8, Convert.ToDouble(e.Row.Cells[8].Text.Trim()), e);
                FillCell(9, Convert.ToDouble(e.Row.Cells[9].Text.Trim()), e);
                FillCell(10, Convert.ToDouble(e.Row.Cells[10].Text.Trim()), e);
                FillCell(11, Convert.ToDouble(e.Row.Cells[11].Text.Trim()), e);
                FillCell(12, Convert.ToDouble(e.Row.Cells[12].Text.Trim()), e);
                FillCell(13, Convert.ToDouble(e.Row.Cells[13].Text.Trim()), e);
                FillCell(14, Convert.ToDouble(e.Row.Cells[14].Text.Trim()), e);
                FillCell(15, Convert.ToDouble(e.Row.Cells[15].Text.Trim()), e);
                // Columns 16 and 17 are quantities, written by FillCellQty without fixed decimals.
                FillCellQty(16, Convert.ToDouble(e.Row.Cells[16].Text.Trim()), e);
                FillCellQty(17, Convert.ToDouble(e.Row.Cells[17].Text.Trim()), e);
                // Cell 18 is formatted whenever the row has it: 19 cells, or 27 for the versions below.
                if (e.Row.Cells.Count >= 19)
                {
                    FillCell(18, Convert.ToDouble(e.Row.Cells[18].Text.Trim()), e);
                }
                // objUser was set by the BindLimitsSet call that preceded this binding. For
                // manager versions in the list each row carries eight more value columns, 19 to
                // 26, each given the txtRt class and formatted by FillCell.
                if (GenericConfigManager.MANAGER_VERSION_10XPLUSCRP_LIST  .ContainsKey(objUser.ManagerVersion))
                {
                    e.Row.Cells[19].Attributes.Add("class", "txtRt");
                    FillCell(19, Convert.ToDouble(e.Row.Cells[19].Text.Trim()), e);
                    e.Row.Cells[20].Attributes.Add("class", "txtRt");
                    FillCell(20, Convert.ToDouble(e.Row.Cells[20].Text.Trim()), e);
                    e.Row.Cells[21].Attributes.Add("class", "txtRt");
                    FillCell(21, Convert.ToDouble(e.Row.Cells[21].Text.Trim()), e);
                    e.Row.Cells[22].Attributes.Add("class", "txtRt");
                    FillCell(22, Convert.ToDouble(e.Row.Cells[22].Text.Trim()), e);
                    e.Row.Cells[23].Attributes.Add("class", "txtRt");
                    FillCell(23, Convert.ToDouble(e.Row.Cells[23].Text.Trim()), e);
                    e.Row.Cells[24].Attributes.Add("class", "txtRt");
                    FillCell(24, Convert.ToDouble(e.Row.Cells[24].Text.Trim()), e);
                    e.Row.Cells[25].Attributes.Add("class", "txtRt");
                    FillCell(25, Convert.ToDouble(e.Row.Cells[25].Text.Trim()), e);
                    e.Row.Cells[26].Attributes.Add("class", "txtRt");
                    FillCell(26, Convert.ToDouble(e.Row.Cells[26].Text.Trim()), e);
                   
                }
            }
            
            

        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("LimitsSet.aspx", "FTReportGridUC2_gvRowEvent", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);

        }
    }
    /// <summary>
    /// Maps two marker values before formatting: -9 shows "NA" and -1 shows "NOT SET"; anything
    /// else, 0 included, goes to FormatNumber with 2 decimals. Errors are wrapped with the message
    /// "FillCell" and reach the row event's catch.
    /// </summary>
    void FillCell(int index, double dblValue, GridViewRowEventArgs e)
    {
        try
        {
            if (dblValue == -9)
            {
                e.Row.Cells[index].Text = "NA";
            }
            else if (dblValue == -1)
            {
                e.Row.Cells[index].Text = "NOT SET";

            }
            else
            {
                e.Row.Cells[index].Text = CommonMethods.FormatNumber(dblValue, 2);
            }
        }
        catch (Exception ex)
        {
            throw new Exception("FillCell", ex);
        }
    }
    /// <summary>
    /// Same markers as FillCell, but other values use double.ToString() with the current culture
    /// and no fixed decimals, so 250 gives "250" and 12.5 gives "12.5" where the point is the
    /// decimal separator. Its wrapped errors also carry the message "FillCell".
    /// </summary>
    void FillCellQty(int index, double dblValue, GridViewRowEventArgs e)
    {
        try
        {
            if (dblValue == -9)
            {
                e.Row.Cells[index].Text = "NA";
            }
            else if (dblValue == -1)
            {
                e.Row.Cells[index].Text = "NOT SET";

            }
            else
            {
                e.Row.Cells[index].Text = dblValue.ToString();
            }
        }
        catch (Exception ex)
        {
            throw new Exception("FillCell", ex);
        }
    }
    void FTReportGridUC2_gvExportEvent(object sender, ImageClickEventArgs e)
    {
        try
        {
            // Paging is off during the bind and render so every row of table 1 goes into the HTML;
            // it is turned back on before the export call.
            FTReportGridUC2.GridPaging = false;
            FTReportGridUC2.ExcelClick = true;
            FTReportGridUC2.BorderWidth = 1;
            System.Data.DataTable dtExport = BindLimitsSet().Tables[1];
            FTReportGridUC2.BindReportGrid(dtExport);
            StringWriter sw = new StringWriter();
            HtmlTextWriter htw = new HtmlTextWriter(sw);
            // Rendering the grid outside the page's own render pass relies on the empty
            // VerifyRenderingInServerForm override; without it ASP.NET throws because the grid is
            // not rendered inside a server form.
            FTReportGridUC2.ReportGrid.RenderControl(htw);
            FTReportGridUC2.GridPaging = true;
            FTReportGridUC2.ExportReportGrid(sw, dtExport, "LimitsSet");
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("LimitsSet.aspx", "FTReportGridUC2_gvExportEvent", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
        finally
        {
            // The border returns to 0 whether the fetch and export succeed or throw.
            FTReportGridUC2.BorderWidth = 0;
        }
    }
    /// <summary>
    /// Left empty so the export and e-mail handlers can render the grid into a StringWriter without
    /// ASP.NET's server-form check throwing.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }
    /// <summary>
    /// Follows the export's fetch, bind and render steps without the Excel flag or border, then
    /// sends the HTML and table through EmailReportGrid under the subject "Limits Set", which is
    /// set just before the call.
    /// </summary>
    void FTReportGridUC2_gvEmailEvent(object sender, EventArgs e)
    {
        try
        {
            FTReportGridUC2.GridPaging = false;
            System.Data.DataTable dtExport = BindLimitsSet().Tables[1];
            FTReportGridUC2.BindReportGrid(dtExport);
            StringWriter sw = new StringWriter();
            HtmlTextWriter htw = new HtmlTextWriter(sw);
            FTReportGridUC2.ReportGrid.RenderControl(htw);
            FTReportGridUC2.GridPaging = true;
            FTReportGridUC2.EmailSubject = "Limits Set";
            FTReportGridUC2.EmailReportGrid(sw, dtExport);
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("LimitsSet.aspx", "FTReportGridUC2_gvEmailEvent", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
}
