using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Druckt die sichtbaren Spalten und Zeilen einer Liste als Tabelle mit Überschrift, auf so
	/// vielen Seiten wie nötig; die Spaltenbreiten werden auf die Seitenbreite verteilt.
	/// </summary>
	internal sealed class ListenDrucker
	{
		private readonly ListView liste;
		private readonly Func<int, ListViewItem> zeile;
		private readonly int anzahl;
		private readonly string titel;
		private int nächsteZeile;

		internal ListenDrucker(ListView liste, Func<int, ListViewItem> zeile, int anzahl, string titel)
		{
			this.liste = liste;
			this.zeile = zeile;
			this.anzahl = anzahl;
			this.titel = titel ?? "";
		}

		/// <summary>
		/// Fragt den Drucker ab und druckt.
		/// </summary>
		internal void Drucken()
		{
			using (PrintDocument dokument = new PrintDocument())
			using (PrintDialog dialog = new PrintDialog())
			{
				dokument.DocumentName = titel.Length > 0 ? titel : Texte.T("Liste");
				dokument.BeginPrint += delegate { nächsteZeile = 0; };
				dokument.PrintPage += Seite;
				dialog.Document = dokument;
				dialog.UseEXDialog = true;
				if (dialog.ShowDialog(liste.FindForm()) == DialogResult.OK)
					dokument.Print();
			}
		}

		private void Seite(object sender, PrintPageEventArgs e)
		{
			Rectangle rand = e.MarginBounds;
			List<ColumnHeader> spalten = new List<ColumnHeader>();
			int gesamt = 0;
			foreach (ColumnHeader ch in liste.Columns)
			{
				if (ch.Width > 0)
				{
					spalten.Add(ch);
					gesamt += ch.Width;
				}
			}
			spalten.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
			if (gesamt == 0)
				return;
			float faktor = (float)rand.Width / gesamt;
			using (Font schrift = new Font(liste.Font.FontFamily, 8f))
			using (Font fett = new Font(liste.Font.FontFamily, 8f, FontStyle.Bold))
			using (Font titelSchrift = new Font(liste.Font.FontFamily, 12f, FontStyle.Bold))
			using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter })
			{
				float y = rand.Top;
				if (titel.Length > 0)
				{
					e.Graphics.DrawString(titel, titelSchrift, Brushes.Black, rand.Left, y);
					y += titelSchrift.GetHeight(e.Graphics) + 6;
				}
				float höhe = schrift.GetHeight(e.Graphics) + 2;
				float x = rand.Left;
				foreach (ColumnHeader ch in spalten)
				{
					e.Graphics.DrawString(ch.Text, fett, Brushes.Black, new RectangleF(x, y, ch.Width * faktor - 2, höhe), format);
					x += ch.Width * faktor;
				}
				y += höhe;
				e.Graphics.DrawLine(Pens.Black, rand.Left, y, rand.Right, y);
				y += 2;
				while (nächsteZeile < anzahl && y + höhe <= rand.Bottom)
				{
					ListViewItem lvi = zeile(nächsteZeile);
					x = rand.Left;
					foreach (ColumnHeader ch in spalten)
					{
						string text = ch.Index < lvi.SubItems.Count ? lvi.SubItems[ch.Index].Text : "";
						StringFormat ausrichtung = new StringFormat(format);
						if (ch.TextAlign == HorizontalAlignment.Right)
							ausrichtung.Alignment = StringAlignment.Far;
						else if (ch.TextAlign == HorizontalAlignment.Center)
							ausrichtung.Alignment = StringAlignment.Center;
						e.Graphics.DrawString(text, schrift, Brushes.Black, new RectangleF(x, y, ch.Width * faktor - 2, höhe), ausrichtung);
						ausrichtung.Dispose();
						x += ch.Width * faktor;
					}
					y += höhe;
					nächsteZeile++;
				}
				e.HasMorePages = nächsteZeile < anzahl;
			}
		}
	}
}
