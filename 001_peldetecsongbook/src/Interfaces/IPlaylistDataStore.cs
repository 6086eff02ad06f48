/*
 * Extends the playlist store with operations on PlaylistSong link rows, plus a lookup that turns a
 * playlist's links into the Song rows they point to.
 */
using peldetec.songbook.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace peldetec.songbook.Interfaces
{
    public interface IPlaylistDataStore : IDataStore<Playlist>
    {
        Task<int> AddPlaylistSongAsync(PlaylistSong item);
        Task<bool> DeletePlaylistSongAsync(int id);
        Task<IEnumerable<Song>> GetPlaylistSongsFromSongsByIdAsync(int playlistId);
        Task<IEnumerable<PlaylistSong>> GetPlaylistSongsByIdAsync(int playlistId);
    }
}
