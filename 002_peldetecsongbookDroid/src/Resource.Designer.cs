#pragma warning disable 1591

namespace peldetec.songbook.Droid
{
	/// <summary>
	/// Helper class to hide Xamarin.Android bootstrapping details.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Android.Build.Tasks", "13.2.2.120")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
		}
	}
}
