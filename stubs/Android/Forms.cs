// Stand-in for the Xamarin.Forms Android platform: Forms.Init hands Xamarin.Forms its platform
// services, and FormsAppCompatActivity.LoadApplication shows the app's main page as the renderer
// would. Main-thread work goes to the device's main thread; there is no native view here.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
	public static class Forms
	{
		public static void Init(Context activity, Bundle bundle)
		{
			Device.PlatformServices = new AndroidPlatformServices();
			DependencyService.Register<ISystemResourcesProvider, AndroidSystemResourcesProvider>();
		}
	}

	class AndroidSystemResourcesProvider : ISystemResourcesProvider
	{
		public IResourceDictionary GetSystemResources() => new ResourceDictionary();
	}

	class AndroidPlatformServices : IPlatformServices
	{
		public bool IsInvokeRequired => !MainThread.IsCurrent;

		public string RuntimePlatform => Device.Android;

		public OSAppTheme RequestedTheme => OSAppTheme.Light;

		public void BeginInvokeOnMainThread(Action action) => MainThread.Post(action);

		public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

		// Android's sizes in sp for the named font sizes.
		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
		{
			switch (size)
			{
				case NamedSize.Micro: return 10;
				case NamedSize.Small: return 14;
				case NamedSize.Medium: return 17;
				case NamedSize.Large: return 22;
				default: return 14;
			}
		}

		public Ticker CreateTicker() => throw new NotSupportedException();
		public string GetHash(string input) => throw new NotSupportedException();
		public string GetMD5Hash(string input) => throw new NotSupportedException();
		public Color GetNamedColor(string name) => throw new NotSupportedException();
		public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
		public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
		public void OpenUriAction(Uri uri) => throw new NotSupportedException();
		public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
		public void QuitApplication() => throw new NotSupportedException();
		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
	}
}

namespace Xamarin.Forms.Platform.Android
{
	public class FormsAppCompatActivity : Activity
	{
		protected void LoadApplication(Xamarin.Forms.Application application)
		{
			Xamarin.Forms.Application.Current = application;
			if (application.MainPage is Shell shell)
			{
				shell.PropertyChanged += (sender, e) =>
				{
					if (e.PropertyName == nameof(Shell.CurrentState))
						Show(shell);
				};
				Show(shell);
			}
			((IPageController)application.MainPage).SendAppearing();
		}

		// The renderer makes a Shell tab's page when the tab is first shown (the page then gets
		// Appearing), and a page with a renderer is platform-enabled: its alerts reach the screen.
		static void Show(Shell shell)
		{
			((IShellContentController)shell.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
			shell.CurrentPage.IsPlatformEnabled = true;
		}
	}
}
