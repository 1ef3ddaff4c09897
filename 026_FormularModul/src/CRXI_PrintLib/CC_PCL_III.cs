/*
 * Defines printer control-code sets and some Windows printing helpers. Four fixed sets fill in
 * strings for style, quality, direction and slot codes. Each also turns positions into byte
 * sequences for an absolute horizontal move and a relative vertical advance, raising any position
 * below 1 to 1. CC_Custom picks one of them as BaseCC from a stored or given name and copies all
 * its values. It then overlays the "KEY value" lines kept in the database row's tCodes blob, and
 * SaveConfig writes those lines back in the same format. PrinterSupport reads resolution and page
 * metrics from a print page's device context and limits installed printers to those assigned to a
 * set.
 */
using FormularModul.CRXI_PrintLib;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using DatabaseLibrary;

namespace CRXI_PrintLib
{
	/// <summary>
	/// Fixed code set whose move methods emit decimal text commands rather than little-endian byte
	/// counts.
	/// </summary>
	public class CC_PCL_III : CC			// CC PCL III (HP LaserJet)
	{
		public CC_PCL_III()
		{
			Name = "PCL III";
			Italic_On    = esc + "(s1S";
			Italic_Off   = esc + "(s0S";
			Bold_On      = esc + "(s3B";
			Bold_Off     = esc + "(s0B";
			Underline_On = esc + "&d0D";
			Underline_Off= esc + "&d@";
			
			DraftQ        = esc + "(s1Q";
			LetterQ       = esc + "(s2Q";
			Prolog        = "";
			Epilog        = "";
			Unidir        = esc+"&k0W";
			Bidir         = esc+"&k1W";
			
			Paper1        = "";
			Paper2        = "";
			Paper3        = "";
			Font1         = "";
			Font2         = "";
			Font3         = "";
			Font4         = "";
			Font5         = "";
			// Every built-in set starts each font scale at -0.5; in CC_Custom only a stored C line
			// replaces it.
			Font1_Scale   = -0.5F;
			Font2_Scale   = -0.5F;
			Font3_Scale   = -0.5F;
			Font4_Scale   = -0.5F;
			Font5_Scale   = -0.5F;
			Slot1         = "";
			Slot2         = "";
			Slot3         = "";
			Cust1         = "";
			Cust2         = "";
			Cust3         = "";
			Cust4         = "";
			Cust5         = "";
			Cust6         = "";
		}

		/// <summary>
		/// Clamps XPos to at least 1 and writes the number as decimal text between esc_c + "*p" and
		/// "X", so 300 gives esc_c + "*p300X"; the text is turned into bytes with Encoding.Default.
		/// </summary>
		public override byte[] MoveAbs_X(int XPos)
		{
			int tmp = XPos;
			if( tmp < 1 ) tmp = 1;
			return Encoding.Default.GetBytes(esc_c + "*p" + tmp + "X");
		}

		/// <summary>
		/// The "+" makes the move relative, and the clamp means a zero or negative YPos still
		/// yields "+1".
		/// </summary>
		public override byte[] MoveRel_Y(int YPos)
		{
			int tmp = YPos;
			if( tmp < 1 ) tmp = 1;
			return Encoding.Default.GetBytes(esc_c + "*p+" + tmp + "Y");
		}
	}

	public class CC_Epson_FX_LX : CC		// CC Epson FX/LX - Code
	{
		public CC_Epson_FX_LX()
		{
			Name         = "Epson FX/LX";
			Italic_On    = esc + "4";
			Italic_Off   = esc + "5";
			Bold_On      = esc + "G";
			Bold_Off     = esc + "H";
			Underline_On = esc + "-1";
			Underline_Off= esc + "-0";
			DraftQ        = esc + "x<0>";
			LetterQ       = esc + "x<1>";

			Prolog        = "";
			Epilog        = "";
			Unidir        = esc + "U<1>";
			Bidir         = esc + "U<0>";

			Paper1        = "";
			Paper2        = "";
			Paper3        = "";
			Font1         = "";
			Font2         = "";
			Font3         = "";
			Font4         = "";
			Font5         = "";
			Font1_Scale   = -0.5F;
			Font2_Scale   = -0.5F;
			Font3_Scale   = -0.5F;
			Font4_Scale   = -0.5F;
			Font5_Scale   = -0.5F;
			Slot1         = "";
			Slot2         = "";
			Slot3         = "";
			Cust1         = "";
			Cust2         = "";
			Cust3         = "";
			Cust4         = "";
			Cust5         = "";
			Cust6         = "";
		}

		/// <summary>
		/// Four bytes: ESC, $, then XPos as low and high byte, so 300 gives 27, 36, 44, 1. The
		/// (byte) cast keeps only the low 8 bits, so a quotient above 255 wraps: 70000 gives a high
		/// byte of 17.
		/// </summary>
		public override byte[] MoveAbs_X(int XPos)
		{
			int tmp = XPos;
			if( tmp < 1 ) tmp = 1;
			byte[] res = new byte[3+1];
			res[0]	= 27;	//ESC
			res[1]	= 36;	//$
			res[2]	= (byte)(tmp%256);
			res[3]	= (byte)(tmp/256);
			return res;
		}

		/// <summary>
		/// One ESC J step carries a single count byte, so the distance is split into steps of at
		/// most 255. For example, 600 becomes 255, 255 and 90, nine bytes in all.
		/// </summary>
		public override byte[] MoveRel_Y(int YPos)
		{
			int tmp = YPos;
			if( tmp < 1 ) tmp = 1;
			MemoryStream str = new MemoryStream();
			while( tmp > 0 )
			{
				int chunk;
				if( tmp > 255 )
				{
					chunk = 255;
					tmp -= 255;
				}
				else
				{
					chunk = tmp;
					tmp = 0;
				}
				str.WriteByte(27);	//ESC
				str.WriteByte(74);	//J
				str.WriteByte((byte)chunk);
			}
			return str.ToArray();
		}
	}
		
	public class CC_ESC_P2 : CC			// CC ESC/P2 (24-Nadler)
	{
		public CC_ESC_P2()
		{
			Name		= "ESC/P2";
			Italic_On		= esc + "4";
			Italic_Off	= esc + "5";
			Bold_On		= esc + "E";
			Bold_Off		= esc + "F";
			Underline_On	= esc + "-<1>";
			Underline_Off	= esc + "-<0>";
			DraftQ		= esc + "x<0>";
			LetterQ		= esc + "x<1>";

			Prolog		= "";
			Epilog		= "";
			Unidir		= esc+"U<1>";
			Bidir		= esc+"U<0>";

			Paper1		= "";
			Paper2		= "";
			Paper3		= "";
			Font1		= "";
			Font2		= "";
			Font3		= "";
			Font4		= "";
			Font5		= "";
			Font1_Scale = -0.5F;
			Font2_Scale = -0.5F;
			Font3_Scale = -0.5F;
			Font4_Scale = -0.5F;
			Font5_Scale = -0.5F;
			Slot1		= esc+"^Y1";
			Slot2		= esc+"^Y2";
			Slot3		= "";
			Cust1		= "";
			Cust2		= "";
			Cust3		= "";
			Cust4		= "";
			Cust5		= "";
			Cust6		= "";
		}

		/// <summary>
		/// Same layout as the Epson set, but the high byte is masked to 7 bits, so positions from
		/// 32768 up lose bit 15: 33000 gives 232 and 0.
		/// </summary>
		public override byte[] MoveAbs_X(int XPos)
		{
			int tmp = XPos;
			if( tmp < 1 ) tmp = 1;
			byte[] res = new byte[3+1];
			res[0]	= 27;	//ESC
			res[1]	= 36;	//$
			res[2]	= (byte)(tmp%256);
			res[3]	= (byte)((tmp>>8)&0x7F);
			return res;
		}

		/// <summary>
		/// Each step is the fixed five-byte pkg prefix plus a two-byte little-endian count. Capping
		/// steps at 32767 keeps the high byte within the 0x7F mask. For example, 40000 becomes
		/// 32767 (255, 127) and 7233 (65, 28), fourteen bytes.
		/// </summary>
		public override byte[] MoveRel_Y(int YPos)
		{
			int tmp = YPos;
			if( tmp < 1 ) tmp = 1;
			byte[] pkg = {27,40,118,2,0};
			MemoryStream str = new MemoryStream();
			while( tmp > 0 )
			{
				int chunk;
				if( tmp > 32767 )
				{
					chunk = 32767;
					tmp -= 32767;
				}
				else
				{
					chunk = tmp;
					tmp = 0;
				}
				str.Write(pkg,0,5);
				str.WriteByte((byte)(chunk%256));
				str.WriteByte((byte)((chunk>>8)&0x7F));
			}
			return str.ToArray();
		}
	}

	public class CC_DPL24C_PLUS : CC			// CC DPL24C* (24-Nadler)
	{
		public CC_DPL24C_PLUS()
		{
			Name		= "DPL24C PLUS";
			Italic_On	= esc + "4";
			Italic_Off	= esc + "5";
			Bold_On		= esc + "G";
			Bold_Off		= esc + "H";
			Underline_On	= esc + "-<1>";
			Underline_Off	= esc + "-<0>";
			DraftQ		= esc + "eq<2>";
			LetterQ		= esc + "eq<0>";

			Prolog		= "";
			Epilog		= "";
			Unidir		= esc+"U<1>";
			Bidir		= esc+"U<0>";

			Paper1		= "";
			Paper2		= "";
			Paper3		= "";
			Font1		= "";
			Font2		= "";
			Font3		= "";
			Font4		= "";
			Font5		= "";
			Font1_Scale = -0.5F;
			Font2_Scale = -0.5F;
			Font3_Scale = -0.5F;
			Font4_Scale = -0.5F;
			Font5_Scale = -0.5F;
			Slot1		= esc+"^Y1";
			Slot2		= esc+"^Y2";
			Slot3		= esc+"^YE";
			Cust1		= "";
			Cust2		= "";
			Cust3		= "";
			Cust4		= "";
			Cust5		= "";
			Cust6		= "";
		}

		/// <summary>
		/// Same encoding as CC_Epson_FX_LX.MoveAbs_X, with no 7-bit mask.
		/// </summary>
		public override byte[] MoveAbs_X(int XPos)
		{
			int tmp = XPos;
			if( tmp < 1 ) tmp = 1;
			byte[] res = new byte[3+1];
			res[0]	= 27;	//ESC
			res[1]	= 36;	//$
			res[2]	= (byte)(tmp%256);
			res[3]	= (byte)(tmp/256);
			return res;
		}

		/// <summary>
		/// Each step is ESC e J followed by three bytes holding the hundreds, tens and units as
		/// digit values 0 to 9, not characters, which limits a step to 999. For example, 1234
		/// becomes 9, 9, 9 and then 2, 3, 5.
		/// </summary>
		public override byte[] MoveRel_Y(int YPos)
		{
			int tmp = YPos;
			if( tmp < 1 ) tmp = 1;
			MemoryStream str = new MemoryStream();
			while( tmp > 0 )
			{
				int chunk, hundert, dezima, einer;
				if( tmp > 999 )
				{
					chunk = 999;
					tmp -= 999;
				}
				else
				{
					chunk = tmp;
					tmp = 0;
				}
				// chunk is consumed by these steps; after them it holds only the units digit.
				hundert = chunk/100; chunk%=100;
				dezima  = chunk/10; chunk%=10;
				einer	= chunk;
				str.WriteByte(27);	//ESC
				str.WriteByte(101); //e
				str.WriteByte(74);	//J
				str.WriteByte((byte)hundert);
				str.WriteByte((byte)dezima);
				str.WriteByte((byte)einer);
			}
			return str.ToArray();
		}
	}

	/// <summary>
	/// User-defined code set kept in one Steuerbefehle row; it takes its move logic and default
	/// codes from a built-in BaseCC and lays stored values over them.
	/// </summary>
	public class CC_Custom : CC				// CC vom User anlegbare Drucker-Codes
	{
		/// <summary>
		/// With bLoad false it prepares an unsaved record under Name and returns before a base set
		/// is chosen. BaseCC stays null and every code keeps its field default.
		/// </summary>
		public CC_Custom( string Name, bool bLoad )
		{
			Trace.WriteLine(Name,"CC_Custom");
			if( !bLoad )
			{
				is_new   = true;
				modified = true;
				this.Name   = Name;
				// The query matches no rows but still yields the table's columns, so AddRow
				// creates an empty record for SaveConfig to fill.
				zdt = new FenvitoDataTable(
					Benutzerverwaltung.User.Current.Datenbankverbindung,
					"Steuerbefehle","SELECT * FROM Steuerbefehle WHERE FALSE",
					null,
					new string[]{"CCID"} );
				zdt.AddRow();
				return;
			}

			String aBaseCC = "";

			// Splitting with a count of 2 cuts at the first ';' only: "Mine; esc/p2;x" gives
			// "Mine" and " esc/p2;x".
			String[] part = Name.Trim().Split(new char[]{';'},2);

			// The lookup uses the part before the ';', which this.Name later keeps and SaveConfig
			// stores.
			if( Benutzerverwaltung.User.Current != null )		// lädt CC aus der Datenbank
			{
				zdt = new FenvitoDataTable(
					Benutzerverwaltung.User.Current.Datenbankverbindung,
					"Steuerbefehle","SELECT * FROM Steuerbefehle WHERE aName='"+part[0].Replace("'","''")+"'",
					null,
					new string[]{"CCID"} );
				if( zdt.RowCount == 0 )
				{
					// The message carries the full untrimmed Name, including any ';' part.
					Exception e = new Exception("ZFormatEngine: Es wurde kein gültiger DruckerCode gefunden #1 ("+Name+")");
					throw e;
				}
				Comment		= zdt.GetString("tBeschreibung");
				aBaseCC		= zdt.GetString("aBaseCC");
				AsgPrinter	= zdt.GetString("tDruckerzuordnung");
				// Any code page other than 850 maps to false, which SaveConfig writes back as
				// 8859.
				CP850		= (zdt.GetInt32("Codepage")==850)?true:false;
			}
			else
			{
				// Without a current user there is no row, so the base comes from the name. For
				// example, "Mine; esc/p2" yields "esc/p2", which the switch upper-cases and maps
				// to CC_ESC_P2.
				if( part.Length == 1 )				// der Name ist der BaseCC-Name
					aBaseCC = part[0];
				else if( part.Length > 1 )			// im 2. Teil der Code steht der BaseCC-Name
					aBaseCC = part[1].Trim();
			}

			// An empty base with a second part, as in "Mine;", passes this check and fails in the
			// switch default instead.
			if( aBaseCC == "" && part.Length < 2 )
				throw new Exception(WindowsControlLibrary.Globalization.Sprachtools.Translate("ZFormatEngine: Es wurde kein gültiger DruckerCode gefunden #2"));
	
			this.Name	= part[0];

			// Matching ignores case but not spacing, and only the four built-in names are
			// accepted.
			switch( aBaseCC.ToUpper() )
			{
				case "DPL24C PLUS":
					this.BaseCC	= new CC_DPL24C_PLUS();
					break;
				case "EPSON FX/LX":
					BaseCC	= new CC_Epson_FX_LX();
					break;
				case "PCL III":
					BaseCC	= new CC_PCL_III();
					break;
				case "ESC/P2":
					BaseCC	= new CC_ESC_P2();
					break;
				default:
					throw new Exception(WindowsControlLibrary.Globalization.Sprachtools.Translate("ZFormatEngine: Es wurde kein gültiger DruckerCode gefunden #3"));
			}

			// Every value is copied from BaseCC before LoadConfig runs. LoadConfig only overwrites
			// keys it finds, so any key missing from the stored text keeps the built-in default.
			DpiX			= BaseCC.DpiX;
			DpiY			= BaseCC.DpiY;

			Bold_On			= BaseCC.Bold_On;
			Bold_Off		= BaseCC.Bold_Off;
			Italic_On		= BaseCC.Italic_On;
			Italic_Off		= BaseCC.Italic_Off;
			Underline_On	= BaseCC.Underline_On;
			Underline_Off	= BaseCC.Underline_Off;
			LetterQ			= BaseCC.LetterQ;
			DraftQ			= BaseCC.DraftQ;

			// Prolog and Epilog are not inherited; they can only come from PR and EP lines.
			Prolog			= "";
			Epilog			= "";
			Unidir			= BaseCC.Unidir;
			Bidir			= BaseCC.Bidir;

			Font1			= BaseCC.Font1;
			Font2			= BaseCC.Font2;
			Font3			= BaseCC.Font3;
			Font4			= BaseCC.Font4;
			Font5			= BaseCC.Font5;

			Paper1			= BaseCC.Paper1;
			Paper2			= BaseCC.Paper2;
			Paper3			= BaseCC.Paper3;
			Font1_Scale		= BaseCC.Font1_Scale;
			Font2_Scale		= BaseCC.Font2_Scale;
			Font3_Scale		= BaseCC.Font3_Scale;
			Font4_Scale		= BaseCC.Font4_Scale;
			Font5_Scale		= BaseCC.Font5_Scale;
			Slot1			= BaseCC.Slot1;
			Slot2			= BaseCC.Slot2;
			Slot3			= BaseCC.Slot3;
			Cust1			= BaseCC.Cust1;
			Cust2			= BaseCC.Cust2;
			Cust3			= BaseCC.Cust3;
			Cust4			= BaseCC.Cust4;
			Cust5			= BaseCC.Cust5;
			Cust6			= BaseCC.Cust6;

			// LoadConfig reads the row loaded above, which exists only on this same condition.
			if( Benutzerverwaltung.User.Current != null )
				LoadConfig(this.Name);
		}

		/// <summary>
		/// Returns 0 when the text is not an integer or is out of range, so a bad OX, OY, DX or DY
		/// line zeroes that value.
		/// </summary>
		int To_Int32( string s )
		{
			try
			{
				return Convert.ToInt32(s);
			}
			catch{}
			return 0;
		}

		/// <summary>
		/// Parses with the current culture and clamps to [-10, 10], so "12" gives 10. Unparsable
		/// text gives 3.0, not the -0.5 built-in default.
		/// </summary>
		float To_Float( string s )
		{
			try
			{
				float tmp = Convert.ToSingle(s);
				if( tmp < -10F ) tmp = -10F;
				if( tmp >  10F ) tmp =  10F;
				return tmp;
			}
			catch{}
			return 3.0F;
		}

		/// <summary>
		/// Each tCodes line is a two-letter key, one separator character and the code. Keys are
		/// case-sensitive, unknown keys are ignored, and when a key repeats the last line wins.
		/// </summary>
		public void LoadConfig(string Name)
		{
			MemoryStream str = zdt.GetStream("tCodes");
			// Text is decoded as UTF-8, the encoding SaveConfig writes.
			StreamReader sr = new StreamReader(str,Encoding.UTF8);
			while(true)
			{
				string s = sr.ReadLine();
				if( s == null )
					break;
				// Lines shorter than 4 characters are skipped. A key saved with an empty value,
				// such as "S1 ", therefore leaves the field at its BaseCC value.
				if( s.Length >= 4 )
				{
					string cmd = s.Substring(0,2);
					// Removes the key and whatever single character follows it.
					string code= s.Remove(0,3);
					switch(cmd)
					{
						case "S1":
							Font1 = code;
							break;
						case "S2":
							Font2 = code;
							break;
						case "S3":
							Font3 = code;
							break;
						case "S4":
							Font4 = code;
							break;
						case "S5":
							Font5 = code;
							break;
						
						case "C1":
							Font1_Scale = To_Float(code);
							break;
						case "C2":
							Font2_Scale = To_Float(code);
							break;
						case "C3":
							Font3_Scale = To_Float(code);
							break;
						case "C4":
							Font4_Scale = To_Float(code);
							break;
						case "C5":
							Font5_Scale = To_Float(code);
							break;
						
						case "B1":
							Cust1 = code;
							break;
						case "B2":
							Cust2 = code;
							break;
						case "B3":
							Cust3 = code;
							break;
						case "B4":
							Cust4 = code;
							break;
						case "B5":
							Cust5 = code;
							break;
						case "B6":
							Cust6 = code;
							break;

						case "P1":
							Paper1 = code;
							break;
						case "P2":
							Paper2 = code;
							break;
						case "P3":
							Paper3 = code;
							break;

						case "PR":
							Prolog = code;
							break;
						case "EP":
							Epilog = code;
							break;
						case "OX":
							OffsetX = To_Int32(code);
							break;
						case "OY":
							OffsetY = To_Int32(code);
							break;

						case "DX":
							DpiX = To_Int32(code);
							break;
						case "DY":
							DpiY = To_Int32(code);
							break;

						case "F1":
							Bold_On = code;
							break;
						case "F0":
							Bold_Off = code;
							break;

						case "K1":
							Italic_On = code;
							break;
						case "K0":
							Italic_Off = code;
							break;

						case "U1":
							Underline_On = code;
							break;
						case "U0":
							Underline_Off = code;
							break;

					        case "BQ":
							LetterQ = code;
							break;
						case "EQ":
							DraftQ = code;
							break;

						case "UD":
							Unidir = code;
							break;
						case "BD":
							Bidir = code;
							break;

						case "E1":
							Slot1 = code;
							break;
						case "E2":
							Slot2 = code;
							break;
						case "E3":
							Slot3 = code;
							break;
					}
				}
			}
			str.Close();
			sr.Close();
		}

		/// <summary>
		/// Saving always goes through SaveConfig, which writes straight to the database row.
		/// </summary>
		public override void Save()
		{
			SaveConfig();
		}

		/// <summary>
		/// Writes every field as one "KEY value" line in the order and format LoadConfig reads,
		/// puts the text into tCodes and updates the row held in zdt.
		/// </summary>
		public void SaveConfig()
		{
			((DataRecord)zdt)["aName"] = Name;
			// BaseCC is null for a set created with bLoad false, so aBaseCC is left unassigned
			// there.
			if( BaseCC != null )
				((DataRecord)zdt)["aBaseCC"] = BaseCC.Name;

			MemoryStream str = new MemoryStream();
			StreamWriter sw = new StreamWriter(str);

			sw.WriteLine("S1 "+Font1);
			sw.WriteLine("S2 "+Font2);
			sw.WriteLine("S3 "+Font3);
			sw.WriteLine("S4 "+Font4);
			sw.WriteLine("S5 "+Font5);
			
			// N2 uses two decimals in the current culture. Clamped values lie in [-10, 10], so no
			// group separators appear and To_Float reads them back under the same culture, e.g.
			// -0.5 becomes "-0.50".
			sw.WriteLine("C1 "+Font1_Scale.ToString("N2"));
			sw.WriteLine("C2 "+Font2_Scale.ToString("N2"));
			sw.WriteLine("C3 "+Font3_Scale.ToString("N2"));
			sw.WriteLine("C4 "+Font4_Scale.ToString("N2"));
			sw.WriteLine("C5 "+Font5_Scale.ToString("N2"));

			sw.WriteLine("B1 "+Cust1);
			sw.WriteLine("B2 "+Cust2);
			sw.WriteLine("B3 "+Cust3);
			sw.WriteLine("B4 "+Cust4);
			sw.WriteLine("B5 "+Cust5);
			sw.WriteLine("B6 "+Cust6);

			sw.WriteLine("P1 "+Paper1);
			sw.WriteLine("P2 "+Paper2);
			sw.WriteLine("P3 "+Paper3);
			
			sw.WriteLine("PR "+Prolog);
			sw.WriteLine("EP "+Epilog);
			sw.WriteLine("OX "+OffsetX.ToString());
			sw.WriteLine("OY "+OffsetY.ToString());

			sw.WriteLine("DX "+DpiX.ToString());
			sw.WriteLine("DY "+DpiY.ToString());

			sw.WriteLine("F1 "+Bold_On);
			sw.WriteLine("F0 "+Bold_Off);

			sw.WriteLine("K1 "+Italic_On);
			sw.WriteLine("K0 "+Italic_Off);

			sw.WriteLine("U1 "+Underline_On);
			sw.WriteLine("U0 "+Underline_Off);

			sw.WriteLine("BQ "+LetterQ);
			sw.WriteLine("EQ "+DraftQ);

			sw.WriteLine("UD "+Unidir);
			sw.WriteLine("BD "+Bidir);
	
			sw.WriteLine("E1 "+Slot1);
			sw.WriteLine("E2 "+Slot2);
			sw.WriteLine("E3 "+Slot3);

			// These two columns are assigned only when the value differs from the stored one.
			if(zdt.GetString("tBeschreibung") != Comment )
				((DataRecord)zdt)["tBeschreibung"]	= Comment;
			if(zdt.GetString("tDruckerzuordnung") != AsgPrinter )
				((DataRecord)zdt)["tDruckerzuordnung"]	= AsgPrinter;

			// Closing the writer flushes its buffer into str. ToArray still works on the closed
			// MemoryStream, and skipping the close could drop trailing lines.
			sw.Close();
			((DataRecord)zdt)["tCodes"]	= str.ToArray();
			((DataRecord)zdt)["Codepage"]	= CP850?850:8859;

			zdt.Update();

			// The flags are cleared only after Update returns, so they stay set if it throws.
			is_new		= false;
			modified	= false;
		}
	
		/// <summary>
		/// Both move methods delegate to BaseCC, so they rely on the loading constructor having
		/// chosen a base set.
		/// </summary>
		public override byte[] MoveAbs_X(int XPos)
		{
			return BaseCC.MoveAbs_X(XPos);
		}

		public override byte[] MoveRel_Y(int YPos)
		{
			return BaseCC.MoveRel_Y(YPos);
		}

	}

	public class PrinterSupport
	{
		/// <summary>
		/// Raw spooler output follows the order OpenPrinter, StartDocPrinter, StartPagePrinter,
		/// WritePrinter, EndPagePrinter, EndDocPrinter, ClosePrinter, with AbortPrinter to cancel a
		/// started document.
		/// </summary>
		[DllImport("winspool.drv", CharSet=CharSet.Unicode, SetLastError=true)]
		internal static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPWStr)] string szPrinter, out IntPtr hPrinter, int pDefaults);

		[DllImport("winspool.drv", CharSet=CharSet.Unicode, SetLastError=true)] 
		private static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPWStr)] string szPrinter, out IntPtr hPrinter, ref PRINTER_DEFAULTS pDefaults);

		[DllImport("winspool.drv", SetLastError=true)]
		internal static extern bool ClosePrinter(IntPtr hPrinter);

		public struct PRINTER_DEFAULTS
		{
			public int pDatatype;
			public int pDevMode;
			public int DesiredAccess;
		};

		[DllImport("winspool.drv",SetLastError=true)] 
		internal static extern bool GetPrinter(IntPtr hPrinter, int dwLevel, IntPtr pPrinter, int dwBuf, out int dwNeeded );

		/// <summary>
		/// Passed to StartDocPrinter: job name, optional output file and data type, as Unicode
		/// string pointers.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode, Pack=2)]
		public struct DOC_INFO_1
		{
			[MarshalAs(UnmanagedType.LPWStr)] public string pDocName;
			[MarshalAs(UnmanagedType.LPWStr)] public string pOutputFile;
			[MarshalAs(UnmanagedType.LPWStr)] public string pDataType;
		}
	
		[DllImport("winspool.drv", SetLastError=true, CharSet=CharSet.Unicode)]
		internal static extern uint StartDocPrinter(IntPtr hPrinter, int level,	ref DOC_INFO_1 pDocInfo);

		[DllImport("winspool.drv", SetLastError=true)]
		internal static extern bool EndDocPrinter(IntPtr hPrinter);

		[DllImport("winspool.drv", SetLastError=true)] 
		internal static extern bool StartPagePrinter(IntPtr hPrinter);

		[DllImport("winspool.drv", SetLastError=true)] 
		internal static extern bool EndPagePrinter(IntPtr hPrinter);
  
		[DllImport("winspool.drv", SetLastError=true)] 
		internal static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, int dwCount, out int dwWritten);

		[DllImport("winspool.drv", SetLastError=true)] 
		internal static extern bool AbortPrinter(IntPtr hPrinter);

		[DllImport("gdi32.dll")]
		private static extern int GetDeviceCaps ( IntPtr hdc, int  capindex ) ;
		/// <summary>
		/// GetDeviceCaps indices for pixels per inch and for physical page size and unprintable
		/// offset in device units.
		/// </summary>
		private const int LOGPIXELSX = 88 ;
		private const int LOGPIXELSY = 90 ;
		private const int PHYSICALWIDTH = 110 ;
		private const int PHYSICALHEIGHT = 111 ;
		private const int PHYSICALOFFSETX = 112 ;
		private const int PHYSICALOFFSETY = 113 ;

		/// <summary>
		/// Borrows the page's HDC for the queries. The Graphics object cannot draw while the HDC is
		/// held, so finally hands it back even if a query throws, and only when GetHdc succeeded.
		/// </summary>
		public static PRINTER_CAPS GetPrinterCaps(PrintPageEventArgs e)
		{
			IntPtr Handle = IntPtr.Zero;
			PRINTER_CAPS rc = new PRINTER_CAPS();
			try
			{
				Handle = e.Graphics.GetHdc () ;
				rc.DpiX		= GetDeviceCaps ( Handle , LOGPIXELSX ) ;
				rc.DpiY		= GetDeviceCaps ( Handle , LOGPIXELSY ) ;
				rc.PhysWidth	= GetDeviceCaps ( Handle , PHYSICALWIDTH  ) ;
				rc.PhysHeigth	= GetDeviceCaps ( Handle , PHYSICALHEIGHT  ) ;
				rc.PhysOffsX	= GetDeviceCaps ( Handle , PHYSICALOFFSETX ) ;
				rc.PhysOffsY	= GetDeviceCaps ( Handle , PHYSICALOFFSETY  ) ;
			}
			finally
			{
				if ( ! Handle.Equals ( IntPtr.Zero ) )
				{
					e.Graphics.ReleaseHdc ( Handle ) ;
				}
			}
			return rc;
		}

	/// <summary>
	/// Returns the installed printers whose names appear as lines of AsgPrinter, in installed
	/// order. Matching is exact string equality, so differing case or extra spaces exclude a
	/// printer.
	/// </summary>
	public static ArrayList GetAvailablePrinters( CC cc )
	{
		string[] allowed_printers = cc.AsgPrinter.Split('\n');
		ArrayList result = new ArrayList();

		ArrayList avail_printers = new ArrayList(allowed_printers);
		foreach( string pr in System.Drawing.Printing.PrinterSettings.InstalledPrinters )
			if( avail_printers.Contains(pr) )
				result.Add(pr);

		return result;
	}

	}
}
