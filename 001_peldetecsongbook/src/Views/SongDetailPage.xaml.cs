/*
 * Shows a song's details bound to a SongDetailViewModel, and removes the song from the playlist
 * through that view model once the user confirms.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace peldetec.songbook.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SongDetailPage : ContentPage
    {
        public SongDetailPage()
        {
            InitializeComponent();
            // The bound instance is also kept in a field, so the click handler acts on the same
            // object the page displays.
            BindingContext = _viewModel = new ViewModels.SongDetailViewModel();
        }
        ViewModels.SongDetailViewModel _viewModel;
        private async void RemoveFromPlaylistButton_Clicked(object sender, System.EventArgs e)
        {
            // DisplayAlert returns true only for "Yes"; "No" leaves the playlist unchanged.
            if (await DisplayAlert("Remove from Playlist", "Are you sure you want to remove this from playlist?", "Yes", "No"))
            {
                _viewModel.OnRemoveFromPlaylist();
            }
        }
    }
}
