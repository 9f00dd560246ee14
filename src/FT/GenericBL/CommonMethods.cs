/*
 * Formats a number with group separators and a fixed number of decimals.
 */
namespace FT.GenericBL
{
    public class CommonMethods
    {
        public static string FormatNumber(double dblValue, int intDecimals)
        {
            return dblValue.ToString("N" + intDecimals);
        }
    }
}
