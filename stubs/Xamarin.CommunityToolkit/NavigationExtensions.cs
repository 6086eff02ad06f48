// Stand-in for Xamarin.CommunityToolkit's ShowPopupAsync. Like the screen, it keeps the popup that
// is showing, so that the user's side can reach its buttons and rows.
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Extensions
{
    public static class NavigationExtensions
    {
        public static Popup ShowingPopup { get; private set; }

        public static Task<object> ShowPopupAsync(this INavigation navigation, Popup popup)
        {
            ShowingPopup = popup;
            return popup.Result;
        }

        internal static void ClosePopup(Popup popup)
        {
            if (ShowingPopup == popup)
                ShowingPopup = null;
        }
    }
}
