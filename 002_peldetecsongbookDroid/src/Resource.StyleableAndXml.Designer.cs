#pragma warning disable 1591

namespace peldetec.songbook.Droid {
	
	
	/// <summary>Helper classes for accessing Android SDK resources in a type-safe manner.</summary>
	public partial class Resource {
		
		
		public partial class Styleable {
			
			private Styleable() {
			}
		}
		
		/// <summary>Support for  resources.</summary>
		public class Xml {
			// aapt resource value: 0x7f110000
			/// <summary>
			/// This symbol is the offset where the <c>peldetec.songbook.android.resource.xml.image_share_filepaths</c>
			/// resource collection begins.
			/// </summary>
			public const int image_share_filepaths = 2131820544;
			
			// aapt resource value: 0x7f110001
			/// <summary>
			/// This symbol is the offset where the <c>peldetec.songbook.android.resource.xml.standalone_badge</c>
			/// resource collection begins.
			/// </summary>
			public const int standalone_badge = 2131820545;
			
			// aapt resource value: 0x7f110002
			/// <summary>
			/// This symbol is the offset where the <c>peldetec.songbook.android.resource.xml.standalone_badge_gravity_bottom_end</c>
			/// resource collection begins.
			/// </summary>
			public const int standalone_badge_gravity_bottom_end = 2131820546;
			
			// aapt resource value: 0x7f110003
			/// <summary>
			/// This symbol is the offset where the <c>peldetec.songbook.android.resource.xml.standalone_badge_gravity_bottom_start</c>
			/// resource collection begins.
			/// </summary>
			public const int standalone_badge_gravity_bottom_start = 2131820547;
			
			// aapt resource value: 0x7f110004
			/// <summary>
			/// This symbol is the offset where the <c>peldetec.songbook.android.resource.xml.standalone_badge_gravity_top_start</c>
			/// resource collection begins.
			/// </summary>
			public const int standalone_badge_gravity_top_start = 2131820548;
			
			// aapt resource value: 0x7f110005
			/// <summary>
			/// This symbol is the offset where the <c>peldetec.songbook.android.resource.xml.standalone_badge_offset</c>
			/// resource collection begins.
			/// </summary>
			public const int standalone_badge_offset = 2131820549;
			
			// aapt resource value: 0x7f110006
			/// <summary>
			/// This symbol is the offset where the <c>peldetec.songbook.android.resource.xml.xamarin_essentials_fileprovider_file_paths</c>
			/// resource collection begins.
			/// </summary>
			public const int xamarin_essentials_fileprovider_file_paths = 2131820550;
			
			static Xml() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
