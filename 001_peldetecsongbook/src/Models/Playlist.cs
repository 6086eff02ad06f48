/*
 * Row of the Playlists table; SQLite assigns Id on insert.
 */
using SQLite;

namespace peldetec.songbook.Models
{
    [Table("Playlists")]
    public class Playlist
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
