/*
 * Describes the booking table of a GDPdU export as semicolon-separated text: a fixed
 * running-number column followed by eighteen optional columns. Each optional column has a header
 * constant, an on/off flag and a string value for the current record. Format, Header and Row walk
 * the columns in the same order and skip disabled ones, so their nth entries line up. The caller
 * fills the Row fields for one record, reads Row, and can call ResetValues to blank the values.
 * ListViewItems exposes the flags as checkable list items and writes the user's choice back.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Fenvito.Berichtsgenerator.GDPdU {
	public class GDPdUTabelleBuchungen : GDPdUTabelle {
		/// <summary>
		/// ResetValues runs first so every Row field starts as an empty string rather than null,
		/// because Row passes several of them to ReplaceInvalidChars, which calls Replace on its
		/// argument. The file name and the Datenträgernummer then replace the base class's empty
		/// defaults.
		/// </summary>
		public GDPdUTabelleBuchungen() {
			ResetValues();
			url = "Buchungen.csv";
			datenträgernummer = "Datenträger";
		}

		/// <summary>
		/// The running number has no Write flag: Format, Header and Row always emit it first, and
		/// ListViewItems reports it as always on.
		/// </summary>
		public const string HeaderID = "lfnd. Nummer";
		public string RowID;

		public const string HeaderBuchungsnummer = "Buchungsnummer";
		/// <summary>
		/// Every column flag starts true, so a new instance exports all nineteen columns until the
		/// ListViewItems setter or a direct assignment turns some off.
		/// </summary>
		public bool WriteBuchungsnummer = true;
		public string RowBuchungsnummer;

		public const string HeaderBelegdatum = "Belegdatum";
		public bool WriteBelegdatum = true;
		public string RowBelegdatum;

		public const string HeaderWährung = "Währung";
		public bool WriteWährung = true;
		public string RowWährung;

		public const string HeaderKonto = "Konto";
		public bool WriteKonto = true;
		public string RowKonto;

		public const string HeaderGegenkonto = "Gegenkonto";
		public bool WriteGegenkonto = true;
		public string RowGegenkonto;

		public const string HeaderUmsatzSoll = "Umsatz Soll";
		public bool WriteUmsatzSoll = true;
		public string RowUmsatzSoll;

		public const string HeaderUmsatzHaben = "Umsatz Haben";
		public bool WriteUmsatzHaben = true;
		public string RowUmsatzHaben;

		public const string HeaderBuchungstext = "Buchungstext";
		public bool WriteBuchungstext = true;
		public string RowBuchungstext;

		public const string HeaderSteuerschlüssel = "Steuerschlüssel";
		public bool WriteSteuerschlüssel = true;
		public string RowSteuerschlüssel;

		public const string HeaderSteuersatz = "Steuersatz";
		public bool WriteSteuersatz = true;
		public string RowSteuersatz;

		public const string HeaderBuchungsperiode = "Buchungsperiode (BP)";
		public bool WriteBuchungsperiode = true;
		public string RowBuchungsperiode;

		public const string HeaderBPJahr = "BP Jahr";
		public bool WriteBPJahr = true;
		public string RowBPJahr;

		public const string HeaderBPMonat = "BP Monat";
		public bool WriteBPMonat = true;
		public string RowBPMonat;

		public const string HeaderBPQuartal = "BP Quartal";
		public bool WriteBPQuartal = true;
		public string RowBPQuartal;

		public const string HeaderBPStatus = "BP Status";
		public bool WriteBPStatus = true;
		public string RowBPStatus;

		public const string HeaderBPAbgeschlossen = "BP abgschlossen";
		public bool WriteBPAbgeschlossen = true;
		public string RowBPAbgeschlossen;

		public const string HeaderGeschäftsjahrVon = "Geschäftsjahr von";
		public bool WriteGeschäftsjahrVon = true;
		public string RowGeschäftsjahrVon;

		public const string HeaderGeschäftsjahrBis = "Geschäftsjahr bis";
		public bool WriteGeschäftsjahrBis = true;
		public string RowGeschäftsjahrBis;

		/// <summary>
		/// Bezeichnung and Beschreibung return fixed texts that do not depend on which columns are
		/// enabled.
		/// </summary>
		public override string Bezeichnung {
			get { return "Buchungen"; }
		}

		public override string Beschreibung {
			get { return "enthält alle Bunchungsvorgänge über einen angebenenen Zeitraum"; }
		}

		/// <summary>
		/// Lists the data type of each written column, in the same order and under the same flags
		/// as Header and Row. For example, with only WriteBuchungsnummer and WriteBelegdatum on,
		/// the result is "Numeric;Numeric;Date".
		/// </summary>
		public override string Format {
			get {
				string format = "Numeric;";
				if (WriteBuchungsnummer)
					format += "Numeric;";
				if (WriteBelegdatum)
					format += "Date;";
				if (WriteWährung)
					format += "AlphaNumeric;";
				if (WriteKonto)
					format += "AlphaNumeric;";
				if (WriteGegenkonto)
					format += "AlphaNumeric;";
				if (WriteUmsatzSoll)
					format += "Numeric;";
				if (WriteUmsatzHaben)
					format += "Numeric;";
				if (WriteBuchungstext)
					format += "AlphaNumeric;";
				if (WriteSteuerschlüssel)
					format += "AlphaNumeric;";
				if (WriteSteuersatz)
					format += "AlphaNumeric;";
				if (WriteBuchungsperiode)
					format += "AlphaNumeric;";
				if (WriteBPJahr)
					format += "Numeric;";
				if (WriteBPMonat)
					format += "Numeric;";
				if (WriteBPQuartal)
					format += "Numeric;";
				if (WriteBPStatus)
					format += "AlphaNumeric;";
				if (WriteBPAbgeschlossen)
					format += "Date;";
				if (WriteGeschäftsjahrVon)
					format += "Date;";
				if (WriteGeschäftsjahrBis)
					format += "Date;";
				// Each entry ends with a semicolon, so the last character is cut off to leave
				// separators only between entries.
				return format.Length > 1 ? format.Substring(0, format.Length - 1) : format;
			}
		}

		/// <summary>
		/// Builds the header line from literal texts that equal the Header constants. Renaming a
		/// constant does not change this output, so both places must be edited together, and the
		/// order must match Format and Row.
		/// </summary>
		public override string Header {
			get {
				string header = "lfnd. Nummer;";
				if (WriteBuchungsnummer)
					header += "Buchungsnummer;";
				if (WriteBelegdatum)
					header += "Belegdatum;";
				if (WriteWährung)
					header += "Währung;";
				if (WriteKonto)
					header += "Konto;";
				if (WriteGegenkonto)
					header += "Gegenkonto;";
				if (WriteUmsatzSoll)
					header += "Umsatz Soll;";
				if (WriteUmsatzHaben)
					header += "Umsatz Haben;";
				if (WriteBuchungstext)
					header += "Buchungstext;";
				if (WriteSteuerschlüssel)
					header += "Steuerschlüssel;";
				if (WriteSteuersatz)
					header += "Steuersatz;";
				if (WriteBuchungsperiode)
					header += "Buchungsperiode (BP);";
				if (WriteBPJahr)
					header += "BP Jahr;";
				if (WriteBPMonat)
					header += "BP Monat;";
				if (WriteBPQuartal)
					header += "BP Quartal;";
				if (WriteBPStatus)
					header += "BP Status;";
				if (WriteBPAbgeschlossen)
					header += "BP abgschlossen;";
				if (WriteGeschäftsjahrVon)
					header += "Geschäftsjahr von;";
				if (WriteGeschäftsjahrBis)
					header += "Geschäftsjahr bis;";
				return header.Length > 1 ? header.Substring(0, header.Length - 1) : header;
			}
		}

		/// <summary>
		/// Joins the current record's values in column order. Text-like columns go through
		/// ReplaceInvalidChars, which quotes them and replaces line breaks, tabs and double quotes.
		/// Numeric and date columns are written as stored, so the caller must supply them already
		/// formatted and without semicolons, or they would split into extra fields.
		/// </summary>
		public override string Row {
			get {
				string row = RowID + ";";
				if (WriteBuchungsnummer)
					row += RowBuchungsnummer + ";";
				if (WriteBelegdatum)
					row += RowBelegdatum + ";";
				if (WriteWährung)
					row += ReplaceInvalidChars(RowWährung) + ";";
				if (WriteKonto)
					row += ReplaceInvalidChars(RowKonto) + ";";
				if (WriteGegenkonto)
					row += ReplaceInvalidChars(RowGegenkonto) + ";";
				if (WriteUmsatzSoll)
					row += RowUmsatzSoll + ";";
				if (WriteUmsatzHaben)
					row += RowUmsatzHaben + ";";
				if (WriteBuchungstext)
					row += ReplaceInvalidChars(RowBuchungstext) + ";";
				if (WriteSteuerschlüssel)
					row += ReplaceInvalidChars(RowSteuerschlüssel) + ";";
				if (WriteSteuersatz)
					row += ReplaceInvalidChars(RowSteuersatz) + ";";
				if (WriteBuchungsperiode)
					row += ReplaceInvalidChars(RowBuchungsperiode) + ";";
				if (WriteBPJahr)
					row += RowBPJahr + ";";
				if (WriteBPMonat)
					row += RowBPMonat + ";";
				if (WriteBPQuartal)
					row += RowBPQuartal + ";";
				if (WriteBPStatus)
					row += ReplaceInvalidChars(RowBPStatus) + ";";
				if (WriteBPAbgeschlossen)
					row += RowBPAbgeschlossen + ";";
				if (WriteGeschäftsjahrVon)
					row += RowGeschäftsjahrVon + ";";
				if (WriteGeschäftsjahrBis)
					row += RowGeschäftsjahrBis + ";";
				// For example, RowID "7" with only Buchungsnummer "100" and Buchungstext "Miete"
				// enabled gives 7;100;"Miete" once the final semicolon is cut.
				return row.Length > 1 ? row.Substring(0, row.Length - 1) : row;
			}
		}

		/// <summary>
		/// Clears only the per-record values; the Write flags keep their state, so the column
		/// choice carries over from one record to the next.
		/// </summary>
		public override void ResetValues() {
			RowID = "";
			RowBuchungsnummer = "";
			RowBelegdatum = "";
			RowWährung = "";
			RowKonto = "";
			RowGegenkonto = "";
			RowUmsatzSoll = "";
			RowUmsatzHaben = "";
			RowBuchungstext = "";
			RowSteuerschlüssel = "";
			RowSteuersatz = "";
			RowBuchungsperiode = "";
			RowBPJahr = "";
			RowBPMonat = "";
			RowBPQuartal = "";
			RowBPStatus = "";
			RowBPAbgeschlossen = "";
			RowGeschäftsjahrVon = "";
			RowGeschäftsjahrBis = "";
		}

		/// <summary>
		/// The getter offers every column, checked when it is currently enabled. Index 0, the running
		/// number, is skipped because it cannot be turned off.
		/// </summary>
		public override ICollection ListViewItems {
			get {
				// header and write are parallel arrays, where entry i of one belongs to entry i of
				// the other, so a new column must be added to both at the same position.
				ArrayList items = new ArrayList();
				string[] header = new string[] { HeaderID, HeaderBuchungsnummer, HeaderBelegdatum, HeaderWährung,
					HeaderKonto, HeaderGegenkonto, HeaderUmsatzSoll, HeaderUmsatzHaben, HeaderBuchungstext,
					HeaderSteuerschlüssel, HeaderSteuersatz, HeaderBuchungsperiode, HeaderBPJahr, HeaderBPMonat,
					HeaderBPQuartal, HeaderBPStatus, HeaderBPAbgeschlossen, HeaderGeschäftsjahrVon, HeaderGeschäftsjahrBis };
				bool[] write = new bool[] { true, WriteBuchungsnummer, WriteBelegdatum, WriteWährung,
					WriteKonto, WriteGegenkonto, WriteUmsatzSoll, WriteUmsatzHaben, WriteBuchungstext,
					WriteSteuerschlüssel, WriteSteuersatz, WriteBuchungsperiode, WriteBPJahr, WriteBPMonat,
					WriteBPQuartal, WriteBPStatus, WriteBPAbgeschlossen, WriteGeschäftsjahrVon, WriteGeschäftsjahrBis };
				for (int i = 1; i < header.Length; i++) {
					// The item is created with one empty subitem. Setting SubItems[0].Text sets
					// the item's own Text, which the setter compares against the header constants.
					ListViewItem item = new ListViewItem(new string[] { null });
					item.SubItems[0].Text = header[i];
					item.Checked = write[i];
					items.Add(item);
				}
				return items;
			}
			set {
				// Matches each item by its text against the header constants and copies its check
				// state into the matching flag. Unknown texts, including the running-number
				// header, are ignored, and flags whose item is absent from the collection keep
				// their value.
				foreach (ListViewItem item in value) {
					if (item.Text == HeaderBuchungsnummer) {
						WriteBuchungsnummer = item.Checked;
					} else if (item.Text == HeaderBelegdatum) {
						WriteBelegdatum = item.Checked;
					} else if (item.Text == HeaderWährung) {
						WriteWährung = item.Checked;
					} else if (item.Text == HeaderKonto) {
						WriteKonto = item.Checked;
					} else if (item.Text == HeaderGegenkonto) {
						WriteGegenkonto = item.Checked;
					} else if (item.Text == HeaderUmsatzSoll) {
						WriteUmsatzSoll = item.Checked;
					} else if (item.Text == HeaderUmsatzHaben) {
						WriteUmsatzHaben = item.Checked;
					} else if (item.Text == HeaderBuchungstext) {
						WriteBuchungstext = item.Checked;
					} else if (item.Text == HeaderSteuerschlüssel) {
						WriteSteuerschlüssel = item.Checked;
					} else if (item.Text == HeaderSteuersatz) {
						WriteSteuersatz = item.Checked;
					} else if (item.Text == HeaderBuchungsperiode) {
						WriteBuchungsperiode = item.Checked;
					} else if (item.Text == HeaderBPJahr) {
						WriteBPJahr = item.Checked;
					} else if (item.Text == HeaderBPMonat) {
						WriteBPMonat = item.Checked;
					} else if (item.Text == HeaderBPQuartal) {
						WriteBPQuartal = item.Checked;
					} else if (item.Text == HeaderBPStatus) {
						WriteBPStatus = item.Checked;
					} else if (item.Text == HeaderBPAbgeschlossen) {
						WriteBPAbgeschlossen = item.Checked;
					} else if (item.Text == HeaderGeschäftsjahrVon) {
						WriteGeschäftsjahrVon = item.Checked;
					} else if (item.Text == HeaderGeschäftsjahrBis) {
						WriteGeschäftsjahrBis = item.Checked;
					}
				}
			}
		}
	}
}
