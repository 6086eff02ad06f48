/*
 * Shows short or long Android toast messages for the shared code, registered with Xamarin.Forms
 * DependencyService so that callers get it through IToast.
 */
using Android.App;
using Android.Widget;
using peldetec.songbook.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(peldetec.songbook.Droid.Services.ToastService))]
namespace peldetec.songbook.Droid.Services
{
	public class ToastService : IToast
	{
		public void ShortToast(string message)
		{
			// Uses the application context, so no activity reference is needed to show the
			// message.
			Toast.MakeText(Application.Context, message, ToastLength.Short).Show();
		}
		public void LongToast(string message)
		{
			Toast.MakeText(Application.Context, message, ToastLength.Long).Show();
		}
	}
}
