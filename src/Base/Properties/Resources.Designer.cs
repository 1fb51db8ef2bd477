using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace GalviDex.Base.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[DebuggerNonUserCode]
	internal class Resources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				ResourceManager temp = resourceMan;

				if (temp == null)
				{
					temp = new ResourceManager("GalviDex.Base.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}

				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get => resourceCulture;
			set => resourceCulture = value;
		}

		internal Resources()
		{
		}
	}
}
