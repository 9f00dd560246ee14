/*
 * Sends risk-limit snapshot requests to the database and reads back the resulting limits.
 * GenerateRMSQSRequest inserts a request row, and GetLimitsSet later reads the snapshot tied to
 * the user's newest request whose status is "Y". GetLimitsSet returns per-exchange totals and
 * detail rows. It trims the detail columns according to the user's manager version, using the list
 * in GenericConfigManager.
 */
using System.Data;
using FT.Constants;
using Npgsql;

namespace FT.TradingBL
{
    public class Reports
    {
        /// <summary>
        /// Records a snapshot request for the RMS and returns the status it answered: "Y" or "N".
        /// </summary>
        public static string GenerateRMSQSRequest(string strConString, int intUserId, int intGroupId, string strUserCode, string strGroupCode,
                                                  int intRequestType, string strMsmqPath, string strManagerVersion, string strExchange)
        {
            using (NpgsqlConnection objConnection = new NpgsqlConnection(strConString))
            using (NpgsqlCommand objCommand = new NpgsqlCommand("INSERT INTO rms_request (user_id, group_id, user_code, group_code, request_type, msmq_path, manager_version, exchange) " +
                "VALUES (@user_id, @group_id, @user_code, @group_code, @request_type, @msmq_path, @manager_version, @exchange) RETURNING status", objConnection))
            {
                objCommand.Parameters.AddWithValue("user_id", intUserId);
                objCommand.Parameters.AddWithValue("group_id", intGroupId);
                objCommand.Parameters.AddWithValue("user_code", strUserCode);
                objCommand.Parameters.AddWithValue("group_code", strGroupCode);
                objCommand.Parameters.AddWithValue("request_type", intRequestType);
                objCommand.Parameters.AddWithValue("msmq_path", strMsmqPath);
                objCommand.Parameters.AddWithValue("manager_version", strManagerVersion);
                objCommand.Parameters.AddWithValue("exchange", strExchange);
                objConnection.Open();
                // The RETURNING clause makes ExecuteScalar yield the status column of the row just
                // inserted.
                return (string)objCommand.ExecuteScalar();
            }
        }

        /// <summary>
        /// Reads the snapshot of the user's latest answered request for the allowed exchanges:
        /// table 0 the totals of each exchange, table 1 the detail.
        /// </summary>
        public static DataSet GetLimitsSet(string strConString, int intUserId, int intGroupId, string strExchangesAllowed, string strUserCode, string strManagerVersion)
        {
            // Both statements share this fragment. @exchanges is split on commas, so "NSE,BSE"
            // matches either exchange. Only rows from the user's highest request_id with status
            // 'Y' are used, and no such request gives empty tables.
            string strSnapshot = " FROM limits_snapshot WHERE exchange = ANY(string_to_array(@exchanges, ',')) AND request_id = " +
                "(SELECT max(request_id) FROM rms_request WHERE user_id = @user_id AND status = 'Y')";
            DataSet dsLimitsSet = new DataSet();
            using (NpgsqlConnection objConnection = new NpgsqlConnection(strConString))
            using (NpgsqlDataAdapter objAdapter = new NpgsqlDataAdapter("SELECT exchange, sum(cash_limit) FILTER (WHERE cash_limit >= 0) AS cash_limit, " +
                "sum(collateral_limit) FILTER (WHERE collateral_limit >= 0) AS collateral_limit, sum(turnover_limit) FILTER (WHERE turnover_limit >= 0) AS turnover_limit" +
                strSnapshot + " GROUP BY exchange ORDER BY exchange; SELECT *" + strSnapshot + " ORDER BY exchange, segment", objConnection))
            {
                objAdapter.SelectCommand.Parameters.AddWithValue("exchanges", strExchangesAllowed);
                objAdapter.SelectCommand.Parameters.AddWithValue("user_id", intUserId);
                // The two semicolon-separated statements fill Tables[0] with the totals and
                // Tables[1] with the detail, in that order.
                objAdapter.Fill(dsLimitsSet);
            }
            DataColumnCollection colDetail = dsLimitsSet.Tables[1].Columns;
            // request_id appears in the detail because the second statement selects every column,
            // so it is dropped here before the column trimming below counts positions.
            colDetail.Remove("request_id");
            // Columns 19 to 26 belong to the 10X-plus-CRP manager versions only.
            while (colDetail.Count > 19 && !GenericConfigManager.MANAGER_VERSION_10XPLUSCRP_LIST.ContainsKey(strManagerVersion))
            {
                // Removing at one index shifts the next column into it, so the loop keeps indices
                // 0 to 18; for example, 25 columns become 19. The version check runs, and rebuilds
                // the list from configuration, on every pass.
                colDetail.RemoveAt(19);
            }
            return dsLimitsSet;
        }
    }
}
