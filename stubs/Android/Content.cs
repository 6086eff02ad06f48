// Stand-in for Android.Content: a context starts the activity that an intent names.
using System;
using Android.App;

namespace Android.Content
{
	public class Context
	{
		public void StartActivity(Intent intent)
		{
			((Activity)Activator.CreateInstance(intent.ActivityType)).Launch();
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
