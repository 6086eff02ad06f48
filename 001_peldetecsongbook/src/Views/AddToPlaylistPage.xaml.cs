/*
 * Popup for choosing a playlist for a song: picking a playlist passes it and the song to the view
 * model's save, and the buttons close the popup with a string result, empty for cancel and a fixed
 * text for creating a playlist.
 */
using peldetec.songbook.Models;
using System;
using System.Linq;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace peldetec.songbook.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddToPlaylistPage : Popup
    {
        private ViewModels.AddToPlaylistViewModel _viewModel;
        /// <summary>
        /// Stays null after the parameterless constructor, so a later selection saves with a null
        /// song.
        /// </summary>
        Song song;

        public AddToPlaylistPage()
        {
            InitializeComponent();

            BindingContext = this._viewModel = new ViewModels.AddToPlaylistViewModel();

        }

        public AddToPlaylistPage(Song song)
        {
            InitializeComponent();

            this.song = song;

            BindingContext = this._viewModel = new ViewModels.AddToPlaylistViewModel();
            ItemsRefreshView.IsRefreshing = true;
        }

        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            Dismiss(String.Empty);
        }

        private void CreateNewPlaylistButton_Clicked(object sender, EventArgs e)
        {
            Dismiss("Add to playlist");
        }

        private void ItemsListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            var item = e.CurrentSelection.FirstOrDefault() as Playlist;
            // The cast gives null for an empty selection or a non-Playlist item, and the selection
            // is then ignored.
            if (item != null)
            {
                _viewModel.OnSave(item, song);
            }
        }
    }
}
