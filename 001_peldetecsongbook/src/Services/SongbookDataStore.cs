/*
 * Serves a fixed list of five players built in the constructor, and fills a player's song list
 * from the SQLite Songs table when that player is looked up by id. Adding, updating and deleting
 * players throw NotSupportedException.
 */
using peldetec.songbook.Interfaces;
using peldetec.songbook.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace peldetec.songbook.Services
{
    public class SongbookDataStore :  IDataStore<Player>
    {
        readonly List<Player> players;
        public SongbookDataStore()
        {
            players = new List<Player>()
            {
                new Player(1, new List<Song>(), "Kaibigan K-8", "K_8.png", "K-8", true),
                new Player(2, new List<Song>(), "Barkada K-12 plus", "BARKADA_K_12_plus.png", "K-12", true),
                new Player(3, new List<Song>(), "Kumpare K-16", "Kumpare_K_16.png", "K-16", true),
                new Player(4, new List<Song>(), "Kumpare II K-18", "K_18.png", "K-18", true),
                new Player(5, new List<Song>(), "Pamilya KP-8800", "PAMILYA_KP_8800.png", "KP-8800", true),
            };
        }

        public Task<int> AddItemAsync(Player item)
        {
            throw new NotSupportedException();
        }

        public Task<bool> DeleteItemAsync(int id)
        {
            throw new NotSupportedException();
        }

        public async Task<Player> GetItemAsync(int id)
        {
            var player = players.Where(x => x.Id == id).FirstOrDefault();
            if (player != null)
            {
                var songs = await SQLiteService.GetSongs();
                // Substring match on each song's Player text: a song whose Player is "K-8,K-16"
                // lands in the lists of players 1 and 3. The new list replaces Songs on the shared
                // instance, so GetItemsAsync later returns it too.
                player.Songs = songs.Where(x => x.Player.Contains(player.PlayerCode)).ToList();
            }
            return player;
        }

        public async Task<IEnumerable<Player>> GetItemsAsync(bool forceRefresh = false)
        {
            // Returns the stored list itself, whose Songs stay empty until GetItemAsync fills
            // them.
            return await Task.FromResult(players);
        }

        public Task<bool> UpdateItemAsync(Player item)
        {
            throw new NotSupportedException();
        }
    }
}
