// Stand-in for Xamarin.Essentials.FileSystem (the served package throws off-device): the app's data
// folder, which the environment variable PELDETEC_DATA_DIR can point elsewhere.
using System;
using System.IO;

namespace Xamarin.Essentials
{
	public static class FileSystem
	{
		public static string AppDataDirectory =>
			Directory.CreateDirectory(Environment.GetEnvironmentVariable("PELDETEC_DATA_DIR")
				?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "peldetec.songbook")).FullName;
	}
}
