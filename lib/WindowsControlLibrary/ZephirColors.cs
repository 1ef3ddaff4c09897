using System.Drawing;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Die Farben der Eingabefelder: schreibgeschützte Felder haben einen grauen Hintergrund.
	/// </summary>
	public static class ZephirColors
	{
		/// <summary>
		/// Hintergrund eines bearbeitbaren Feldes.
		/// </summary>
		public static Color DefaultBackColor
		{
			get { return SystemColors.Window; }
		}

		/// <summary>
		/// Schrift eines bearbeitbaren Feldes.
		/// </summary>
		public static Color DefaultFontColor
		{
			get { return SystemColors.WindowText; }
		}

		/// <summary>
		/// Hintergrund eines schreibgeschützten Feldes.
		/// </summary>
		public static Color ProtectedBackColor
		{
			get { return SystemColors.Control; }
		}

		/// <summary>
		/// Schrift eines schreibgeschützten Feldes.
		/// </summary>
		public static Color ProtectedFontColor
		{
			get { return SystemColors.ControlText; }
		}

		/// <summary>
		/// Hervorhebung einer ausgewählten Zeile.
		/// </summary>
		public static Color SelectionColor_A
		{
			get { return Color.FromArgb(255, 204, 229, 255); }
		}
	}
}
