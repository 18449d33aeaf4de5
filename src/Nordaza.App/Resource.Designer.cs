using global::System;
using global::System.Reflection;

namespace Nordaza.App
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Android.Tools.BootstrapTasks", "15.0.0.0")]
    
	public partial class Resource : global::_Microsoft.Android.Resource.Designer.ResourceConstant
	{
			
		static Resource()
		{
		}

		public Resource()
		{
		}
	}
}
