/*
 * Each test runs the example host as a separate dotnet process with PELDETEC_DATA_DIR set to its
 * own temporary folder, then opens Peldetec.db there with SQLite to check what the launch left.
 * One test launches on an empty folder, then again after adding a playlist; the other seeds a
 * version 1 database first.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using peldetec.songbook.Models;
using SQLite;
using Xunit;

// Launches on a data folder of their own run the example's program in a process of its own, since
// the app opens one database connection per process.
public class LaunchTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own empty folder.
    /// </summary>
    readonly string dataDir = Directory.CreateTempSubdirectory("peldetec").FullName;

    string Launch()
    {
        var start = new ProcessStartInfo("dotnet", $"\"{typeof(Host).Assembly.Location}\"") { RedirectStandardOutput = true };
        start.Environment["PELDETEC_DATA_DIR"] = dataDir;
        using var process = Process.Start(start);
        // The output is read to the end before WaitForExit, so a full pipe cannot stall the child
        // while this side waits.
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        // Host.Launch throws if the device list does not appear within 30 seconds, which makes the
        // exit code nonzero.
        Assert.Equal(0, process.ExitCode);
        return output;
    }

    SQLiteConnection Database() => new SQLiteConnection(Path.Combine(dataDir, "Peldetec.db"));

    [Fact]
    public void FirstLaunch_CopiesTheBundledDatabaseAndListsTheDevices_NextLaunchKeepsIt()
    {
        // EndsWith, because Main first prints the data folder line.
        Assert.EndsWith("Select your device\n  Kaibigan K-8\n  Barkada K-12 plus\n  Kumpare K-16\n  Kumpare II K-18\n  Pamilya KP-8800\n", Launch());
        using (var db = Database())
        {
            Assert.Equal(12, db.Table<Song>().Count());
            Assert.Equal(2, db.ExecuteScalar<int>("pragma user_version"));
            // A row added between launches: the second launch must keep it rather than put the
            // bundled database over it.
            db.Insert(new Playlist { Name = "Mine" });
        }
        Launch();
        using (var db = Database())
            Assert.Equal("Mine", db.Table<Playlist>().Single().Name);
    }

    [Fact]
    public void OlderDatabase_GetsTheBundledSongs_KeepsItsPlaylists_AndBecomesVersion2()
    {
        using (var db = Database())
        {
            db.CreateTable<Song>();
            db.CreateTable<Playlist>();
            db.CreateTable<PlaylistSong>();
            db.Insert(new Song { Id = 1, SongId = "1", Title = "Old title", Artist = "Old artist", Player = "K-8" });
            db.Insert(new Playlist { Name = "Kept" });
            db.Insert(new PlaylistSong { PlaylistId = 1, SongId = 1 });
            // The seeded file is version 1, with one old song row, one playlist and its link to
            // song 1.
            db.Execute("pragma user_version = 1");
        }
        Launch();
        using (var db = Database())
        {
            Assert.Equal(2, db.ExecuteScalar<int>("pragma user_version"));
            Assert.Equal(12, db.Table<Song>().Count());
            // Row 1 now holds the bundled title, while the playlist and its link to song 1
            // survive.
            Assert.Equal("My Way", db.Table<Song>().Single(song => song.Id == 1).Title);
            Assert.Equal("Kept", db.Table<Playlist>().Single().Name);
            Assert.Equal(1, db.Table<PlaylistSong>().Single().SongId);
        }
        Assert.False(File.Exists(Path.Combine(dataDir, "PeldetecTemp.db")));
    }
}
