using System.ComponentModel;

namespace WindowsControlLibrary.Base
{
	public partial class ZephirDialog
	{
		/// <summary>
		/// Ob der Dialog seine Benutzereinstellungen (Größe und Lage) behält: dasselbe wie FensterwerteMerken.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Benutzereinstellungspeichern
		{
			get { return FensterwerteMerken; }
			set { FensterwerteMerken = value; }
		}
	}
}
