/*
 * Shows one song reached by Shell navigation from either a player's song list or a playlist, and
 * offers adding it to a new playlist or removing it from the current one. Assigning the SongId
 * query property triggers loading, which picks the source from PlayerId or PlaylistId and sets two
 * visibility flags for the add and remove actions. Songs and playlists are read and written
 * through PlayerDataStore and PlaylistDataStore.
 */
using peldetec.songbook.Models;
using peldetec.songbook.Views;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using System;
using System.Linq;

namespace peldetec.songbook.ViewModels
{
    [QueryProperty(nameof(PlayerId), nameof(PlayerId))]
    [QueryProperty(nameof(PlaylistId), nameof(PlaylistId))]
    [QueryProperty(nameof(SongId), nameof(SongId))]
    public class SongDetailViewModel : BaseViewModel
    {
        int playerId;
        int playlistId;
        int songId;
        Song song;
        bool addToPlaylistVisible;
        bool removeFromPlaylistVisible;
        public SongDetailViewModel()
        {
            AddToPlaylistCommand = new Command(OnAddToPlaylist);
        }

        
        public int PlayerId
        {
            get
            {
                return playerId;
            }
            set
            {
                playerId = value;
            }
        }

        public int PlaylistId
        {
            get
            {
                return playlistId;
            }
            set
            {
                playlistId = value;
            }
        }

        public int SongId
        {
            get
            {
                return songId;
            }
            set
            {
                songId = value;
                // Loading reads playerId and playlistId, so it selects its branch from whatever
                // those hold at the moment SongId is assigned; if both are still 0, only IsBusy
                // changes.
                LoadSongId();
            }
        }
        public async void LoadSongId()
        {
            try
            {
                IsBusy = true;
                // A player id wins over a playlist id when both are set.
                if (playerId != 0)
                {
                    AddToPlaylistVisible = true;
                    RemoveFromPlaylistVisible = false;
                    var player = await PlayerDataStore.GetItemAsync(playerId);
                    // Exceptions here, such as an unknown player id giving a null player, are
                    // swallowed by the empty catch and leave Song unchanged; finally still clears
                    // IsBusy.
                    Song = player.Songs.Where(x => x.Player.Contains(player.PlayerCode) && x.Id == songId).FirstOrDefault();
                }
                else if (playlistId != 0)
                {
                    AddToPlaylistVisible = false;
                    RemoveFromPlaylistVisible = true;
                    // Looks the song up among the playlist's resolved songs, so a song id with no
                    // link in this playlist sets Song to null.
                    Song = (await PlaylistDataStore.GetPlaylistSongsFromSongsByIdAsync(playlistId)).Where(x => x.Id == SongId).FirstOrDefault();
                }
            }
            catch (Exception)
            {
            }
            finally 
            {
                IsBusy = false;
            }
        }

        public Song Song
        {
            get { return song; }
            set
            {
                SetProperty(ref song, value);
            }
        }

        public bool AddToPlaylistVisible
        {
            get { return addToPlaylistVisible; }
            set
            {
                SetProperty(ref addToPlaylistVisible, value);
            }
        }

        public bool RemoveFromPlaylistVisible
        {
            get { return removeFromPlaylistVisible; }
            set
            {
                SetProperty(ref removeFromPlaylistVisible, value);
            }
        }

        public Command AddToPlaylistCommand { get; }
        async void OnAddToPlaylist(object obj)
        {
            // The first popup's result only gates the flow: a null or empty result stops here, and
            // any other value leads to the name prompt.
            if (!string.IsNullOrEmpty((await Shell.Current.Navigation.ShowPopupAsync(new AddToPlaylistPage(Song)))?.ToString()))
            {
                var result = await Shell.Current.Navigation.ShowPopupAsync(new NewItemPage());
                if (!string.IsNullOrEmpty(result?.ToString()))
                {
                    Playlist playlist = new Playlist()
                    {
                        Name = result.ToString()
                    };
                    var newPlaylistId = await PlaylistDataStore.AddItemAsync(playlist);
                    // The new id reads back the stored playlist, which is then handed with the
                    // current song to AddToPlaylistViewModel.OnSave.
                    var newlyAddedPlaylist = await PlaylistDataStore.GetItemAsync(newPlaylistId);
                    AddToPlaylistViewModel viewModel = new AddToPlaylistViewModel();
                    viewModel.OnSave(newlyAddedPlaylist, Song);
                }
            }
        }

        public async void OnRemoveFromPlaylist()
        {
            // Takes only the first link for this song, so if the song was added to the playlist
            // twice, one link remains; with no link, nothing happens and there is no toast or
            // navigation.
            var playlistSong = (await PlaylistDataStore.GetPlaylistSongsByIdAsync(playlistId)).Where(x => x.SongId == Song.Id).FirstOrDefault();
            if (playlistSong != null)
            {
                await PlaylistDataStore.DeletePlaylistSongAsync(playlistSong.Id);
                DependencyService.Get<Interfaces.IToast>().ShortToast("Removed from playlist");
                await Shell.Current.GoToAsync("..");
            }
        }
    }
}
