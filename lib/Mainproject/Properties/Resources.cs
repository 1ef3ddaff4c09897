using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Mainproject.Properties
{
	/// <summary>
	/// The program's own resources (Resources.resx beside this file, embedded as
	/// Mainproject.Properties.Resources.resources). The main window's designer takes its MDI background
	/// (Zephir_Hintergrund) and its icon (Logo_32_32) from here. The first commit holds neither image, so the
	/// resx is empty and both are null (no background picture, the default icon) until they are added to it.
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("Mainproject.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static Bitmap Zephir_Hintergrund
		{
			get { return (Bitmap)ResourceManager.GetObject("Zephir_Hintergrund", resourceCulture); }
		}

		internal static Icon Logo_32_32
		{
			get { return (Icon)ResourceManager.GetObject("Logo_32_32", resourceCulture); }
		}
	}
}
