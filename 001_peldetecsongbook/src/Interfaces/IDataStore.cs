/*
 * Generic asynchronous store contract keyed by int ids; PlaylistDataStore serves Playlist rows and
 * SongbookDataStore serves Player objects.
 */
using System.Threading.Tasks;
using System.Collections.Generic;

namespace peldetec.songbook.Interfaces
{
    public interface IDataStore<T>
    {
        Task<int> AddItemAsync(T item);
        Task<bool> UpdateItemAsync(T item);
        Task<bool> DeleteItemAsync(int id);
        Task<T> GetItemAsync(int id);
        Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false);
    }
}
