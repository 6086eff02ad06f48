/*
 * Lists playlists for a song to be added to, and adds the link when one is picked.
 * LoadItemsCommand empties Playlists and refills it from the playlist store. OnSave checks the
 * chosen playlist's current songs, stores a new PlaylistSong when the song is not yet there, and
 * reports the outcome with a toast. Both reach the store through the PlaylistDataStore property
 * inherited from BaseViewModel.
 */
using peldetec.songbook.Interfaces;
using peldetec.songbook.Models;
using peldetec.songbook.Views;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace peldetec.songbook.ViewModels
{
    public class AddToPlaylistViewModel : BaseViewModel
    {
        /// <summary>
        /// Created once in the constructor and refilled in place for the view model's lifetime.
        /// </summary>
        public ObservableCollection<Playlist> Playlists { get; }

        public Command LoadItemsCommand { get; }

        public AddToPlaylistViewModel()
        {
            Playlists = new ObservableCollection<Playlist>();
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
        }

        // call when adding song to playlist
        async Task ExecuteLoadItemsCommand()
        {
            IsBusy = true;

            try
            {
                // Cleared before the fetch, so if the store call throws, the list stays empty and
                // the error is swallowed below.
                Playlists.Clear();
                var items = await PlaylistDataStore.GetItemsAsync(true);
                foreach (var item in items)
                {
                    Playlists.Add(item);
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

        public async void OnSave(Playlist playlist, Song song)
        {
            // Duplicates are found by comparing SongId values among the playlist's existing songs.
            // If the store returns null, nothing is added and no toast appears.
            IEnumerable<Song> playlistSongs = await PlaylistDataStore.GetPlaylistSongsFromSongsByIdAsync(playlist.Id);
            if (playlistSongs != null)
            {
                var exists = playlistSongs.FirstOrDefault(x => x.SongId == song.SongId);
                if (exists == null)
                {
                    // The new link records the playlist's Id and the song's Id, while the
                    // duplicate check above compares SongId.
                    var playlistSongToAdd = new PlaylistSong()
                    {
                        PlaylistId = playlist.Id,
                        SongId = song.Id
                    };
                    await PlaylistDataStore.AddPlaylistSongAsync(playlistSongToAdd);

                    // Display toast message to the user after adding playlist song successfully

                    DependencyService.Get<IToast>().ShortToast($"Added to {playlist.Name}");
                }
                else
                {
                    // Display toast message to the user after it failed to add playlist song

                    DependencyService.Get<IToast>().ShortToast($"Already added in {playlist.Name}");
                }
            }
        }
    }
}
