/*
 * Holds one row of the users table, plus a connection string and queue path that SessionManager
 * fills from configuration.
 */
namespace FT.TradingBL
{
    public class User
    {
        public int UserId { get; set; }
        public int GroupId { get; set; }
        public string UserCode { get; set; }
        public string GroupCode { get; set; }
        public string ExchangesAllowed { get; set; }
        public string ManagerVersion { get; set; }
        public UserInfo UserInfo { get; set; }
    }

    public class UserInfo
    {
        public string OMConString { get; set; }
        public string RMSMsmqpath { get; set; }
    }
}
