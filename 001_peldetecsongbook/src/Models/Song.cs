/*
 * Row of the Songs table; playlist links match Id, and player lookups search Player for a code.
 */
using SQLite;

namespace peldetec.songbook.Models
{
    [Table("Songs")]
    public class Song
    {
        public int Id { get; set; }
        public string SongId { get; set; }
        public string Title { get; set; }
        public string Artist { get; set; }
        public string Player { get; set; }
    }
}
