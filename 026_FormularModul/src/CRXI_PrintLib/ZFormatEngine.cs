using FormularModul.CRXI_PrintLib;
namespace CRXI_PrintLib
{
	public sealed partial class ZFormatEngine
	{
		private class Cont
		{
			public string text;

			public string fontname;

			public int fontsize;

			public int width;

			public bool bold;

			public bool italic;

			public bool underlined;

			public CrystalDecisions.Shared.Alignment alignment;

			public ZFormatEngine.EscPair ep;

			/// <summary>
			/// 0 means "keep the current scale"; 1 to 5 select the profile's Font1..Font5 scale.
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

		private struct EscPair
		{
			public byte[] pre;

			public byte[] post;
		}

		private static System.Type t_FormatEngine = typeof(CrystalDecisions.CrystalReports.Engine.FormatEngine);

		private static System.Reflection.PropertyInfo[] pi_array = ZFormatEngine.t_FormatEngine.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		private static System.Reflection.FieldInfo fi_rptSource = ZFormatEngine.t_FormatEngine.GetField("m_rptSource", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		private CC cc;

		private CrystalDecisions.CrystalReports.Engine.ReportDocument doc1;

		private CrystalDecisions.CrystalReports.Engine.FormatEngine engine1;

		public readonly string EngineCode;

		private CrystalDecisions.Shared.IReportSource source1;

		private int m_cur_page;

		private int m_val2;

		private PRINTER_CAPS caps = default(PRINTER_CAPS);

		private System.Collections.SortedList slSubReports = new System.Collections.SortedList();

		private int paragraph_offset_X;

		private int paragraph_offset_Y;

		private System.IO.MemoryStream memStream;

		private int ScaleIdx = 1;

		private System.Collections.SortedList slLines = new System.Collections.SortedList();

		private System.Collections.SortedList slSequenzer;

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
		/// The report source is read from a non-public Crystal field by reflection. If that gives
		/// null, the first non-public property of type IReportSource is used instead.
		/// </summary>
		public ZFormatEngine(CrystalDecisions.CrystalReports.Engine.ReportDocument Document)
		{
			this.cc = null;
			this.doc1 = Document;
			this.engine1 = this.doc1.FormatEngine;
			this.source1 = (ZFormatEngine.fi_rptSource.GetValue(this.engine1) as CrystalDecisions.Shared.IReportSource);
			if (this.source1 == null)
			{
				System.Reflection.PropertyInfo[] array = ZFormatEngine.pi_array;
				for (int i = 0; i < array.Length; i++)
				{
					System.Reflection.PropertyInfo propertyInfo = array[i];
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
				// The DRUCKERCODE text object names the printer profile, upper-cased. If the
				// profile cannot be built, cc stays null and PrintToPrinter throws.
				if (reportObject.Kind == CrystalDecisions.Shared.ReportObjectKind.TextObject && reportObject.Name.ToUpper() == "DRUCKERCODE")
				{
					try
					{
						this.EngineCode = ((CrystalDecisions.CrystalReports.Engine.TextObject)reportObject).Text;
						this.cc = new CC_Custom(this.EngineCode.ToUpper(), true);
						break;
					}
					catch (System.Exception value)
					{
						System.Diagnostics.Trace.WriteLine(value.Message, "ZFormatEngine");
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
			this.GetPrinterCaps();
			// A profile DPI of 0 means "use the printer's own resolution", taken from the probe
			// print.
			if (this.cc.DpiX == 0)
			{
				this.cc.DpiX = this.caps.DpiX;
			}
			if (this.cc.DpiY == 0)
			{
				this.cc.DpiY = this.caps.DpiY;
			}
			CrystalDecisions.Shared.PageRequestContext pageRequestContext = new CrystalDecisions.Shared.PageRequestContext();
			int lastPageNumber = this.source1.GetLastPageNumber(pageRequestContext);
			ZPrintDocument zPrintDocument = new ZPrintDocument();
			zPrintDocument.PrintController = new ZPrintController();
			this.doc1.PrintOptions.CopyTo(zPrintDocument.PrinterSettings, zPrintDocument.DefaultPageSettings);
			System.Drawing.Printing.PrinterSettings printerSettings = zPrintDocument.PrinterSettings;
			printerSettings.Collate = collated;
			printerSettings.Copies = (short)nCopies;
			printerSettings.FromPage = System.Math.Max(1, startPageN);
			// An endPageN of 0 or less means "to the last page". A larger value is clamped to the
			// last page. If FromPage ends up after ToPage, nothing is printed.
			printerSettings.ToPage = ((endPageN > 0) ? System.Math.Min(endPageN, lastPageNumber) : lastPageNumber);
			zPrintDocument.BeginPrint += this.document1_BeginPrint;
			zPrintDocument.EndPrint += this.document1_EndPrint;
			zPrintDocument.PrintPage += this.PrintPageHandler;
			if (printerSettings.FromPage <= printerSettings.ToPage)
			{
				this.m_cur_page = printerSettings.FromPage;
				this.m_val2 = 0;
				zPrintDocument.Print();
			}
		}

		/// <summary>
		/// Runs a one-page print with the standard controller only to read device capabilities. The
		/// handler cancels it before anything is printed.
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
			e.Cancel = true;
		}

		/// <summary>
		/// Parses "'pre' + 'post'". Text up to the second quote becomes pre, and text between the
		/// third and fourth quotes becomes post. With fewer than two quotes both are empty; with
		/// fewer than four, post is empty. Example: "'&lt;27&gt;E' + '&lt;27&gt;F'" gives pre
		/// "&lt;27&gt;E" and post "&lt;27&gt;F".
		/// </summary>
		private ZFormatEngine.EscPair Esc_Sequenzer(string Sequenz)
		{
			string text = Sequenz.Trim();
			string text2 = "";
			string Sequenz2 = "";
			string Sequenz3 = "";
			int num = 0;
			foreach (char c in text.ToCharArray())
			{
				if (c != '\'')
				{
					// Between the second and third quotes, '+' and spaces are dropped, and any
					// other characters stay in text2.
					if ((c != '+' && c != ' ') || num != 2)
					{
						text2 += c;
					}
				}
				else
				{
					num++;
					if (num == 2)
					{
						Sequenz2 = text2;
						text2 = "";
						continue;
					}
					if (num == 4)
					{
						Sequenz3 = text2;
						break;
					}
				}
			}
			return new ZFormatEngine.EscPair
			{
				pre = ZFormatEngine.Esc_Converter(Sequenz2, this.cc),
				post = ZFormatEngine.Esc_Converter(Sequenz3, this.cc)
			};
		}

		/// <summary>
		/// Renders bytes as code text. ESC becomes "^[", control bytes and the apostrophe become
		/// "&lt;n&gt;", and backslash, caret and '&lt;' become a backslash plus their decimal
		/// value.
		/// </summary>
		internal static string Esc_Converter(byte[] Sequenz)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(Sequenz.Length * 3);
			byte[] array = Sequenz;
			for (int i = 0; i < array.Length; i++)
			{
				byte b = array[i];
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

		private static void WriteMS(System.IO.MemoryStream ms, string s)
		{
			if (s != null && s != "")
			{
				byte[] bytes = System.Text.Encoding.Default.GetBytes(s);
				ms.Write(bytes, 0, bytes.Length);
			}
		}

		private static void Conv_WriteMS(System.IO.MemoryStream ms, string s)
		{
			if (s != null && s != "")
			{
				byte[] buffer = ZFormatEngine.Esc_Converter(s, null);
				ms.Write(buffer, 0, buffer.Length);
			}
		}

		/// <summary>
		/// Turns a code string into bytes. "\x" writes x literally. "^X" writes X minus 64, so "^["
		/// gives 27; after "^", a character of 64 or below is dropped. "&lt;n&gt;" writes decimal
		/// byte n and "&lt;0xNN&gt;" writes a hex byte. "&lt;NAME&gt;" expands a profile code only
		/// when cc is not null. Other characters are cast to a byte.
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
				bool flag = false;
				bool flag2 = false;
				char[] array = Sequenz.ToCharArray();
				for (int i = 0; i < array.Length; i++)
				{
					char c = array[i];
					if (flag)
					{
						flag = false;
						memoryStream.WriteByte((byte)c);
					}
					else if (flag2)
					{
						flag2 = false;
						byte b = (byte)c;
						if (b > 64)
						{
							b -= 64;
							memoryStream.WriteByte(b);
						}
					}
					else if (c == '\\')
					{
						flag = true;
					}
					else if (c == '^')
					{
						flag2 = true;
					}
					else if (c == '<')
					{
						i++;
						string text = "";
						while (i < array.Length && array[i] != '>')
						{
							text += array[i];
							i++;
						}
						// Reaching the end with no '>' means an unclosed bracket, and this throws
						// with the partial text in HelpLink.
						if (i == array.Length)
						{
							System.Exception ex = new System.Exception("ZFormatEngine: Es wurde eine offene spitze Klammer gefunden #1");
							ex.HelpLink = "Offene spitze Klammer '<" + text + "'";
							ex.Source = "Esc_Converter";
							throw ex;
						}
						try
						{
							// A bracket starting with a letter is a profile code name. It is
							// expanded with cc null, so names inside profile codes are not
							// expanded again. An unknown name lands in the catch below as an
							// invalid control code.
							if (cc != null && text.Length > 0 && (text[0] < '0' || text[0] > '9'))
							{
								switch (text)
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
									throw new System.Exception();
								}
							}
							else if (text.Length > 2 && text.StartsWith("0x"))
							{
								// A value above 255 or a malformed number throws, and the catch
								// turns that into the invalid-control-code exception.
								memoryStream.WriteByte(System.Convert.ToByte(text, 16));
							}
							else
							{
								memoryStream.WriteByte(System.Convert.ToByte(text, 10));
							}
						}
						catch
						{
							System.Exception ex2 = new System.Exception("ZFormatEngine: Es wurde ein ungültiger Steuercode gefunden #1");
							ex2.HelpLink = "Steuersequenz: <" + text + ">";
							ex2.Source = "Esc_Converter";
							throw ex2;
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
			// A weight above 550 counts as bold, so semibold 600 is bold and normal 400 is not.
			c.bold = (fc.Weight > 550);
			c.italic = fc.Italic;
			c.underlined = fc.Underlined;
		}

		/// <summary>
		/// Converts twips to printer dots at 1440 twips per inch. Example: 720 twips at 180 dpi
		/// gives 90 dots.
		/// </summary>
		private int CalcX(int Twips)
		{
			float num = Twips;
			return (int)System.Math.Round((double)(num * (float)this.cc.DpiX / 1440f));
		}

		private int CalcY(int Twips)
		{
			float num = Twips;
			return (int)System.Math.Round((double)(num * (float)this.cc.DpiY / 1440f));
		}

		/// <summary>
		/// Wraps raw control bytes in an empty Cont at a -1 twip X offset so they go into the row
		/// structure like text. PrintPageHandler writes a row whose smallest key is negative as raw
		/// bytes only, with no positioning.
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
		/// Rows are keyed by device Y and columns by device X, both in printer dots after
		/// CalcX/CalcY. If two items round to the same dot, the first one wins and the later one is
		/// only traced as "Overlay".
		/// </summary>
		private void InsertToken(CrystalDecisions.Shared.TwipPoint pageobj_offs, CrystalDecisions.CrystalReports.ViewerObjectModel.SectionInstance s_inst, CrystalDecisions.CrystalReports.ViewerObjectModel.ReportObjectInstance o_inst, ZFormatEngine.Cont c)
		{
			int num = this.CalcX(pageobj_offs.X + s_inst.OffsetInPage.X + o_inst.Offset.X + this.paragraph_offset_X);
			int num2 = this.CalcY(pageobj_offs.Y + s_inst.OffsetInPage.Y + o_inst.Offset.Y + this.paragraph_offset_Y);
			int num3 = this.slLines.IndexOfKey(num2);
			System.Collections.SortedList sortedList;
			if (num3 != -1)
			{
				sortedList = (System.Collections.SortedList)this.slLines.GetByIndex(num3);
			}
			else
			{
				sortedList = new System.Collections.SortedList();
			}
			if (sortedList.ContainsKey(num))
			{
				string message = string.Format("Overlay ({0},{1},'{2}')", num, num2, c.text);
				System.Diagnostics.Trace.WriteLine(message, "ZFormatEngine");
			}
			else
			{
				sortedList.Add(num, c);
			}
			if (num3 == -1)
			{
				this.slLines.Add(num2, sortedList);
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

		private void PrintPageHandler(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
		{
			ZPrintDocument zPrintDocument = sender as ZPrintDocument;
			if (zPrintDocument == null)
			{
				return;
			}
			// Each call renders the current report page from m_cur_page, not from the sheet number
			// the printing system passes in.
			CrystalDecisions.Shared.PageRequestContext pageRequestContext = new CrystalDecisions.Shared.PageRequestContext();
			pageRequestContext.PageNumber = this.m_cur_page;
			System.IO.Stream page = this.source1.GetPage(pageRequestContext);
			CrystalDecisions.CrystalReports.EPFPageObjectFactory.PageObjectFactory pageObjectFactory = new CrystalDecisions.CrystalReports.EPFPageObjectFactory.PageObjectFactory();
			CrystalDecisions.CrystalReports.ViewerObjectModel.PageObject page2 = pageObjectFactory.GetPage(page);
			page.Close();
			if (page2 == null)
			{
				ev.Cancel = true;
				return;
			}
			System.Drawing.Graphics graphics = ev.Graphics;
			graphics.PageUnit = System.Drawing.GraphicsUnit.Inch;
			graphics.PageScale = 1f;
			this.slLines.Clear();
			this.bPgHd = false;
			this.bPgFt = false;
			this.PrintPageObject(page2, new CrystalDecisions.Shared.TwipPoint(0, 0), this.slSequenzer, 0);
			// The ESC_BK code is written once, on report page 1, ahead of the page's rows.
			if (this.m_cur_page == 1 && this.slSequenzer.ContainsKey("ESC_BK"))
			{
				this.WriteMemStream(((ZFormatEngine.EscPair)this.slSequenzer["ESC_BK"]).pre);
			}
			ZFormatEngine.Cont cont = new ZFormatEngine.Cont();
			CrystalDecisions.Shared.PageMargins margins = page2.Margins;
			int num = this.CalcX(margins.leftMargin);
			// This is the left margin in dots, minus the printer's unprintable offset, plus the
			// profile's own offset, clamped at 0. Example: a 1440-twip margin at 180 dpi is 180
			// dots; with PhysOffsX 30 and OffsetX 0 the result is 150.
			int num2 = num - this.caps.PhysOffsX + this.cc.OffsetX;
			if (num2 < 0)
			{
				num2 = 0;
			}
			int num3 = this.CalcY(margins.topMargin);
			int num4 = num3 - this.caps.PhysOffsY + this.cc.OffsetY;
			if (num4 < 0)
			{
				num4 = 0;
			}
			bool flag = false;
			bool flag2 = false;
			int num5 = 0;
			System.Collections.SortedList sortedList = new System.Collections.SortedList();
			System.Text.Encoding encoding = null;
			if (this.cc.CP850)
			{
				encoding = System.Text.Encoding.GetEncoding(850);
			}
			for (int i = 0; i < this.slLines.Count; i++)
			{
				System.Collections.SortedList sortedList2 = (System.Collections.SortedList)this.slLines.GetByIndex(i);
				// Token rows are written as their pre bytes alone. They do not move the head and
				// do not change num5.
				if (sortedList2.Count > 0 && (int)sortedList2.GetKey(0) < 0)
				{
					cont = (ZFormatEngine.Cont)sortedList2.GetByIndex(0);
					this.WriteMemStream(cont.ep.pre);
				}
				else
				{
					// Vertical movement is relative. num5 holds the row the head is on now, so
					// only the difference is sent, and an equal row sends nothing.
					int num6 = (int)this.slLines.GetKey(i) + num4;
					if (num6 != num5)
					{
						this.WriteMemStream(this.cc.MoveRel_Y(num6 - num5));
						num5 = num6;
					}
					for (int j = 0; j < sortedList2.Count; j++)
					{
						cont = (ZFormatEngine.Cont)sortedList2.GetByIndex(j);
						int num7 = (int)sortedList2.GetKey(j) + num2;
						// A scale_idx of 0 or 6 and above leaves ScaleIdx as it is. The chosen
						// scale therefore carries over to later items and pages.
						if (cont.scale_idx > 0 && cont.scale_idx < 6 && cont.scale_idx != this.ScaleIdx)
						{
							this.ScaleIdx = cont.scale_idx;
						}
						// Only non-left-aligned items with a known font are shifted. The shift is
						// the gap between the field width and the measured text width, all of it
						// for right alignment and half of it for centring.
						if (cont.alignment != CrystalDecisions.Shared.Alignment.LeftAlign && cont.fontname != "")
						{
							string text = cont.fontname + ';' + cont.fontsize.ToString();
							if (cont.bold)
							{
								text += 'B';
							}
							if (cont.italic)
							{
								text += 'I';
							}
							if (cont.underlined)
							{
								text += 'U';
							}
							System.Drawing.Font font;
							// Fonts are cached per page under "name;size" plus B/I/U flags, so
							// each font is built once per page.
							if (sortedList.ContainsKey(text))
							{
								font = (System.Drawing.Font)sortedList[text];
							}
							else
							{
								// cont.fontsize is divided by 1440 to get inches, matching
								// GraphicsUnit.Inch and the inch page unit set above.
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
								sortedList.Add(text, font);
							}
							double num8 = (double)(font.Size / 3f);
							float num9;
							if (this.ScaleIdx == 2)
							{
								num9 = this.cc.Font2_Scale;
							}
							else if (this.ScaleIdx == 3)
							{
								num9 = this.cc.Font3_Scale;
							}
							else if (this.ScaleIdx == 4)
							{
								num9 = this.cc.Font4_Scale;
							}
							else if (this.ScaleIdx == 5)
							{
								num9 = this.cc.Font5_Scale;
							}
							else
							{
								num9 = this.cc.Font1_Scale;
							}
							System.Drawing.SizeF sizeF = graphics.MeasureString(cont.text, font);
							num8 += sizeF.Width * num9 * 0.1;
							double num10 = (sizeF.Width - num8) * graphics.DpiX;
							if (cont.alignment == CrystalDecisions.Shared.Alignment.RightAlign)
							{
								num10 = cont.width - num10;
								num7 += (int)System.Math.Round(num10);
							}
							else if (cont.alignment == CrystalDecisions.Shared.Alignment.HorizontalCenterAlign)
							{
								num10 = (cont.width - num10) / 2.0;
								num7 += (int)System.Math.Round(num10);
							}
						}
						this.WriteMemStream(this.cc.MoveAbs_X(num7));
						// Bold and italic state lives for the whole page, so their codes are sent
						// only when the state changes. Underline is switched on and off around
						// each item.
						if (cont.bold && !flag)
						{
							this.WriteMemStream(ZFormatEngine.Esc_Converter(this.cc.Bold_On, null));
							flag = true;
						}
						else if (!cont.bold && flag)
						{
							this.WriteMemStream(ZFormatEngine.Esc_Converter(this.cc.Bold_Off, null));
							flag = false;
						}
						if (cont.italic && !flag2)
						{
							this.WriteMemStream(ZFormatEngine.Esc_Converter(this.cc.Italic_On, null));
							flag2 = true;
						}
						else if (!cont.italic && flag2)
						{
							this.WriteMemStream(ZFormatEngine.Esc_Converter(this.cc.Italic_Off, null));
							flag2 = false;
						}
						if (cont.underlined)
						{
							this.WriteMemStream(ZFormatEngine.Esc_Converter(this.cc.Underline_On, null));
						}
						this.WriteMemStream(cont.ep.pre);
						// Code page 850 is used only when the profile asks for it. Otherwise text
						// goes out in the system default ANSI code page.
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
			if (flag)
			{
				this.WriteMemStream(ZFormatEngine.Esc_Converter(this.cc.Bold_Off, null));
			}
			if (flag2)
			{
				this.WriteMemStream(ZFormatEngine.Esc_Converter(this.cc.Italic_Off, null));
			}
			foreach (System.Drawing.Font cachedFont in sortedList.Values)
			{
				cachedFont.Dispose();
			}
			// A logical page wider than the sheet is printed over several sheets. The report page
			// number advances only once the summed physical widths reach the logical width.
			this.m_val2 += page2.PhysSize.Width;
			if (this.m_val2 >= page2.Size.Width)
			{
				this.m_val2 = 0;
				this.m_cur_page++;
			}
			ev.HasMorePages = (this.m_cur_page <= ev.PageSettings.PrinterSettings.ToPage);
			// A form feed ends every sheet. The buffer is then sent and emptied, so each PrintPage
			// call sends exactly one sheet.
			this.memStream.WriteByte(12);
			ZPrintController zPrintController = zPrintDocument.PrintController as ZPrintController;
			if (zPrintController == null)
			{
				return;
			}
			byte[] array = this.memStream.ToArray();
			zPrintController.SendBytesToPrinter(array, array.Length);
			this.memStream.SetLength(0L);
		}

		public static void TobitFAX(FormularModul.StructFAX structFAX)
		{
			int num = 16384;
			byte[] array = new byte[num];
			System.IO.FileStream fileStream = new System.IO.FileStream(structFAX.Filename, System.IO.FileMode.Open);
			System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(fileStream, System.Text.Encoding.Default);
			int num2 = 0;
			int num3 = 0;
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			while (true)
			{
				try
				{
					char c = binaryReader.ReadChar();
					if (c == '\u001b')
					{
						if (stringBuilder.ToString() == "[BEGINPAGE]")
						{
							// The stream position is just past the ESC that ends "[BEGINPAGE]", so
							// the copied header already ends with an ESC. That is why the inserted
							// block starts with "PX(0)" and no ESC of its own.
							num2 = (int)fileStream.Position;
						}
						else if (stringBuilder.ToString() == "[CR]")
						{
							// The stream position is just past the ESC that ends "[CR]".
							// Subtracting 4 for "[CR]" and 2 for the two ESC bytes around it lands
							// on the ESC before "[CR]", so the tail copy starts with that command.
							// This assumes one byte per character in the file.
							num3 = (int)fileStream.Position - 4 - 2;
							break;
						}
						stringBuilder.Length = 0;
					}
					else
					{
						stringBuilder.Append(c);
					}
				}
				catch (System.IO.EndOfStreamException value)
				{
					System.Diagnostics.Trace.WriteLine(value.Message, "EOS");
					break;
				}
				catch (System.Exception value2)
				{
					// Any other read error is only logged, and the scan goes on with the next
					// character.
					System.Diagnostics.Trace.WriteLine(value2.Message, "FEHLER");
				}
			}
			int num4 = 0;
			if (num2 != 0 && num3 != 0)
			{
				string text = "\u001b[COMMAND]";
				string text2 = "\u001b[END COMMAND]";
				// The temp file gets a unique name in the temp folder. It is deleted in the
				// finally block below together with the source file.
				structFAX.TmpFile = System.IO.Path.GetTempPath() + "~T2~" + System.Guid.NewGuid().ToString().Replace("-", "") + ".tmp";
				System.IO.FileStream fileStream2 = new System.IO.FileStream(structFAX.TmpFile, System.IO.FileMode.Create);
				System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStream2, System.Text.Encoding.Default);
				fileStream.Seek(0L, System.IO.SeekOrigin.Begin);
				// The whole header is read in one call into the 16384-byte buffer, so num2 must
				// not exceed num.
				fileStream.Read(array, 0, num2);
				fileStream2.Write(array, 0, num2);
				// Each optional field is wrapped in its own ESC-[COMMAND] ... ESC-[END COMMAND]
				// pair. A field that is null or empty adds nothing.
				System.Text.StringBuilder stringBuilder2 = new System.Text.StringBuilder("PX(0)\u001bPY(0)");
				if (!string.IsNullOrEmpty(structFAX.mandFax))
				{
					stringBuilder2.Append(text);
					stringBuilder2.Append("@@VON ");
					stringBuilder2.Append(structFAX.mandFax);
					stringBuilder2.Append(text2);
				}
				if (!string.IsNullOrEmpty(structFAX.zielNummer))
				{
					stringBuilder2.Append(text);
					stringBuilder2.Append("@@NMR ");
					stringBuilder2.Append(structFAX.zielNummer);
					stringBuilder2.Append(text2);
				}
				if (!string.IsNullOrEmpty(structFAX.username))
				{
					stringBuilder2.Append(text);
					stringBuilder2.Append("@@ANGEZEIGTERNAME ");
					stringBuilder2.Append(structFAX.username);
					stringBuilder2.Append(text2);
				}
				if (!string.IsNullOrEmpty(structFAX.Betreff))
				{
					stringBuilder2.Append(text);
					stringBuilder2.Append("@@BTR ");
					stringBuilder2.Append(structFAX.Betreff);
					stringBuilder2.Append(text2);
				}
				binaryWriter.Write(stringBuilder2.ToString().ToCharArray());
				fileStream.Seek(num3, System.IO.SeekOrigin.Begin);
				while ((num4 = fileStream.Read(array, 0, num)) > 0)
				{
					fileStream2.Write(array, 0, num4);
				}
				binaryWriter.Flush();
				binaryWriter.Close();
				fileStream.Close();
				// Reopening the temp file makes the send loop below stream the rewritten file
				// instead of the original one.
				fileStream = new System.IO.FileStream(structFAX.TmpFile, System.IO.FileMode.Open);
			}
			ZPrintController zPrintController = new ZPrintController();
			bool flag = false;
			try
			{
				zPrintController.OpenRaw(structFAX.Druckername);
				zPrintController.StartRaw(structFAX.Betreff);
				while ((num4 = fileStream.Read(array, 0, num)) > 0)
				{
					zPrintController.SendBytesToPrinter(array, num4);
				}
				fileStream.Close();
				flag = true;
			}
			catch (System.Exception value3)
			{
				System.Diagnostics.Trace.WriteLine(value3.Message, "TobitFax-Ende");
				throw;
			}
			finally
			{
				fileStream.Close();
				// Closing the raw job, deleting the source file and deleting the temp file each
				// have their own try, so one failure does not stop the others.
				try
				{
					zPrintController.CloseRaw(false);
				}
				catch (System.Exception value4)
				{
					System.Diagnostics.Trace.WriteLine(value4.Message, "TobitFax-CloseRaw");
				}
				try
				{
					if (flag && !string.IsNullOrEmpty(structFAX.Filename) && System.IO.File.Exists(structFAX.Filename))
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
		/// Collects every ESC_ formula that yields any bytes, keyed by its first word without
		/// "ESC_". BK, SK, BF and SF keep the "ESC_" prefix, which is why PrintPageHandler looks up
		/// "ESC_BK". SortedList.Add throws on a duplicate key.
		/// </summary>
		private System.Collections.SortedList GetCodes(CrystalDecisions.CrystalReports.Engine.ReportDocument document)
		{
			System.Collections.SortedList sortedList = new System.Collections.SortedList();
			foreach (CrystalDecisions.CrystalReports.Engine.FormulaFieldDefinition formulaFieldDefinition in document.DataDefinition.FormulaFields)
			{
				string text = formulaFieldDefinition.Name;
				System.Diagnostics.Trace.WriteLine(text + " -> " + formulaFieldDefinition.Text);
				if (text.StartsWith("ESC_"))
				{
					ZFormatEngine.EscPair value = this.Esc_Sequenzer(formulaFieldDefinition.Text);
					if (value.pre.Length > 0 || value.post.Length > 0)
					{
						string text2 = text.Remove(0, 4).Split(new char[]
						{
							' '
						})[0];
						if (text2 == "BK" || text2 == "SK" || text2 == "BF" || text2 == "SF")
						{
							sortedList.Add(text.Split(new char[]
							{
								' '
							})[0], value);
						}
						else
						{
							sortedList.Add(text2, value);
						}
					}
				}
			}
			return sortedList;
		}

		/// <summary>
		/// Starts a new buffer with the profile prolog. It loads codes for the report and for
		/// subreports two levels deep; two subreports with the same object name make Add throw.
		/// </summary>
		private void document1_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			if (this.memStream != null && this.memStream.CanWrite)
			{
				this.memStream.Close();
			}
			this.memStream = new System.IO.MemoryStream();
			this.WriteMemStream(ZFormatEngine.Esc_Converter(this.cc.Prolog, this.cc));
			this.bRpFt = false;
			this.slSequenzer = this.GetCodes(this.doc1);
			this.slSubReports.Clear();
			foreach (CrystalDecisions.CrystalReports.Engine.ReportObject reportObject in this.doc1.ReportDefinition.ReportObjects)
			{
				if (reportObject.Kind == CrystalDecisions.Shared.ReportObjectKind.SubreportObject)
				{
					CrystalDecisions.CrystalReports.Engine.SubreportObject subreportObject = reportObject as CrystalDecisions.CrystalReports.Engine.SubreportObject;
					CrystalDecisions.CrystalReports.Engine.ReportDocument document = subreportObject.OpenSubreport(subreportObject.SubreportName);
					this.slSubReports.Add(reportObject.Name, this.GetCodes(document));
					foreach (CrystalDecisions.CrystalReports.Engine.ReportObject reportObject2 in document.ReportDefinition.ReportObjects)
					{
						if (reportObject2.Kind == CrystalDecisions.Shared.ReportObjectKind.SubreportObject)
						{
							CrystalDecisions.CrystalReports.Engine.SubreportObject subreportObject2 = reportObject2 as CrystalDecisions.CrystalReports.Engine.SubreportObject;
							CrystalDecisions.CrystalReports.Engine.ReportDocument document2 = subreportObject2.OpenSubreport(subreportObject2.SubreportName);
							this.slSubReports.Add(reportObject2.Name, this.GetCodes(document2));
						}
					}
				}
			}
		}

		/// <summary>
		/// The epilog goes into a fresh buffer if the last one was closed, and is sent as the final
		/// block of the job.
		/// </summary>
		private void document1_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			ZPrintDocument zPrintDocument = sender as ZPrintDocument;
			if (zPrintDocument == null)
			{
				return;
			}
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
			byte[] array = this.memStream.ToArray();
			zPrintController.SendBytesToPrinter(array, array.Length);
			this.memStream.Close();
		}
	}
}
