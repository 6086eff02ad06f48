// Stand-in for Android.Util.Log and Android.Widget.Toast: both print to the console.
using System;
using Android.Content;

namespace Android.Util
{
	public static class Log
	{
		public static void Debug(string tag, string message)
		{
			Console.WriteLine($"D/{tag}: {message}");
		}
	}
}

namespace Android.Widget
{
	public enum ToastLength
	{
		Short,
		Long
	}

	public class Toast
	{
		readonly string text;

		Toast(string text)
		{
			this.text = text;
		}

		/// <summary>
		/// Ignores duration; Android uses it to time the toast.
		/// </summary>
		public static Toast MakeText(Context context, string text, ToastLength duration)
		{
			return new Toast(text);
		}

		public void Show()
		{
			Console.WriteLine($"Toast: {text}");
		}
	}
}
