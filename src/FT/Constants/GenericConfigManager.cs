/*
 * Reads two application settings on every access: a comma-separated list of manager versions,
 * returned as a lookup, and a yes/no flag for stack traces. Neither value is cached.
 */
using System.Collections.Generic;
using System.Configuration;

namespace FT.Constants
{
    public class GenericConfigManager
    {
        public static Dictionary<string, string> MANAGER_VERSION_10XPLUSCRP_LIST
        {
            get
            {
                Dictionary<string, string> dicVersions = new Dictionary<string, string>();
                foreach (string strVersion in ConfigurationManager.AppSettings["MANAGER_VERSION_10XPLUSCRP_LIST"].Split(','))
                {
                    // Entries are trimmed, and repeats collapse into one key because the indexer
                    // overwrites: "10A, 10B ,10A" gives keys "10A" and "10B".
                    dicVersions[strVersion.Trim()] = strVersion.Trim();
                }
                return dicVersions;
            }
        }

        public static bool EXCEPTION_STACKTRACE_STATUS
        {
            // Only an exact "Y" counts as true, so "y", "Yes" or an absent setting (null) all give
            // false.
            get { return ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"] == "Y"; }
        }
    }
}
