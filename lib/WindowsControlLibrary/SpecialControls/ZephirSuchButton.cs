using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Knopf mit Lupe, der eine Suche öffnet. Mit SetCompanion folgt er einem Begleitfeld:
	/// ist dieses gesperrt oder unsichtbar, ist es der Knopf auch.
	/// </summary>
	public class ZephirSuchButton : Button
	{
		private static Image suchImage;
		private Control begleiter;
		private bool geschützt;

		public ZephirSuchButton()
		{
			Image = SuchImage;
			ImageAlign = ContentAlignment.MiddleCenter;
			Size = new Size(24, 21);
			UseVisualStyleBackColor = true;
		}

		/// <summary>
		/// Das Lupenbild der Suchknöpfe.
		/// </summary>
		public static Image SuchImage
		{
			get
			{
				if (suchImage == null)
					suchImage = Lupe();
				return suchImage;
			}
		}

		/// <summary>
		/// Geschützt: der Knopf ist gesperrt.
		/// </summary>
		[DefaultValue(false)]
		public bool Protected
		{
			get { return geschützt; }
			set
			{
				geschützt = value;
				Abgleichen();
			}
		}

		/// <summary>
		/// Das Feld, dessen Sperre und Sichtbarkeit der Knopf übernimmt.
		/// </summary>
		public void SetCompanion(Control feld)
		{
			if (begleiter != null)
			{
				begleiter.EnabledChanged -= Begleiter_Geändert;
				begleiter.VisibleChanged -= Begleiter_Geändert;
			}
			begleiter = feld;
			if (begleiter != null)
			{
				begleiter.EnabledChanged += Begleiter_Geändert;
				begleiter.VisibleChanged += Begleiter_Geändert;
			}
			Abgleichen();
		}

		private void Begleiter_Geändert(object sender, EventArgs e)
		{
			Abgleichen();
		}

		private void Abgleichen()
		{
			bool frei = !geschützt;
			if (begleiter != null)
			{
				frei = frei && begleiter.Enabled;
				if (begleiter.Parent == null || begleiter.Parent.Visible)
					Visible = begleiter.Visible;
			}
			Enabled = frei;
		}

		private static Image Lupe()
		{
			Bitmap bmp = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bmp))
			using (Pen stift = new Pen(Color.FromArgb(40, 40, 40), 2f))
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.Clear(Color.Transparent);
				g.DrawEllipse(stift, 2, 2, 8, 8);
				stift.Width = 3f;
				g.DrawLine(stift, 9, 9, 14, 14);
			}
			return bmp;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				SetCompanion(null);
			base.Dispose(disposing);
		}
	}
}
