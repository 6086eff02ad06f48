using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using peldetec.songbook.Droid.Services;
using peldetec.songbook.Interfaces;
using peldetec.songbook.Models;
using SQLite;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly:Dependency(typeof(SQLiteService))]
namespace peldetec.songbook.Droid.Services
{
	public class SQLiteService : ISQLiteService
	{
		/// <summary>
		/// Shared by every instance; Init sets it once and CreateAsyncConnection returns it, which
		/// is null until Init has completed.
		/// </summary>
		static SQLiteAsyncConnection db;
		public const int LATEST_DATABASE_VERSION = 2;

		public SQLiteAsyncConnection CreateAsyncConnection()
		{
			return db;
		}

		public static async Task Init()
		{
			// This service is only meant to be initialized once
			if (db is not null)
			{
				return;
			}

			var databasePath = System.IO.Path.Combine(FileSystem.AppDataDirectory, "Peldetec.db");

			// The second argument stores DateTime values as ticks.
			db = new SQLiteAsyncConnection(databasePath, true);
			await db.CreateTableAsync<Song>();
			await db.CreateTableAsync<Playlist>();
			await db.CreateTableAsync<PlaylistSong>();
			// Tables are created before the version check so the upgrade can always delete from
			// and insert into Song.
			await UpgradeDatabaseIfNecessary();
		}

		static async Task<int> SetDatabaseToVersion(int version)
		{
			return await db.ExecuteScalarAsync<int>("pragma user_version = " + version);
		}

		static async Task<int> GetDatabaseVersion()
		{
			return await db.ExecuteScalarAsync<int>("pragma user_version");
		}

		static async Task UpgradeDatabaseIfNecessary()
		{
			// Get the Database version and upgrade the database as needed.
			int version = await GetDatabaseVersion();
			// A freshly copied file or a new database reads a user_version of 0 unless the bundled
			// file sets one, so this branch also runs on first launch.
			if (SQLiteService.LATEST_DATABASE_VERSION > version)
			{
				await UpgradeToNewDatabaseVersion();
				// The version is written only after the songs are reloaded; if the reload throws,
				// the next launch tries again.
				await SetDatabaseToVersion(SQLiteService.LATEST_DATABASE_VERSION);
			}

		}

		// Database Upgrade Code

		static async Task UpgradeToNewDatabaseVersion()
		{
			// Since we don't have sqlite binaries for the device, we need to create a temporary database
			// to select the songs out of.

			var newDbPath = System.IO.Path.Combine(FileSystem.AppDataDirectory, "PeldetecTemp.db");
			// The bundled file is copied to a temporary path because the songs can only be read
			// from it through a SQLite connection.
			using (Stream stream = Assembly.GetAssembly(typeof(App)).GetManifestResourceStream("peldetec.songbook.Peldetec.db"))
			using (MemoryStream ms = new MemoryStream())
			{
				stream.CopyTo(ms);
				File.WriteAllBytes(newDbPath, ms.ToArray());
			}

			var newConnection = new SQLiteAsyncConnection(newDbPath, true);
			await newConnection.CreateTableAsync<Song>();

			// Just load the Songs table from the new database and store it in memory, then delete
			// all the songs from the Songs table in the local database and save the songs from the embedded database.
			// This works because there have been no column changes between Version 1 and 2, but only changes to the
			// Body values.

			await db.DeleteAllAsync<Song>();
			var songs = await newConnection.Table<Song>().ToListAsync();
			// Playlist and PlaylistSong rows are left untouched; only song rows are replaced.
			await db.InsertAllAsync(songs, true);
			// The connection is closed before deleting the file so the delete does not hit an open
			// handle.
			await newConnection.CloseAsync();

			// Now remove the temporary database since it's no longer needed.
			System.IO.File.Delete(newDbPath);
		}
	}
}
