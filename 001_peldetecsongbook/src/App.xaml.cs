/*
 * Registers both data stores with DependencyService first, so they exist before AppShell, the main
 * page, builds any page.
 */
using peldetec.songbook.Services;
using Xamarin.Forms;

namespace peldetec.songbook
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            DependencyService.Register<SongbookDataStore>();
            DependencyService.Register<PlaylistDataStore>();
            MainPage = new AppShell();
        }
    }
}
