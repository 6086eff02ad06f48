/*
 * Code-behind of the playlist detail page: it keeps one ItemDetailViewModel as its binding
 * context, passes each Appearing on to it, and asks for confirmation before the view model deletes
 * the playlist.
 */
using peldetec.songbook.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace peldetec.songbook.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemDetailPage : ContentPage
    {
        ItemDetailViewModel _viewModel;
        public ItemDetailPage()
        {
            InitializeComponent();

            BindingContext = _viewModel = new ItemDetailViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // This runs on every appearing, not only the first, so the view model hears of each
            // return to this page.
            _viewModel.OnAppearing();
        }

        private async void DeleteItem_Clicked(object sender, System.EventArgs e)
        {
            // The playlist and its song links are deleted only when the user picks "Yes".
            if (await DisplayAlert("Delete Playlist", "Are you sure you want to delete this playlist?", "Yes", "No"))
            {
                _viewModel.OnDeletePlaylist();
            }
        }
    }
}
