/*
 * Builds the semicolon-separated lines of a bookings table: the caller fills the public Row fields
 * for one record, reads Row, and calls ResetValues to empty them again. Twenty-five Write flags,
 * all true at start, decide which columns appear; the ID column has no flag and is always first.
 * Format, Header and Row go through the columns in the same fixed order and apply the same flags,
 * so the n-th entry of each line belongs to the same column. ListViewItems turns the flags into
 * checkable list entries and reads the user's choice back into them.
 */
namespace WaWi.Berichtsgenerator{
	using System;
	using System.Data.OleDb;
	using System.Windows.Forms;
	using System.Collections;
	using WindowsControlLibrary.Globalization;

	/// <summary>
	/// Zusammenfassende Beschreibung für GDPdUTabelleBuchungen.
	/// </summary>
	public class GDPdUTabelleBuchungen : GDPdUTabelle
	{
		#region Konstanten
		/// <summary>
		/// Column titles; Header and ListViewItems pass them through Sprachtools.TranslateVar, and
		/// the ListViewItems setter compares list texts against those same results, so changing a
		/// title here changes both sides alike.
		/// </summary>
		public const string HeaderID = "lfnd. Nummer";
		public const string HeaderBearbeiter = "Bearbeiter";
		public const string HeaderBelegdatum = "Belegdatum";
		public const string HeaderBelegnummer1 = "Belegnummer1";
		public const string HeaderBelegTyp = "Belegtyp";
		public const string HeaderBPAbgeschlossen = "BP abgeschlossen";
		public const string HeaderBPJahr = "BP Jahr";
		public const string HeaderBPMonat = "BP Monat";
		public const string HeaderBPQuartal = "BP Quartal";
		public const string HeaderBPStatus = "BP Status";
		public const string HeaderBuchungsdatum = "Buchungsdatum";
		public const string HeaderBuchungsnummer = "Buchungsnummer";
		public const string HeaderBuchungsperiode = "Buchungsperiode (BP)";
		public const string HeaderBuchungstext = "Buchungstext";
		public const string HeaderGegenkonto = "Gegenkonto";
		public const string HeaderGegenkontobezeichnung = "Gegenkonto Bezeichnung";
		public const string HeaderGeschäftsjahrBis = "Geschäftsjahr bis";
		public const string HeaderGeschäftsjahrVon = "Geschäftsjahr von";
		public const string HeaderKonto = "Konto";
		public const string HeaderKontobezeichnung = "Konto Bezeichnung";
		public const string HeaderMandant = "Mandant";
		public const string HeaderSteuersatz = "Steuersatz";
		public const string HeaderSteuerschlüssel = "Steuerschlüssel";
		public const string HeaderUmsatzHaben = "Umsatz Haben";
		public const string HeaderUmsatzSoll = "Umsatz Soll";
		public const string HeaderWährung = "Währung";
		#endregion

		#region Konstruktor

		
		public GDPdUTabelleBuchungen()
		{
			// ResetValues runs first so every Row field starts as an empty string rather than
			// null, which the ReplaceInvalidChars calls in Row require.
			ResetValues();
			// The file name is the text Sprachtools.TranslateVar returns for "Buchungen" with
			// ".csv" appended; the data medium name is fixed.
			url = Sprachtools.TranslateVar("Buchungen") + ".csv";
			datenträgernummer = "Datentraeger";
		}
		#endregion

		#region Properties

		/// <summary>
		/// The getter builds a new list from the current flags on every call; the setter writes the
		/// checked states back into the flags.
		/// </summary>
		override public System.Collections.ICollection ListViewItems
		{
			get{
				System.Collections.ArrayList Items = new System.Collections.ArrayList();
				// Every column is offered, checked where it is written, so that a column turned off
				// can be turned on again.
				string[] Heads = new string[]{HeaderID, HeaderBuchungsnummer, HeaderBelegnummer1, HeaderBelegdatum, HeaderWährung,
					HeaderKonto, HeaderGegenkonto, HeaderUmsatzSoll, HeaderUmsatzHaben, HeaderBuchungstext, HeaderSteuerschlüssel,
					HeaderSteuersatz, HeaderBuchungsperiode, HeaderBPJahr, HeaderBPMonat, HeaderBPQuartal, HeaderBPStatus,
					HeaderBPAbgeschlossen, HeaderGeschäftsjahrVon, HeaderGeschäftsjahrBis, HeaderBuchungsdatum,
					HeaderKontobezeichnung, HeaderGegenkontobezeichnung, HeaderMandant, HeaderBearbeiter, HeaderBelegTyp};
				// Write runs parallel to Heads: entry i is the flag of column i, with true in slot
				// 0 for the ID column, which has no flag. A new column must go at the same
				// position in both arrays.
				bool[] Write = new bool[]{true, WriteBuchungsnummer, WriteBelegnummer1, WriteBelegdatum, WriteWährung,
					WriteKonto, WriteGegenkonto, WriteUmsatzSoll, WriteUmsatzHaben, WriteBuchungstext, WriteSteuerschlüssel,
					WriteSteuersatz, WriteBuchungsperiode, WriteBPJahr, WriteBPMonat, WriteBPQuartal, WriteBPStatus,
					WriteBPAbgeschlossen, WriteGeschäftsjahrVon, WriteGeschäftsjahrBis, WriteBuchungsdatum,
					WriteKontobezeichnung, WriteGegenkontobezeichnung, WriteMandant, WriteBearbeiter, WriteBelegTyp};
				// Starting at 1 leaves the ID column out of the list, so the user cannot turn it
				// off; a fresh table yields 25 items, all checked.
				for(int i = 1; i < Heads.Length; i++){
					// The item gets one sub-item holding the translated title; ListViewItem.Text
					// reads that same sub-item, which is what the setter compares.
					ListViewItem Item = new ListViewItem(new string[1]);
					Item.SubItems[0].Text = Sprachtools.TranslateVar(Heads[i]);
					Item.Checked = Write[i];
					Items.Add(Item);
				}
				return Items;

			}
			set{
				// Each item is matched by its text against the translated titles. An item matching
				// none is ignored, and a flag with no matching item keeps its value. The
				// comparison is exact, so the texts must come from the same translation the getter
				// used.
				foreach(ListViewItem Item in value){
					if(Item.Text == Sprachtools.TranslateVar(HeaderBuchungsnummer)){ /*Hier sind die Header übersetzt!*/
						WriteBuchungsnummer = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderBelegnummer1)){
						WriteBelegnummer1 = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderBelegdatum)){
						WriteBelegdatum = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderWährung)){
						WriteWährung = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderKonto)){
						WriteKonto = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderGegenkonto)){
						WriteGegenkonto = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderUmsatzSoll)){
						WriteUmsatzSoll = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderUmsatzHaben)){
						WriteUmsatzHaben = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderBuchungstext)){
						WriteBuchungstext = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderSteuerschlüssel)){
						WriteSteuerschlüssel = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderSteuersatz)){
						WriteSteuersatz = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderBuchungsperiode)){
						WriteBuchungsperiode = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderBPJahr)){
						WriteBPJahr = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderBPMonat)){
						WriteBPMonat = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderBPQuartal)){
						WriteBPQuartal = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderBPStatus)){
						WriteBPStatus = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderBPAbgeschlossen)){
						WriteBPAbgeschlossen = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderGeschäftsjahrVon)){
						WriteGeschäftsjahrVon = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderGeschäftsjahrBis)){
						WriteGeschäftsjahrBis = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderBuchungsdatum)){
						WriteBuchungsdatum = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderKontobezeichnung)){
						WriteKontobezeichnung = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderGegenkontobezeichnung)){
						WriteGegenkontobezeichnung = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderMandant)){
						WriteMandant = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderBearbeiter)){
						WriteBearbeiter = Item.Checked;
					}else if(Item.Text == Sprachtools.TranslateVar(HeaderBelegTyp)){
						WriteBelegTyp = Item.Checked;
					}
				}
			}
		}
		#endregion

		#region Member

		/// <summary>
		/// Column switches; public fields, true by default, set directly or through the
		/// ListViewItems setter.
		/// </summary>
		public bool WriteBearbeiter = true;
		public bool WriteBelegdatum = true;
		public bool WriteBelegnummer1 = true;
		public bool WriteBelegTyp = true;
		public bool WriteBPAbgeschlossen = true;
		public bool WriteBuchungsdatum = true;
		public bool WriteBPJahr = true;
		public bool WriteBPMonat = true;
		public bool WriteBPQuartal = true;
		public bool WriteBPStatus = true;
		public bool WriteBuchungsnummer = true;
		public bool WriteBuchungsperiode = true;
		public bool WriteBuchungstext = true;
		public bool WriteGegenkonto = true;
		public bool WriteGegenkontobezeichnung = true;
		public bool WriteGeschäftsjahrBis = true;
		public bool WriteGeschäftsjahrVon = true;
		public bool WriteKonto = true;
		public bool WriteKontobezeichnung = true;
		public bool WriteMandant = true;
		public bool WriteSteuersatz = true;
		public bool WriteSteuerschlüssel = true;
		public bool WriteUmsatzHaben = true;
		public bool WriteUmsatzSoll = true;
		public bool WriteWährung = true;
		

		/// <summary>
		/// Values of the current record, already in text form; Row writes them as given and quotes
		/// only some of them.
		/// </summary>
		public string RowBearbeiter;
		public string RowBelegdatum;
		public string RowBelegnummer1;
		public string RowBelegTyp;
		public string RowBPAbgeschlossen;
		public string RowBPJahr;
		public string RowBPMonat;
		public string RowBPQuartal;
		public string RowBPStatus;
		public string RowBuchungsdatum;
		public string RowBuchungsnummer;
		public string RowBuchungsperiode;
		public string RowBuchungstext;
		public string RowGegenkonto;
		public string RowGegenkontobezeichnung;
		public string RowGeschäftsjahrBis;
		public string RowGeschäftsjahrVon;
		public string RowID;
		public string RowKonto;
		public string RowKontobezeichnung;
		public string RowMandant;
		public string RowSteuersatz;
		public string RowSteuerschlüssel;
		public string RowUmsatzHaben;
		public string RowUmsatzSoll;
		public string RowWährung;

		#endregion

		#region Verschiedene Eigenschaften der Tabelle

		override public string Bezeichnung
		{
			get{
				return "Buchungen";
			}
		}

		override public string Beschreibung
		{
			get{
				return "enthaelt alle Buchungsvorgaenge über einen angebenenen Zeitraum";
			}
		}

		/// <summary>
		/// Gives the type of each written column in the same order as Header and Row. It starts
		/// with Numeric for the ID, so it is always longer than one character and the trailing
		/// semicolon is always cut. Example: with only WriteKonto and WriteBuchungsdatum on, the
		/// result is Numeric;AlphaNumeric;Date.
		/// </summary>
		override public string Format
		{
			get{
				string Format = "Numeric;";
				if(WriteBuchungsnummer){
					Format = Format + "Numeric;";
				}
				if(WriteBelegnummer1){
					Format = Format + "AlphaNumeric;";
				}
				if(WriteBelegdatum){
					Format = Format + "Date;";
				}
				if(WriteWährung){
					Format = Format + "AlphaNumeric;";
				}
				if(WriteKonto){
					Format = Format + "AlphaNumeric;";
				}
				if(WriteGegenkonto){
					Format = Format + "AlphaNumeric;";
				}
				if(WriteUmsatzSoll){
					Format = Format + "Numeric;";
				}
				if(WriteUmsatzHaben){
					Format = Format + "Numeric;";
				}
				if(WriteBuchungstext){
					Format = Format + "AlphaNumeric;";
				}
				if(WriteSteuerschlüssel){
					Format = Format + "AlphaNumeric;";
				}
				if(WriteSteuersatz){
					Format = Format + "AlphaNumeric;";
				}
				if(WriteBuchungsperiode){
					Format = Format + "AlphaNumeric;";
				}
				if(WriteBPJahr){
					Format = Format + "Numeric;";
				}
				if(WriteBPMonat){
					Format = Format + "Numeric;";
				}
				if(WriteBPQuartal){
					Format = Format + "Numeric;";
				}
				if(WriteBPStatus){
					Format = Format + "AlphaNumeric;";
				}
				if(WriteBPAbgeschlossen){
					Format = Format + "Date;";
				}
				if(WriteGeschäftsjahrVon){
					Format = Format + "Date;";
				}
				if(WriteGeschäftsjahrBis){
					Format = Format + "Date;";
				}
				if(WriteBuchungsdatum){
					Format = Format + "Date;";
				}
				if(WriteKontobezeichnung){
					Format = Format + "AlphaNumeric;";
				}
				if(WriteGegenkontobezeichnung){
					Format = Format + "AlphaNumeric;";
				}
				if(WriteMandant){
					Format = Format + "AlphaNumeric;";
				}
				if(WriteBearbeiter){
					Format = Format + "AlphaNumeric;";
				}
				if(WriteBelegTyp){
					Format = Format + "AlphaNumeric;";
				}
				// Each entry ends with a semicolon; dropping the last character removes the one
				// after the final column.
				if(Format.Length > 1){
					return Format.Substring(0, Format.Length - 1);
				}else{
					return Format;
				}
			}
		}

		/// <summary>
		/// Uses the same sequence as Format, but gives the translated titles, with the ID title
		/// always first. If that translation is empty and no flag is set, the text is a lone
		/// semicolon and is returned unchanged by the length check below.
		/// </summary>
		override public string Header
		{
			get{
				string Tmp = Sprachtools.Translate(HeaderID);
				string header = Sprachtools.TranslateVar(HeaderID) + ";";
				if(WriteBuchungsnummer){
					header = header + Sprachtools.TranslateVar(HeaderBuchungsnummer) + ";";
				}
				if(WriteBelegnummer1){
					header = header + Sprachtools.TranslateVar(HeaderBelegnummer1) + ";";
				}
				if(WriteBelegdatum){
					header = header + Sprachtools.TranslateVar(HeaderBelegdatum) + ";";
				}
				if(WriteWährung){
					header = header + Sprachtools.TranslateVar(HeaderWährung) + ";";
				}
				if(WriteKonto){
					header = header + Sprachtools.TranslateVar(HeaderKonto) + ";";
				}
				if(WriteGegenkonto){
					header = header + Sprachtools.TranslateVar(HeaderGegenkonto) + ";";
				}
				if(WriteUmsatzSoll){
					header = header + Sprachtools.TranslateVar(HeaderUmsatzSoll) + ";";
				}
				if(WriteUmsatzHaben){
					header = header + Sprachtools.TranslateVar(HeaderUmsatzHaben) + ";";
				}
				if(WriteBuchungstext){
					header = header + Sprachtools.TranslateVar(HeaderBuchungstext) + ";";
				}
				if(WriteSteuerschlüssel){
					header = header + Sprachtools.TranslateVar(HeaderSteuerschlüssel) + ";";
				}
				if(WriteSteuersatz){
					header = header + Sprachtools.TranslateVar(HeaderSteuersatz) + ";";
				}
				if(WriteBuchungsperiode){
					header = header + Sprachtools.TranslateVar(HeaderBuchungsperiode) + ";";
				}
				if(WriteBPJahr){
					header = header + Sprachtools.TranslateVar(HeaderBPJahr) + ";";
				}
				if(WriteBPMonat){
					header = header + Sprachtools.TranslateVar(HeaderBPMonat) + ";";
				}
				if(WriteBPQuartal){
					header = header + Sprachtools.TranslateVar(HeaderBPQuartal) + ";";
				}
				if(WriteBPStatus){
					header = header + Sprachtools.TranslateVar(HeaderBPStatus) + ";";
				}
				if(WriteBPAbgeschlossen){
					header = header + Sprachtools.TranslateVar(HeaderBPAbgeschlossen) + ";";
				}
				if(WriteGeschäftsjahrVon){
					header = header + Sprachtools.TranslateVar(HeaderGeschäftsjahrVon) + ";";
				}
				if(WriteGeschäftsjahrBis){
					header = header + Sprachtools.TranslateVar(HeaderGeschäftsjahrBis) + ";";
				}
				if(WriteBuchungsdatum){
					header = header + Sprachtools.TranslateVar(HeaderBuchungsdatum) + ";";
				}
				if(WriteKontobezeichnung){
					header = header + Sprachtools.TranslateVar(HeaderKontobezeichnung) + ";";
				}
				if(WriteGegenkontobezeichnung){
					header = header + Sprachtools.TranslateVar(HeaderGegenkontobezeichnung) + ";";
				}
				if(WriteMandant){
					header = header + Sprachtools.TranslateVar(HeaderMandant) + ";";
				}
				if(WriteBearbeiter){
					header = header + Sprachtools.TranslateVar(HeaderBearbeiter) + ";";
				}
				if(WriteBelegTyp){
					header = header + Sprachtools.TranslateVar(HeaderBelegTyp) + ";";
				}
				if(header.Length > 1){
					return header.Substring(0, header.Length - 1);
				}else{
					return header;
				}
			}
		}

		/// <summary>
		/// Joins the current Row fields in the column order of Header. Währung, Konto, Gegenkonto,
		/// Buchungstext, Steuerschlüssel, Steuersatz, Buchungsperiode and BPStatus go through
		/// ReplaceInvalidChars and come out quoted. The others, including the date and amount
		/// fields, are written as set, so a semicolon inside one of them would add a field.
		/// Example: RowID 7, only WriteKonto on and RowKonto 4711 give 7;"4711".
		/// </summary>
		override public string Row
		{
			get{
				// A null field adds nothing here, since string concatenation treats null as empty;
				// only fields passed to ReplaceInvalidChars must be non-null.
				string row = RowID + ";";
				if(WriteBuchungsnummer){
					row = row + RowBuchungsnummer + ";";
				}
				if(WriteBelegnummer1){
					row = row + RowBelegnummer1 + ";";
				}
				if(WriteBelegdatum){
					row = row + RowBelegdatum + ";";
				}
				if(WriteWährung){
					row = row + ReplaceInvalidChars(RowWährung) + ";";
				}
				if(WriteKonto){
					row = row + ReplaceInvalidChars(RowKonto) + ";";
				}
				if(WriteGegenkonto){
					row = row + ReplaceInvalidChars(RowGegenkonto) + ";";
				}
				if(WriteUmsatzSoll){
					row = row + RowUmsatzSoll + ";";
				}
				if(WriteUmsatzHaben){
					row = row + RowUmsatzHaben + ";";
				}
				if(WriteBuchungstext){
					row = row + ReplaceInvalidChars(RowBuchungstext) + ";";
				}
				if(WriteSteuerschlüssel){
					row = row + ReplaceInvalidChars(RowSteuerschlüssel) + ";";
				}
				if(WriteSteuersatz){
					row = row + ReplaceInvalidChars(RowSteuersatz) + ";";
				}
				if(WriteBuchungsperiode){
					row = row + ReplaceInvalidChars(RowBuchungsperiode) + ";";
				}
				if(WriteBPJahr){
					row = row + RowBPJahr + ";";
				}
				if(WriteBPMonat){
					row = row + RowBPMonat + ";";
				}
				if(WriteBPQuartal){
					row = row + RowBPQuartal + ";";
				}
				if(WriteBPStatus){
					row = row + ReplaceInvalidChars(RowBPStatus) + ";";
				}
				if(WriteBPAbgeschlossen){
					row = row + RowBPAbgeschlossen + ";";
				}
				if(WriteGeschäftsjahrVon){
					row = row + RowGeschäftsjahrVon + ";";
				}
				if(WriteGeschäftsjahrBis){
					row = row + RowGeschäftsjahrBis + ";";
				}
				if(WriteBuchungsdatum){
					row = row + RowBuchungsdatum + ";";
				}
				if(WriteKontobezeichnung){
					row = row + RowKontobezeichnung + ";";
				}
				if(WriteGegenkontobezeichnung){
					row = row + RowGegenkontobezeichnung + ";";
				}
				if(WriteMandant){
					row = row + RowMandant + ";";
				}
				if(WriteBearbeiter){
					row = row + RowBearbeiter + ";";
				}
				if(WriteBelegTyp){
					row = row + RowBelegTyp + ";";
				}
				// If RowID is empty and every flag is off, row is just a semicolon and is returned
				// as it is.
				if(row.Length > 1){
					return row.Substring(0, row.Length - 1);
				}else{
					return row;
				}
			}
		}
		/// <summary>
		/// Sets all 26 Row fields to empty strings, so values from one record do not carry into the
		/// next. The flags are untouched, so the column choice stays the same from record to
		/// record.
		/// </summary>
		override public void ResetValues()
		{
			this.RowID = "";
			this.RowBuchungsnummer = "";
			this.RowBelegnummer1 = "";
			this.RowBelegdatum = "";
			this.RowWährung = "";
			this.RowKonto = "";
			this.RowGegenkonto = "";
			this.RowUmsatzSoll = "";
			this.RowUmsatzHaben = "";
			this.RowBuchungstext = "";
			this.RowSteuerschlüssel = "";
			this.RowSteuersatz = "";
			this.RowBuchungsperiode = "";
			this.RowBPJahr = "";
			this.RowBPMonat = "";
			this.RowBPQuartal = "";
			this.RowBPStatus = "";
			this.RowBPAbgeschlossen = "";
			this.RowGeschäftsjahrVon = "";
			this.RowGeschäftsjahrBis = "";
			this.RowMandant = "";
			this.RowBuchungsdatum = "";
			this.RowKontobezeichnung = "";
			this.RowGegenkontobezeichnung = "";
			this.RowBearbeiter = "";
			this.RowBelegTyp = "";
			return;
		}
	}
		#endregion
}
