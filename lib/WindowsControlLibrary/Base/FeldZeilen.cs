using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Die Felder einer Maske im Fluss: eine Beschriftung (ein Label oder ein Link wie "E-Mail") steht mit dem Feld,
	/// das ihr in der Liste folgt, in einer Zeile, links davor; die Beschriftungen einer Spalte sind gleich breit
	/// (längere so breit wie ihr Text).
	/// </summary>
	public static class FeldZeilen
	{
		public static Control[] Bilden(params Control[] Felder)
		{
			List<Control> zeilen = new List<Control>();
			for (int i = 0; i < Felder.Length; i++)
			{
				Control c = Felder[i];
				bool beschriftung = c is Label || c is Interfaces.IZephirLinkControl;
				if (!beschriftung || i + 1 == Felder.Length || Felder[i + 1] is Label)
				{
					zeilen.Add(c);
					continue;
				}
				c.Size = new Size(130, 21);
				if (c is Label la)
				{
					la.AutoSize = false;
					la.TextAlign = ContentAlignment.MiddleLeft;
					Breite(la, EventArgs.Empty);
					la.TextChanged += Breite;
				}
				FlowLayoutPanel zeile = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = Padding.Empty };
				zeile.Controls.Add(c);
				zeile.Controls.Add(Felder[++i]);
				zeilen.Add(zeile);
			}
			return zeilen.ToArray();
		}

		/// <summary>
		/// Mehrere Felder in einer Zeile (etwa Vorwahl und Nummer), die in Bilden hinter einer Beschriftung als ein Feld
		/// steht.
		/// </summary>
		public static Control Zeile(params Control[] Felder)
		{
			FlowLayoutPanel zeile = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = Padding.Empty };
			zeile.Controls.AddRange(Felder);
			return zeile;
		}

		/// <summary>
		/// Ein längerer Text (auch einer, den die Maske später setzt) macht seine Beschriftung breiter.
		/// </summary>
		private static void Breite(object sender, EventArgs e)
		{
			Label la = (Label)sender;
			la.Width = Math.Max(130, la.PreferredWidth);
		}
	}
}
