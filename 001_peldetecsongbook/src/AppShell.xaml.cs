/*
 * Registers the three detail pages as Shell routes named by nameof, so navigating to a page's
 * class name as a route pushes that page.
 */
using peldetec.songbook.Views;
using Xamarin.Forms;

namespace peldetec.songbook
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
            Routing.RegisterRoute(nameof(PlayerDetailPage), typeof(PlayerDetailPage));
            Routing.RegisterRoute(nameof(ItemDetailPage), typeof(ItemDetailPage));
            Routing.RegisterRoute(nameof(SongDetailPage), typeof(SongDetailPage));
        }
    }
}
