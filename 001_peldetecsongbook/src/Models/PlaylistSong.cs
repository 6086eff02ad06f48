/*
 * Link row placing a song in a playlist; SongId matches Song.Id, not Song.SongId.
 */
using SQLite;

namespace peldetec.songbook.Models
{
    [Table("PlaylistSongs")]
    public class PlaylistSong
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int PlaylistId { get; set; }
        public int SongId { get; set; }
    }
}
