// The host's part of the start: Android launches the MainLauncher activity, and the app draws its
// first screen once MainActivity has loaded it.
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using peldetec.songbook.Droid;
using Xamarin.Forms;

public static class Host
{
	public static Page Launch()
	{
		// Finds the one activity type marked MainLauncher in the assembly that holds
		// SplashActivity; Single throws if there is none or more than one.
		var launcher = typeof(SplashActivity).Assembly.GetTypes()
			.Single(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
		Android.App.Application.Context.StartActivity(new Intent(Android.App.Application.Context, launcher));

		var clock = Stopwatch.StartNew();
		// StartActivity only posts the launch to the main thread, so this polls every 20 ms until
		// the current Shell page is bound to a PlayerViewModel holding at least one device, or
		// throws after 30 seconds.
		while (!(Shell.Current?.CurrentPage?.BindingContext is peldetec.songbook.ViewModels.PlayerViewModel players && players.Items.Count > 0))
		{
			if (clock.Elapsed > TimeSpan.FromSeconds(30))
				throw new TimeoutException("The app did not show its first screen.");
			Thread.Sleep(20);
		}
		return Shell.Current.CurrentPage;
	}

	/// <summary>
	/// The output ends with the device names, each indented two spaces, which LaunchTests compares
	/// exactly.
	/// </summary>
	static void Main()
	{
		Console.WriteLine($"Data folder: {Xamarin.Essentials.FileSystem.AppDataDirectory}");
		var page = Launch();
		Console.WriteLine("Select your device");
		foreach (var player in ((peldetec.songbook.ViewModels.PlayerViewModel)page.BindingContext).Items)
			Console.WriteLine($"  {player.Name}");
	}
}
