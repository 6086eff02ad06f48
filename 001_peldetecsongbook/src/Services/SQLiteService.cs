/*
 * Static gateway to the SQLite database holding the Songs, Playlists and PlaylistSongs tables,
 * which the data stores call for every read and write. Songs are only read here, while playlists
 * and their link rows are inserted, updated and deleted. Each use of db resolves ISQLiteService
 * through DependencyService and calls CreateAsyncConnection again.
 */
using peldetec.songbook.Interfaces;
using peldetec.songbook.Models;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace peldetec.songbook.Services
{
    public static class SQLiteService
    {
        static SQLiteAsyncConnection db => DependencyService.Get<ISQLiteService>().CreateAsyncConnection();

        public static async Task<IEnumerable<Song>> GetSongs()
        {
            return await db.Table<Song>().ToListAsync();
        }

        public static async Task<IEnumerable<Playlist>> GetPlaylists()
        {
            return await db.Table<Playlist>().ToListAsync();
        }

        public static async Task<int> AddPlaylist(Playlist playlist)
        {
            await db.InsertAsync(playlist);
            // SQLite reports last_insert_rowid per connection, so this id matches the insert only
            // when both calls reach the same underlying connection.
            return await db.ExecuteScalarAsync<int>("SELECT last_insert_rowid()");
        }

        public static async Task RemovePlaylist(int id)
        {
            // The playlist row goes first and its links are deleted one by one without a
            // transaction, so an exception partway leaves the remaining links in place.
            await db.DeleteAsync<Playlist>(id);
            var playlistSongs = await db.Table<PlaylistSong>().Where(x => x.PlaylistId == id).ToListAsync();
            foreach (var item in playlistSongs)
            {
                await db.DeleteAsync<PlaylistSong>(item.Id);
            }
        }

        public static async Task UpdatePlaylist(Playlist playlist)
        {
            await db.UpdateAsync(playlist);
        }

        public static async Task<IEnumerable<Song>> GetPlaylistSongsFromSongs(int playlistId)
        {
            var songs = await db.Table<Song>().ToListAsync();
            var playlistSongs = await db.Table<PlaylistSong>().Where(x => x.PlaylistId == playlistId).ToListAsync();
            var songsInPlaylist = new List<Song>();
            // Walks links in the order the query returned them, so duplicates repeat: links with
            // SongId 7, 3, 7 yield song 7, song 3, song 7.
            foreach (var item in playlistSongs)
            {
                // Ids that are missing from Songs are skipped, so no caller gets a null song.
                songsInPlaylist.AddRange(songs.Where(x => x.Id == item.SongId).Take(1));
            }
            return songsInPlaylist;
        }

        public static async Task<IEnumerable<PlaylistSong>> GetPlaylistSongs(int playlistId)
        {
            return await db.Table<PlaylistSong>().Where(x => x.PlaylistId == playlistId).ToListAsync();
        }

        public static async Task<int> AddPlaylistSong(PlaylistSong playlistSong)
        {
            await db.InsertAsync(playlistSong);
            return await db.ExecuteScalarAsync<int>("SELECT last_insert_rowid()");
        }

        public static async Task RemovePlaylistSong(int id)
        {
            await db.DeleteAsync<PlaylistSong>(id);
        }
    }
}
