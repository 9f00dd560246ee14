/*
 * Looks up captions in the FT.Captions resources for the current UI culture, falling back to the
 * key itself when no entry exists.
 */
using System.Globalization;

namespace FT.GenericBL
{
    public class ResourceManager
    {
        static System.Resources.ResourceManager objCaptions = new System.Resources.ResourceManager("FT.Captions", typeof(ResourceManager).Assembly);

        public static string GetCultureSpecificNames(string strName)
        {
            return objCaptions.GetString(strName, CultureInfo.CurrentUICulture) ?? strName;
        }
    }
}
