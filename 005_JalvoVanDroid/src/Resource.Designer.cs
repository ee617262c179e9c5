#pragma warning disable 1591

namespace JalvoVan.Droid
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7F0B0000
			public const int Tabbar = 2131427328;
			
			// aapt resource value: 0x7F0B0001
			public const int Toolbar = 2131427329;
		}
		
		public partial class Mipmap
		{
			
			// aapt resource value: 0x7F0C0000
			public const int Logo = 2131492864;
		}
		
		public partial class Style
		{
			
			// aapt resource value: 0x7F0F0000
			public const int MainTheme = 2131689472;
		}
	}
}
