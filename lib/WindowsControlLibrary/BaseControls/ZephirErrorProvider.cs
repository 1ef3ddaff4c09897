using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The error provider of the masks, which dispose it to take all its marks away: .NET's Dispose clears them,
	/// Mono's leaves them standing.
	/// </summary>
	public class ZephirErrorProvider : ErrorProvider
	{
		public ZephirErrorProvider(IContainer container) : base(container)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Clear();
			base.Dispose(disposing);
		}
	}
}
