using System.Web.UI;

/// <summary>
/// The header of a popup page: the page's title.
/// </summary>
public class UserControls_PopupHeader : UserControl
{
}
