/*
 * Lazily builds one ResourceManager over this assembly's RaldaZa.RaldaZaResources resources and
 * exposes its two bitmaps, checkmark and failed, as typed properties.
 */
namespace RaldaZa
{
	/// <summary>
	/// Images of RaldaZaResources.resx.
	/// </summary>
	internal class RaldaZaResources
	{
		private static System.Resources.ResourceManager resourceMan;

		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				// The manager is built only on the first access and reused by every later property
				// call.
				if (resourceMan == null)
				{
					resourceMan = new System.Resources.ResourceManager("RaldaZa.RaldaZaResources", typeof(RaldaZaResources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static System.Drawing.Bitmap checkmark
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("checkmark"); }
		}

		internal static System.Drawing.Bitmap failed
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("failed"); }
		}
	}
}
