using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;
using Xunit;

namespace Tests
{
	/// <summary>
	/// "Spalten anpassen" in a list's right-click menu; right-aligned texts too wide for their column.
	/// </summary>
	public class SpaltenAnpassenTests
	{
		// A list with check boxes, its first column's header wider than its values, its second column's bold value (as
		// Produktionsliste's "noch zu liefern") wider than its header: "Spalten anpassen" on the empty and on the filled list
		// leaves each column as wide as Mono draws its header (5 px inside each edge, the list's font) and its values (the
		// first column's behind the check box, the others 3 px inside each edge, in the sub-item's font).
		[Fact]
		public void ColumnsFitHeaderAndWidestValueAsDrawn()
		{
			using (Form form = new Form { Width = 800 })
			using (ZephirListView liste = new ZephirListView { Dock = DockStyle.Fill, CheckBoxes = true })
			{
				liste.Columns.Add("Artikelbezeichnung", 20);
				liste.Columns.Add("Menge", 20, HorizontalAlignment.Right);
				liste.Columns.Add("Lager", 20);
				form.Controls.Add(liste);
				form.Show();
				MenuItem anpassen = liste.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "Spalten anpassen");
				using (Graphics g = liste.CreateGraphics())
				{
					Func<string, Font, int> breite = (Text, Schrift) => Size.Ceiling(g.MeasureString(Text, Schrift)).Width;
					anpassen.PerformClick();
					foreach (ColumnHeader ch in liste.Columns)
						Assert.True(ch.Width >= breite(ch.Text, liste.Font) + 10, ch.Text + ": " + ch.Width);

					ListViewItem zeile = new ListViewItem(new[] { "A-1", "1.234.567,00 Stk", "" }) { UseItemStyleForSubItems = false };
					zeile.SubItems[1].Font = new Font(liste.Font, FontStyle.Bold);
					liste.Items.Add(zeile);
					anpassen.PerformClick();
					foreach (ColumnHeader ch in liste.Columns)
						Assert.True(ch.Width >= breite(ch.Text, liste.Font) + 10, ch.Text + ": " + ch.Width);
					Assert.True(zeile.GetBounds(ItemBoundsPortion.Label).Width >= breite("A-1", zeile.Font));
					Assert.True(zeile.SubItems[1].Bounds.Width - 6 >= breite("1.234.567,00 Stk", zeile.SubItems[1].Font), "Menge: " + liste.Columns[1].Width);
				}
			}
		}

		// Mono draws a text 1-2 px wider than MeasureString counts it and clips it to the header's or cell's text
		// rectangle. After "Spalten anpassen" the headers "Inventurwert" and "Nr", the values "12,50" and "Import" and the
		// first column's "Hauptlager" beside its check box are on the screen as they are in columns 40 px wider: not a
		// pixel cut. The right-aligned "Inventurwert" and "12,50", which Mono cuts at any width, reach as far right as
		// Mono's DrawString sets them unclipped.
		[Fact]
		public void HeadersAndValuesDrawnWholeOnTheScreen()
		{
			using (Form form = new Form { Width = 800 })
			using (ZephirListView liste = new ZephirListView { Dock = DockStyle.Top, CheckBoxes = true })
			{
				liste.Columns.Add("Datum", 20);
				liste.Columns.Add("Inventurwert", 20, HorizontalAlignment.Right);
				liste.Columns.Add("Nr", 20);
				liste.Columns.Add("", 20);
				liste.Items.Add(new ListViewItem(new[] { "Hauptlager", "12,50", "Import", "" }));
				form.Controls.Add(liste);
				form.Show();
				liste.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "Spalten anpassen").PerformClick();
				int[] breiten = liste.Columns.Cast<ColumnHeader>().Select(ch => ch.Width).ToArray();
				Rectangle zeile = liste.Items[0].Bounds;
				Func<bool, Bitmap> bildschirm = vorlage =>
				{
					liste.Refresh();
					Application.DoEvents();
					Thread.Sleep(200);
					Application.DoEvents();
					// on the form below the list, Mono's DrawString of the right-aligned header and value into their rectangles, unclipped
					if (vorlage)
						using (Graphics g = form.CreateGraphics())
						using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip) { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
						{
							g.TranslateTransform(liste.Left + (liste.Width - liste.ClientSize.Width) / 2, liste.Top + (liste.Height - liste.ClientSize.Height) / 2);
							g.FillRectangle(SystemBrushes.Control, breiten[0], liste.Height, breiten[1], zeile.Top);
							g.DrawString("Inventurwert", liste.Font, SystemBrushes.ControlText, new RectangleF(breiten[0] + 5, liste.Height, breiten[1] - 10, zeile.Top), format);
							g.DrawString("12,50", liste.Font, SystemBrushes.WindowText, new RectangleF(breiten[0] + 3, liste.Height + zeile.Top, breiten[1] - 6, zeile.Height), format);
						}
					Bitmap bild = new Bitmap(form.ClientSize.Width, form.ClientSize.Height);
					using (Graphics g = Graphics.FromImage(bild))
						g.CopyFromScreen(liste.PointToScreen(Point.Empty), Point.Empty, form.ClientSize);
					return bild;
				};
				using (Bitmap eng = bildschirm(true))
				{
					// the right-aligned "Inventurwert" and "12,50" on the list end where the unclipped ones below it end
					Func<int, int, int> ende = (oben, unten) => Enumerable.Range(breiten[0] + 3, breiten[1] - 5)
						.Last(x => Enumerable.Range(oben, unten - oben).Any(y => eng.GetPixel(x, y) != eng.GetPixel(breiten[0] + 3, y)));
					Assert.Equal(ende(liste.Height + 2, liste.Height + zeile.Top - 3), ende(2, zeile.Top - 3));
					Assert.Equal(ende(liste.Height + zeile.Top + 2, liste.Height + zeile.Bottom - 2), ende(zeile.Top + 2, zeile.Bottom - 2));
					foreach (ColumnHeader ch in liste.Columns)
						ch.Width += 40;
					using (Bitmap weit = bildschirm(false))
					{
						for (int i = 0, links = 0; i < 3; links += breiten[i++])
						{
							// a right-aligned text ends 40 px further right in the wider column (the header's left edge not compared)
							int rechts = liste.Columns[i].TextAlign == HorizontalAlignment.Right ? 40 : 0;
							for (int x = rechts == 0 ? 0 : 2; x <= breiten[i]; x++)
								for (int y = 0; y < zeile.Bottom; y++)
									if (y >= zeile.Top || x < breiten[i] - 2)
										Assert.True(eng.GetPixel(links + x, y).ToArgb() == weit.GetPixel(links + 40 * i + rechts + x, y).ToArgb(),
											liste.Columns[i].Text + " (" + breiten[i] + " px) cut at x " + x + ", y " + y);
						}
					}
				}
			}
		}

		// A right-aligned header ("Stückkosten ohne Aufschläge") and value ("1.234.567,89") wider than their column keep
		// their start at the text rectangle's left edge and end with "…", on the screen as Mono's DrawString with
		// EllipsisCharacter draws them into the same rectangles (not their end, cut at the left).
		[Fact]
		public void TooWideRightAlignedTextKeepsItsStartAndEndsWithEllipsis()
		{
			using (Form form = new Form { Width = 800 })
			using (ZephirListView liste = new ZephirListView { Dock = DockStyle.Top })
			{
				liste.Columns.Add("Datum", 60);
				liste.Columns.Add("Stückkosten ohne Aufschläge", 70, HorizontalAlignment.Right);
				liste.Columns.Add("", 60);
				liste.Items.Add(new ListViewItem(new[] { "01.02.2026", "1.234.567,89", "" }));
				form.Controls.Add(liste);
				form.Show();
				Rectangle zeile = liste.Items[0].Bounds;
				Rectangle kopf = new Rectangle(60 + 5, 0, 70 - 10, zeile.Top), wert = new Rectangle(60 + 3, zeile.Top, 70 - 6, zeile.Height);
				liste.Refresh();
				Application.DoEvents();
				Thread.Sleep(200);
				Application.DoEvents();
				// on the form below the list, Mono's DrawString of the header and value into their rectangles, trimmed
				using (Graphics g = form.CreateGraphics())
				using (Brush hintergrund = new SolidBrush(liste.BackColor))
				using (StringFormat format = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
				{
					g.TranslateTransform(liste.Left + (liste.Width - liste.ClientSize.Width) / 2, liste.Top + (liste.Height - liste.ClientSize.Height) / 2);
					Assert.True(g.MeasureString(liste.Columns[1].Text, liste.Font).Width > kopf.Width && g.MeasureString("1.234.567,89", liste.Font).Width > wert.Width);
					g.FillRectangle(SystemBrushes.Control, 60, liste.Height, 70, zeile.Top);
					g.FillRectangle(hintergrund, 60, liste.Height + zeile.Top, 70, zeile.Height);
					g.DrawString(liste.Columns[1].Text, liste.Font, SystemBrushes.ControlText, new Rectangle(kopf.X, liste.Height, kopf.Width, kopf.Height), format);
					g.DrawString("1.234.567,89", liste.Font, SystemBrushes.WindowText, new Rectangle(wert.X, liste.Height + wert.Y, wert.Width, wert.Height), format);
				}
				using (Bitmap bild = new Bitmap(form.ClientSize.Width, form.ClientSize.Height))
				{
					using (Graphics g = Graphics.FromImage(bild))
						g.CopyFromScreen(liste.PointToScreen(Point.Empty), Point.Empty, form.ClientSize);
					foreach (Rectangle text in new[] { Rectangle.FromLTRB(kopf.Left, 2, kopf.Right + 1, kopf.Bottom - 3), Rectangle.FromLTRB(wert.Left, wert.Top + 2, wert.Right + 2, wert.Bottom - 2) })
					{
						for (int x = text.Left; x < text.Right; x++)
							for (int y = text.Top; y < text.Bottom; y++)
							{
								// Mono's header background is dotted (236 and 239 red), the plain one below it not
								Color gezeigt = bild.GetPixel(x, y), vorlage = bild.GetPixel(x, liste.Height + y);
								Assert.True(Math.Abs(gezeigt.R - vorlage.R) + Math.Abs(gezeigt.G - vorlage.G) + Math.Abs(gezeigt.B - vorlage.B) <= 8, "x " + x + ", y " + y);
							}
						// the trimmed text starts at the rectangle's left edge
						Assert.True(Enumerable.Range(text.Left, text.Width).First(x => Enumerable.Range(text.Top, text.Height).Any(y => bild.GetPixel(x, liste.Height + y).R < 128)) <= text.Left + 2);
					}
				}
			}
		}
	}
}
