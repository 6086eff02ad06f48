/*
 * Shows one playlist's songs and lets the user search them, cycle the sort order, open a song or
 * delete the playlist. Shell sets ItemId from the navigation query, and its setter starts
 * LoadItemId. LoadItemId fetches the Playlist and its songs into PlaylistSongs, the unfiltered
 * copy from which search, sort and reload rebuild Songs. Songs is cleared and refilled rather than
 * replaced. Search, sort and reload do nothing until Playlist is set, and each swallows exceptions
 * and resets IsBusy in finally.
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
using peldetec.songbook.Interfaces;

namespace peldetec.songbook.ViewModels
{
    [QueryProperty(nameof(ItemId), nameof(ItemId))]
    public class ItemDetailViewModel : BaseViewModel
    {
        private MvvmHelpers.ObservableRangeCollection<Song> songs;
        public MvvmHelpers.ObservableRangeCollection<Song> Songs
        {
            get { return songs; }
            set { SetProperty(ref songs, value); }
        }

        /// <summary>
        /// Unfiltered songs of the loaded playlist. Songs holds the filtered or sorted view of this
        /// list.
        /// </summary>
        private List<Song> PlaylistSongs { get; set; } = new List<Song>();

        private int itemId;
        private string name;

        public int Id { get; set; }

        public string Name
        {
            get { return name; }
            set { SetProperty(ref name, value); }
        }

        public int ItemId
        {
            get
            {
                return itemId;
            }
            set
            {
                // Stores the id and starts the load without awaiting it, so the setter returns
                // before the data arrives.
                itemId = value;
                LoadItemId(value);
            }
        }

        public ItemDetailViewModel()
        {
            Songs = new MvvmHelpers.ObservableRangeCollection<Song>();
            LoadItemsCommand = new Command(() => ExecuteLoadItemsCommand());
            SearchCommand = new Command<string>((x) => ExecuteSearchCommand(x));
            SortCommand = new Command(() => ExecuteSortCommand());
            SongSelected = new Command<Song>(OnSongSelected);
        }

        /// <summary>
        /// Restores Songs to the full playlist. The search command calls this when the search text
        /// is empty.
        /// </summary>
        void ExecuteLoadItemsCommand()
        {
            IsBusy = true;

            try
            {
                if (Playlist != null)
                {
                    Songs.Clear();
                    Songs.AddRange(PlaylistSongs);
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

        public void OnAppearing()
        {
            IsBusy = true;
            // Reloads from the store on every appearance, so changes made elsewhere show when the
            // page comes back.
            LoadItemId(ItemId);
        }

        #region Playlist Methods

        public Playlist Playlist { get; set; }

        public async void LoadItemId(int itemId)
        {
            IsBusy = true;

            try
            {
                // If the store returns no playlist, reading Playlist.Id throws and is caught
                // below. Playlist is then null, so search, sort and reload stay inert.
                Playlist = await PlaylistDataStore.GetItemAsync(itemId);
                this.Id = Playlist.Id;
                this.Name = Playlist.Name;

                // The same id is used to fetch the songs linked to this playlist.
                PlaylistSongs = (List<Song>)await PlaylistDataStore.GetPlaylistSongsFromSongsByIdAsync(itemId);

                Songs.Clear();
                Songs.AddRange(PlaylistSongs);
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

        public async void OnDeletePlaylist()
        {
            // Deletes by ItemId, then shows a toast with the name read during loading and goes
            // back one level through the ".." route.
            await PlaylistDataStore.DeleteItemAsync(ItemId);

            DependencyService.Get<IToast>().ShortToast($"{Name} has been deleted");
            await Shell.Current.GoToAsync("..");
        }

        #endregion

        #region Search and Sort Methods

        public ICommand SearchCommand { get; set; }

        void ExecuteSearchCommand(string searchString)
        {
            if (string.IsNullOrEmpty(searchString))
            {
                ExecuteLoadItemsCommand();
                return;
            }

            IsBusy = true;

            try
            {
                if (Playlist != null)
                {
                    Songs.Clear();
                    // Case-insensitive substring match against SongId, Title or Artist, skipping a
                    // null Artist. For example, "love" matches a Title of "Endless Love".
                    Songs.AddRange(PlaylistSongs.Where(
                        x => x.SongId.ToLowerInvariant().Contains(searchString.ToLowerInvariant())
                            || x.Title.ToLowerInvariant().Contains(searchString.ToLowerInvariant())
                            || (x.Artist != null && x.Artist.ToLowerInvariant().Contains(searchString.ToLowerInvariant()))
                        ).ToList());
                }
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

        public ICommand SortCommand { get; set; }
        /// <summary>
        /// Selects the next sort mode: 0 sorts by title, 1 by artist, and any other value by
        /// numeric SongId, after which it returns to 0.
        /// </summary>
        public int SortCount { get; set; }

        void ExecuteSortCommand()
        {
            IsBusy = true;

            try
            {
                if (Playlist != null)
                {
                    Songs.Clear();
                    // Each press sorts by the current mode and then advances it, so three presses
                    // cycle through title, artist and id. The early returns still run the finally
                    // block, which clears IsBusy.
                    if (SortCount == 0)
                    {
                        Songs.AddRange(PlaylistSongs
                            .OrderBy(x => x.Title)
                            .ThenBy(x => x.Title.Length)
                            .ToList());

                        // Display toast message to the user after sorting successfully

                        DependencyService.Get<IToast>().ShortToast("Songs sorted by Title");

                        SortCount += 1;
                        return;
                    }
                    else if (SortCount == 1)
                    {
                        // Songs with a null Artist come first, since the default string ordering
                        // puts null before any text.
                        Songs.AddRange(PlaylistSongs
                            .OrderBy(x => x.Artist)
                            .ToList());

                        // Display toast message to the user after sorting successfully

                        DependencyService.Get<IToast>().ShortToast("Songs sorted by Artist");

                        SortCount += 1;
                        return;
                    }
                    else
                    {
                        // A SongId that is not an integer sorts after the numbered songs.
                        Songs.AddRange(PlaylistSongs
                            .OrderBy(x => int.TryParse(x.SongId, out int number) ? number : int.MaxValue)
                            .ToList());

                        // Display toast message to the user after sorting successfully

                        DependencyService.Get<IToast>().ShortToast("Songs sorted by Song ID");

                        // After the id sort, for example SongIds "10", "9" and "A1" shown as 9,
                        // 10, A1, the next press sorts by title again.
                        SortCount = 0;
                        return;
                    }
                }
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
        #endregion

        #region Song Selected Methods

        public Command<Song> SongSelected { get; }

        private Song _selectedSong;
        public Song SelectedSong
        {
            get => _selectedSong;
            set
            {
                // OnSongSelected runs on every set, even when SetProperty saw no change. A null
                // value is ignored there.
                SetProperty(ref _selectedSong, value);
                OnSongSelected(value);
            }
        }

        async void OnSongSelected(Song song)
        {
            if (song == null)
                return;
            // Passes the playlist id and the song's Id to the song detail page as the PlaylistId
            // and SongId query parameters.
            await Shell.Current.GoToAsync($"{nameof(SongDetailPage)}?PlaylistId={ItemId}&SongId={song.Id}");
        }

        #endregion
    }
}
