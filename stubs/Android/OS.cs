// Stand-in for Android.OS and Android.Runtime: the saved state bundles and the resource id update.
namespace Android.OS
{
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
