using System;
using System.Web;
using System.Web.Security;
using FT.Constants;
using FT.GenericBL;

namespace FT
{
    /// <summary>
    /// Stand-in for the larger program's sign-in: it signs in the user code given to it and sends
    /// the browser back to the page it came from.
    /// </summary>
    public class SignIn : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            try
            {
                string strUserCode = context.Request["UserCode"];
                if (string.IsNullOrEmpty(strUserCode))
                {
                    context.Response.Write("<form method=\"post\">User code <input name=\"UserCode\" /> <input type=\"submit\" value=\"Sign in\" /></form>");
                    return;
                }
                FormsAuthentication.RedirectFromLoginPage(strUserCode, false);
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("SignIn.axd", "ProcessRequest", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
        }
    }
}
