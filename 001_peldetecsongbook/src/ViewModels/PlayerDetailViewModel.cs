/*
 * Shows one player's details and song list, with search, a cycling sort and navigation to a song.
 * Setting ItemId fetches the Player from PlayerDataStore, copies its fields into bindable
 * properties and fills Songs from Player.Songs. Player.Songs stays the unfiltered source; search,
 * sort and reload rebuild Songs from it and do nothing while Player is null. Each of these
 * swallows exceptions and clears IsBusy in finally.
 */
using peldetec.songbook.Models;
using peldetec.songbook.Views;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace peldetec.songbook.ViewModels
{
    /// <summary>
    /// Shell sets ItemId from the query string, which loads the player and its songs.
    /// </summary>
    [QueryProperty(nameof(ItemId), nameof(ItemId))]
    public class PlayerDetailViewModel : BaseViewModel
    {
        private int itemId;
        private MvvmHelpers.ObservableRangeCollection<Song> songs;
        /// <summary>
        /// The bound collection is created once in the constructor and updated in place by Clear,
        /// AddRange and ReplaceRange.
        /// </summary>
        public MvvmHelpers.ObservableRangeCollection<Song> Songs
        {
            get { return songs; }
            set { SetProperty(ref songs, value); }
        }

        public int Id { get; set; }

        private string name;
        public string Name
        {
            get { return name; }
            set { SetProperty(ref name, value); }
        }

        private string imageUrl;
        public string ImageUrl
        {
            get { return imageUrl; }
            set { SetProperty(ref imageUrl, value); }
        }

        private string playerCode;
        public string PlayerCode
        {
            get { return playerCode; }
            set { SetProperty(ref playerCode, value); }
        }

        private bool isActive;
        public bool IsActive
        {
            get { return isActive; }
            set { SetProperty(ref isActive, value); }
        }

        public int ItemId
        {
            get
            {
                return itemId;
            }
            set
            {
                // Stores the id and starts LoadItemId without awaiting it, so the load finishes
                // after the setter returns.
                itemId = value;
                LoadItemId(value);
            }
        }

        public PlayerDetailViewModel()
        {
            Songs = new MvvmHelpers.ObservableRangeCollection<Song>();
            LoadItemsCommand = new Command(() => ExecuteLoadItemsCommand());
            // The search text arrives as the command parameter.
            SearchCommand = new Command<string>((x) => ExecuteSearchCommand(x));
            SortCommand = new Command(() => ExecuteSortCommand());
            SongSelected = new Command<Song>(OnSongSelected);
        }

        /// <summary>
        /// Restores the player's full song list after a search; does nothing until the player has
        /// loaded.
        /// </summary>
        void ExecuteLoadItemsCommand()
        {
            IsBusy = true;

            try
            {
                if (Player != null)
                {
                    Songs.Clear();
                    // Puts back every song of the loaded player, discarding any search filter or
                    // sort order.
                    Songs.AddRange(Player.Songs);
                }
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

        public Command LoadItemsCommand { get; }

        public Player Player { get; set; }

        public void OnAppearing()
        {
            // Only sets IsBusy. The player is loaded through ItemId, not here.
            IsBusy = true;
        }

        /// <summary>
        /// Errors are swallowed; a missing player leaves the fields at their previous values.
        /// </summary>
        public async void LoadItemId(int itemId)
        {
            try
            {
                Player = await PlayerDataStore.GetItemAsync(itemId);
                // Title and Name both take the player's name, and each field is copied into its
                // own notifying property.
                Title = Player.Name;
                this.Id = Player.Id;
                Name = Player.Name;
                ImageUrl = Player.ImageUrl;
                PlayerCode = Player.PlayerCode;
                IsActive = Player.IsActive;
                // Set again just before the song swap. The finally block clears it once the swap
                // is done.
                IsBusy = true;
                // ReplaceRange swaps the whole list in one update instead of clearing and adding.
                Songs.ReplaceRange(Player.Songs);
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

        public ICommand SearchCommand { get; set; }

        void ExecuteSearchCommand(string searchString)
        {
            // Null or empty text restores the full list through ExecuteLoadItemsCommand.
            if (string.IsNullOrEmpty(searchString))
            {
                ExecuteLoadItemsCommand();
                return;
            }

            IsBusy = true;

            try
            {
                if (Player != null)
                {
                    Songs.Clear();
                    // Case-insensitive substring match on SongId, Title or Artist, skipping a null
                    // Artist. For example, "AB" matches a SongId of "ab12".
                    Songs.AddRange(Player.Songs.Where(
                        x => x.SongId.ToLowerInvariant().Contains(searchString.ToLowerInvariant())
                            || x.Title.ToLowerInvariant().Contains(searchString.ToLowerInvariant())
                            || (x.Artist != null && x.Artist.ToLowerInvariant().Contains(searchString.ToLowerInvariant()))
                        ).ToList());
                }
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

        public ICommand SortCommand { get; set; }
        /// <summary>
        /// Current sort mode: 0 sorts by title, 1 by artist, and any other value by numeric SongId,
        /// after which it resets to 0.
        /// </summary>
        public int SortCount { get; set; }

        // Sort songs by title, artist, or id
        void ExecuteSortCommand()
        {
            IsBusy = true;

            try
            {
                if (Player != null)
                {
                    Songs.Clear();
                    // Each call sorts by the current mode and then advances it, so repeated
                    // presses cycle through title, artist and id. The returns inside try still run
                    // finally.
                    if (SortCount == 0)
                    {
                        // Ordered by Title with the default string comparison. The length key only
                        // orders songs whose titles compare equal.
                        Songs.AddRange(Player.Songs
                            .OrderBy(x => x.Title)
                            .ThenBy(x => x.Title.Length)
                            .ToList());

                        // Display toast message to the user after sorting successfully

                        DependencyService.Get<Interfaces.IToast>().ShortToast("Songs sorted by Title");

                        SortCount += 1;
                        return;
                    }
                    else if (SortCount == 1)
                    {
                        // Songs with a null Artist sort first, since the default string ordering
                        // places null before any text.
                        Songs.AddRange(Player.Songs
                            .OrderBy(x => x.Artist)
                            .ToList());

                        // Display toast message to the user after sorting successfully

                        DependencyService.Get<Interfaces.IToast>().ShortToast("Songs sorted by Artist");

                        SortCount += 1;
                        return;
                    }
                    else
                    {
                        // A SongId that is not an integer sorts after the numbered songs.
                        Songs.AddRange(Player.Songs
                            .OrderBy(x => int.TryParse(x.SongId, out int number) ? number : int.MaxValue)
                            .ToList());

                        // Display toast message to the user after sorting successfully

                        DependencyService.Get<Interfaces.IToast>().ShortToast("Songs sorted by Song ID");

                        // For example, SongIds "10", "9" and "X" come out as 9, 10, X, and the
                        // next press sorts by title again.
                        SortCount = 0;
                        return;
                    }
                }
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

        public Command<Song> SongSelected { get; }

        private Song _selectedSong;
        public Song SelectedSong
        {
            get => _selectedSong;
            set
            {
                // OnSongSelected is called on every set, even with an unchanged value. Null is
                // ignored there.
                SetProperty(ref _selectedSong, value);
                OnSongSelected(value);
            }
        }

        // Open song detail page. Pass playerId and songId to get the correct song
        async void OnSongSelected(Song song)
        {
            if (song == null)
                return;
            // Uses Player.Id, so selecting a song before the player loads throws.
            await Shell.Current.GoToAsync($"{nameof(SongDetailPage)}?PlayerId={Player.Id}&SongId={song.Id}");
        }
    }
}
