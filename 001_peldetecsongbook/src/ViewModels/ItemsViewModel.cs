/*
 * Drives the playlist list page: it loads all playlists, adds one through a popup and opens a
 * chosen playlist. LoadItemsCommand and OnAddItem both clear Items and refill it from
 * PlaylistDataStore. Selecting a playlist navigates to ItemDetailPage with the playlist's Id as
 * the ItemId query value. ItemDetailViewModel receives that value as a query property and loads
 * from it.
 */
using peldetec.songbook.Models;
using peldetec.songbook.Views;
using MvvmHelpers;
using System;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;

namespace peldetec.songbook.ViewModels
{
    public class ItemsViewModel : BaseViewModel
    {
        /// <summary>
        /// Created once and refilled with Clear and AddRange, so the bound collection object never
        /// changes.
        /// </summary>
        public MvvmHelpers.ObservableRangeCollection<Playlist> Items { get; }
        public Command LoadItemsCommand { get; }
        public Command AddItemCommand { get; }
        public Command<Playlist> ItemSelected { get; }

        public ItemsViewModel()
        {
            Title = "PELDETEC";
            Items = new MvvmHelpers.ObservableRangeCollection<Playlist>();
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
            ItemSelected = new Command<Playlist>(OnItemSelected);
            AddItemCommand = new Command(OnAddItem);
        }

        async Task ExecuteLoadItemsCommand()
        {
            IsBusy = true;

            try
            {
                Items.Clear();
                Items.AddRange(await PlaylistDataStore.GetItemsAsync(true));
            }
            catch (Exception)
            {
                // dismiss
            }
            finally
            {
                IsBusy = false;
            }
        }

        public void OnAppearing()
        {
            IsBusy = true;
            // Resetting the selection lets the same playlist be tapped again. The null this passes
            // to OnItemSelected is ignored.
            SelectedItem = null;
        }

        private Playlist _selectedItem;

        public Playlist SelectedItem
        {
            get => _selectedItem;
            set
            {
                SetProperty(ref _selectedItem, value);
                // Navigation is attempted on every set, not only when the value changed.
                OnItemSelected(value);
            }
        }

        private async void OnAddItem(object obj)
        {
            // The popup's result is read as text. Null or empty text means no playlist is created,
            // while any other text, even whitespace, becomes the name.
            var result = await Shell.Current.Navigation.ShowPopupAsync(new NewItemPage());
            if (!string.IsNullOrEmpty(result?.ToString()))
            {
                try
                {
                    IsBusy = true;
                    var newPlaylist = new Playlist() { Name = result.ToString() };
                    await PlaylistDataStore.AddItemAsync(newPlaylist);
                    // The list is fetched again after adding so that it includes the new playlist.
                    Items.Clear();
                    Items.AddRange(await PlaylistDataStore.GetItemsAsync(true));
                }
                catch (Exception)
                {
                    // dismiss
                }
                finally
                {
                    IsBusy = false;
                }
            }
        }

        async void OnItemSelected(Playlist item)
        {
            if (item == null)
                return;
            // This will push the ItemDetailPage onto the navigation stack
            await Shell.Current.GoToAsync($"{nameof(ItemDetailPage)}?{nameof(ItemDetailViewModel.ItemId)}={item.Id}");
        }
    }
}
