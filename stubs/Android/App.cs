// Stand-in for Android.App: activities and the application context. Starting an activity creates it
// and runs its lifecycle as the OS does on launch.
using System;
using Android.Content;
using Android.OS;

namespace Android.App
{
	public class Application : Context
	{
		public static Context Context { get; } = new Application();
	}

	public class Activity : Context
	{
		internal void Launch()
		{
			OnCreate(null);
			OnStart();
			OnResume();
		}

		public virtual void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState)
		{
			OnCreate(savedInstanceState);
		}

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		protected virtual void OnStart()
		{
		}

		protected virtual void OnResume()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
	}
}
