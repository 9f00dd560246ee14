/*
 * Supplies the signed-in user's record by reading the users table once and caching the result in
 * the Session. The cached object is reused until the session loses it or the authenticated name
 * changes. The connection string and queue path come from configuration and are attached to the
 * user for later database and queue calls.
 */
using System.Configuration;
using System.Web;
using FT.TradingBL;
using Npgsql;

namespace FT.GenericBL
{
    public class SessionManager
    {
        /// <summary>
        /// The user signed in to this request, loaded from the users table once and kept in the Session.
        /// </summary>
        public static User GetLoggedinUser
        {
            get
            {
                HttpContext objContext = HttpContext.Current;
                User objUser = (User)objContext.Session["LoggedinUser"];
                // Reload when nothing is cached or the cached user's code differs from the
                // authenticated name, so a sign-in under another name in the same session never
                // reuses the old user.
                if (objUser == null || objUser.UserCode != objContext.User.Identity.Name)
                {
                    objUser = new User();
                    objUser.UserInfo = new UserInfo();
                    objUser.UserInfo.OMConString = ConfigurationManager.ConnectionStrings["OM"].ConnectionString;
                    objUser.UserInfo.RMSMsmqpath = ConfigurationManager.AppSettings["RMSMsmqpath"];
                    using (NpgsqlConnection objConnection = new NpgsqlConnection(objUser.UserInfo.OMConString))
                    using (NpgsqlCommand objCommand = new NpgsqlCommand("SELECT user_id, group_id, user_code, group_code, exchanges_allowed, manager_version FROM users WHERE user_code = @user_code", objConnection))
                    {
                        objCommand.Parameters.AddWithValue("user_code", objContext.User.Identity.Name);
                        objConnection.Open();
                        using (NpgsqlDataReader objReader = objCommand.ExecuteReader())
                        {
                            // Only the first returned row is read, and the signed-in code must
                            // have a row in users for the reads below.
                            objReader.Read();
                            objUser.UserId = objReader.GetInt32(0);
                            objUser.GroupId = objReader.GetInt32(1);
                            objUser.UserCode = objReader.GetString(2);
                            objUser.GroupCode = objReader.GetString(3);
                            objUser.ExchangesAllowed = objReader.GetString(4);
                            objUser.ManagerVersion = objReader.GetString(5);
                        }
                    }
                    // Caching here lets later calls in this session skip the query until the
                    // identity changes.
                    objContext.Session["LoggedinUser"] = objUser;
                }
                return objUser;
            }
        }
    }
}
