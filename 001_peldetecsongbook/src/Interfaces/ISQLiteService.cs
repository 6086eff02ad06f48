/*
 * Platform hook that supplies the async SQLite connection SQLiteService resolves through
 * DependencyService.
 */
using SQLite;

namespace peldetec.songbook.Interfaces
{
    public interface ISQLiteService
    {
        SQLiteAsyncConnection CreateAsyncConnection();
    }
}
