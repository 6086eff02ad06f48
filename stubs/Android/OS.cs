// Stand-in for Android.OS and Android.Runtime: the main thread, the saved state bundles and the
// resource id update.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Android.OS
{
	// The device's main thread, on which activities start and the UI runs: work posted to it runs
	// there one piece at a time, in order, and an await begun on it resumes there.
	sealed class MainThread : SynchronizationContext
	{
		static readonly MainThread instance = new MainThread();
		readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
		readonly Thread thread;

		MainThread()
		{
			thread = new Thread(Loop) { IsBackground = true, Name = "main" };
			thread.Start();
		}

		public static bool IsCurrent => Thread.CurrentThread == instance.thread;

		public static void Post(Action action) => instance.work.Add(action);

		public override void Post(SendOrPostCallback callback, object state) => work.Add(() => callback(state));

		void Loop()
		{
			SetSynchronizationContext(this);
			foreach (var action in work.GetConsumingEnumerable())
				action();
		}
	}

	public class Bundle
	{
	}

	public class PersistableBundle
	{
	}
}

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		// The ids in Resource.Designer.cs are final here: there is no library resource to renumber.
		public static void UpdateIdValues()
		{
		}
	}
}
