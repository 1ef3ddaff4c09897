/*
 * Lists open items (offene Posten) that are up for payment and lets the user narrow them down. The
 * search text, the search field choice, the payment-type radio buttons, the due date and the order
 * currency are all combined into one SQL query. That query runs against the open-item table,
 * left-joined with partners, bookings and purchase documents. User-input handlers hand off to
 * OnBenutzereingabe, while SucheBeginnen builds the query, fills the list through FillListView and
 * then raises AuswahlGeändert. A ZahlParameter and a database connection (set through User) must
 * be present before a search does anything. UpdateListView later refreshes one row, found by the
 * open-item ID kept in its Tag.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using BuchungModul;
using WährungsModul;

namespace Zahlungsverkehr
{
	/// <summary>
	/// Das Suchpanel der Verwaltung des Zahlungsverkehrs
	/// </summary>
	public class ZahlungsverkehrSuchPanel : SuchPanel
	{
		#region Konstanten und Felder
		/// <summary>
		/// These texts are both the entries of cobSuchArt and the case labels SucheBeginnen
		/// switches on, so an item text and its case must change together. BelegNummer is also used
		/// as a column header text.
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string Lieferanten = "Lieferanten";
		private const string Kunden = "Kunden";
		private const string Alle = "Alle";
		private const string BelegNummer = "Belegnummer";

		public string belegTypBedingung;
		/// <summary>
		/// Written by every SucheBeginnen run: it holds the payment type of the checked radio
		/// button, or Kein for "OP bearbeiten".
		/// </summary>
		private FiBuModul.Base.ZahlungsArt zahlungsArt;
		/// <summary>
		/// Supplies the currency filter, lead days, payment rhythm and due-date mode for every
		/// search; while null, SucheBeginnen returns without querying.
		/// </summary>
		private ZahlParameter aktZahlParameter;
		#endregion Konstanten und Felder

		#region Ereignisse
		/// <summary>
		/// Delegat des Ereignisses <see cref="AuswahlGeändert"/>.
		/// </summary>
		private System.EventHandler d;
		/// <summary>
		/// Ereignis tritt auf, wenn die Suche im SuchPanel neu ausgeführt wurde.
		/// </summary>
		public event System.EventHandler AuswahlGeändert
     	{
     		// Synchronized locks the instance during add and remove, so two threads subscribing at
     		// once cannot lose a handler when combining the delegate.
     		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			add 
     		{
     			d += value;
     		}
     		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
			remove 
     		{
     			d -= value;
     		}
     	}
		#endregion Ereignisse

		#region Konstruktion

        /// <summary>
		/// Initialisiert eine Instanz der <see cref="ZahlungsverkehrSuchPanel"/> Klasse.
		/// </summary>
		public ZahlungsverkehrSuchPanel()
		{
			// InitializeComponent must run first because it creates the combos and the list view
			// that the following lines fill. The SelectedIndex and Checked assignments below
			// already fire their change handlers; no ZahlParameter exists yet at that point.
			InitializeComponent();
			this.cobSuchArt.Items.Add(AlleFelder);
			this.cobSuchArt.Items.Add(Kunden);
			this.cobSuchArt.Items.Add(Lieferanten);
			this.cobSuchArt.Items.Add(BelegNummer);
			this.OPListView.MultiSelect=true;
			this.cobSuchArt.SelectedIndex = 0;
			this.cobÜberweisung.Items.Add("allgemeine Zahlungen");
			this.cobÜberweisung.Items.Add("EU-Standardüberweisung");
			this.cobÜberweisung.Items.Add("EUE-Überweisung");
			this.cobÜberweisung.SelectedIndex = 0;
			// "OP bearbeiten" is the default, which SucheBeginnen treats as no payment type:
			// ZahlungsArt becomes Kein and no payment filter is added.
			this.raOPBearbeiten.Checked=true;
			// Und den Column-Types der ListView auch.
			this.OPListView.SetColumnTypes(new ZephirColumnTypes[] { ZephirColumnTypes.String,
																		 ZephirColumnTypes.String,
																		 default(ZephirColumnTypes),
																		 ZephirColumnTypes.Date,
																		 ZephirColumnTypes.Whole, 
																		 ZephirColumnTypes.Whole,
																		 ZephirColumnTypes.Whole, 
																		 ZephirColumnTypes.Whole,
																		 ZephirColumnTypes.Date,
																		 ZephirColumnTypes.Date, 
																		 ZephirColumnTypes.Date,
																		 ZephirColumnTypes.String, 
																		 ZephirColumnTypes.String});
		}
		
		#endregion Konstruktion

		#region Properties
		/// <summary>
		/// Liefert die Auftragswährung für die Zahlung.
		/// </summary>
		/// <value>The auftragswährung.</value>
		public Währung Auftragswährung
		{
			// Resolved again on every access from the selected key of cobWährung; FillListView
			// reads it once per row.
			get
			{
				return Währung.GetByID(cobWährung.GetSelectedValueDBKey());
			}
		}
		
		
		
		/// <summary>
		/// Setting a parameter reloads cobWährung. Setting null leaves the combo and its selection
		/// as they were.
		/// </summary>
		public ZahlParameter ZahlParameter
		{
			get { return aktZahlParameter; }
			set 
			{ 
				aktZahlParameter = value; 
				if ( aktZahlParameter != null ) {
					// The where clause loads only the parameter's own currency row, so the order
					// currency can only be that currency.
					cobWährung.SetContent("Währung", Benutzerverwaltung.User.Current.Datenbankverbindung, "waehrung", "waehrungID", "aKuerzel", "where WaehrungID = " + aktZahlParameter.Währung.ID);
					cobWährung.AllowEmpty = false;
					cobWährung.SetSelectedValueDBKey(aktZahlParameter.Währung==null?-1:aktZahlParameter.Währung.ID);
				}
			}
		}
		
		public FiBuModul.Base.ZahlungsArt ZahlungsArt
		{
			get { return zahlungsArt; }
			set { zahlungsArt = value; }
		}
		
		/// <summary>
		/// Returns the visible combo text, one of the three strings added in the constructor;
		/// handlers compare against these literals.
		/// </summary>
		public string ÜberweisungsArt
		{
			get { return this.cobÜberweisung.Text; }
		}


		/// <summary>
		/// Base date for the first due-date cutoff in SucheBeginnen, which adds VorlaufTage to it.
		/// </summary>
		public DateTime DateFällig
		{
			get
			{
				return this.dateFällig.Value;
			}
			set
			{
				this.dateFällig.Value = value;
			}
		}
		
		/// <summary>
		/// Besides the user, the connection is cached in dbConn, which SucheBeginnen needs. A null
		/// value keeps the previous connection.
		/// </summary>
		public override User User
		{
			set
			{
				user = value;
				if ( value != null ) {
					this.dbConn = value.Datenbankverbindung;
				}
			}
		}
		

		public ZephirListView OPListView
		{
			get { return this.lvOPListView; }
		}
		
		/// <summary>
		/// Non-null only while the list view has focus, so callers must handle null.
		/// </summary>
		public override ZephirListView ActiveListView
		{
			get
			{
				if ( this.lvOPListView.Focused )
					return this.lvOPListView;
				else
					return null;
			}
		}

		/// <summary>
		/// Liefert oder setzt die gewählte Auswahl (1 = Überweisung, 2 = Lastschrift, 3 = OP bearbeiten).
		/// </summary>
		public int AusgewählteSpalte
		{
			// raScheck and raAuslandsüberweisung have no code here, so with either of them checked
			// the getter returns -1.
			get
			{
				if ( this.raÜberweisung.Checked ) return 1;
				if ( this.raLastschrift.Checked ) return 2;
				if ( this.raOPBearbeiten.Checked ) return 3;
				return -1;
			}
			// Values other than 1, 2 or 3 are ignored and leave the current choice unchanged.
			set
			{
				if ( value == 1 ) this.raÜberweisung.Checked = true;
				else if ( value == 2 ) this.raLastschrift.Checked = true;
				else if ( value == 3 ) this.raOPBearbeiten.Checked = true;
			}
		}
		#endregion
		#region abstrakte Memberfunktionen

		/// <summary>
		/// Setzt den Cursor in das Suchfeld.
		/// </summary>
		public override void SuchfeldFokussieren()
		{
			// Focusing also triggers a fresh search with the current text and search field.
			this.tbSuche.Focus();
			SucheBeginnen();
		}

		/// <summary>
		/// Setzt den Focus in die ListView und wählt den ersten Datensatz aus.
		/// </summary>
		public override void Listenwechsel()
        {
			// On an empty list nothing happens. Otherwise focus moves to the list and the first
			// row is selected; other rows keep their selection because MultiSelect is on.
			if(this.OPListView.Items.Count>0)
			{
				this.OPListView.Focus();
				this.OPListView.Items[0].Selected=true;
			}
        }
		#endregion
		#region EventHandlers

		/// <summary>
		/// Starten der Suche mittels Interface.
		/// </summary>
		public override void SucheBeginnen()
		{
			// The combo text, not its index, is passed on and matched against the constants in the
			// switch.
			SucheBeginnen(tbSuche.Text, cobSuchArt.Text);
		}
		


		/// <summary>
		/// Starten der Suche.
		/// </summary>
		/// <param name="search">Die Suchbegriffe , durch Leerzeichen getrennt.</param>
		/// <param name="searchLocation">GeschäftspartnerTyp in dem sich die Eintr&auml;ge befinden k&ouml;nnten.</param>
		private void SucheBeginnen(string search, string searchLocation)
		{
			// Precondition for every search: without a connection or a ZahlParameter the list, the
			// result label and the event stay untouched.
			if ( dbConn == null || this.aktZahlParameter == null )
				return;
			
			// The base query keeps items whose estatus is not 0 and whose currency is the
			// parameter's currency. It ends in " and ", so the next appended piece must be a
			// condition.
			string fullQuerry = @" select k.Nummer, k.aFirm1,  op.aBelegNr1, op.dateBelegDatum, op.fpRestbetragSoll, op.fpRestbetragHaben,  op.fpSkontoBetrag1, op.fpSkontoBetrag2, op.datefaelligohneSk, op.dateFaelligMitSK1, op.dateFaelligMitSK2,  b.aBuchungText, b.aBelegnr2,  op.BankverbindungID, op.eZahlungsart, op.bZahlungGesperrt,  op.eKontoArt, op.opid, k.aFirm2, op.fpKurs  from   offene_Posten op  left join Kunden k on k.KundenID = op.KundenID left join Buchung b on op.BuchungID=b.BuchungID  left join Einkaufbeleg eb on eb.BelegID = b.UrBelegID where  op.estatus <> " + 0 + " and op.WaehrungID = " + this.aktZahlParameter.Währung.ID + " and ";

			// Kunden and Lieferanten search the same columns as AlleFelder and additionally
			// restrict k.eTyp to that partner type.
			switch(searchLocation)
			{
				case AlleFelder:
					fullQuerry += SucheToolkit.GetSuchString(new string[] {
																			  "b.aBelegnr2",
																			  "op.aBelegNr1",
																			  "op.dateFaelligOhneSK",
																			  "op.dateFaelligmitSK1",
																			  "op.dateFaelligmitSK2",
																			  "op.dateBelegDatum",
																			  "k.Nummer",
																			  "k.aFirm1",
																			  "k.aFirm2",
																			  "b.aBuchungText" },
						search);
					break;
				case Kunden:
					fullQuerry += SucheToolkit.GetSuchString(new string[] {
																			  "b.aBelegnr2",
																			  "op.aBelegNr1",
																			  "op.dateFaelligOhneSK",
																			  "op.dateFaelligmitSK1",
																			  "op.dateFaelligmitSK2",
																			  "op.dateBelegDatum",
																			  "k.Nummer",
																			  "k.aFirm1",
																			  "k.aFirm2",
																			  "b.aBuchungText" },
						search);
					fullQuerry += " and k.eTyp =" + GeschäftspartnerTyp.Kunde.ID;
					break;
				case Lieferanten:
					fullQuerry += SucheToolkit.GetSuchString(new string[] {
																			  "b.aBelegnr2",
																			  "op.aBelegNr1",
																			  "op.dateFaelligOhneSK",
																			  "op.dateFaelligmitSK1",
																			  "op.dateFaelligmitSK2",
																			  "op.dateBelegDatum",
																			  "k.Nummer",
																			  "k.aFirm1",
																			  "k.aFirm2",
																			  "b.aBuchungText"},
						search);
					fullQuerry += " and k.eTyp =" + GeschäftspartnerTyp.Lieferant.ID;
					break;
				// Only the two document-number columns listed are searched, with no restriction on
				// partner type.
				case BelegNummer:
					fullQuerry += SucheToolkit.GetSuchString(new string[] { "op.aBelegnr2",
																			  "op.aBelegNr1" },
						search);
					break;
				default:
					// Hier gibt es keine Suchdaten?!
					break;
			}

				// Each payment-type branch excludes blocked items and items with bZVSammel or
				// bZVEinzel set. It then requires the matching eZahlungsart and partner type, and
				// stores that payment type in ZahlungsArt.
				if ( this.raLastschrift.Checked ) {
					fullQuerry = fullQuerry +
						" and bZahlungGesperrt = 0 and op.eZahlungsart =" + ZahlungsArt.Lastschrift.ID +
						" and k.eTyp =" + GeschäftspartnerTyp.Kunde.ID + 
						" and op.bZVSammel = 0 and op.bZVEinzel = 0";
					this.ZahlungsArt = ZahlungsArt.Lastschrift;
				} else if ( this.raScheck.Checked ) {
					fullQuerry = fullQuerry +
						" and bZahlungGesperrt = 0 and op.eZahlungsart =" + ZahlungsArt.Scheck.ID +
						" and k.eTyp =" + GeschäftspartnerTyp.Lieferant.ID +
						" and op.bZVSammel = 0 and op.bZVEinzel = 0";
					this.ZahlungsArt = ZahlungsArt.Scheck;
				} else if ( this.raÜberweisung.Checked ) {
					// Hier wird noch die Lieferantenrechnung benötigt um Rechnungen von Kunden weg zu filtern.
					fullQuerry = fullQuerry + 
						" and bZahlungGesperrt = 0 and op.eZahlungsart =" + ZahlungsArt.Überweisung.ID +
						" and (k.eTyp =" + GeschäftspartnerTyp.Lieferant.ID +
						" or (k.eTyp = " + GeschäftspartnerTyp.Kunde.ID + " and eb.BelegTyp = " + 7 + ") ) " + 
						" and op.bZVSammel = 0 and op.bZVEinzel = 0";
					this.zahlungsArt = ZahlungsArt.Überweisung;
				} else if ( this.raAuslandsüberweisung.Checked ) {
					fullQuerry = fullQuerry +
						" and bZahlungGesperrt = 0 and op.eZahlungsart =" + ZahlungsArt.Auslandsüberweisung.ID +
						" and k.eTyp =" + GeschäftspartnerTyp.Lieferant.ID +
						" and op.bZVSammel = 0 and op.bZVEinzel = 0";
					// Every choice except "allgemeine Zahlungen" limits the absolute remaining
					// balance. For example, Haben 13000 and Soll 200 give 12800, which exceeds
					// 12500 and is excluded.
					if ( this.cobÜberweisung.Text != "allgemeine Zahlungen") 
						fullQuerry += " and  ABS(op.fpRestbetragHaben - op.fpRestbetragSoll) <= " + 12500;
					
					this.zahlungsArt = ZahlungsArt.Auslandsüberweisung;
				} else {
					zahlungsArt = ZahlungsArt.Kein;
				}
				
					// Two cutoffs are built. The first is the picker date plus VorlaufTage. The
					// second is the server's current date plus Zahlrhythmus plus VorlaufTage. With
					// picker day D, VorlaufTage 3, Zahlrhythmus 14 and server day T, the cutoffs
					// are D+3 and T+17.
					DateTime datum = this.dateFällig.Value;
					DateTime datumm30Tag = datum.AddDays(aktZahlParameter.VorlaufTage);
					// The variable is reused, so the second cutoff depends on the database clock
					// rather than on the picker.
					datum = dbConn.GetDateTime();
					DateTime datumRuheMonat = datum.AddDays(aktZahlParameter.Zahlrhythmus);
					DateTime DatummRuheMonat = datumRuheMonat.AddDays(aktZahlParameter.VorlaufTage);
										
					// With Zahlvorschlag 0 only the date without discount counts, against both
					// cutoffs. Otherwise a discount date up to the first cutoff, or the date
					// without discount up to the second, qualifies.
					if (aktZahlParameter.Zahlvorschlag == 0 ) {
						fullQuerry += @" and (op.dateFaelligOhneSK <= '" 
							+ DB_Connection.DateToDBString(datumm30Tag) 
							+ @"' or op.dateFaelligOhneSK <= '" + DB_Connection.DateToDBString(DatummRuheMonat) + "')";
					} else {
						fullQuerry += @" and (op.dateFaelligMitSK1 <= '" 
							+ DB_Connection.DateToDBString(datumm30Tag) 
							+ @"' or op.dateFaelligMitSK2 <= '" 
							+ DB_Connection.DateToDBString(datumm30Tag) 
							+ @"' or op.dateFaelligOhneSK <= '" + DB_Connection.DateToDBString(DatummRuheMonat) + "')";
					}
			
			// The result label is updated after the list is filled. The event is raised last, so
			// subscribers see the new rows and the new ZahlungsArt.
			FillListView(lvOPListView, fullQuerry);
			this.tbSearchResult.Text = "Datensätze: {0}".Translate(lvOPListView.Items.Count.ToString());

			// und noch das Event raufen.
			if (this.d!=null) d(this, new System.EventArgs());
		}

		/// <summary>
		/// Anzeigeformatierung der ListView
		/// </summary>
		/// <param name="lvi">Listviewitem</param>
		/// <param name="rd">DataRecordEx</param>
		private void lvOPListView_QueryItem(ListViewItem lvi, DataRecordEx rd)
        {
			// Applies the same column mapping and colouring as FillListView but shows raw amounts
			// without rate conversion. It also joins account type and number without a space.
			bool ZahlungGesperrt		= rd.GetBoolean("bZahlungGesperrt");
			int BankverbindungID		= rd.GetNullsafeInt("BankverbindungID");
			FiBuModul.Base.ZahlungsArt ZahlungsArt		= FiBuModul.Base.ZahlungsArt.GetByID( rd.GetInt32("eZahlungsart"));

			lvi.SubItems[chBelDatum.Index].Text		= rd.GetDateTime("dateBelegDatum").ToShortDateString();
			lvi.SubItems[chBelegNR.Index].Text		= rd.GetString("aBelegNr1");
			lvi.SubItems[chBuchText.Index].Text		= rd.GetString("aBuchungText");
			lvi.SubItems[chFällig.Index].Text		= rd.GetDateTime("datefaelligohneSk").ToShortDateString();
			lvi.SubItems[chFälligSk1.Index].Text	= rd.GetDateTime("dateFaelligMitSK1").ToShortDateString();
			lvi.SubItems[chFälligSk2.Index].Text	= rd.GetDateTime("dateFaelligMitSK2").ToShortDateString();
			lvi.SubItems[chHaben.Index].Text		= rd.GetDecimal("fpRestbetragHaben").ToString("n2");
			lvi.SubItems[chKtoNr.Index].Text		= "{0}{1}".Translate(KontoArt.GetByID(rd.GetInt32("eKontoArt")), rd.GetString("Nummer"));
			lvi.SubItems[chName.Index].Text			= "{0} {1}".Translate(rd.GetString("aFirm1"), rd.GetString("aFirm2")		);
			lvi.SubItems[chSkonto1.Index].Text		= rd.GetDecimal("fpSkontoBetrag1").ToString("n2");
			lvi.SubItems[chSkonto2.Index].Text		= rd.GetDecimal("fpSkontoBetrag2").ToString("n2");
			lvi.SubItems[chRGNr2.Index].Text		= rd.GetString("aBelegnr2");
			lvi.SubItems[chSoll.Index].Text			= rd.GetDecimal("fpRestbetragSoll").ToString("n2");
			// Items without a payment type turn gray. Otherwise a bank connection ID of 0 or a
			// blocked payment turns the row red and italic.
			if ( ZahlungsArt == FiBuModul.Base.ZahlungsArt.Kein ) {
				lvi.ForeColor = Color.Gray;
			} else if ( BankverbindungID == 0 || ZahlungGesperrt ) {
				lvi.Font = new Font(Font, FontStyle.Italic);
				lvi.ForeColor = Color.Red;
			}
		}

        /// <summary>
		/// Liesst die Offenen Posten aus der Datenbank und belegt die Listview
		/// </summary>
		/// <param name="lv"></param>
		/// <param name="query"></param>
		private void FillListView(ListView lv, string query)
		{
			// Rows are collected first and swapped in at the end. The capacity of 1000 is only an
			// initial size, not a limit.
			ArrayList al = new ArrayList(1000);
			// The reader is disposed even if reading throws; the list view is only cleared after
			// all rows have been read.
			using(IDataReaderEx rd = dbConn.getResultReaderEx(query))
			{
				while(rd.Read())
				{
					bool ZahlungGesperrt		= rd.GetBoolean("bZahlungGesperrt");
					int BankverbindungID		= rd.GetNullsafeInt("BankverbindungID");
					FiBuModul.Base.ZahlungsArt ZahlungsArt		= FiBuModul.Base.ZahlungsArt.GetByID( rd.GetInt32("eZahlungsart"));
					
					// One empty string per column gives every column a subitem, so the rows can be
					// addressed through each header's Index.
					ListViewItem lvi = new ListViewItem(new string[lv.Columns.Count]);
					// Normal style is set first, because the rules below only change it for the
					// two special cases.
					lvi.Font = new Font(Font, FontStyle.Regular);
					lvi.ForeColor = Color.Black;

					lvi.SubItems[chBelDatum.Index].Text		= rd.GetDateTime("dateBelegDatum").ToShortDateString();
					lvi.SubItems[chBelegNR.Index].Text		= rd.GetString("aBelegNr1");
					lvi.SubItems[chBuchText.Index].Text		= rd.GetString("aBuchungText");
					lvi.SubItems[chFällig.Index].Text		= rd.GetDateTime("datefaelligohneSk").ToShortDateString();
					lvi.SubItems[chFälligSk1.Index].Text	= rd.GetDateTime("dateFaelligMitSK1").ToShortDateString();
					lvi.SubItems[chFälligSk2.Index].Text	= rd.GetDateTime("dateFaelligMitSK2").ToShortDateString();
					
					// For a foreign order currency, amounts are multiplied by the item's fpKurs
					// and rounded. For example, Soll 100.00 at rate 1.2 shows 120.00.
					if ( Auftragswährung.ID != Benutzerverwaltung.User.Current.Mandant.WährungID ) {
						lvi.SubItems[chSoll.Index].Text = FMath.Round(rd.GetDecimal("fpRestbetragSoll") * rd.GetDecimal("fpKurs")).ToString("n2");   
						                              
						lvi.SubItems[chHaben.Index].Text	= FMath.Round( rd.GetDecimal("fpRestbetragHaben") * rd.GetDecimal("fpKurs")).ToString("n2");   
                                                             
						lvi.SubItems[chSkonto1.Index].Text	= FMath.Round( rd.GetDecimal("fpSkontoBetrag1") * rd.GetDecimal("fpKurs")).ToString("n2");   
                                                             
						lvi.SubItems[chSkonto2.Index].Text	= FMath.Round( rd.GetDecimal("fpSkontoBetrag2") * rd.GetDecimal("fpKurs")).ToString("n2");  
					} else {
						                                              
						lvi.SubItems[chSoll.Index].Text		= rd.GetDecimal("fpRestbetragSoll").ToString("n2");                                               
						lvi.SubItems[chHaben.Index].Text	= rd.GetDecimal("fpRestbetragHaben").ToString("n2");                                              
						lvi.SubItems[chSkonto1.Index].Text	= rd.GetDecimal("fpSkontoBetrag1").ToString("n2"); 
                                                	 
						lvi.SubItems[chSkonto2.Index].Text	= rd.GetDecimal("fpSkontoBetrag2").ToString("n2");
					}
					
					lvi.SubItems[chKtoNr.Index].Text		= "{0} {1}".Translate(KontoArt.GetByID(rd.GetInt32("eKontoArt")), rd.GetString("Nummer"));

					lvi.SubItems[chName.Index].Text			= "{0} {1}".Translate(rd.GetString("aFirm1"), rd.GetString("aFirm2")	);
					lvi.SubItems[chRGNr2.Index].Text		= rd.GetString("aBelegnr2");
					if ( ZahlungsArt == FiBuModul.Base.ZahlungsArt.Kein ) {
						lvi.ForeColor = Color.Gray;
					} else if ( BankverbindungID == 0 || ZahlungGesperrt ) {
						lvi.Font = new Font(Font, FontStyle.Italic);
						lvi.ForeColor = Color.Red;
					}

					// The open-item ID in Tag is what UpdateListView uses to find this row again.
					lvi.Tag = rd.GetInt32("OPID");
					
					
					al.Add(lvi);
				}
			}

			// Adding inside BeginUpdate and EndUpdate redraws the list once instead of once per
			// row.
			lv.Items.Clear();
			lv.BeginUpdate();
			lv.Items.AddRange((ListViewItem[])al.ToArray(typeof(ListViewItem)));
			lv.EndUpdate();
		}
		
		/// <summary>
		/// Updatet die ListView. Nachher muss ein ActualRecordChanged gefeuert werden.
		/// </summary>
		/// <param name="op">OP</param>
		/// <param name="währungsNKS"></param>
		/// <param name="isFremdwährung"></param>
		public void UpdateListView(OffenePosten op, int währungsNKS, bool isFremdwährung)
		{
			// If no row carries this ID, nothing changes.
			ListViewItem lvi = this.OPListView.FindByTag(op.ID);
			if ( lvi != null ) {

				// Pads a row with too few subitems so every column index below is valid.
				while ( lvi.SubItems.Count < this.lvOPListView.Columns.Count ) {
					lvi.SubItems.Add("");
				}

				// The style is reset before the rules are applied, so a row returns to normal once
				// its issue is gone. Here a missing bank connection is a null Bankverbindung
				// instead of an ID of 0.
				lvi.Font = new Font(Font, FontStyle.Regular);
				lvi.ForeColor = Color.Black;
				if ( op.ZahlungsArt == FiBuModul.Base.ZahlungsArt.Kein ) {
					lvi.ForeColor = Color.Gray;
				} else if ( op.Bankverbindung == null || op.ZahlungGesperrt ) {
					lvi.Font = new Font(Font, FontStyle.Italic);
					lvi.ForeColor = Color.Red;
				}

				lvi.SubItems[chBelDatum.Index].Text = op.DatumBeleg != null ? op.DatumBeleg.Date.ToShortDateString() : "";
				lvi.SubItems[chBelegNR.Index].Text = op.BelegNr1;
				lvi.SubItems[chBuchText.Index].Text = op.BuchungText;
				lvi.SubItems[chFällig.Index].Text = op.DatumOhneSkonto != null ? op.DatumOhneSkonto.Date.ToShortDateString() : "";
				lvi.SubItems[chFälligSk1.Index].Text = op.DatumMitSkonto1 != null ? op.DatumMitSkonto1.Date.ToShortDateString() : "";
				lvi.SubItems[chFälligSk2.Index].Text = op.DatumMitSkonto2 != null ? op.DatumMitSkonto2.Date.ToShortDateString() : "";

				// The sign of Restbetrag chooses the column. A positive value fills Haben and a
				// negative one fills Soll with its absolute value; the other column gets the fixed
				// text "0,00". For example, -50 shows 50,00 under Soll, and zero shows 0,00 in
				// both.
				lvi.SubItems[chHaben.Index].Text = op.Restbetrag > 0 ? op.WertAnzeigen(op.Restbetrag, währungsNKS, isFremdwährung).ToString("n2") : "0,00";
				lvi.SubItems[chKtoNr.Index].Text = op.KontoNr;
				lvi.SubItems[chName.Index].Text = op.Geschäftspartner.Firmenname;
				lvi.SubItems[chSkonto1.Index].Text = op.WertAnzeigen(op.SkontoBetrag1, währungsNKS, isFremdwährung).ToString("n2");
				lvi.SubItems[chSkonto2.Index].Text = op.WertAnzeigen(op.SkontoBetrag2, währungsNKS, isFremdwährung).ToString("n2");
				lvi.SubItems[chRGNr2.Index].Text = op.BelegNr1;
				lvi.SubItems[chSoll.Index].Text = op.Restbetrag < 0 ? op.WertAnzeigen(Math.Abs(op.Restbetrag), währungsNKS, isFremdwährung).ToString("n2") : "0,00";

			}
		}
		#endregion	
		#region Ereignisbehandlung

		/// <summary>
		/// Mit Ändern des Textes in tbSuche startet die Suche.
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void tbSuche_TextChanged(object sender, System.EventArgs e)
		{
			// Every text change, even a single keystroke, is passed on as user input.
			OnBenutzereingabe (sender, e);
		}

		/// <summary>
		/// Beim ändern des Auswahlfeldes wird die Suche neu gestartet.
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe (sender, e);
		}


		private void dateFällig_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A MinValue date is treated as unset and does not count as input.
			if ( this.dateFällig.Value != DateTime.MinValue )
			OnBenutzereingabe (sender, e);
		}

		private void raButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged fires both for the button being cleared and for the one being
			// checked. Reacting only to the checked one passes each switch on once.
			if ( ((ZephirRadioButton)sender).Checked )
				OnBenutzereingabe (sender, e);
		}

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			 Erweitern();
		}
	
		/// <summary>
		/// The button itself is passed to the base class's OnErweitern.
		/// </summary>
		public override void Erweitern ()
		{
			OnErweitern(this.buErweitern);

		}
		
		private void cobÜberweisung_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only reacts while a parameter exists and the foreign transfer is chosen. With a
			// non-EUR currency, both EU choices show a notice, refocus the combo and return
			// without passing the input on.
			if ( this.aktZahlParameter != null && this.raAuslandsüberweisung.Checked ) {
				if ( this.Auftragswährung.Kurzbez != "EUR" && this.cobÜberweisung.Text == "EU-Standardüberweisung" ) {
					ZephirEvents.Notification("Eine EU-Überweisung ist nur in Euro zulässig.".Translate(), "Achtung".Translate());
					cobÜberweisung.Focus();
					return;
				}
				if ( this.Auftragswährung.Kurzbez != "EUR" && this.cobÜberweisung.Text == "EUE-Überweisung" ) {
					ZephirEvents.Notification("Eine Eilüberweisung ist nur in Euro zulässig.".Translate(), "Achtung".Translate());
					cobÜberweisung.Focus();
					return;
				}
				OnBenutzereingabe (sender, e);
			}
		}
     	
		private void raAuslandsüberweisung_CheckedChanged(object sender, System.EventArgs e)
		{
			// Checks against the parameter's currency rather than the combo. When this button is
			// cleared, raButton_CheckedChanged of the newly checked button handles the input
			// instead.
			if ( this.aktZahlParameter != null && this.raAuslandsüberweisung.Checked ) {
				if ( this.aktZahlParameter.Währung.Kurzbez != "EUR" && this.cobÜberweisung.Text == "EU-Standardüberweisung" ) {
					ZephirEvents.Notification("Eine EU-Überweisung ist nur in Euro zulässig".Translate());
					cobÜberweisung.Focus();
					return;
				}
				if ( this.aktZahlParameter.Währung.Kurzbez != "EUR" && this.cobÜberweisung.Text == "EUE-Überweisung" ) {
					ZephirEvents.Notification("Eine Eilüberweisung ist nur in Euro zulässig.".Translate());
					cobÜberweisung.Focus();
					return;
				}
                OnBenutzereingabe (sender, e);
			}
		}

		private void cobWährung_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			// Für Fremdwährungen gilt nur Auslandsüberweisung!
			this.raÜberweisung.Enabled = this.Auftragswährung.ID == Benutzerverwaltung.User.Current.Mandant.WährungID;
			// Domestic transfer, cheque and direct debit are enabled only when the order currency
			// equals the client's currency.
			this.raScheck.Enabled = this.Auftragswährung.ID == Benutzerverwaltung.User.Current.Mandant.WährungID;
			this.raLastschrift.Enabled = this.Auftragswährung.ID == Benutzerverwaltung.User.Current.Mandant.WährungID;
			
			// Und noch die 2 EU-Hinweise.
			if ( this.raAuslandsüberweisung.Checked && this.Auftragswährung.Kurzbez != "EUR" && this.cobÜberweisung.Text == "EU-Standardüberweisung" ) {
				ZephirEvents.Notification("Eine EU-Überweisung ist nur in Euro zulässig.".Translate());
				this.cobWährung.Focus();
				return;
			}
			if ( this.raAuslandsüberweisung.Checked && this.Auftragswährung.Kurzbez != "EUR" && this.cobÜberweisung.Text == "EUE-Überweisung" ) {
				ZephirEvents.Notification("Eine Eilüberweisung ist nur in Euro zulässig.".Translate());
				this.cobWährung.Focus();
				return;
			}
			OnBenutzereingabe(sender, e);
		}
		#endregion		
		#region Komponenten

		/// <summary>
		/// Releases the designer's component container before the base class disposes the rest.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designercode
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbSuche;
		/// <summary>
		/// Public, so outside code can read or set the search text and field that SucheBeginnen
		/// passes to the query.
		/// </summary>
		public WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchArt;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;	
		private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TabPage tpVorschlag;
		/// <summary>
		/// Protected so subclasses can reach the list that OPListView and ActiveListView expose.
		/// </summary>
		protected WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvOPListView;
		/// <summary>
		/// The column headers' Index values address subitems. Index follows the AddRange order in
		/// InitializeComponent; reordering columns by dragging changes only the display order, not
		/// Index.
		/// </summary>
		private System.Windows.Forms.ColumnHeader chKtoNr;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chBelegNR;
		private System.Windows.Forms.ColumnHeader chBelDatum;
		private System.Windows.Forms.ColumnHeader chSoll;
		private System.Windows.Forms.ColumnHeader chHaben;
		private System.Windows.Forms.ColumnHeader chBuchText;
		private System.Windows.Forms.ColumnHeader chFällig;
		private System.Windows.Forms.ColumnHeader chRGNr2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateFällig;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton raScheck;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton raÜberweisung;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton raLastschrift;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton raOPBearbeiten;
		private System.Windows.Forms.ColumnHeader chSkonto1;
		private System.Windows.Forms.ColumnHeader chSkonto2;
		private System.Windows.Forms.ColumnHeader chFälligSk1;
		public WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton raAuslandsüberweisung;
		private System.Windows.Forms.Button buErweitern;
		/// <summary>
		/// Its text is compared against the literal strings added in the constructor, both by
		/// SucheBeginnen and by the EU currency checks.
		/// </summary>
		protected internal WindowsControlLibrary.BaseControls.ZephirComboBox cobÜberweisung;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobWährung;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAuftragswährung;
		private ZephirLabel laArt;
		private ColumnHeader chFälligSk2;
		
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf mit dem Codeeditor nicht geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.cobWährung = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.laAuftragswährung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laArt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobÜberweisung = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.buErweitern = new System.Windows.Forms.Button();
			this.raAuslandsüberweisung = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.raOPBearbeiten = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.raLastschrift = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.raÜberweisung = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.raScheck = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateFällig = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tpVorschlag = new System.Windows.Forms.TabPage();
			this.lvOPListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chKtoNr = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chBelegNR = new System.Windows.Forms.ColumnHeader();
			this.chBelDatum = new System.Windows.Forms.ColumnHeader();
			this.chSoll = new System.Windows.Forms.ColumnHeader();
			this.chHaben = new System.Windows.Forms.ColumnHeader();
			this.chSkonto1 = new System.Windows.Forms.ColumnHeader();
			this.chSkonto2 = new System.Windows.Forms.ColumnHeader();
			this.chFällig = new System.Windows.Forms.ColumnHeader();
			this.chFälligSk1 = new System.Windows.Forms.ColumnHeader();
			this.chFälligSk2 = new System.Windows.Forms.ColumnHeader();
			this.chBuchText = new System.Windows.Forms.ColumnHeader();
			this.chRGNr2 = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.gbSuche.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tpVorschlag.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.cobWährung);
			this.gbSuche.Controls.Add(this.laAuftragswährung);
			this.gbSuche.Controls.Add(this.laArt);
			this.gbSuche.Controls.Add(this.cobÜberweisung);
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.raAuslandsüberweisung);
			this.gbSuche.Controls.Add(this.tbSearchResult);
			this.gbSuche.Controls.Add(this.raOPBearbeiten);
			this.gbSuche.Controls.Add(this.raLastschrift);
			this.gbSuche.Controls.Add(this.raÜberweisung);
			this.gbSuche.Controls.Add(this.raScheck);
			this.gbSuche.Controls.Add(this.label10);
			this.gbSuche.Controls.Add(this.dateFällig);
			this.gbSuche.Controls.Add(this.cobSuchArt);
			this.gbSuche.Controls.Add(this.tbSuche);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(1008, 144);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// cobWährung
			// 
			this.cobWährung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobWährung.IsReadOnly = false;
			this.cobWährung.Location = new System.Drawing.Point(584, 24);
			this.cobWährung.Name = "cobWährung";
			this.cobWährung.Size = new System.Drawing.Size(88, 23);
			this.cobWährung.Sorted = true;
			this.cobWährung.TabIndex = 10;
			this.cobWährung.SelectedIndexChanged += new System.EventHandler(this.cobWährung_SelectedIndexChanged);
			// 
			// laAuftragswährung
			// 
			this.laAuftragswährung.Location = new System.Drawing.Point(464, 24);
			this.laAuftragswährung.Name = "laAuftragswährung";
			this.laAuftragswährung.Size = new System.Drawing.Size(152, 23);
			this.laAuftragswährung.TabIndex = 37;
			this.laAuftragswährung.Text = "Auftragswährung";
			this.laAuftragswährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laArt
			// 
			this.laArt.Location = new System.Drawing.Point(744, 88);
			this.laArt.Name = "laArt";
			this.laArt.Size = new System.Drawing.Size(24, 21);
			this.laArt.TabIndex = 35;
			this.laArt.Text = "Art";
			this.laArt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobÜberweisung
			// 
			this.cobÜberweisung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobÜberweisung.Location = new System.Drawing.Point(776, 88);
			this.cobÜberweisung.Name = "cobÜberweisung";
			this.cobÜberweisung.Size = new System.Drawing.Size(168, 23);
			this.cobÜberweisung.TabIndex = 9;
			this.cobÜberweisung.SelectedIndexChanged += new System.EventHandler(this.cobÜberweisung_SelectedIndexChanged);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(304, 56);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(88, 23);
			this.buErweitern.TabIndex = 3;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// raAuslandsüberweisung
			// 
			this.raAuslandsüberweisung.Location = new System.Drawing.Point(584, 88);
			this.raAuslandsüberweisung.Name = "raAuslandsüberweisung";
			this.raAuslandsüberweisung.Size = new System.Drawing.Size(144, 21);
			this.raAuslandsüberweisung.TabIndex = 8;
			this.raAuslandsüberweisung.Text = "Auslandsüberweisung";
			this.raAuslandsüberweisung.CheckedChanged += new System.EventHandler(this.raAuslandsüberweisung_CheckedChanged);
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Location = new System.Drawing.Point(8, 120);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(200, 14);
			this.tbSearchResult.TabIndex = 31;
			// 
			// raOPBearbeiten
			// 
			this.raOPBearbeiten.Location = new System.Drawing.Point(304, 88);
			this.raOPBearbeiten.Name = "raOPBearbeiten";
			this.raOPBearbeiten.Size = new System.Drawing.Size(104, 21);
			this.raOPBearbeiten.TabIndex = 6;
			this.raOPBearbeiten.Text = "OP bearbeiten";
			this.raOPBearbeiten.CheckedChanged += new System.EventHandler(this.raButton_CheckedChanged);
			// 
			// raLastschrift
			// 
			this.raLastschrift.Location = new System.Drawing.Point(200, 88);
			this.raLastschrift.Name = "raLastschrift";
			this.raLastschrift.Size = new System.Drawing.Size(88, 21);
			this.raLastschrift.TabIndex = 5;
			this.raLastschrift.Text = "Lastschrift";
			this.raLastschrift.CheckedChanged += new System.EventHandler(this.raButton_CheckedChanged);
			// 
			// raÜberweisung
			// 
			this.raÜberweisung.Location = new System.Drawing.Point(88, 88);
			this.raÜberweisung.Name = "raÜberweisung";
			this.raÜberweisung.Size = new System.Drawing.Size(100, 21);
			this.raÜberweisung.TabIndex = 4;
			this.raÜberweisung.Text = "Überweisung";
			this.raÜberweisung.CheckedChanged += new System.EventHandler(this.raButton_CheckedChanged);
			// 
			// raScheck
			// 
			this.raScheck.Location = new System.Drawing.Point(464, 88);
			this.raScheck.Name = "raScheck";
			this.raScheck.Size = new System.Drawing.Size(100, 21);
			this.raScheck.TabIndex = 7;
			this.raScheck.Text = "Scheck";
			this.raScheck.CheckedChanged += new System.EventHandler(this.raButton_CheckedChanged);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 56);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(72, 21);
			this.label10.TabIndex = 26;
			this.label10.Text = "Fällig bis";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateFällig
			// 
			this.dateFällig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateFällig.Location = new System.Drawing.Point(88, 56);
			this.dateFällig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateFällig.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateFällig.Name = "dateFällig";
			this.dateFällig.Size = new System.Drawing.Size(88, 24);
			this.dateFällig.TabIndex = 2;
			this.dateFällig.Validating += new System.ComponentModel.CancelEventHandler(this.dateFällig_Validating);
			// 
			// cobSuchArt
			// 
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Location = new System.Drawing.Point(304, 26);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Size = new System.Drawing.Size(136, 23);
			this.cobSuchArt.TabIndex = 1;
			this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
			// 
			// tbSuche
			// 
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 25);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(200, 21);
			this.tbSuche.TabIndex = 0;
			this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 24);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(80, 21);
			this.laSuche.TabIndex = 0;
			this.laSuche.Text = "Suchbegriffe";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabControl1
			// 
			this.tabControl1.ControlGuid = new System.Guid("c8ec6763-1c12-4068-9aac-21da2c08ae9d");
			this.tabControl1.Controls.Add(this.tpVorschlag);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(3, 17);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(1002, 452);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.TabStop = false;
			// 
			// tpVorschlag
			// 
			this.tpVorschlag.Controls.Add(this.lvOPListView);
			this.tpVorschlag.Location = new System.Drawing.Point(4, 24);
			this.tpVorschlag.Name = "tpVorschlag";
			this.tpVorschlag.Size = new System.Drawing.Size(994, 424);
			this.tpVorschlag.TabIndex = 2;
			this.tpVorschlag.Text = "Vorschlagsliste";
			// 
			// lvOPListView
			// 
			this.lvOPListView.AllowColumnReorder = true;
			this.lvOPListView.BackColor = System.Drawing.Color.AliceBlue;
			this.lvOPListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chKtoNr,
			this.chName,
			this.chBelegNR,
			this.chBelDatum,
			this.chSoll,
			this.chHaben,
			this.chSkonto1,
			this.chSkonto2,
			this.chFällig,
			this.chFälligSk1,
			this.chFälligSk2,
			this.chBuchText,
			this.chRGNr2});
			this.lvOPListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvOPListView.ForeColor = System.Drawing.Color.AliceBlue;
			this.lvOPListView.FullRowSelect = true;
			this.lvOPListView.GridLines = true;
			this.lvOPListView.HideSelection = false;
			this.lvOPListView.Location = new System.Drawing.Point(0, 0);
			this.lvOPListView.Name = "lvOPListView";
			this.lvOPListView.Protected = false;
			this.lvOPListView.Size = new System.Drawing.Size(994, 424);
			this.lvOPListView.TabIndex = 0;
			this.lvOPListView.UseCompatibleStateImageBehavior = false;
			this.lvOPListView.View = System.Windows.Forms.View.Details;
			// 
			// chKtoNr
			// 
			this.chKtoNr.Text = "KontoNr.";
			this.chKtoNr.Width = 55;
			// 
			// chName
			// 
			this.chName.Text = "Geschäftspartner";
			this.chName.Width = 150;
			// 
			// chBelegNR
			// 
			this.chBelegNR.Text = BelegNummer;
			this.chBelegNR.Width = 75;
			// 
			// chBelDatum
			// 
			this.chBelDatum.Text = "Bel.Datum";
			this.chBelDatum.Width = 70;
			// 
			// chSoll
			// 
			this.chSoll.Text = "Soll";
			this.chSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chSoll.Width = 75;
			// 
			// chHaben
			// 
			this.chHaben.Text = "Haben";
			this.chHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chHaben.Width = 75;
			// 
			// chSkonto1
			// 
			this.chSkonto1.Text = "Skonto1";
			this.chSkonto1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chSkonto2
			// 
			this.chSkonto2.Text = "Skonto2";
			this.chSkonto2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chFällig
			// 
			this.chFällig.Text = "Fällig";
			this.chFällig.Width = 80;
			// 
			// chFälligSk1
			// 
			this.chFälligSk1.Text = "Fällig m. Sk1";
			// 
			// chFälligSk2
			// 
			this.chFälligSk2.Text = "Fällig m. Sk2";
			// 
			// chBuchText
			// 
			this.chBuchText.Text = "Buchungstext";
			this.chBuchText.Width = 100;
			// 
			// chRGNr2
			// 
			this.chRGNr2.Text = "Belegnummer 2";
			this.chRGNr2.Width = 67;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tabControl1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 144);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(1008, 472);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// ZahlungsverkehrSuchPanel
			// 
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbSuche);
			this.Name = "ZahlungsverkehrSuchPanel";
			this.Size = new System.Drawing.Size(1008, 616);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tpVorschlag.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
    }
}
