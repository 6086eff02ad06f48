using peldetec.songbook.Interfaces;
using peldetec.songbook.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace peldetec.songbook.Services
{
    /// <summary>
    /// Thin wrapper that forwards every call to SQLiteService; forceRefresh is ignored.
    /// </summary>
    public class PlaylistDataStore : IPlaylistDataStore
    {
        public async Task<int> AddItemAsync(Playlist item)
        {
            var playlist = await SQLiteService.AddPlaylist(item);
            return playlist;
        }

        public async Task<bool> DeleteItemAsync(int id)
        {
            await SQLiteService.RemovePlaylist(id);
            return await Task.FromResult(true);
        }

        public async Task<Playlist> GetItemAsync(int id)
        {
            // Loads all playlists and filters in memory; returns null when no playlist has this
            // id.
            var playlist = (await SQLiteService.GetPlaylists()).Where(x => x.Id == id).FirstOrDefault();
            return playlist;
        }

        public async Task<IEnumerable<Playlist>> GetItemsAsync(bool forceRefresh = false)
        {
            var playlists = await SQLiteService.GetPlaylists();
            return playlists;
        }

        public async Task<bool> UpdateItemAsync(Playlist item)
        {
            await SQLiteService.UpdatePlaylist(item);
            return await Task.FromResult(true);
        }

        /// <summary>
        /// Returns the id that SQLite generated for the new row.
        /// </summary>
        public async Task<int> AddPlaylistSongAsync(PlaylistSong item)
        {
            var playlistSongId = await SQLiteService.AddPlaylistSong(item);
            return playlistSongId;
        }

        public async Task<IEnumerable<PlaylistSong>> GetPlaylistSongsByIdAsync(int playlistId)
        {
            var playlist = await SQLiteService.GetPlaylistSongs(playlistId);
            return playlist;
        }

        public async Task<bool> DeletePlaylistSongAsync(int id)
        {
            await SQLiteService.RemovePlaylistSong(id);
            return await Task.FromResult(true);
        }

        /// <summary>
        /// Returns Song rows in playlist order, skipping each PlaylistSong whose SongId has no
        /// matching song.
        /// </summary>
        public async Task<IEnumerable<Song>> GetPlaylistSongsFromSongsByIdAsync(int playlistId)
        {
            var songs = await SQLiteService.GetPlaylistSongsFromSongs(playlistId);
            return songs;
        }
    }
}
