/*
 * Plain in-memory description of one player that is not stored in SQLite; SongbookDataStore
 * creates the instances and refills Songs on lookup with songs whose Player text contains
 * PlayerCode.
 */
using System.Collections.Generic;

namespace peldetec.songbook.Models
{
    public class Player
    {
        public Player(int id, List<Song> songs, string name, string imageUrl, string playerCode, bool isActive)
        {
            Id = id;
            Songs = songs;
            Name = name;
            ImageUrl = imageUrl;
            PlayerCode = playerCode;
            IsActive = isActive;
        }
        public int Id { get; set; }
        public List<Song> Songs { get; set; }
        public string Name { get; set; }
        public string ImageUrl { get; set; }
        public string PlayerCode { get; set; }
        public bool IsActive { get; set; }
    }
}
