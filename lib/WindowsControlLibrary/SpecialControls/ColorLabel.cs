using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Ein Farbfeld der Masken: das Label zeigt die Farbe als Hintergrund (BackColor); ein Klick öffnet
	/// die Farbauswahl, eine neue Farbe meldet ContentChanged. Geschützt (Protected oder
	/// ProtectedSperre) lässt es sich nicht ändern.
	/// </summary>
	public class ColorLabel : ZephirLabel, IContentchangeableControl
	{
		private bool protectedSperre;

		public event EventHandler ContentChanged;

		public ColorLabel()
		{
			Cursor = Cursors.Hand;
		}

		/// <summary>
		/// Sperrt das Feld unabhängig von Protected.
		/// </summary>
		[DefaultValue(false)]
		public bool ProtectedSperre
		{
			get { return protectedSperre; }
			set
			{
				protectedSperre = value;
				Cursor = Geschützt ? Cursors.Default : Cursors.Hand;
			}
		}

		private bool Geschützt
		{
			get { return Protected || protectedSperre; }
		}

		/// <summary>
		/// Öffnet die Farbauswahl mit der aktuellen Farbe; eine andere Farbe wird übernommen und
		/// meldet ContentChanged.
		/// </summary>
		public bool FarbeWählen()
		{
			if (Geschützt)
				return false;
			using (ColorDialog dialog = new ColorDialog())
			{
				dialog.Color = BackColor;
				dialog.FullOpen = true;
				if (dialog.ShowDialog(FindForm()) != DialogResult.OK || dialog.Color == BackColor)
					return false;
				BackColor = dialog.Color;
			}
			OnContentChanged(EventArgs.Empty);
			return true;
		}

		protected virtual void OnContentChanged(EventArgs e)
		{
			EventHandler handler = ContentChanged;
			if (handler != null)
				handler(this, e);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			FarbeWählen();
		}
	}
}
