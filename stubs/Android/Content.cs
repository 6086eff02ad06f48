// Stand-in for Android.Content: a context starts the activity that an intent names, on the main
// thread.
using System;
using Android.App;
using Android.OS;

namespace Android.Content
{
	public class Context
	{
		public void StartActivity(Intent intent)
		{
			MainThread.Post(() => ((Activity)Activator.CreateInstance(intent.ActivityType)).Launch());
		}
	}

	public class Intent
	{
		public Intent(Context packageContext, Type type)
		{
			ActivityType = type;
		}

		public Type ActivityType { get; }
	}
}
