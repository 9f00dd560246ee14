/*
 * Derives from Page without adding members, so pages built on it behave as Page.
 */
using System.Web.UI;

namespace FT
{
    public class BasePage : Page
    {
    }
}
