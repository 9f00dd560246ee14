/*
 * Appends one line per exception to a log file whose virtual path comes from configuration.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web.Hosting;

namespace FT.GenericBL
{
    public class ErrorLog
    {
        public static void WriteLog(string strPage, string strMethod, bool blnStackTrace, Exception ex)
        {
            // The line holds local time, page, method, then the full exception text when
            // blnStackTrace is set, otherwise only its message.
            File.AppendAllText(HostingEnvironment.MapPath(ConfigurationManager.AppSettings["ErrorLogFile"]),
                DateTime.Now + " " + strPage + " " + strMethod + ": " + (blnStackTrace ? ex.ToString() : ex.Message) + Environment.NewLine);
        }
    }
}
