/*
 * Adapts the static SQLiteService calls to the IPlaylistDataStore contract, so view models reach
 * playlists and their song links through one instance. Every method awaits a single SQLiteService
 * call, and none keeps state or caches results.
 */
using peldetec.songbook.Interfaces;
using peldetec.songbook.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace peldetec.songbook.Services
{
    public class PlaylistDataStore : IPlaylistDataStore
    {
        public async Task<int> AddItemAsync(Playlist item)
        {
            return await SQLiteService.AddPlaylist(item);
        }

        /// <summary>
        /// Also removes the playlist's PlaylistSong rows, since RemovePlaylist deletes them;
        /// returns true whenever the awaited call does not throw.
        /// </summary>
        public async Task<bool> DeleteItemAsync(int id)
        {
            await SQLiteService.RemovePlaylist(id);
            return true;
        }

        /// <summary>
        /// Loads every playlist and filters in memory, giving null when no row has this id.
        /// </summary>
        public async Task<Playlist> GetItemAsync(int id)
        {
            return (await SQLiteService.GetPlaylists()).Where(x => x.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// forceRefresh is ignored; each call reads the table again.
        /// </summary>
        public async Task<IEnumerable<Playlist>> GetItemsAsync(bool forceRefresh = false)
        {
            return await SQLiteService.GetPlaylists();
        }

        public async Task<bool> UpdateItemAsync(Playlist item)
        {
            await SQLiteService.UpdatePlaylist(item);
            return true;
        }

        /// <summary>
        /// Returns the new link row's id, as read by last_insert_rowid.
        /// </summary>
        public async Task<int> AddPlaylistSongAsync(PlaylistSong item)
        {
            return await SQLiteService.AddPlaylistSong(item);
        }

        public async Task<IEnumerable<PlaylistSong>> GetPlaylistSongsByIdAsync(int playlistId)
        {
            return await SQLiteService.GetPlaylistSongs(playlistId);
        }

        public async Task<bool> DeletePlaylistSongAsync(int id)
        {
            await SQLiteService.RemovePlaylistSong(id);
            return true;
        }

        /// <summary>
        /// Returns Song rows in playlist order, skipping each PlaylistSong whose SongId has no
        /// matching song.
        /// </summary>
        public async Task<IEnumerable<Song>> GetPlaylistSongsFromSongsByIdAsync(int playlistId)
        {
            return await SQLiteService.GetPlaylistSongsFromSongs(playlistId);
        }
    }
}
