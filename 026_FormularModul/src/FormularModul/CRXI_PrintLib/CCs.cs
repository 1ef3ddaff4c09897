/*
 * Builds printer control sequences for four fixed printer command sets and for user-defined sets
 * stored as rows of the steuerbefehle database table. The abstract CC holds text sequences for
 * styles, print quality, fonts, trays and slots, plus per-font scale and offset values; each
 * subclass turns a head movement into bytes through MoveAbs_X and MoveRel_Y. CC_Custom picks one
 * fixed class as BaseCC by its type name, copies that class's values, overlays them with the coded
 * lines stored in the tCodes column, and forwards all movement to BaseCC. SaveConfig writes the
 * same coded lines back, so the fixed class names and the two-letter line codes used by LoadConfig
 * and SaveConfig must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Runtime.Remoting.Messaging;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace FormularModul.CRXI_PrintLib
{
	/// <summary>
	/// Fixed command set whose movement commands are built as text with the real 0x1B character,
	/// unlike the other fixed sets, which emit raw binary bytes.
	/// </summary>
	public class CC_PCL_III : CC
	{
		public CC_PCL_III()
		{
			// This exact Name, upper-cased, is the case label CC_Custom switches on, and
			// SaveConfig stores it in aBaseCC, so renaming it breaks reloading of saved custom
			// sets based on it.
			Name = "PCL III";
			Italic_On = esc + "(s1S";
			Italic_Off = esc + "(s0S";
			Bold_On = esc + "(s3B";
			Bold_Off = esc + "(s0B";
			Underline_On = esc + "&d0D";
			Underline_Off = esc + "&d@";
			DraftQ = esc + "(s1Q";
			LetterQ = esc + "(s2Q";
			Prolog = "";																						//Druckerinitialisierungssequenz vor Druckauftrag
			Epilog = "";																						//Druckerbeendigungssequenz nach Druckauftrag
			Unidir = esc + "&k0W";
			Bidir = esc + "&k1W";
			Paper1 = "";                                                                  //3b 31  Tray 1
			Paper2 = "";                                                                  //3b 32  Tray 2
			Paper3 = "";                                                                  //3b 33  Tray 3
			Font1 = "";                                                         //1b 28 30 50 20 23
			Font2 = "";                                     //1b 28 35 73 31 39 2e 30 35 56 20 36 35 2e 31 32 37 54 20 36 30 51 20 36 35 2e 31 32 37 54
			Font3 = "";                             //1b 28-35 73 31 30-31 38 2e-30 30 56 20-36 35 2e-30 30 54 20-36 30 51 20-36 35 2e-30 30 54
			Font4 = "";                         //3b 32 31 56 1a 1b 28 30 50 20 23
			Font5 = "";                 //3b 32 31 56 13 1b 28 30 50 20 23
			Font1_Scale = -0.5f;
			Font2_Scale = -0.5f;
			Font3_Scale = -0.5f;
			Font4_Scale = -0.5f;
			Font5_Scale = -0.5f;
			Font1_Offset = 0;
			Font2_Offset = 0;
			Font3_Offset = 0;
			Font4_Offset = 0;
			Font5_Offset = 0;
			Slot1 = "";																					//Seitenvorschub-Sequenz
			Slot2 = "";                               //Seitenvorschub zum Einstellen der Schubeinziehung
			Slot3 = "";                         //02 0C
			Cust1 = "";
			Cust2 = "";
			Cust3 = "";
			Cust4 = "";
			Cust5 = "";
			Cust6 = "";
		}

		/// <summary>
		/// Builds the absolute horizontal position as text; values below 1 are raised to 1, so XPos
		/// 0 or negative yields the same bytes as 1, e.g. 120 gives ESC, then "*p120X".
		/// </summary>
		public override byte[] MoveAbs_X(int XPos)
		{
			int N = XPos;
			if (N < 1) N = 1;
			// Encoding.Default is the system ANSI code page; the result is pure ASCII apart from
			// the escape byte, so the code page does not change the bytes.
			return Encoding.Default.GetBytes(esc_c + "*p" + N + "X");
		}

		/// <summary>
		/// Same text form as MoveAbs_X but with a "+" before the number and a trailing "Y"; YPos 0
		/// or less becomes 1, so a call always emits a movement.
		/// </summary>
		public override byte[] MoveRel_Y(int YPos)
		{
			int N = YPos;
			if (N < 1) N = 1;
			return Encoding.Default.GetBytes(esc_c + "*p+" + N + "Y");
		}
	}

	/// <summary>
	/// The Name "Epson FX/LX" is matched upper-cased by CC_Custom, so it must stay as written.
	/// </summary>
	public class CC_Epson_FX_LX : CC
	{
		public CC_Epson_FX_LX()
		{
			Name = "Epson FX/LX";
			Italic_On = esc + "4";
			Italic_Off = esc + "5";
			Bold_On = esc + "G";
			Bold_Off = esc + "H";
			Underline_On = esc + "-1";
			Underline_Off = esc + "-0";
			DraftQ = esc + "x<0>";
			LetterQ = esc + "x<1>";
			Prolog = "";                                                                  //Druckerinitialisierungssequenz vor Druckauftrag
			Epilog = "";                                                                  //Druckerbeendigungssequenz nach Druckauftrag
			Unidir = esc + "U<1>";													//einseitiger Druck
			Bidir = esc + "U<0>";														//zweiseitiger Druck
			Paper1 = "";                                                                  //3b 31  Tray 1
			Paper2 = "";                                                                  //3b 32  Tray 2
			Paper3 = "";                                                                  //3b 33  Tray 3
			Font1 = "";                                                           //10CPI
			Font2 = "";                                                           //12CPI   
			Font3 = "";                                                           //15CPI
			Font4 = ""; 																														//pica propotional DP, SL
			Font5 = ""; 																														//elite propotional ES, SL
			Font1_Scale = -0.5f;
			Font2_Scale = -0.5f;
			Font3_Scale = -0.5f;
			Font4_Scale = -0.5f;
			Font5_Scale = -0.5f;
			Font1_Offset = 0;
			Font2_Offset = 0;
			Font3_Offset = 0;
			Font4_Offset = 0;
			Font5_Offset = 0;
			Slot1 = "";																					//Seitenvorschub-Sequenz
			Slot2 = "";                               //Seitenvorschub zum Einstellen der Schubeinziehung
			Slot3 = "";                         //02 0C
			Cust1 = "";
			Cust2 = "";
			Cust3 = "";
			Cust4 = "";
			Cust5 = "";
			Cust6 = "";
		}

		/// <summary>
		/// Emits a four-byte command: 0x1B, 0x24, then N as a little-endian 16-bit value; e.g. N =
		/// 300 gives 1B 24 2C 01 (300 % 256 = 44, 300 / 256 = 1).
		/// </summary>
		public override byte[] MoveAbs_X(int XPos)
		{
			int N = XPos;
			if (N < 1) N = 1;
			return new byte[] { 0x1B, 0x24, (byte)(N % 256), (byte)(N / 256) };
		}

		/// <summary>
		/// Splits the distance into steps of at most 255 because each step carries its count in one
		/// byte; e.g. 600 becomes 255, 255 and 90, three three-byte commands (9 bytes).
		/// </summary>
		public override byte[] MoveRel_Y(int YPos)
		{
			int N = YPos;
			if (N < 1) N = 1;
			byte n;
			MemoryStream ms = new MemoryStream();
			// N is at least 1 here, so the loop runs at least once and the result is never empty.
			while (N > 0)
			{
				if (N > 255) { n = 255; N -= 255; }
				else { n = (byte)N; N = 0; }
				ms.WriteByte(0x1B);
				ms.WriteByte(0x4A);
				ms.WriteByte(n);
			}
			return ms.ToArray();
		}
	}

	/// <summary>
	/// Its Name "ESC/P2" is one of the four type names CC_Custom accepts.
	/// </summary>
	public class CC_ESC_P2 : CC
	{
		public CC_ESC_P2()
		{
			Name = "ESC/P2";
			Italic_On = esc + "4";
			Italic_Off = esc + "5";
			Bold_On = esc + "E";
			Bold_Off = esc + "F";
			Underline_On = esc + "-<1>";
			Underline_Off = esc + "-<0>";
			DraftQ = esc + "x<0>";
			LetterQ = esc + "x<1>";
			Prolog = "";                                                //Druckerinitialisierungssequenz vor Druckauftrag
			Epilog = "";                                                                  //Druckerbeendigungssequenz nach Druckauftrag
			Unidir = esc + "U<1>";													//einseitiger Druck
			Bidir = esc + "U<0>";														//zweiseitiger Druck
			Paper1 = "";                                                                  //3b 31  Tray 1
			Paper2 = "";                                                                  //3b 32  Tray 2
			Paper3 = "";                                                                  //3b 33  Tray 3
			Font1 = "";                                                                           //10CPI
			Font2 = "";                                                                           //12CPI   
			Font3 = "";                                                                           //15CPI
			Font4 = "";
			Font5 = "";
			Font1_Scale = -0.5f;
			Font2_Scale = -0.5f;
			Font3_Scale = -0.5f;
			Font4_Scale = -0.5f;
			Font5_Scale = -0.5f;
			Font1_Offset = 0;
			Font2_Offset = 0;
			Font3_Offset = 0;
			Font4_Offset = 0;
			Font5_Offset = 0;
			Slot1 = esc + "^Y1";																					//Seitenvorschub-Sequenz
			Slot2 = esc + "^Y2";                               //Seitenvorschub zum Einstellen der Schubeinziehung
			Slot3 = "";                         //02 0C
			Cust1 = "";
			Cust2 = "";
			Cust3 = "";
			Cust4 = "";
			Cust5 = "";
			Cust6 = "";
		}

		public override byte[] MoveAbs_X(int XPos)
		{
			int N = XPos;
			if (N < 1) N = 1;
			// Same little-endian layout as the Epson form, but the high byte is masked to its
			// lower seven bits before it is stored.
			return new byte[] { 0x1B, 0x24, (byte)(N % 256), (byte)(N / 256 & 127) };
		}

		/// <summary>
		/// Each chunk is the five-byte prefix followed by a two-byte little-endian count, at most
		/// 32767 per chunk; e.g. 40000 becomes 32767 and then 7233, the latter written as 65, 28
		/// (7233 = 28 * 256 + 65).
		/// </summary>
		public override byte[] MoveRel_Y(int YPos)
		{
			int N = YPos;
			if (N < 1) N = 1;
			byte[] s = new byte[] { 0x1B, 0x28, 0x76, 0x02, 0x00 };
			int n;
			MemoryStream ms = new MemoryStream();
			while (N > 0)
			{
				if (N > 32767) { n = 32767; N -= 32767; }
				else { n = N; N = 0; }
				// The prefix array is reused for every chunk; only the two count bytes that follow
				// differ.
				ms.Write(s, 0, 5);
				ms.WriteByte((byte)(n % 256));
				ms.WriteByte((byte)(n / 256 & 127));
			}
			return ms.ToArray();
		}
	}


	/// <summary>
	/// Unlike the other fixed sets, this one also fills Slot3, so a custom set based on it inherits
	/// three slot sequences.
	/// </summary>
	public class CC_DPL24C_PLUS : CC
	{
		public CC_DPL24C_PLUS()
		{
			Name = "DPL24C PLUS";
			Italic_On = esc + "4";
			Italic_Off = esc + "5";
			Bold_On = esc + "G";
			Bold_Off = esc + "H";
			Underline_On = esc + "-<1>";
			Underline_Off = esc + "-<0>";
			DraftQ = esc + "eq<2>";
			LetterQ = esc + "eq<0>";
			Prolog = "";                                                                  //Druckerinitialisierungssequenz vor Druckauftrag
			Epilog = "";                                                                  //Druckerbeendigungssequenz nach Druckauftrag
			Unidir = esc + "U<1>";													//einseitiger Druck
			Bidir = esc + "U<0>";														//zweiseitiger Druck
			Paper1 = "";                                                                  //3b 31  Tray 1
			Paper2 = "";                                                                  //3b 32  Tray 2
			Paper3 = "";                                                                  //3b 33  Tray 3
			Font1 = "";                                                                           //10CPI
			Font2 = "";                                                                           //12CPI   
			Font3 = "";                                                                           //15CPI
			Font4 = "";
			Font5 = "";
			Font1_Scale = -0.5f;
			Font2_Scale = -0.5f;
			Font3_Scale = -0.5f;
			Font4_Scale = -0.5f;
			Font5_Scale = -0.5f;
			Font1_Offset = 0;
			Font2_Offset = 0;
			Font3_Offset = 0;
			Font4_Offset = 0;
			Font5_Offset = 0;
			Slot1 = esc + "^Y1";                                                                                                      //Seitenvorschub-Sequenz
			Slot2 = esc + "^Y2";                               //Seitenvorschub zum Einstellen der Schubeinziehung
			Slot3 = esc + "^YE";                         //02 0C
			Cust1 = "";
			Cust2 = "";
			Cust3 = "";
			Cust4 = "";
			Cust5 = "";
			Cust6 = "";
		}

		public override byte[] MoveAbs_X(int XPos)
		{
			int N = XPos;
			if (N < 1) N = 1;
			return new byte[] { 0x1B, 0x24, (byte)(N % 256), (byte)(N / 256) };
		}

		/// <summary>
		/// Splits the distance into chunks of at most 999 and sends each as three separate digit
		/// values, not ASCII digits, after the bytes 1B 65 4A.
		/// </summary>
		public override byte[] MoveRel_Y(int YPos)
		{
			int N = YPos;
			if (N < 1) N = 1;
			int x, y, z, n;
			MemoryStream ms = new MemoryStream();
			while (N > 0)
			{
				// Example: 1234 becomes 999 and then 235; 999 is written as 9, 9, 9 and 235 as 2,
				// 3, 5, giving two six-byte commands.
				if (N > 999) { n = 999; N -= 999; }
				else { n = N; N = 0; }
				// Each of x, y and z ends up between 0 and 9 because n is at most 999 at this
				// point.
				x = n / 100; n %= 100;
				y = n / 10; n %= 10;
				z = n;
				ms.WriteByte(0x1B);
				ms.WriteByte(0x65);
				ms.WriteByte(0X4A);
				ms.WriteByte((byte)x);
				ms.WriteByte((byte)y);
				ms.WriteByte((byte)z);
			}
			return ms.ToArray();
		}
	}

	/// <summary>
	/// User-defined command set backed by one steuerbefehle row held in zdt; it delegates movement
	/// to BaseCC and persists its sequences as text lines in tCodes.
	/// </summary>
	public class CC_Custom : CC
	{
		/// <summary>
		/// With BLoad false a fresh unsaved record is prepared; with BLoad true, Name has the form
		/// "name" or "name;type", and the set is loaded from the database when a user is logged in,
		/// or only built from the named type otherwise.
		/// </summary>
		public CC_Custom(string Name, bool BLoad)
		{
			Trace.WriteLine(Name, "CC_Custom");
			if (!BLoad)
			{
				is_new = true;
				modified = true;
				this.Name = Name;
				// The WHERE FALSE query returns no rows but gives the table its column layout, so
				// AddRow creates the one row SaveConfig later fills; BaseCC is not set in this
				// branch, so the movement methods need it assigned before they are called.
				zdt = new ZephirDataTable(User.Current.Datenbankverbindung, "steuerbefehle", "SELECT * FROM steuerbefehle WHERE FALSE", null, new string[] { "CCID" });
				zdt.AddRow();
			}
			else
			{
				string sCCtype = "";
				// Splitting into at most two parts keeps any further ';' inside the type part.
				String[] x = Name.Trim().Split(new char[] { ';' }, 2);
				if (User.Current != null)
				{
					// Looks the set up by the part before ';', the name that SaveConfig stores.
					// Single quotes are doubled so that a name containing a quote still forms a
					// valid SQL literal.
					zdt = new ZephirDataTable(User.Current.Datenbankverbindung, "steuerbefehle", "SELECT * FROM steuerbefehle WHERE aName='" + x[0].Replace("'", "''") + "'", null, new string[] { "CCID" });
					// A missing row is fatal; the message keeps the full input string so the
					// failing name can be identified.
					if (zdt.RowCount == 0) throw new Exception("ZFormatEngine: Es wurde kein gültiger DruckerCode gefunden #1 (" + Name + ")");
					Comment = zdt.GetString("tBeschreibung");
					sCCtype = zdt.GetString("aBaseCC");
					AsgPrinter = zdt.GetString("tDruckerzuordnung");
					// Any Codepage value other than 850 leaves CP850 false; SaveConfig writes 8859
					// in that case.
					CP850 = zdt.GetInt32("Codepage")==850;
				}
				else 
				{
					// Without a user a single-part string is taken as the type itself, e.g.
					// "ESC/P2" gives type "ESC/P2" and also Name "ESC/P2".
					if (x.Length == 1) sCCtype = x[0];
					else if (x.Length > 1) sCCtype = x[1].Trim();
				}
				// An empty type with two parts, e.g. "abc;", passes this check but reaches the
				// default case of the switch below and fails there with #3.
				if (sCCtype == "" && x.Length < 2) throw new Exception(Sprachtools.Translate("ZFormatEngine: Es wurde kein gültiger DruckerCode gefunden #2"));
				this.Name = x[0];
				// Matching is case-insensitive because the type is upper-cased and each label is
				// the upper-cased Name of one fixed class.
				switch (sCCtype.ToUpper())
				{
					case "DPL24C PLUS":
						BaseCC = new CC_DPL24C_PLUS();
						break;
					case "EPSON FX/LX":
						BaseCC = new CC_Epson_FX_LX();
						break;
					case "PCL III":
						BaseCC = new CC_PCL_III();
						break;
					case "ESC/P2":
						BaseCC = new CC_ESC_P2();
						break;
					default:
						throw new Exception(Sprachtools.Translate("ZFormatEngine: Es wurde kein gültiger DruckerCode gefunden #3"));
				}
				// Every sequence and dpi value is first copied from the base set so that anything
				// missing from the stored codes keeps the base value; OffsetX and OffsetY are not
				// copied and stay 0 until LoadConfig sets them.
				DpiX = BaseCC.DpiX;
				DpiY = BaseCC.DpiY;
				Bold_On = BaseCC.Bold_On;
				Bold_Off = BaseCC.Bold_Off;
				Italic_On = BaseCC.Italic_On;
				Italic_Off = BaseCC.Italic_Off;
				Underline_On = BaseCC.Underline_On;
				Underline_Off = BaseCC.Underline_Off;
				LetterQ = BaseCC.LetterQ;
				DraftQ = BaseCC.DraftQ;
				Prolog = "";                                                                  //Druckerinitialisierungssequenz vor Druckauftrag
				Epilog = "";                                                                  //Druckerbeendigungssequenz nach Druckauftrag
				Unidir = BaseCC.Unidir;													//einseitiger Druck
				Bidir = BaseCC.Bidir;														//zweiseitiger Druck
				Font1 = BaseCC.Font1;
				Font2 = BaseCC.Font2;
				Font3 = BaseCC.Font3;
				Font4 = BaseCC.Font4;
				Font5 = BaseCC.Font5;
				Paper1 = BaseCC.Paper1;                                                                  //3b 31  Tray 1
				Paper2 = BaseCC.Paper2;                                                                  //3b 32  Tray 2
				Paper3 = BaseCC.Paper3;                                                                  //3b 33  Tray 3
				Font1_Scale = BaseCC.Font1_Scale;
				Font2_Scale = BaseCC.Font2_Scale;
				Font3_Scale = BaseCC.Font3_Scale;
				Font4_Scale = BaseCC.Font4_Scale;
				Font5_Scale = BaseCC.Font5_Scale;
				Font1_Offset = BaseCC.Font1_Offset;
				Font2_Offset = BaseCC.Font2_Offset;
				Font3_Offset = BaseCC.Font3_Offset;
				Font4_Offset = BaseCC.Font4_Offset;
				Font5_Offset = BaseCC.Font5_Offset;
				Slot1 = BaseCC.Slot1;
				Slot2 = BaseCC.Slot2;
				Slot3 = BaseCC.Slot3;
				Cust1 = BaseCC.Cust1;
				Cust2 = BaseCC.Cust2;
				Cust3 = BaseCC.Cust3;
				Cust4 = BaseCC.Cust4;
				Cust5 = BaseCC.Cust5;
				Cust6 = BaseCC.Cust6;
				// Only with a user is zdt loaded, so stored codes override the copied base values
				// only in that case.
				if (User.Current != null) LoadConfig(this.Name);
			}
		}

		/// <summary>
		/// Reads tCodes line by line; each line is a two-letter code, one separator character and a
		/// value, and unknown codes are ignored, so later lines win when a code repeats.
		/// </summary>
		public void LoadConfig(string Name)
		{
			MemoryStream ms = zdt.GetStream("tCodes");
			// Text is decoded as UTF-8, the encoding SaveConfig writes.
			StreamReader sr = new StreamReader(ms, Encoding.UTF8);
			while (true)
			{
				string y = sr.ReadLine();
				if (y == null) break;
				// Lines shorter than four characters are skipped, so a line SaveConfig wrote for
				// an empty value, e.g. "S1 " (three characters), leaves the field at its base
				// value instead of clearing it.
				if (y.Length >= 4)
				{
					string S3 = y.Substring(0, 2);					//Line Code
					// Remove(0, 3) drops the code and the separator, whatever that third character
					// is.
					string P3 = y.Remove(0, 3);						//Line Content
					switch (S3)
					{
						case "S1":
							Font1 = P3;
							break;
						case "S2":
							Font2 = P3;
							break;
						case "S3":
							Font3 = P3;
							break;
						case "S4":
							Font4 = P3;
							break;
						case "S5":
							Font5 = P3;
							break;
						case "C1":
							// Example: "C1 -0,50 0,00" gives scale -0.5 and offset 0; with no
							// second number the offset becomes 0.
							String[] f1 = P3.Split(new char[] { ' ' });
							Font1_Scale = To_Float(f1[0]);
							Font1_Offset = f1.Length > 1 ? To_Float(f1[1]) : 0;
							break;
						case "C2":
							String[] f2 = P3.Split(new char[] { ' ' });
							Font2_Scale = To_Float(f2[0]);
							Font2_Offset = f2.Length > 1 ? To_Float(f2[1]) : 0;
							break;
						case "C3":
							String[] f3 = P3.Split(new char[] { ' ' });
							Font3_Scale = To_Float(f3[0]);
							Font3_Offset = f3.Length > 1 ? To_Float(f3[1]) : 0;
							break;
						case "C4":
							String[] f4 = P3.Split(new char[] { ' ' });
							Font4_Scale = To_Float(f4[0]);
							Font4_Offset = f4.Length > 1 ? To_Float(f4[1]) : 0;
							break;
						case "C5":
							String[] f5 = P3.Split(new char[] { ' ' });
							Font5_Scale = To_Float(f5[0]);
							Font5_Offset = f5.Length > 1 ? To_Float(f5[1]) : 0;
							break;

						case "B1":
							Cust1 = P3;
							break;
						case "B2":
							Cust2 = P3;
							break;
						case "B3":
							Cust3 = P3;
							break;
						case "B4":
							Cust4 = P3;
							break;
						case "B5":
							Cust5 = P3;
							break;
						case "B6":
							Cust6 = P3;
							break;
						case "P1":
							Paper1 = P3;
							break;
						case "P2":
							Paper2 = P3;
							break;
						case "P3":
							Paper3 = P3;
							break;
						case "PR":
							Prolog = P3;
							break;
						case "EP":
							Epilog = P3;
							break;
						case "OX":
							// A value that does not parse as an integer is stored as 0 by
							// To_Int32.
							OffsetX = To_Int32(P3);
							break;
						case "OY":
							OffsetY = To_Int32(P3);
							break;
						case "DX":
							DpiX = To_Int32(P3);
							break;
						case "DY":
							DpiY = To_Int32(P3);
							break;
						case "F1":
							Bold_On = P3;
							break;
						case "F0":
							Bold_Off = P3;
							break;
						case "K1":
							Italic_On = P3;
							break;
						case "K0":
							Italic_Off = P3;
							break;
						case "U1":
							Underline_On = P3;
							break;
						case "U0":
							Underline_Off = P3;
							break;
						case "BQ":
							LetterQ = P3;
							break;
						case "EQ":
							DraftQ = P3;
							break;
						case "UD":
							Unidir = P3;
							break;
						case "BD":
							Bidir = P3;
							break;
						case "E1":
							Slot1 = P3;
							break;
						case "E2":
							Slot2 = P3;
							break;
						case "E3":
							Slot3 = P3;
							break;
					}
				}
			}
			ms.Close();
			sr.Close();
		}

		/// <summary>
		/// Both movement methods depend on BaseCC, so the output bytes are those of the chosen
		/// fixed set.
		/// </summary>
		public override byte[] MoveAbs_X(int XPos)
		{
			return BaseCC.MoveAbs_X(XPos);
		}

		public override byte[] MoveRel_Y(int YPos)
		{
			return BaseCC.MoveRel_Y(YPos);
		}

		/// <summary>
		/// Overrides the base Save, which only clears the flag, so saving a custom set writes it to
		/// the database.
		/// </summary>
		public override void Save()
		{
			SaveConfig();
		}

		/// <summary>
		/// Writes every field as a coded line in the exact codes LoadConfig reads, then stores the
		/// bytes in tCodes and updates the row.
		/// </summary>
		public void SaveConfig()
		{
			zdt["aName"] = Name;
			// BaseCC is null for a record created with BLoad false, so aBaseCC is left unchanged
			// then.
			if (BaseCC != null)
			zdt["aBaseCC"] = BaseCC.Name;
			MemoryStream ms = new MemoryStream();
			// A StreamWriter with no encoding argument writes UTF-8, which LoadConfig reads.
			StreamWriter sw = new StreamWriter(ms);
			sw.WriteLine("S1 " + Font1);
			sw.WriteLine("S2 " + Font2);
			sw.WriteLine("S3 " + Font3);
			sw.WriteLine("S4 " + Font4);
			sw.WriteLine("S5 " + Font5);
			// N2 formats with two decimals in the current culture, which Convert.ToSingle in
			// To_Float also uses, so a set saved and loaded under the same culture reads back its
			// values.
			sw.WriteLine("C1 " + Font1_Scale.ToString("N2") + " " + Font1_Offset.ToString("N2"));
			sw.WriteLine("C2 " + Font2_Scale.ToString("N2") + " " + Font2_Offset.ToString("N2"));
			sw.WriteLine("C3 " + Font3_Scale.ToString("N2") + " " + Font3_Offset.ToString("N2"));
			sw.WriteLine("C4 " + Font4_Scale.ToString("N2") + " " + Font4_Offset.ToString("N2"));
			sw.WriteLine("C5 " + Font5_Scale.ToString("N2") + " " + Font5_Offset.ToString("N2"));

			sw.WriteLine("B1 " + Cust1);
			sw.WriteLine("B2 " + Cust2);
			sw.WriteLine("B3 " + Cust3);
			sw.WriteLine("B4 " + Cust4);
			sw.WriteLine("B5 " + Cust5);
			sw.WriteLine("B6 " + Cust6);
			sw.WriteLine("P1 " + Paper1);
			sw.WriteLine("P2 " + Paper2);
			sw.WriteLine("P3 " + Paper3);
			sw.WriteLine("PR " + Prolog);
			sw.WriteLine("EP " + Epilog);
			sw.WriteLine("OX " + OffsetX);
			sw.WriteLine("OY " + OffsetY);
			sw.WriteLine("DX " + DpiX);
			sw.WriteLine("DY " + DpiY);
			sw.WriteLine("F1 " + Bold_On);
			sw.WriteLine("F0 " + Bold_Off);
			sw.WriteLine("K1 " + Italic_On);
			sw.WriteLine("K0 " + Italic_Off);
			sw.WriteLine("U1 " + Underline_On);
			sw.WriteLine("U0 " + Underline_Off);
			sw.WriteLine("BQ " + LetterQ);
			sw.WriteLine("EQ " + DraftQ);
			sw.WriteLine("UD " + Unidir);
			sw.WriteLine("BD " + Bidir);
			sw.WriteLine("E1 " + Slot1);
			sw.WriteLine("E2 " + Slot2);
			sw.WriteLine("E3 " + Slot3);
			// The description and printer assignment are assigned only when they differ from the
			// value already in the row.
			if (zdt.GetString("tBeschreibung") != Comment)
			    zdt["tBeschreibung"] = Comment;
			if (zdt.GetString("tDruckerzuordnung") != AsgPrinter)
			    zdt["tDruckerzuordnung"] = AsgPrinter;
			// Closing the writer flushes its buffered text into ms; taking ToArray before this
			// would store incomplete codes, and ToArray still works on the closed MemoryStream.
			sw.Close();
			zdt["tCodes"] = ms.ToArray();
			// The code page is kept as 850 or 8859, matching the CP850 test in the constructor.
			zdt["Codepage"] = CP850 ? 850 : 8859;
			zdt.Update();
			// Both flags are cleared only after Update returns, so a failing update leaves the
			// record marked new and modified.
			is_new = false;
			modified = false;
		}

		/// <summary>
		/// Values are clamped to the range -10 to 10, e.g. 12.5 becomes 10; text that fails to
		/// parse gives 3.0, not a clamped or default scale.
		/// </summary>
		private float To_Float(String S)
		{
			try
			{
				float V = Convert.ToSingle(S);
				if (V < -10) return -10;
				if (V > 10) return 10;
				return V;
			}
			catch { return 3.0f; }
		}

		/// <summary>
		/// Unparsable text gives 0, the same value as the unset offset and dpi fields.
		/// </summary>
		private int To_Int32(String S)
		{
			try
			{
				return Convert.ToInt32(S);
			}
			catch { return 0; }
		}
	}

	#region CodeConfig

	/// <summary>
	/// Base of all command sets; the string fields hold sequences written with the two-character
	/// text esc, while subclasses produce movement as ready bytes.
	/// </summary>
	public abstract class CC : IDatensatz, IDatabaseRow
	{
		/// <summary>
		/// Set only by CC_Custom; the fixed sets leave it null.
		/// </summary>
		internal CC BaseCC;
		/// <summary>
		/// Holds the single row of the custom set; it stays null for the fixed sets and for a
		/// custom set loaded without a user, and Delete needs it set.
		/// </summary>
		internal ZephirDataTable zdt;
		public bool CP850;
		/// <summary>
		/// Set by CC_Custom for unsaved records and cleared by SaveConfig.
		/// </summary>
		internal bool is_new = false;
		internal bool modified = false;

		/// <summary>
		/// The real escape character, used directly only where a sequence is built as text, as in
		/// CC_PCL_III.
		/// </summary>
		public readonly char esc_c = (char)0x1B;
		/// <summary>
		/// Text form of escape placed at the start of the string sequences, so those fields carry
		/// "^[" rather than the 0x1B byte.
		/// </summary>
		public readonly string esc = "^[";
		/// <summary>
		/// These defaults match the values every fixed set assigns again in its constructor.
		/// </summary>
		public float Font1_Scale = -0.5f;
		public float Font2_Scale = -0.5f;
		public float Font3_Scale = -0.5f;
		public float Font4_Scale = -0.5f;
		public float Font5_Scale = -0.5f;
		public float Font1_Offset = 0;
		public float Font2_Offset = 0;
		public float Font3_Offset = 0;
		public float Font4_Offset = 0;
		public float Font5_Offset = 0;
		public int DpiX = 0;
		public int DpiY = 0;
		/// <summary>
		/// Only LoadConfig sets the offsets, from the OX and OY lines.
		/// </summary>
		public int OffsetX = 0;
		public int OffsetY = 0;

		/// <summary>
		/// For a custom set this is the part before ';', the key the row is looked up by; for a
		/// fixed set it is the type name CC_Custom matches.
		/// </summary>
		internal string Name = "Base";
		public string AsgPrinter;
		public string Bidir;
		public string Bold_Off;
		public string Bold_On;
		public String Comment;
		public string Cust1;
		public string Cust2;
		public string Cust3;
		public string Cust4;
		public string Cust5;
		public string Cust6;
		public string DraftQ;
		public string Epilog;
		public string Font1;
		public string Font2;
		public string Font3;
		public string Font4;
		public string Font5;
		public string Italic_Off;
		public string Italic_On;
		public string LetterQ;
		public string Paper1;
		public string Paper2;
		public string Paper3;
		public string Prolog;
		public string Slot1;
		public string Slot2;
		public string Slot3;
		public string Underline_Off;
		public string Underline_On;
		public string Unidir;

		public bool IsNew
		{
			get { return is_new; }
		}

		public bool Modified
		{
			get { return modified; }
		}

		public int ID
		{
			// Returns 0 when no table is loaded or it has no rows, as for fixed sets and unsaved
			// new records.
			get { if (zdt != null && zdt.RowCount > 0) return zdt.GetInt32("CCID"); else return 0; }
		}

		/// <summary>
		/// Removes the row and writes the deletion at once through Update.
		/// </summary>
		public void Delete()
		{
			zdt.DeleteRow();
			zdt.Update();
			modified = false;
		}

		/// <summary>
		/// Only clears the flag; field values changed since the last save are kept in memory.
		/// </summary>
		public void Reject()
		{
			modified = false;
		}

		public abstract byte[] MoveAbs_X(int XPos);

		public abstract byte[] MoveRel_Y(int YPos);

		/// <summary>
		/// Persists nothing at this level; CC_Custom overrides it to write to the database.
		/// </summary>
		public virtual void Save()
		{
			modified = false;
		}

		/// <summary>
		/// Marks the set as changed so that Modified reports unsaved edits until Save or Reject.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}
	}
	#endregion
}
