using System;
using System.IO;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using peldetec.songbook.Droid.Services;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;
using System.Threading.Tasks;

namespace peldetec.songbook.Droid
{
	/// <summary>
	/// NoHistory keeps the splash screen off the back stack, so pressing back from the main screen
	/// does not return here.
	/// </summary>
	[Activity(Label = "Peldetec Songbook", Theme = "@style/MainTheme.Splash", MainLauncher = true, NoHistory = true)]
	public class SplashActivity : FormsAppCompatActivity
	{
		static readonly string TAG = "X:" + typeof(SplashActivity).Name;
		// Set on the first resume, so a later resume of this splash screen does not start up again.
		bool startupStarted;

		public override void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState)
		{
			base.OnCreate(savedInstanceState, persistentState);
			Log.Debug(TAG, "SplashActivity.OnCreate");
		}

		// Launches the startup task
		protected override void OnResume()
		{
			base.OnResume();
			if (startupStarted)
				return;
			startupStarted = true;
			// Startup runs on a worker task so the file copy and database setup do not block the
			// UI thread while the splash screen shows.
			Task startupWork = new(() => { Startup(); });
			startupWork.Start();
		}

		// Performs the startup work that happens behind the splash screen
		async void Startup()
		{
			Log.Debug(TAG, "Performing some startup work that takes a bit of time.");
			string dbPath = Path.Combine (FileSystem.AppDataDirectory, "Peldetec.db");
			// The bundled database is copied only when no file exists yet, so a stored database
			// with user playlists is never overwritten here.
			if (!File.Exists(dbPath))
			{
				// Copy the embedded database to the app's local data folder
				using (Stream stream = Assembly.GetAssembly(typeof(App)).GetManifestResourceStream("peldetec.songbook.Peldetec.db"))
				using (MemoryStream ms = new MemoryStream())
				{
					stream.CopyTo(ms);
					File.WriteAllBytes(dbPath, ms.ToArray());
				}
			}

			await Task.Run(async () =>
			{
				await SQLiteService.Init();
			});

			Log.Debug(TAG, "Startup work is finished - starting MainActivity.");
			// MainActivity starts only after Init has finished, so the main screen always sees an
			// open connection.
			StartActivity(new Intent(Android.App.Application.Context, typeof(MainActivity)));
		}
	}
}
