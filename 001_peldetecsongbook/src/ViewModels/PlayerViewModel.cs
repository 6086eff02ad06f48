using peldetec.songbook.Models;
using peldetec.songbook.Views;
using MvvmHelpers;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;

namespace peldetec.songbook.ViewModels
{
    /// <summary>
    /// Displays all the players in the player list
    /// </summary>
    public class PlayerViewModel : BaseViewModel
    {
        /// <summary>
        /// Players shown in the list, refilled on each load.
        /// </summary>
        public MvvmHelpers.ObservableRangeCollection<Player> Items { get; }
        public Command LoadItemsCommand { get; }
        public Command<Player> ItemSelected { get; }

        public PlayerViewModel()
        {
            Title = "PELDETEC";
            Items = new MvvmHelpers.ObservableRangeCollection<Player>();
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
            ItemSelected = new Command<Player>(OnItemSelected);
        }

        // Load player items from database and display in the player list
        async Task ExecuteLoadItemsCommand()
        {
            IsBusy = true;

            try
            {
                // Cleared before the await, so a failed read leaves the list empty.
                Items.Clear();
                var items = await PlayerDataStore.GetItemsAsync(true);

                Items.AddRange(items);
            }
            catch (Exception ex)
            {
                // dismiss
            }
            finally
            {
                IsBusy = false;
            }
        }

        // Call when the page appears
        public void OnAppearing()
        {
            // Clears the selection so tapping the same player again fires a change.
            IsBusy = true;
            SelectedItem = null;
        }

        private Player _selectedItem;

        /// <summary>
        /// Setting the selection navigates at once; the null set in OnAppearing is ignored by
        /// OnItemSelected.
        /// </summary>
        public Player SelectedItem
        {
            get => _selectedItem;
            set
            {
                SetProperty(ref _selectedItem, value);
                OnItemSelected(value);
            }
        }

        // Open player detail page after pressing a player item. Pass selected player id to get all player info

        async void OnItemSelected(Player item)
        {
            if (item == null)
                return;
            // This will push the PlayerDetailPage onto the navigation stack
            await Shell.Current.GoToAsync($"{nameof(PlayerDetailPage)}?{nameof(PlayerDetailViewModel.ItemId)}={item.Id}");
        }
    }
}
