/*
 * Prints a Crystal Reports document as a raw stream of printer control codes and text rather than
 * by drawing it, and sends prepared fax files to a printer queue as raw data. The constructor
 * reaches the report's page source by reflection and builds the printer code set from a report
 * text object. PrintToPrinter reads the printer's capabilities and starts a ZPrintDocument.
 * BeginPrint opens the shared memory stream with the prolog and loads escape codes from ESC_
 * formula fields. Each PrintPage fills slLines with positioned items and writes them row by row,
 * and EndPrint adds the epilog. Esc_Converter turns the written notation with ^, \ and <...> into
 * bytes.
 */
using FormularModul.CRXI_PrintLib;
namespace CRXI_PrintLib
{
	public sealed partial class ZFormatEngine
	{
		/// <summary>
		/// One positioned output item: its text and font attributes, escape bytes written around
		/// it, and a box width used to shift right-aligned or centred text.
		/// </summary>
		private class Cont
		{
			public string text;

			public string fontname;

			public int fontsize;

			/// <summary>
			/// Used only for right and centred alignment, where a text width measured in device
			/// dots is subtracted from it as it stands.
			/// </summary>
			public int width;

			public bool bold;

			public bool italic;

			public bool underlined;

			public CrystalDecisions.Shared.Alignment alignment;

			/// <summary>
			/// pre is written just before the text and post just after it; a null array is skipped
			/// by WriteMemStream.
			/// </summary>
			public ZFormatEngine.EscPair ep;

			/// <summary>
			/// Values 1 to 5 select a font scale in PrintPageHandler and stay in ScaleIdx for later
			/// items; 0, the default, keeps the current scale.
			/// </summary>
			public int scale_idx;

			public Cont()
			{
				this.alignment = CrystalDecisions.Shared.Alignment.LeftAlign;
				this.fontname = "";
				this.text = "";
				this.scale_idx = 0;
			}
		}

		/// <summary>
		/// Esc_Sequenzer fills both arrays, possibly empty, while a default EscPair holds nulls.
		/// </summary>
		private struct EscPair
		{
			public byte[] pre;

			public byte[] post;
		}

		private static System.Type t_FormatEngine = typeof(CrystalDecisions.CrystalReports.Engine.FormatEngine);

		/// <summary>
		/// Reflection lookups are done once per type: the private field m_rptSource first, and all
		/// non-public instance properties as a fallback.
		/// </summary>
		private static System.Reflection.PropertyInfo[] pi_array = ZFormatEngine.t_FormatEngine.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		private static System.Reflection.FieldInfo fi_rptSource = ZFormatEngine.t_FormatEngine.GetField("m_rptSource", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		/// <summary>
		/// Stays null when the report has no DRUCKERCODE text object or when building the code set
		/// throws; PrintToPrinter then refuses to print.
		/// </summary>
		private CC cc;

		private CrystalDecisions.CrystalReports.Engine.ReportDocument doc1;

		private CrystalDecisions.CrystalReports.Engine.FormatEngine engine1;

		public readonly string EngineCode;

		private CrystalDecisions.Shared.IReportSource source1;

		/// <summary>
		/// Report page number requested in the next PrintPage call; it starts at FromPage.
		/// </summary>
		private int m_cur_page;

		/// <summary>
		/// Sum of the physical widths printed so far for the current report page; see the end of
		/// PrintPageHandler.
		/// </summary>
		private int m_val2;

		/// <summary>
		/// Filled by GetPrinterCaps; gives the DPI fallback and the physical offsets subtracted
		/// from the margins.
		/// </summary>
		private PRINTER_CAPS caps = default(PRINTER_CAPS);

		/// <summary>
		/// Escape codes of subreports keyed by subreport object name, rebuilt in BeginPrint.
		/// </summary>
		private System.Collections.SortedList slSubReports = new System.Collections.SortedList();

		/// <summary>
		/// Twip offsets added to every position computed in InsertToken.
		/// </summary>
		private int paragraph_offset_X;

		private int paragraph_offset_Y;

		/// <summary>
		/// Holds the bytes of the page being built; it starts with the prolog, is sent and emptied
		/// after each page, and gets the epilog at EndPrint.
		/// </summary>
		private System.IO.MemoryStream memStream;

		/// <summary>
		/// Starts at 1 and is not reset between pages or jobs, so a scale chosen on one page
		/// carries over.
		/// </summary>
		private int ScaleIdx = 1;

		/// <summary>
		/// Maps device Y to a SortedList of device X to Cont; both levels are sorted, so output
		/// runs top to bottom and left to right.
		/// </summary>
		private System.Collections.SortedList slLines = new System.Collections.SortedList();

		private System.Collections.SortedList slSequenzer;

		/// <summary>
		/// bRpFt is reset in BeginPrint; bPgHd and bPgFt are reset at the start of each page.
		/// </summary>
		private bool bRpFt;

		private bool bPgHd;

		private bool bPgFt;

		public CC Processor
		{
			get
			{
				return this.cc;
			}
		}

		/// <summary>
		/// Without a usable DRUCKERCODE text object, cc stays null and the instance can still be
		/// built.
		/// </summary>
		public ZFormatEngine(CrystalDecisions.CrystalReports.Engine.ReportDocument Document)
		{
			this.cc = null;
			this.doc1 = Document;
			this.engine1 = this.doc1.FormatEngine;
			// The private field is read first; if it yields no IReportSource, the first non-public
			// property of that type is used.
			this.source1 = (ZFormatEngine.fi_rptSource.GetValue(this.engine1) as CrystalDecisions.Shared.IReportSource);
			if (this.source1 == null)
			{
				System.Reflection.PropertyInfo[] properties = ZFormatEngine.pi_array;
				for (int i = 0; i < properties.Length; i++)
				{
					System.Reflection.PropertyInfo propertyInfo = properties[i];
					if (propertyInfo.PropertyType == typeof(CrystalDecisions.Shared.IReportSource))
					{
						this.source1 = (CrystalDecisions.Shared.IReportSource)propertyInfo.GetValue(this.engine1, null);
						break;
					}
				}
			}
			this.EngineCode = "";
			foreach (CrystalDecisions.CrystalReports.Engine.ReportObject reportObject in this.doc1.ReportDefinition.ReportObjects)
			{
				// The name is compared after upper-casing, so "Druckercode" or "druckercode" also
				// match; only the first match is used.
				if (reportObject.Kind == CrystalDecisions.Shared.ReportObjectKind.TextObject && reportObject.Name.ToUpper() == "DRUCKERCODE")
				{
					try
					{
						this.EngineCode = ((CrystalDecisions.CrystalReports.Engine.TextObject)reportObject).Text;
						// EngineCode keeps the original text, but the code set is built from its
						// upper-cased form.
						this.cc = new CC_Custom(this.EngineCode.ToUpper(), true);
						break;
					}
					catch (System.Exception ex)
					{
						System.Diagnostics.Trace.WriteLine(ex.Message, "ZFormatEngine");
						// Returning here leaves cc null, but EngineCode may already hold the text
						// read from the object.
						return;
					}
				}
			}
		}

		public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
		{
			if (this.cc == null)
			{
				throw new System.Exception(WindowsControlLibrary.Globalization.Sprachtools.Translate("ZFormatEngine: Es wurde kein gültiger Druckprozessor gefunden #1"));
			}
			// Needed first, so that a code set with DpiX or DpiY of 0 can fall back to the
			// printer's own resolution.
			this.GetPrinterCaps();
			if (this.cc.DpiX == 0)
			{
				this.cc.DpiX = this.caps.DpiX;
			}
			if (this.cc.DpiY == 0)
			{
				this.cc.DpiY = this.caps.DpiY;
			}
			CrystalDecisions.Shared.PageRequestContext pageRequestContext = new CrystalDecisions.Shared.PageRequestContext();
			// The last page number bounds the range, e.g. endPageN 10 on a 7-page report gives
			// ToPage 7, endPageN 0 gives 7, and startPageN 0 gives FromPage 1.
			int lastPageNumber = this.source1.GetLastPageNumber(pageRequestContext);
			ZPrintDocument zPrintDocument = new ZPrintDocument();
			zPrintDocument.PrintController = new ZPrintController();
			// The report's print options decide the target printer and page settings of the raw
			// job.
			this.doc1.PrintOptions.CopyTo(zPrintDocument.PrinterSettings, zPrintDocument.DefaultPageSettings);
			System.Drawing.Printing.PrinterSettings printerSettings = zPrintDocument.PrinterSettings;
			printerSettings.Collate = collated;
			printerSettings.Copies = (short)nCopies;
			printerSettings.FromPage = System.Math.Max(1, startPageN);
			printerSettings.ToPage = ((endPageN > 0) ? System.Math.Min(endPageN, lastPageNumber) : lastPageNumber);
			zPrintDocument.BeginPrint += this.document1_BeginPrint;
			zPrintDocument.EndPrint += this.document1_EndPrint;
			zPrintDocument.PrintPage += this.PrintPageHandler;
			// An empty range, such as FromPage 5 with ToPage 3, prints nothing and raises no
			// event.
			if (printerSettings.FromPage <= printerSettings.ToPage)
			{
				this.m_cur_page = printerSettings.FromPage;
				this.m_val2 = 0;
				zPrintDocument.Print();
			}
		}

		/// <summary>
		/// Runs a one-page throwaway job through the standard controller only to read the printer's
		/// capabilities in PrintPageHandler_2.
		/// </summary>
		private void GetPrinterCaps()
		{
			System.Drawing.Printing.PrintDocument printDocument = new System.Drawing.Printing.PrintDocument();
			printDocument.PrintController = new System.Drawing.Printing.StandardPrintController();
			this.doc1.PrintOptions.CopyTo(printDocument.PrinterSettings, printDocument.DefaultPageSettings);
			printDocument.PrinterSettings.FromPage = 1;
			printDocument.PrinterSettings.ToPage = 1;
			printDocument.PrintPage += this.PrintPageHandler_2;
			printDocument.Print();
		}

		private void PrintPageHandler_2(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			this.caps = PrinterSupport.GetPrinterCaps(e);
			// Cancelling stops the throwaway job once caps is filled, so no page is output.
			e.Cancel = true;
		}

		/// <summary>
		/// Splits formula text into the parts between the first and second and between the third
		/// and fourth single quotes. For example, "'&lt;27&gt;E' + '&lt;27&gt;F'" gives pre
		/// &lt;27&gt;E and post &lt;27&gt;F. Both parts are converted with cc, so named codes such
		/// as &lt;F1&gt; are expanded.
		/// </summary>
		private ZFormatEngine.EscPair Esc_Sequenzer(string Sequenz)
		{
			string trimmed = Sequenz.Trim();
			string collected = "";
			string preText = "";
			string postText = "";
			int quoteCount = 0;
			foreach (char c in trimmed.ToCharArray())
			{
				if (c != '\'')
				{
					// Between the second and third quotes, '+' and spaces are dropped, and any
					// other characters stay in collected.
					if ((c != '+' && c != ' ') || quoteCount != 2)
					{
						collected += c;
					}
				}
				else
				{
					quoteCount++;
					if (quoteCount == 2)
					{
						preText = collected;
						collected = "";
						continue;
					}
					// With fewer than four quotes postText stays empty, and with fewer than two
					// preText does too.
					if (quoteCount == 4)
					{
						postText = collected;
						break;
					}
				}
			}
			return new ZFormatEngine.EscPair
			{
				pre = ZFormatEngine.Esc_Converter(preText, this.cc),
				post = ZFormatEngine.Esc_Converter(postText, this.cc)
			};
		}

		/// <summary>
		/// Builds a text form of raw bytes: byte 27 becomes "^[", bytes 0 to 31 and 39 become
		/// "&lt;n&gt;" in decimal (10 gives "&lt;10&gt;"), bytes 92, 94 and 60 become a backslash
		/// and their decimal value, and all others are appended as chars.
		/// </summary>
		internal static string Esc_Converter(byte[] Sequenz)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(Sequenz.Length * 3);
			byte[] bytes = Sequenz;
			for (int i = 0; i < bytes.Length; i++)
			{
				byte b = bytes[i];
				if (b == 27)
				{
					stringBuilder.Append("^[");
				}
				else if ((b >= 0 && b < 32) || b == 39 || b == 92 || b == 94 || b == 60)
				{
					if ((b >= 0 && b < 32) || b == 39)
					{
						stringBuilder.Append('<');
					}
					else
					{
						stringBuilder.Append('\\');
					}
					stringBuilder.Append(b.ToString());
					if ((b >= 0 && b < 32) || b == 39)
					{
						stringBuilder.Append('>');
					}
				}
				else
				{
					stringBuilder.Append((char)b);
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Writes the string in Encoding.Default; null and empty strings write nothing.
		/// </summary>
		private static void WriteMS(System.IO.MemoryStream ms, string s)
		{
			if (s != null && s != "")
			{
				byte[] bytes = System.Text.Encoding.Default.GetBytes(s);
				ms.Write(bytes, 0, bytes.Length);
			}
		}

		/// <summary>
		/// Passes a null code set, so a named code inside the expanded text is not resolved and
		/// falls through to decimal parsing, which fails.
		/// </summary>
		private static void Conv_WriteMS(System.IO.MemoryStream ms, string s)
		{
			if (s != null && s != "")
			{
				byte[] buffer = ZFormatEngine.Esc_Converter(s, null);
				ms.Write(buffer, 0, buffer.Length);
			}
		}

		/// <summary>
		/// Scans the text once. A backslash writes the next char as a byte, '^' writes the next
		/// char minus 64, and &lt;...&gt; writes a named code, a 0x hex byte or a decimal byte. Any
		/// other char is written as the low byte of its code; empty or null input gives an empty
		/// array.
		/// </summary>
		internal static byte[] Esc_Converter(string Sequenz, CC cc)
		{
			if (Sequenz == null || Sequenz == "")
			{
				return new byte[0];
			}
			byte[] result;
			using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
			{
				bool literalNext = false;
				bool controlNext = false;
				char[] chars = Sequenz.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					char c = chars[i];
					if (literalNext)
					{
						literalNext = false;
						memoryStream.WriteByte((byte)c);
					}
					else if (controlNext)
					{
						controlNext = false;
						byte b = (byte)c;
						if (b > 64)
						{
							b -= 64;
							memoryStream.WriteByte(b);
						}
					}
					else if (c == '\\')
					{
						literalNext = true;
					}
					else if (c == '^')
					{
						controlNext = true;
					}
					else if (c == '<')
					{
						i++;
						string bracketText = "";
						while (i < chars.Length && chars[i] != '>')
						{
							bracketText += chars[i];
							i++;
						}
						// The loop ended without a '>', so the bracket is reported with its
						// partial text in HelpLink.
						if (i == chars.Length)
						{
							System.Exception unclosedEx = new System.Exception("ZFormatEngine: Es wurde eine offene spitze Klammer gefunden #1");
							unclosedEx.HelpLink = "Offene spitze Klammer '<" + bracketText + "'";
							unclosedEx.Source = "Esc_Converter";
							throw unclosedEx;
						}
						try
						{
							// Names are resolved only when a code set is given and the text does
							// not start with a digit; each name writes the converted value of the
							// matching code-set string.
							if (cc != null && bracketText.Length > 0 && (bracketText[0] < '0' || bracketText[0] > '9'))
							{
								switch (bracketText)
								{
								case "BQ":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.LetterQ);
									break;
								case "EQ":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.DraftQ);
									break;
								case "BD":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Unidir);
									break;
								case "UD":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Unidir);
									break;
								case "P1":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Paper1);
									break;
								case "P2":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Paper2);
									break;
								case "P3":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Paper3);
									break;
								case "E1":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Slot1);
									break;
								case "E2":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Slot2);
									break;
								case "E3":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Slot3);
									break;
								case "S1":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Font1);
									break;
								case "S2":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Font2);
									break;
								case "S3":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Font3);
									break;
								case "S4":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Font4);
									break;
								case "S5":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Font5);
									break;
								case "B1":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Cust1);
									break;
								case "B2":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Cust2);
									break;
								case "B3":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Cust3);
									break;
								case "B4":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Cust4);
									break;
								case "B5":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Cust5);
									break;
								case "B6":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Cust6);
									break;
								case "F1":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Bold_On);
									break;
								case "F0":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Bold_Off);
									break;
								case "K1":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Italic_On);
									break;
								case "K0":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Italic_Off);
									break;
								case "U1":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Underline_On);
									break;
								case "U0":
									ZFormatEngine.Conv_WriteMS(memoryStream, cc.Underline_Off);
									break;
								default:
									// An unknown name throws here and is rethrown below as an
									// invalid control code.
									throw new System.Exception();
								}
							}
							else if (bracketText.Length > 2 && bracketText.StartsWith("0x"))
							{
								// For example, <0x1B> writes 27; the 0x prefix is accepted by
								// Convert.ToByte with base 16.
								memoryStream.WriteByte(System.Convert.ToByte(bracketText, 16));
							}
							else
							{
								// For example, <27> writes 27; values above 255 or non-digits make
								// ToByte throw, which the catch turns into the invalid-code
								// exception.
								memoryStream.WriteByte(System.Convert.ToByte(bracketText, 10));
							}
						}
						catch
						{
							System.Exception invalidCodeEx = new System.Exception("ZFormatEngine: Es wurde ein ungültiger Steuercode gefunden #1");
							invalidCodeEx.HelpLink = "Steuersequenz: <" + bracketText + ">";
							invalidCodeEx.Source = "Esc_Converter";
							throw invalidCodeEx;
						}
					}
					else
					{
						memoryStream.WriteByte((byte)c);
					}
				}
				result = memoryStream.ToArray();
			}
			return result;
		}

		private void Formatter(ref ZFormatEngine.Cont c, CrystalDecisions.CrystalReports.ViewerObjectModel.FontColor fc)
		{
			c.fontname = fc.FaceName;
			c.fontsize = fc.FontSize;
			// A weight above 550 counts as bold, so 700 is bold and 400 is not.
			c.bold = (fc.Weight > 550);
			c.italic = fc.Italic;
			c.underlined = fc.Underlined;
		}

		/// <summary>
		/// Converts twips to device dots, at 1440 twips per inch: 720 twips at 180 dpi gives 90
		/// dots.
		/// </summary>
		private int CalcX(int Twips)
		{
			float twipsAsFloat = Twips;
			return (int)System.Math.Round((double)(twipsAsFloat * (float)this.cc.DpiX / 1440f));
		}

		private int CalcY(int Twips)
		{
			float twipsAsFloat = Twips;
			return (int)System.Math.Round((double)(twipsAsFloat * (float)this.cc.DpiY / 1440f));
		}

		/// <summary>
		/// Queues raw bytes ba as an item with no text, placed through a dummy object whose offset
		/// is (-1, 0) twips.
		/// </summary>
		private void InsertToken(CrystalDecisions.Shared.TwipPoint pageobj_offs, CrystalDecisions.CrystalReports.ViewerObjectModel.SectionInstance s_inst, byte[] ba)
		{
			ZFormatEngine.Cont cont = new ZFormatEngine.Cont();
			cont.ep.pre = ba;
			CrystalDecisions.CrystalReports.ViewerObjectModel.ReportObjectInstance reportObjectInstance = new CrystalDecisions.CrystalReports.ViewerObjectModel.ReportObjectInstance();
			reportObjectInstance.Offset = new CrystalDecisions.Shared.TwipPoint(-1, 0);
			this.InsertToken(pageobj_offs, s_inst, reportObjectInstance, cont);
		}

		/// <summary>
		/// Adds the page object, section, object and paragraph offsets in twips, converts them to
		/// dots, and files the item under its row and column in slLines.
		/// </summary>
		private void InsertToken(CrystalDecisions.Shared.TwipPoint pageobj_offs, CrystalDecisions.CrystalReports.ViewerObjectModel.SectionInstance s_inst, CrystalDecisions.CrystalReports.ViewerObjectModel.ReportObjectInstance o_inst, ZFormatEngine.Cont c)
		{
			int deviceX = this.CalcX(pageobj_offs.X + s_inst.OffsetInPage.X + o_inst.Offset.X + this.paragraph_offset_X);
			int deviceY = this.CalcY(pageobj_offs.Y + s_inst.OffsetInPage.Y + o_inst.Offset.Y + this.paragraph_offset_Y);
			int rowIndex = this.slLines.IndexOfKey(deviceY);
			System.Collections.SortedList row;
			if (rowIndex != -1)
			{
				row = (System.Collections.SortedList)this.slLines.GetByIndex(rowIndex);
			}
			else
			{
				row = new System.Collections.SortedList();
			}
			// When two items fall on the same dot position, the first one is kept and the later
			// one is only traced as an overlay.
			if (row.ContainsKey(deviceX))
			{
				string message = string.Format("Overlay ({0},{1},'{2}')", deviceX, deviceY, c.text);
				System.Diagnostics.Trace.WriteLine(message, "ZFormatEngine");
			}
			else
			{
				row.Add(deviceX, c);
			}
			// An existing row is a reference already held in slLines and needs no re-add; only a
			// new row is stored.
			if (rowIndex == -1)
			{
				this.slLines.Add(deviceY, row);
			}
		}

		private void WriteMemStream(string s)
		{
			if (s != null && s != "")
			{
				byte[] bytes = System.Text.Encoding.Default.GetBytes(s);
				this.memStream.Write(bytes, 0, bytes.Length);
			}
		}

		private void WriteMemStream(byte[] ba)
		{
			if (ba != null && ba.Length != 0)
			{
				this.memStream.Write(ba, 0, ba.Length);
			}
		}

		/// <summary>
		/// Builds and sends the raw bytes of one physical page: it loads the report page, lets
		/// PrintPageObject fill slLines, then writes every row with moves, style codes and text. It
		/// then advances the page counter and sends and empties memStream.
		/// </summary>
		private void PrintPageHandler(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
		{
			ZPrintDocument zPrintDocument = sender as ZPrintDocument;
			if (zPrintDocument == null)
			{
				return;
			}
			CrystalDecisions.Shared.PageRequestContext pageRequestContext = new CrystalDecisions.Shared.PageRequestContext();
			pageRequestContext.PageNumber = this.m_cur_page;
			System.IO.Stream pageStream = this.source1.GetPage(pageRequestContext);
			CrystalDecisions.CrystalReports.EPFPageObjectFactory.PageObjectFactory pageObjectFactory = new CrystalDecisions.CrystalReports.EPFPageObjectFactory.PageObjectFactory();
			CrystalDecisions.CrystalReports.ViewerObjectModel.PageObject pageObject = pageObjectFactory.GetPage(pageStream);
			pageStream.Close();
			if (pageObject == null)
			{
				// A page that cannot be read cancels the whole job.
				ev.Cancel = true;
				return;
			}
			System.Drawing.Graphics graphics = ev.Graphics;
			// Inches are set so that MeasureString below returns widths in inches, which are
			// multiplied by DpiX to get dots.
			graphics.PageUnit = System.Drawing.GraphicsUnit.Inch;
			graphics.PageScale = 1f;
			this.slLines.Clear();
			this.bPgHd = false;
			this.bPgFt = false;
			this.PrintPageObject(pageObject, new CrystalDecisions.Shared.TwipPoint(0, 0), this.slSequenzer, 0);
			// GetCodes stores BK codes under the full formula name, so "ESC_BK" is the key to look
			// up; it goes out only on report page 1.
			if (this.m_cur_page == 1 && this.slSequenzer.ContainsKey("ESC_BK"))
			{
				this.WriteMemStream(((ZFormatEngine.EscPair)this.slSequenzer["ESC_BK"]).pre);
			}
			ZFormatEngine.Cont cont = new ZFormatEngine.Cont();
			CrystalDecisions.Shared.PageMargins margins = pageObject.Margins;
			int leftMarginDots = this.CalcX(margins.leftMargin);
			// For example, a left margin of 720 twips at 180 dpi is 90 dots; with PhysOffsX 30 and
			// OffsetX 0 the origin is 60. A negative result is clamped to 0.
			int originX = leftMarginDots - this.caps.PhysOffsX + this.cc.OffsetX;
			if (originX < 0)
			{
				originX = 0;
			}
			int topMarginDots = this.CalcY(margins.topMargin);
			int originY = topMarginDots - this.caps.PhysOffsY + this.cc.OffsetY;
			if (originY < 0)
			{
				originY = 0;
			}
			bool boldOn = false;
			bool italicOn = false;
			int headY = 0;
			System.Collections.SortedList fontCache = new System.Collections.SortedList();
			System.Text.Encoding encoding = null;
			// With CP850 set, text is encoded in code page 850 rather than Encoding.Default.
			if (this.cc.CP850)
			{
				encoding = System.Text.Encoding.GetEncoding(850);
			}
			for (int i = 0; i < this.slLines.Count; i++)
			{
				System.Collections.SortedList row = (System.Collections.SortedList)this.slLines.GetByIndex(i);
				// Token rows are written as their pre bytes alone. They do not move the head and
				// do not change headY.
				if (row.Count > 0 && (int)row.GetKey(0) < 0)
				{
					cont = (ZFormatEngine.Cont)row.GetByIndex(0);
					this.WriteMemStream(cont.ep.pre);
				}
				else
				{
					// Vertical movement is relative. headY holds the row the head is on now, so
					// only the difference is sent, and an equal row sends nothing.
					int rowY = (int)this.slLines.GetKey(i) + originY;
					if (rowY != headY)
					{
						this.WriteMemStream(this.cc.MoveRel_Y(rowY - headY));
						headY = rowY;
					}
					for (int j = 0; j < row.Count; j++)
					{
						cont = (ZFormatEngine.Cont)row.GetByIndex(j);
						int columnX = (int)row.GetKey(j) + originX;
						// Only values 1 to 5 change the scale; 0 and other values keep the scale
						// of earlier items.
						if (cont.scale_idx > 0 && cont.scale_idx < 6 && cont.scale_idx != this.ScaleIdx)
						{
							this.ScaleIdx = cont.scale_idx;
						}
						// Left-aligned items and items without a font name are placed at their key
						// position without measuring.
						if (cont.alignment != CrystalDecisions.Shared.Alignment.LeftAlign && cont.fontname != "")
						{
							// Fonts are cached per page by name, size and style, e.g.
							// "Arial;200BI" for bold italic at size 200.
							string fontKey = cont.fontname + ';' + cont.fontsize.ToString();
							if (cont.bold)
							{
								fontKey += 'B';
							}
							if (cont.italic)
							{
								fontKey += 'I';
							}
							if (cont.underlined)
							{
								fontKey += 'U';
							}
							System.Drawing.Font font;
							if (fontCache.ContainsKey(fontKey))
							{
								font = (System.Drawing.Font)fontCache[fontKey];
							}
							else
							{
								// The font size is read as twips and divided by 1440 to give
								// inches.
								float emSize = cont.fontsize / 1440f;
								System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
								if (cont.bold)
								{
									fontStyle |= System.Drawing.FontStyle.Bold;
								}
								if (cont.italic)
								{
									fontStyle |= System.Drawing.FontStyle.Italic;
								}
								if (cont.underlined)
								{
									fontStyle |= System.Drawing.FontStyle.Underline;
								}
								font = new System.Drawing.Font(cont.fontname, emSize, fontStyle, System.Drawing.GraphicsUnit.Inch);
								fontCache.Add(fontKey, font);
							}
							// The correction is a third of the font size plus a tenth of the
							// measured width times the selected scale; the corrected width times
							// DpiX gives dots.
							double widthCorrection = (double)(font.Size / 3f);
							float fontScale;
							if (this.ScaleIdx == 2)
							{
								fontScale = this.cc.Font2_Scale;
							}
							else if (this.ScaleIdx == 3)
							{
								fontScale = this.cc.Font3_Scale;
							}
							else if (this.ScaleIdx == 4)
							{
								fontScale = this.cc.Font4_Scale;
							}
							else if (this.ScaleIdx == 5)
							{
								fontScale = this.cc.Font5_Scale;
							}
							else
							{
								fontScale = this.cc.Font1_Scale;
							}
							System.Drawing.SizeF textSize = graphics.MeasureString(cont.text, font);
							widthCorrection += textSize.Width * fontScale * 0.1;
							double num10 = (textSize.Width - widthCorrection) * graphics.DpiX;
							if (cont.alignment == CrystalDecisions.Shared.Alignment.RightAlign)
							{
								// For example, with a width of 600 and a corrected text width of
								// 400 dots, right alignment shifts by 200 and centring by 100.
								num10 = cont.width - num10;
								columnX += (int)System.Math.Round(num10);
							}
							else if (cont.alignment == CrystalDecisions.Shared.Alignment.HorizontalCenterAlign)
							{
								num10 = (cont.width - num10) / 2.0;
								columnX += (int)System.Math.Round(num10);
							}
						}
						// Horizontal moves are absolute per item, unlike the relative vertical
						// move per row.
						this.WriteMemStream(this.cc.MoveAbs_X(columnX));
						// Bold and italic codes go out only when the state changes between items,
						// while underline is switched on and off around each item.
						if (cont.bold && !boldOn)
						{
							this.WriteMemStream(ZFormatEngine.Esc_Converter(this.cc.Bold_On, null));
							boldOn = true;
						}
						else if (!cont.bold && boldOn)
						{
							this.WriteMemStream(ZFormatEngine.Esc_Converter(this.cc.Bold_Off, null));
							boldOn = false;
						}
						if (cont.italic && !italicOn)
						{
							this.WriteMemStream(ZFormatEngine.Esc_Converter(this.cc.Italic_On, null));
							italicOn = true;
						}
						else if (!cont.italic && italicOn)
						{
							this.WriteMemStream(ZFormatEngine.Esc_Converter(this.cc.Italic_Off, null));
							italicOn = false;
						}
						if (cont.underlined)
						{
							this.WriteMemStream(ZFormatEngine.Esc_Converter(this.cc.Underline_On, null));
						}
						this.WriteMemStream(cont.ep.pre);
						if (this.cc.CP850)
						{
							this.WriteMemStream(encoding.GetBytes(cont.text));
						}
						else
						{
							this.WriteMemStream(cont.text);
						}
						this.WriteMemStream(cont.ep.post);
						if (cont.underlined)
						{
							this.WriteMemStream(ZFormatEngine.Esc_Converter(this.cc.Underline_Off, null));
						}
					}
				}
			}
			// Bold and italic are switched off at the end of the page, since boldOn and italicOn
			// start false for the next page.
			if (boldOn)
			{
				this.WriteMemStream(ZFormatEngine.Esc_Converter(this.cc.Bold_Off, null));
			}
			if (italicOn)
			{
				this.WriteMemStream(ZFormatEngine.Esc_Converter(this.cc.Italic_Off, null));
			}
			foreach (System.Drawing.Font cachedFont in fontCache.Values)
			{
				cachedFont.Dispose();
			}
			// Each call adds the physical page width; the report page number only advances once
			// the total reaches the logical page width, so a page wider than the sheet takes
			// several calls.
			this.m_val2 += pageObject.PhysSize.Width;
			if (this.m_val2 >= pageObject.Size.Width)
			{
				this.m_val2 = 0;
				this.m_cur_page++;
			}
			ev.HasMorePages = (this.m_cur_page <= ev.PageSettings.PrinterSettings.ToPage);
			// This byte ends the page's data before it is sent.
			this.memStream.WriteByte(12);
			ZPrintController zPrintController = zPrintDocument.PrintController as ZPrintController;
			if (zPrintController == null)
			{
				return;
			}
			// The page bytes, with the prolog before the first page, go to the controller, and the
			// stream is emptied for the next page.
			byte[] pageBytes = this.memStream.ToArray();
			zPrintController.SendBytesToPrinter(pageBytes, pageBytes.Length);
			this.memStream.SetLength(0L);
		}

		/// <summary>
		/// Copies a print file to a printer queue as raw data. When ESC-delimited [BEGINPAGE] and
		/// [CR] tokens are found, it first writes a temporary copy with fax commands inserted
		/// between the header and the tail. The source file is deleted only after a successful
		/// send, and the temporary file in any case.
		/// </summary>
		public static void TobitFAX(FormularModul.StructFAX structFAX)
		{
			int bufferSize = 16384;
			byte[] buffer = new byte[bufferSize];
			System.IO.FileStream fileStream = new System.IO.FileStream(structFAX.Filename, System.IO.FileMode.Open);
			System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(fileStream, System.Text.Encoding.Default);
			int headerEnd = 0;
			int tailStart = 0;
			System.Text.StringBuilder token = new System.Text.StringBuilder();
			// Reads chars and collects the text between ESC chars; each ESC compares the collected
			// token and starts a new one.
			while (true)
			{
				try
				{
					char c = binaryReader.ReadChar();
					if (c == '\u001b')
					{
						if (token.ToString() == "[BEGINPAGE]")
						{
							headerEnd = (int)fileStream.Position;
						}
						else if (token.ToString() == "[CR]")
						{
							// The tail starts at the ESC before "[CR]": if that ESC is at offset
							// 100, the position after the closing ESC is 106 and 106 - 4 - 2 =
							// 100, for single-byte chars.
							tailStart = (int)fileStream.Position - 4 - 2;
							break;
						}
						token.Length = 0;
					}
					else
					{
						token.Append(c);
					}
				}
				catch (System.IO.EndOfStreamException endOfStream)
				{
					System.Diagnostics.Trace.WriteLine(endOfStream.Message, "EOS");
					break;
				}
				catch (System.Exception readError)
				{
					System.Diagnostics.Trace.WriteLine(readError.Message, "FEHLER");
				}
			}
			int bytesRead = 0;
			// Only when both markers were found is the file rewritten; otherwise the original
			// stream is sent from its current position.
			if (headerEnd != 0 && tailStart != 0)
			{
				string commandStart = "\u001b[COMMAND]";
				string commandEnd = "\u001b[END COMMAND]";
				// A unique name in the temp folder keeps parallel jobs apart.
				structFAX.TmpFile = System.IO.Path.GetTempPath() + "~T2~" + System.Guid.NewGuid().ToString().Replace("-", "") + ".tmp";
				System.IO.FileStream tmpStream = new System.IO.FileStream(structFAX.TmpFile, System.IO.FileMode.Create);
				System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(tmpStream, System.Text.Encoding.Default);
				fileStream.Seek(0L, System.IO.SeekOrigin.Begin);
				// The whole header is read in one call into the 16384-byte buffer, so headerEnd must
				// not exceed bufferSize.
				fileStream.Read(buffer, 0, headerEnd);
				tmpStream.Write(buffer, 0, headerEnd);
				// The inserted text starts with position commands, followed by one COMMAND block
				// for each non-empty fax field.
				System.Text.StringBuilder commands = new System.Text.StringBuilder("PX(0)\u001bPY(0)");
				if (!string.IsNullOrEmpty(structFAX.mandFax))
				{
					commands.Append(commandStart);
					commands.Append("@@VON ");
					commands.Append(structFAX.mandFax);
					commands.Append(commandEnd);
				}
				if (!string.IsNullOrEmpty(structFAX.zielNummer))
				{
					commands.Append(commandStart);
					commands.Append("@@NMR ");
					commands.Append(structFAX.zielNummer);
					commands.Append(commandEnd);
				}
				if (!string.IsNullOrEmpty(structFAX.username))
				{
					commands.Append(commandStart);
					commands.Append("@@ANGEZEIGTERNAME ");
					commands.Append(structFAX.username);
					commands.Append(commandEnd);
				}
				if (!string.IsNullOrEmpty(structFAX.Betreff))
				{
					commands.Append(commandStart);
					commands.Append("@@BTR ");
					commands.Append(structFAX.Betreff);
					commands.Append(commandEnd);
				}
				binaryWriter.Write(commands.ToString().ToCharArray());
				// The rest of the file, from the [CR] token on, is appended unchanged after the
				// inserted commands.
				fileStream.Seek(tailStart, System.IO.SeekOrigin.Begin);
				while ((bytesRead = fileStream.Read(buffer, 0, bufferSize)) > 0)
				{
					tmpStream.Write(buffer, 0, bytesRead);
				}
				binaryWriter.Flush();
				binaryWriter.Close();
				fileStream.Close();
				// The stream is swapped for the temporary file, so the send loop below reads the
				// rewritten data.
				fileStream = new System.IO.FileStream(structFAX.TmpFile, System.IO.FileMode.Open);
			}
			ZPrintController zPrintController = new ZPrintController();
			bool sent = false;
			try
			{
				// The job is opened on the named printer and titled with the subject before any
				// bytes are sent.
				zPrintController.OpenRaw(structFAX.Druckername);
				zPrintController.StartRaw(structFAX.Betreff);
				while ((bytesRead = fileStream.Read(buffer, 0, bufferSize)) > 0)
				{
					zPrintController.SendBytesToPrinter(buffer, bytesRead);
				}
				fileStream.Close();
				sent = true;
			}
			catch (System.Exception sendError)
			{
				System.Diagnostics.Trace.WriteLine(sendError.Message, "TobitFax-Ende");
				throw;
			}
			finally
			{
				fileStream.Close();
				try
				{
					// Closing errors are only traced, so they do not hide an exception from the
					// send.
					zPrintController.CloseRaw(false);
				}
				catch (System.Exception closeError)
				{
					System.Diagnostics.Trace.WriteLine(closeError.Message, "TobitFax-CloseRaw");
				}
				try
				{
					// sent is set only after the whole file was written to the printer, so a
					// failed send keeps the source file.
					if (sent && !string.IsNullOrEmpty(structFAX.Filename) && System.IO.File.Exists(structFAX.Filename))
					{
						System.IO.File.Delete(structFAX.Filename);
					}
				}
				catch
				{
				}
				try
				{
					if (!string.IsNullOrEmpty(structFAX.TmpFile) && System.IO.File.Exists(structFAX.TmpFile))
					{
						System.IO.File.Delete(structFAX.TmpFile);
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Collects escape pairs from formula fields named ESC_..., keyed by the code after the
		/// prefix and up to the first space. BK, SK, BF and SF keep their full first word as key.
		/// </summary>
		private System.Collections.SortedList GetCodes(CrystalDecisions.CrystalReports.Engine.ReportDocument document)
		{
			System.Collections.SortedList codes = new System.Collections.SortedList();
			foreach (CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition formulaFieldDefinition in document.DataDefinition.FormulaFields)
			{
				string formulaName = formulaFieldDefinition.Name;
				System.Diagnostics.Trace.WriteLine(formulaName + " -> " + formulaFieldDefinition.Text);
				if (formulaName.StartsWith("ESC_"))
				{
					ZFormatEngine.EscPair pair = this.Esc_Sequenzer(formulaFieldDefinition.Text);
					// Formulas whose quoted parts both convert to nothing are left out.
					if (pair.pre.Length > 0 || pair.post.Length > 0)
					{
						string code = formulaName.Remove(0, 4).Split(new char[]
						{
							' '
						})[0];
						// For example, "ESC_F1 bold" is stored as "F1", while "ESC_BK" is stored
						// as "ESC_BK".
						if (code == "BK" || code == "SK" || code == "BF" || code == "SF")
						{
							// SortedList.Add throws on a duplicate key, so two formulas mapping to
							// the same code, such as "ESC_F1 a" and "ESC_F1 b", stop the job.
							codes.Add(formulaName.Split(new char[]
							{
								' '
							})[0], pair);
						}
						else
						{
							codes.Add(code, pair);
						}
					}
				}
			}
			return codes;
		}

		/// <summary>
		/// Runs once per job before the first page: it opens a new memStream holding the prolog and
		/// reloads the escape codes of the report and its subreports.
		/// </summary>
		private void document1_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			if (this.memStream != null && this.memStream.CanWrite)
			{
				this.memStream.Close();
			}
			this.memStream = new System.IO.MemoryStream();
			// The prolog is converted with the code set, so it may use named codes such as <P1>.
			this.WriteMemStream(ZFormatEngine.Esc_Converter(this.cc.Prolog, this.cc));
			this.bRpFt = false;
			this.slSequenzer = this.GetCodes(this.doc1);
			this.slSubReports.Clear();
			// Subreports are searched two levels deep, and each is keyed by its report object
			// name.
			foreach (CrystalDecisions.CrystalReports.Engine.ReportObject reportObject in this.doc1.ReportDefinition.ReportObjects)
			{
				if (reportObject.Kind == CrystalDecisions.Shared.ReportObjectKind.SubreportObject)
				{
					CrystalDecisions.CrystalReports.Engine.SubreportObject subreportObject = reportObject as CrystalDecisions.CrystalReports.Engine.SubreportObject;
					CrystalDecisions.CrystalReports.Engine.ReportDocument document = subreportObject.OpenSubreport(subreportObject.SubreportName);
					// Add throws if two subreport objects share a name, since all levels share one
					// list.
					this.slSubReports.Add(reportObject.Name, this.GetCodes(document));
					foreach (CrystalDecisions.CrystalReports.Engine.ReportObject nestedObject in document.ReportDefinition.ReportObjects)
					{
						if (nestedObject.Kind == CrystalDecisions.Shared.ReportObjectKind.SubreportObject)
						{
							CrystalDecisions.CrystalReports.Engine.SubreportObject nestedSubreport = nestedObject as CrystalDecisions.CrystalReports.Engine.SubreportObject;
							CrystalDecisions.CrystalReports.Engine.ReportDocument nestedDocument = nestedSubreport.OpenSubreport(nestedSubreport.SubreportName);
							this.slSubReports.Add(nestedObject.Name, this.GetCodes(nestedDocument));
						}
					}
				}
			}
		}

		/// <summary>
		/// Sends the bytes still in memStream together with the epilog and closes the stream.
		/// </summary>
		private void document1_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			ZPrintDocument zPrintDocument = sender as ZPrintDocument;
			if (zPrintDocument == null)
			{
				return;
			}
			// A closed stream is replaced, so the epilog can still be written.
			if (!this.memStream.CanWrite)
			{
				this.memStream = new System.IO.MemoryStream();
			}
			this.WriteMemStream(ZFormatEngine.Esc_Converter(this.cc.Epilog, this.cc));
			ZPrintController zPrintController = zPrintDocument.PrintController as ZPrintController;
			if (zPrintController == null)
			{
				return;
			}
			byte[] bytes = this.memStream.ToArray();
			zPrintController.SendBytesToPrinter(bytes, bytes.Length);
			this.memStream.Close();
		}
	}
}
