/*
 * Renders a code as an image by drawing it in a barcode font. The font name and barcode type
 * choose the encoder and base size, the image is scaled by Zoom and padded by BildRand, then
 * turned into a 1-bit image that can go to the clipboard, a file or both. The two shorter
 * overloads forward to the full one with Height 0, a border of 10 and LabelSize Unknown. The
 * result is false for empty input, an unsupported font/type pair or a failed file save; a missing
 * font throws.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using FormularModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Artikelstamm {
	/// <summary>
	/// Diverse Hilfsdienstfunktionen für das Arbeiten mit Barcodes.
	/// </summary>
	public class BarcodeHelper {

		public static Boolean Barcode2Grafik(
					BarcodeTyp BarcodeTyp, string Code, string Fontname,
					int Zoom, bool Copy2Clipboard, bool Copy2File) {
			// With a null path, a file save goes to the fixed default location, and the path used
			// is discarded.
			string path2file = null;
			return Barcode2Grafik(BarcodeTyp,Code,Fontname,Zoom,Copy2Clipboard,Copy2File,0,10,ref path2file,LabelSize.Unknown);
		}

		public static Boolean Barcode2Grafik(
					BarcodeTyp BarcodeTyp, string Code, string Fontname,
					int Zoom, bool Copy2Clipboard, bool Copy2File, 
					int Height, int BildRand, ref string Pfad) {
			return Barcode2Grafik(BarcodeTyp,Code,Fontname,Zoom,Copy2Clipboard,Copy2File,Height,BildRand,ref Pfad,LabelSize.Unknown);
		}

        /// <summary>
        /// Pfad is passed by ref so the caller receives the final file name after renaming.
        /// </summary>
        public static Boolean Barcode2Grafik(
          BarcodeTyp BarcodeTyp, string Code, string Fontname,
          int Zoom, bool Copy2Clipboard, bool Copy2File,
          int Height, int BildRand, ref string Pfad, LabelSize LabelSize)
        {
            if (String.IsNullOrEmpty(Code) || String.IsNullOrEmpty(Fontname))
            {
                return false;
            }
            Font font = null;
            Bitmap barcode = null;
            Graphics graphics = null;

            try
            {
                // Koordinaten für die einzelnen Fonts.
                // Der Multiplikator bezieht sich auf den Zoom-Wert von 100%.

                // Zoom-Factor [100%]
                double zFactor = (Zoom / 100.0);

                // Grafikauflösung in dpi
                float dpi = 600.0f;

                // Gesamtbreite
                double width = 0.0;

                // X-Ansatz für Font
                double xoffset = 0.0;

                // Gesamthöhe [226 Standard-EAN13 Größe in 100%]
                double height = 226.0;

                // der zu zeichnende String
                string bartext = null;

                bool itsPrinter500 = false;
                // Base drawing offsets at 100% zoom, scaled by zFactor when drawing; itsPrinter500
                // switches to the fixed-size label layout.
                int x_align = -46;
                int y_align = -19;

                if (Fontname == "Code 128")
                {
                    if (BarcodeTyp == BarcodeTyp.Code_128)
                    {
                        // The offset depends on zoom: at Zoom 100, zFactor 1 gives -46 * 2.0 =
                        // -92; at Zoom 200 it is -46 * 1.9 = -87.4, rounded to -87.
                        x_align = Convert.ToInt32(-46.0 * (-0.1 * zFactor + 2.1));
                        xoffset = 12;
                        width = 672;
                        if (LabelSize == LabelSize.R_54x30_203dpi ||
                            LabelSize == LabelSize.R_54x30_600dpi)
                        {
                            int dummyInt;
                            // Only for the R label sizes, a 12-character code with "20" at
                            // position 0 or 4, or a 6-character number, gets an "R" in front:
                            // "123456" becomes "R123456".
                            if ((Code.Length == 12 && (Code.Substring(4, 2) == "20" || Code.Substring(0, 2) == "20")) ||
                                ((Code.Length == 6) && Int32.TryParse(Code, out dummyInt)))
                            {
                                //Bei 12 stelligen Barcodes die Materialnr-Konvention direkt berücksichtigen
                                Code = "R" + Code;
                            }
                        }
                        bartext = Code128.Encode(Code);
                    }
                }
                else if (Fontname == "Code 3 de 9")
                {
                    if (BarcodeTyp == BarcodeTyp.Code_39)
                    {
                        xoffset = 12.0 * zFactor;
                        bartext = "*" + Code + "*";
                        // Height is used only on this path; 0 falls back to 178.
                        height = Height == 0 ? 178 : Height;
                        // Width grows with the text: "ABC" becomes "*ABC*", 5 characters, so 81 *
                        // 5 - 10 = 395.
                        width = 81 * bartext.Length - 10;
                    }
                }
                else if (Fontname == "Code EAN13")
                {
                    if (BarcodeTyp == BarcodeTyp.GTIN_8)
                    {
                        xoffset = 12.0;
                        width = 336;
                        bartext = EAN8.Encode(Code);
                    }
                    else if (BarcodeTyp == BarcodeTyp.GTIN_12)
                    {
                        xoffset = 12.0;
                        width = 476;
                        bartext = EAN12.Encode(Code);
                    }
                    else if (BarcodeTyp == BarcodeTyp.GTIN_13)
                    {
                        xoffset = 0.0;
                        width = 520;
                        bartext = EAN13.Encode(Code);
                    }
                }

                // A font name that doesn't fit the barcode type leaves bartext null and ends here.
                if (bartext == null)
                {
                    return false;
                }

                // Example: GTIN_13 at Zoom 100 with a border of 10 gives 520 + 20 by 226 + 20,
                // i.e. 540 x 246 pixels.
                barcode = new Bitmap(Convert.ToInt32(width * zFactor + BildRand * 2), Convert.ToInt32(height * zFactor + BildRand * 2));
                barcode.SetResolution(dpi, dpi);
                graphics = Graphics.FromImage(barcode);
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                graphics.FillRectangle(Brushes.White, new Rectangle(new Point(0, 0), barcode.Size));

                font = new Font(Fontname, Convert.ToSingle(200.0 * zFactor), GraphicsUnit.Pixel);
                // When the family isn't available, the Font substitutes another family, so a
                // differing name means the font is missing. The exception leaves this method after
                // the finally block disposes everything.
                if (font.Name != Fontname)
                {
                    throw new ApplicationException(Sprachtools.Translate("Die Schriftart '{0}' nicht installiert.", Fontname));
                }
                // For 54x30 labels the zoomed bitmap is dropped: the text is measured first, then
                // drawn centred on a fixed 1230 x 300 bitmap at 203 or 600 dpi. The font keeps its
                // zoomed size even though zFactor is reset to 1.
                if (Fontname == "Code 128" && BarcodeTyp == BarcodeTyp.Code_128 && (LabelSize == LabelSize.L_54x30_203dpi ||
                     LabelSize == LabelSize.L_54x30_600dpi || LabelSize == LabelSize.R_54x30_203dpi || LabelSize == LabelSize.R_54x30_600dpi))
                {
                    SizeF measured = graphics.MeasureString(bartext, font);
                    int width_pixel = Convert.ToInt32(measured.Width);
                    int height_pixel = Convert.ToInt32(measured.Height);
                    graphics.Dispose();
                    barcode.Dispose();
                    dpi = (LabelSize == LabelSize.L_54x30_203dpi || LabelSize == LabelSize.R_54x30_203dpi) ? 203 : 600;
                    barcode = new Bitmap(1230, 300);// Für Faktor 500 ~ 30mm 
                    barcode.SetResolution(dpi, dpi);
                    graphics = Graphics.FromImage(barcode);
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                    graphics.FillRectangle(Brushes.White, new Rectangle(new Point(0, 0), barcode.Size));
                    // Example: a measured width of 830 pixels gives x_align (1230 - 830) / 2 =
                    // 200.
                    x_align = Convert.ToInt32((1230.0 - width_pixel) * 0.5);
                    y_align = -38 + BildRand;
                    xoffset = 0;
                    zFactor = 1.0;
                    itsPrinter500 = true;
                }
                if (itsPrinter500)
                {
                    graphics.DrawString(bartext, font, Brushes.Black, new PointF(Convert.ToSingle(x_align), Convert.ToSingle(y_align)));
                }
                else
                {
                    // Example: GTIN_13 at Zoom 100 with a border of 10 draws at x = -46 + 0 + 10 =
                    // -36 and y = -19 + 10 = -9.
                    graphics.DrawString(bartext, font, Brushes.Black, new PointF(Convert.ToSingle(x_align * zFactor + xoffset + BildRand), Convert.ToSingle(y_align * zFactor + BildRand)));
                }

                // Image-Anpassungen 
                GraphicsUnit tmp = GraphicsUnit.Point;
                // The copy is converted to one bit per pixel, which keeps the bars pure black and
                // white.
                Bitmap barcode2 = barcode.Clone(barcode.GetBounds(ref tmp),
                                                 PixelFormat.Format1bppIndexed);

                // dpi-Auflösung auf das neue Image übertragen
                barcode2.SetResolution(dpi, dpi);
                barcode.Dispose();
                // The original is disposed and replaced so that the finally block disposes the
                // 1-bit copy.
                barcode = barcode2;

                // Im Clipboard ablegen
                if (Copy2Clipboard)
                {
                    System.Windows.Forms.Clipboard.Clear();
                    System.Windows.Forms.Clipboard.SetImage(barcode);
                }

                // Let's write down the image on disk
                if (Copy2File)
                {
                    ImageCodecInfo target = null;

                    // PNG is preferred; BMP is used only when no PNG encoder is found.
                    target = FormularModul.BarcodeHelper.GetEncoderInfo("image/png");
                    if (target == null)
                    {
                        target = FormularModul.BarcodeHelper.GetEncoderInfo("image/bmp");
                    }
                    try
                    {
                        if (Pfad == null)
                        {
                            // Without a path, the image goes to a fixed file name whose extension
                            // comes from the encoder's format description.
                            Pfad = "z:\\ean13." + target.FormatDescription;
                            barcode.Save(Pfad, target, null);
                        }
                        else
                        {
                            string tmpFile = Pfad;
                            // The image is first saved under the given name, then moved to its
                            // final name.
                            barcode.Save(tmpFile, target, null);
                            // Every "tmp" in the path is replaced by the encoder extension without
                            // "*.". For PNG, "bc.tmp" becomes "bc.PNG".
                            Pfad = Pfad.Replace("tmp", target.FilenameExtension.Substring(2));
                            string path = Pfad;
                            int extCnt = 0;
                            // Existing files get a counter after the base name, bc0.PNG, bc1.PNG
                            // and so on. It is always built from the unnumbered name, so the
                            // counters don't pile up.
                            while (File.Exists(Pfad))
                            {
                                Pfad = Path.GetDirectoryName(Pfad)
                                     + @"\"
                                     + Path.GetFileNameWithoutExtension(path)
                                     + extCnt.ToString()
                                     + Path.GetExtension(path);
                                ++extCnt;
                            }
                            File.Move(tmpFile, Pfad);
                        }
                    }
                    catch (Exception ee)
                    {
                        // A save error is shown to the user and reported as false; the finally
                        // block still disposes the objects.
                        System.Windows.Forms.MessageBox.Show(ZephirBaseForm4.MainWindow,
                                                                    Sprachtools.Translate("Bei der Generierung der Barcode-Grafik ist folgender Fehler aufgetreten:") + "\r\n\r\n" +
                                                                   ee.Message, Sprachtools.S_Fehler,
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return false;
                    }
                }
            }
            finally
            {
                // Runs on every exit, including the early returns and the missing-font exception.
                if (graphics != null)
                {
                    graphics.Dispose();
                }
                if (barcode != null)
                {
                    barcode.Dispose();
                }
                if (font != null)
                {
                    font.Dispose();
                }
            }
            // Reached when drawing and any requested clipboard or file output succeeded.
            return true;

        }
	}
}
