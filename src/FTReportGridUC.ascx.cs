/*
 * Wraps a GridView for report pages and hands its row, paging, export and email clicks to the
 * hosting page through events. The page handles each event and calls back into BindReportGrid,
 * ReportGridPageChange, ExportReportGrid or EmailReportGrid. For export and email, the page passes
 * the grid's rendered HTML in a StringWriter.
 */
using System;
using System.Data;
using System.IO;
using System.Net.Mail;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// A report grid with paging, export to Excel and email of what the page rendered.
/// </summary>
public class FTReportGridUC : UserControl
{
    public GridView ReportGrid;
    protected TextBox txtEmail;
    protected Label lblMessage;

    /// <summary>
    /// Each handler below raises its event only when the page has subscribed, so an unsubscribed
    /// click does nothing.
    /// </summary>
    public event EventHandler<GridViewRowEventArgs> gvRowEvent;
    public event EventHandler<GridViewPageEventArgs> gvPageEvent;
    public event EventHandler<ImageClickEventArgs> gvExportEvent;
    public event EventHandler<EventArgs> gvEmailEvent;

    public Unit Width
    {
        set { ReportGrid.Width = value; }
    }
    public bool GridPaging
    {
        set { ReportGrid.AllowPaging = value; }
    }
    public bool ExcelClick { get; set; }
    public int BorderWidth
    {
        set { ReportGrid.BorderWidth = Unit.Pixel(value); }
    }
    public string EmailSubject { get; set; }
    public string Message
    {
        set { lblMessage.Text = value; }
    }

    public void BindReportGrid(DataTable dtReport)
    {
        ReportGrid.DataSource = dtReport;
        ReportGrid.DataBind();
    }
    public void ReportGridPageChange(DataTable dtReport, int intPageIndex)
    {
        // The index is set before binding so that the grid renders the requested page of the
        // table.
        ReportGrid.PageIndex = intPageIndex;
        BindReportGrid(dtReport);
    }
    /// <summary>
    /// Sends the rendered grid as the file strFileName.xls in place of the page.
    /// </summary>
    public void ExportReportGrid(StringWriter sw, DataTable dtReport, string strFileName)
    {
        // Clearing first drops any page output already buffered, so the download contains only the
        // grid HTML.
        Response.Clear();
        Response.AddHeader("Content-Disposition", "attachment; filename=" + strFileName + ".xls");
        Response.ContentType = "application/vnd.ms-excel";
        Response.Write(sw.ToString());
        Response.Flush();
        // SuppressContent and CompleteRequest keep the rest of the page from being appended to the
        // file, without ending the request the way Response.End does.
        Response.SuppressContent = true;
        Context.ApplicationInstance.CompleteRequest();
    }
    /// <summary>
    /// Mails the rendered grid as HTML to the address typed in txtEmail.
    /// </summary>
    public void EmailReportGrid(StringWriter sw, DataTable dtReport)
    {
        // An empty or all-space address shows a prompt and sends nothing.
        if (txtEmail.Text.Trim().Length == 0)
        {
            lblMessage.Text = "Enter an email address.";
            return;
        }
        MailMessage objMail = new MailMessage();
        // A malformed address makes To.Add throw before any mail is built.
        objMail.To.Add(txtEmail.Text.Trim());
        objMail.Subject = EmailSubject;
        objMail.Body = sw.ToString();
        objMail.IsBodyHtml = true;
        // The parameterless SmtpClient takes its host and settings from the application's mail
        // configuration.
        new SmtpClient().Send(objMail);
        lblMessage.Text = "Mail sent to " + txtEmail.Text.Trim() + ".";
    }
    protected void ReportGrid_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (gvRowEvent != null) gvRowEvent(sender, e);
    }
    protected void ReportGrid_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        if (gvPageEvent != null) gvPageEvent(sender, e);
    }
    protected void imgExport_Click(object sender, ImageClickEventArgs e)
    {
        if (gvExportEvent != null) gvExportEvent(sender, e);
    }
    protected void btnEmail_Click(object sender, EventArgs e)
    {
        if (gvEmailEvent != null) gvEmailEvent(sender, e);
    }
}
