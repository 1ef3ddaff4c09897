/*
 * Holds one print job's settings: the target printer, paper name and source, orientation, margins,
 * page range, copies, duplex and sorting. The PrinterSettings constructor clones the given
 * settings. It then reads the printer name, paper source, paper size, landscape flag and margins
 * from the default page settings. If the printer is invalid, it blanks the names and traces the
 * message. Clone builds a new instance and copies the scalar fields. When they are set, it also
 * builds new paper size and source collections and a cloned PrinterSettings.
 */
using System;
using System.Drawing.Printing;

namespace FormularModul
{
	/// <summary>
	/// Parameter 
	/// </summary>
	public class PRINTER_PARAMS2 : ICloneable
	{
		/// <summary>
		/// Druck im Querformat
		/// </summary>
		public bool Querformat;
		
		/// <summary>
		/// Benutzerdef. Randeinstellungen
		/// </summary>
		public bool Benutzerdef;

		public bool Dateidruck;

		/// <summary>
		/// Drucken ohne Benutzereingriff
		/// </summary>
		public bool Schnelldruck;

		public string Druckername;
		public string Papiername;
		public string PapiernameLP;
		public string Papierquelle;
		public string Parameter;

		/// <summary>
		/// Welches Form soll gedruckt werden?
		/// </summary>
		public int FormID;
		
		/// <summary>
		/// Startseite
		/// </summary>
		public int SeiteAnfang;
		
		/// <summary>
		/// letzte Seite
		/// </summary>
		public int SeiteEnde;

		public bool Faxmodus;
		
		public PrinterSettings PrtSet;

		public PrinterSettings.PaperSizeCollection PSzC;

		public PrinterSettings.PaperSourceCollection PSrcC;

		#region Parameter fuer Benutzerdef
		/// <summary>
		/// Margins are in hundredths of an inch, as with Margins, so the default of 100 is one inch
		/// on each side. The PrinterSettings constructor replaces these with the default page
		/// margins.
		/// </summary>
		public int RandOben = 100;
		public int RandUnten = 100;
		public int RandLinks = 100;
		public int RandRechts = 100;
		#endregion

		#region Schachtelungsparameter
		public bool Sortieren = true;
		#endregion

		public Duplex Dplx = Duplex.Simplex;
		public short Kopien = 1;

		public PRINTER_PARAMS2()
		{
			// The names start empty rather than null, and Clone builds on this constructor before
			// overwriting them.
			Druckername = "";
			Papiername = "";
			PapiernameLP = "";
			Papierquelle = "";
		}

		/// <summary>
		/// Konstruktor für die parameter, gefunden in den Registry-Einstellungen
		/// </summary>
		public PRINTER_PARAMS2( PrinterSettings ps )
		{
			try 
			{
				// A clone is stored here, so later changes to the caller's settings do not reach
				// PrtSet, whereas Update stores the given reference itself.
				PrtSet = (PrinterSettings)ps.Clone();

				Druckername = ps.PrinterName;

				System.Diagnostics.Trace.WriteLine( "PS0" );
				System.Drawing.Printing.PageSettings psSeite = ps.DefaultPageSettings;
				System.Diagnostics.Trace.WriteLine( "PS1" );
				Papierquelle = psSeite.PaperSource.SourceName;
				System.Diagnostics.Trace.WriteLine( "PS2" );
				// z.z. angezeigter Papiername
				Papiername = psSeite.PaperSize.PaperName;
				System.Diagnostics.Trace.WriteLine( "PS3" );
				// d.h. letztes Papierformat, welches aber vom Drucker nie beruecksichtigt wird
				PapiernameLP = Papiername;
				// Querformat status
				Querformat = psSeite.Landscape;

				Margins rd = psSeite.Margins;
				RandOben = rd.Top;
				RandLinks = rd.Left;
				RandRechts = rd.Right;
				RandUnten = rd.Bottom;
			} 
			catch( InvalidPrinterException ex )
			{
				// Only these three names are reset, so PapiernameLP and any field assigned before
				// the failing call keep their values.
				Druckername = "";
				Papiername = "";
				Papierquelle = "";

				System.Diagnostics.Trace.WriteLine( ex.Message, "FormularModul::PRINTER_PARAMS" );
			}
		}

		public void Update( PrinterSettings ps )
		{
			PrtSet = ps;
		}

		#region ICloneable Members

		public object Clone()
		{
			PRINTER_PARAMS2 pp = new PRINTER_PARAMS2();
			pp.Dplx = Dplx;
			pp.FormID = FormID;
			pp.Kopien = Kopien;
			pp.Parameter = Parameter;
			pp.Dateidruck = Dateidruck;
			pp.Querformat = Querformat;
			pp.Papiername = Papiername;
			pp.Benutzerdef = Benutzerdef;
			pp.Druckername = Druckername;
			pp.Papierquelle = Papierquelle;
			pp.PapiernameLP = PapiernameLP;
			pp.Schnelldruck = Schnelldruck;
			pp.RandOben = RandOben;
			pp.RandUnten = RandUnten;
			pp.RandLinks = RandLinks;
			pp.RandRechts = RandRechts;
			pp.SeiteAnfang = SeiteAnfang;
			pp.SeiteEnde = SeiteEnde;
			pp.Sortieren = Sortieren;
			
			// Copies the paper sources into a new array and collection, so the clone's collection
			// is separate from this one while still holding the same PaperSource objects.
			if( PSrcC != null )
			{
				PaperSource[] paperSources = new PaperSource[ PSrcC.Count ];
				PSrcC.CopyTo( paperSources, 0 );
				pp.PSrcC = new PrinterSettings.PaperSourceCollection( paperSources );
			}

			if( PSzC != null )
			{
				PaperSize[] paperSizes = new PaperSize[ PSzC.Count ];
				PSzC.CopyTo( paperSizes, 0 );
				pp.PSzC = new PrinterSettings.PaperSizeCollection( paperSizes );
			}

			if( PrtSet != null )
			{
				pp.PrtSet = (PrinterSettings)PrtSet.Clone();
			}

			return pp;
		}

		#endregion
	}
}
