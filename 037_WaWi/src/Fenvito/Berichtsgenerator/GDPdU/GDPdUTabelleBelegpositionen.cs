/*
 * Describes the Belegpositionen table of the export and turns one set of values into a
 * semicolon-separated line. Each optional column has a Write flag and a Row value. Format, Header
 * and Row walk the columns in the same fixed order and append an entry only when its flag is set,
 * so the three strings stay column-aligned. The running number is the first column in all three
 * and has no flag. A caller fills the Row fields, reads Row, then calls ResetValues before the
 * next position; ListViewItems shows the flags as checkboxes and writes the ticks back into them.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data.OleDb;

namespace Fenvito.Berichtsgenerator.GDPdU 
{
	public class GDPdUTabelleBelegpositionen : GDPdUTabelle
	{
		/// <summary>
		/// Column titles that ListViewItems uses both to build its items and to map ticked items
		/// back to flags. Header writes the same texts as literals, so changing a constant here
		/// alters the list view and the setter's matching but not the exported header line.
		/// </summary>
		public const string HeaderID = "lfnd. Nummer";
		public const string HeaderBelegTyp = "Belegtyp";
		public const string HeaderBelegnummer = "Belegnummer";
		public const string HeaderBezahlt = "Bezahlt";
		public const string HeaderVerbucht = "Verbucht";
		public const string HeaderArtikelnummer = "Artikelnummer";
		public const string HeaderBezeichnung1 = "Bezeichnung 1";
		public const string HeaderBezeichnung2 = "Bezeichnung 2";
		public const string HeaderMenge = "Menge";
		public const string HeaderGesamtpreis = "Gesamtpreis ohne Steuer";
		public const string HeaderAnteilSteuer = "Steuer";
		public const string HeaderSteuerschlüssel = "Steuerschlüssel";
		public const string HeaderKonto = "Konto";
		public const string HeaderKostenstelle = "Kostenstelle";
		public const string HeaderKostenträger = "Kostenträger";
		public const string HeaderEinzelpreis = "Einzelpreis";
		public const string HeaderRabatt = "Rabatt";
		public const string HeaderLieferdatum = "Lieferdatum";
		public const string HeaderBelegdatum = "Belegdatum";
		public const string HeaderGeschäftspartner = "Geschäftspartner";
		public const string HeaderLieferadresseStraße = "Lieferadr. Straße";
		public const string HeaderLieferadresseOrt = "Lieferadr. Ort";
		public const string HeaderLieferadresseLand = "Lieferadr. Land";
		
		//Fields

		public bool WriteBelegTyp = true;
		/// <summary>
		/// Each Write flag, WriteBelegTyp included, starts as true, so a new instance exports every
		/// column until ListViewItems or a caller clears some.
		/// </summary>
		public bool WriteBelegnummer = true;
		public bool WriteBezahlt = true;
		public bool WriteVerbucht = true;
		public bool WriteArtikelnummer = true;
		public bool WriteBezeichnung1 = true;
		public bool WriteBezeichnung2 = true;
		public bool WriteMenge = true;
		public bool WriteGesamtpreis = true;
		public bool WriteAnteilSteuer = true;
		public bool WriteSteuerschlüssel = true;
		public bool WriteKonto = true;
		public bool WriteKostenstelle = true;
		public bool WriteKostenträger = true;
		public bool WriteEinzelpreis = true;
		public bool WriteRabatt = true;
		public bool WriteLieferdatum = true;
		public bool WriteBelegdatum = true;
		public bool WriteGeschäftspartner = true;
		public bool WriteLieferadresseStraße = true;
		public bool WriteLieferadresseOrt = true;
		public bool WriteLieferadresseLand = true;

		/// <summary>
		/// Values of the current position, already formatted as text; Row copies them either
		/// verbatim or through ReplaceInvalidChars. A null in a column that goes through
		/// ReplaceInvalidChars makes Row throw.
		/// </summary>
		public string RowID;
		public string RowBelegTyp;
		public string RowBelegnummer;
		public string RowBezahlt;
		public string RowVerbucht;
		public string RowArtikelnummer;
		public string RowBezeichnung1;
		public string RowBezeichnung2;
		public string RowMenge;
		public string RowGesamtpreis;
		public string RowAnteilSteuer;
		public string RowSteuerschlüssel;
		public string RowKonto;
		public string RowKostenstelle;
		public string RowKostenträger;
		public string RowEinzelpreis;
		public string RowRabatt;
		public string RowLieferdatum;
		public string RowBelegdatum;
		public string RowGeschäftspartner;
		public string RowLieferadresseStraße;
		public string RowLieferadresseOrt;
		public string RowLieferadresseLand;

		
		/// <summary>
		/// ResetValues runs first so that no Row field is null; the file name and the
		/// Datenträgernummer then replace the base class defaults.
		/// </summary>
		public GDPdUTabelleBelegpositionen()
		{
			this.ResetValues();
			this.url = "Belege.csv";
			this.datenträgernummer = "Datenträger";
		}
			  		
		public override string Bezeichnung
		{
			get
			{
				return "Belegpositionen";
			}
		}
		
		public override string Beschreibung
		{
			get
			{
				return "enthält alle Belegpositionen über einen angebenenen Zeitraum";
			}
		}
		
		/// <summary>
		/// Type list that matches Header column for column; with only Belegnummer and Lieferdatum
		/// enabled, for example, it yields 'AlphaNumeric;Numeric;Date'. A new column needs its flag
		/// checked here, in Header and in Row, at the same position.
		/// </summary>
		public override string Format
		{
			get
			{
				// Type of the running number, which is present regardless of the flags.
				string format = "AlphaNumeric;";
				if(this.WriteBelegTyp)
					format += "AlphaNumeric;";
				if(this.WriteBelegnummer)
					format += "Numeric;";
				if(this.WriteBezahlt)
					format += "AlphaNumeric;";
				if(this.WriteVerbucht)
					format += "AlphaNumeric;";
				if(this.WriteArtikelnummer)
					format += "AlphaNumeric;";
				if(this.WriteBezeichnung1)
					format += "AlphaNumeric;";
				if(this.WriteBezeichnung2)
					format += "AlphaNumeric;";
				if(this.WriteMenge)
					format += "Numeric;";
				if(this.WriteGesamtpreis)
					format += "Numeric;";
				if(this.WriteAnteilSteuer)
					format += "AlphaNumeric;";
				if(this.WriteSteuerschlüssel)
					format += "AlphaNumeric;";
				if(this.WriteKonto)
					format += "AlphaNumeric;";
				if(this.WriteKostenstelle)
					format += "AlphaNumeric;";
				if(this.WriteKostenträger)
					format += "AlphaNumeric;";
				if(this.WriteEinzelpreis)
					format += "Numeric;";
				if(this.WriteRabatt)
					format += "Numeric;";
				if(this.WriteLieferdatum)
					format += "Date;";
				if(this.WriteBelegdatum)
					format += "Date;";
				if(this.WriteGeschäftspartner)
					format += "AlphaNumeric;";
				if(this.WriteLieferadresseStraße)
					format += "AlphaNumeric;";
				if(this.WriteLieferadresseOrt)
					format += "AlphaNumeric;";
				if(this.WriteLieferadresseLand)
					format += "AlphaNumeric;";
				// The string starts with the running-number entry, so it is longer than one
				// character and the trailing separator is always cut.
				if(format.Length > 1)
					return format.Substring(0, format.Length - 1); //Entfernt das letzte ";"
				return format;
			}
		}
		
		/// <summary>
		/// Column titles in the same order and under the same flags as Format and Row.
		/// </summary>
		public override string Header
		{
			get
			{
				string header = "lfnd. Nummer;";
				if(this.WriteBelegTyp)
					header += "Belegtyp;";
				if(this.WriteBelegnummer)
					header += "Belegnummer;";
				if(this.WriteBezahlt)
					header += "Bezahlt;";
				if(this.WriteVerbucht)
					header += "Verbucht;";
				if(this.WriteArtikelnummer)
					header += "Artikelnummer;";
				if(this.WriteBezeichnung1)
					header += "Bezeichnung 1;";
				if(this.WriteBezeichnung2)
					header += "Bezeichnung 2;";
				if(this.WriteMenge)
					header += "Menge;";
				if(this.WriteGesamtpreis)
					header += "Gesamtpreis ohne Steuer;";
				if(this.WriteAnteilSteuer)
					header += "Steuer;";
				if(this.WriteSteuerschlüssel)
					header += "Steuerschlüssel;";
				if(this.WriteKonto)
					header += "Konto;";
				if(this.WriteKostenstelle)
					header += "Kostenstelle;";
				if(this.WriteKostenträger)
					header += "Kostenträger;";
				if(this.WriteEinzelpreis)
					header += "Einzelpreis;";
				if(this.WriteRabatt)
					header += "Rabatt;";
				if(this.WriteLieferdatum)
					header += "Lieferdatum;";
				if(this.WriteBelegdatum)
					header += "Belegdatum;";
				if(this.WriteGeschäftspartner)
					header += "Geschäftspartner;";
				if(this.WriteLieferadresseStraße)
					header += "Lieferadr. Straße;";
				if(this.WriteLieferadresseOrt)
					header += "Lieferadr. Ort;";
				if(this.WriteLieferadresseLand)
					header += "Lieferadr. Land;";
				// Same trimming as in Format; the fixed first entry keeps this length check true.
				if(header.Length > 1)
					return header.Substring(0, header.Length - 1); //Entfernt das letzte ";"
				return header;
			}
		}
		
		/// <summary>
		/// Data line for the current values. For example, with RowID '7', only WriteBelegnummer and
		/// WriteMenge set, RowBelegnummer '4711' and RowMenge '2', it builds '7;4711;2;' before
		/// trimming and returns '7;4711;2'.
		/// </summary>
		public override string Row
		{
			get
			{
				// RowID is appended as given, as are RowBelegnummer, RowBezahlt, RowVerbucht, the
				// amounts, RowRabatt and both dates; only the other columns pass through
				// ReplaceInvalidChars. The unchanged values must therefore not contain ';' or line
				// breaks, or the columns shift against Header.
				string row = this.RowID + ";";
				if(this.WriteBelegTyp)
					row += ReplaceInvalidChars(this.RowBelegTyp) + ";";
				if(this.WriteBelegnummer)
					row += this.RowBelegnummer + ";";
				if(this.WriteBezahlt)
					row += this.RowBezahlt + ";";
				if(this.WriteVerbucht)
					row += this.RowVerbucht + ";";
				if(this.WriteArtikelnummer)
					row += ReplaceInvalidChars(this.RowArtikelnummer) + ";";
				if(this.WriteBezeichnung1)
					row += ReplaceInvalidChars(this.RowBezeichnung1) + ";";
				if(this.WriteBezeichnung2)
					row += ReplaceInvalidChars(this.RowBezeichnung2) + ";";
				if(this.WriteMenge)
					row += ReplaceInvalidChars(this.RowMenge) + ";";
				if(this.WriteGesamtpreis)
					row += this.RowGesamtpreis + ";";
				if(this.WriteAnteilSteuer)
					row += this.RowAnteilSteuer + ";";
				if(this.WriteSteuerschlüssel)
					row += ReplaceInvalidChars(this.RowSteuerschlüssel) + ";";
				if(this.WriteKonto)
					row += ReplaceInvalidChars(this.RowKonto) + ";";
				if(this.WriteKostenstelle)
					row += ReplaceInvalidChars(this.RowKostenstelle) + ";";
				if(this.WriteKostenträger)
					row += ReplaceInvalidChars(this.RowKostenträger) + ";";
				if(this.WriteEinzelpreis)
					row += this.RowEinzelpreis + ";";
				if(this.WriteRabatt)
					row += this.RowRabatt + ";";
				if(this.WriteLieferdatum)
					row += this.RowLieferdatum + ";";
				if(this.WriteBelegdatum)
					row += this.RowBelegdatum + ";";
				if(this.WriteGeschäftspartner)
					row += ReplaceInvalidChars(this.RowGeschäftspartner) + ";";
				if(this.WriteLieferadresseStraße)
					row += ReplaceInvalidChars(this.RowLieferadresseStraße) + ";";
				if(this.WriteLieferadresseOrt)
					row += ReplaceInvalidChars(this.RowLieferadresseOrt) + ";";
				if(this.WriteLieferadresseLand)
					row += ReplaceInvalidChars(this.RowLieferadresseLand) + ";";
				// RowID plus ';' is at least one character long; only when the whole row is
				// exactly ';' (an empty RowID with every flag false) is nothing cut.
				if(row.Length > 1)
					return row.Substring(0, row.Length - 1); //Entfernt das letzte ";"
				return row;
			}
		}
		
		
		/// <summary>
		/// Clears every Row field to an empty string, so that the values of one position do not
		/// leak into the next and Row can call ReplaceInvalidChars without a null argument. The
		/// Write flags, URL and Datenträgernummer are left as they are.
		/// </summary>
		public override void ResetValues()
		{
			this.RowID = "";
			this.RowBelegTyp = "";
			this.RowBelegnummer = "";
			this.RowBezahlt = "";
			this.RowVerbucht = "";
			this.RowArtikelnummer = "";
			this.RowBezeichnung1 = "";
			this.RowBezeichnung2 = "";
			this.RowMenge = "";
			this.RowGesamtpreis = "";
			this.RowAnteilSteuer = "";
			this.RowSteuerschlüssel = "";
			this.RowKonto = "";
			this.RowKostenstelle = "";
			this.RowKostenträger = "";
			this.RowEinzelpreis = "";
			this.RowRabatt = "";
			this.RowLieferdatum = "";
			this.RowBelegdatum = "";
			this.RowGeschäftspartner = "";
			this.RowLieferadresseStraße = "";
			this.RowLieferadresseOrt = "";
			this.RowLieferadresseLand = "";
		}
		
		
		/// <summary>
		/// The getter builds one item per column, skipping the running number, checked where the
		/// column is currently written, so a column turned off can be turned back on.
		/// </summary>
		public override ICollection ListViewItems
		{
			get
			{
				ArrayList list = new ArrayList();
				string[] header = new string[] { HeaderID, HeaderBelegTyp, HeaderBelegnummer, HeaderBezahlt, HeaderVerbucht,
					HeaderArtikelnummer, HeaderBezeichnung1, HeaderBezeichnung2, HeaderMenge, HeaderGesamtpreis, HeaderAnteilSteuer,
					HeaderSteuerschlüssel, HeaderKonto, HeaderKostenstelle, HeaderKostenträger, HeaderEinzelpreis, HeaderRabatt,
					HeaderLieferdatum, HeaderBelegdatum, HeaderGeschäftspartner, HeaderLieferadresseStraße, HeaderLieferadresseOrt,
					HeaderLieferadresseLand };
				// Built index by index in parallel with header; the leading true stands for the
				// running number, so both arrays keep the same length and header[i] pairs with
				// write[i].
				bool[] write = new bool[] { true, WriteBelegTyp, WriteBelegnummer, WriteBezahlt, WriteVerbucht,
					WriteArtikelnummer, WriteBezeichnung1, WriteBezeichnung2, WriteMenge, WriteGesamtpreis, WriteAnteilSteuer,
					WriteSteuerschlüssel, WriteKonto, WriteKostenstelle, WriteKostenträger, WriteEinzelpreis, WriteRabatt,
					WriteLieferdatum, WriteBelegdatum, WriteGeschäftspartner, WriteLieferadresseStraße, WriteLieferadresseOrt,
					WriteLieferadresseLand };
				// The loop reads the flags' current values, so each call returns new items that
				// reflect the state at that moment; the 23 titles give 22 items.
				for(int i=1; i<header.Length; i++)
				{
					// A one-element string array gives an item with a single subitem; SubItems[0]
					// is the item's own text, which the setter compares.
					ListViewItem newitem = new ListViewItem(new string[1]);
					newitem.SubItems[0].Text = header[i];
					newitem.Checked = write[i];
					list.Add(newitem);
				}
				return list;
			}
			// Matches each item's Text against the title constants and copies its Checked state
			// into the matching flag. Items with any other text, including one titled HeaderID,
			// are ignored, and flags without an item in the collection keep their value, so a
			// partial collection changes only those columns.
			set
			{
				foreach(ListViewItem item in value)
				{
					// The comparison is exact and case-sensitive, so an item whose text was edited
					// in the list view no longer maps to its flag.
					if(item.Text == GDPdUTabelleBelegpositionen.HeaderBelegTyp)
						this.WriteBelegTyp = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderBelegnummer)
						this.WriteBelegnummer = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderBezahlt)
						this.WriteBezahlt = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderVerbucht)
						this.WriteVerbucht = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderArtikelnummer)
						this.WriteArtikelnummer = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderBezeichnung1)
						this.WriteBezeichnung1 = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderBezeichnung2)
						this.WriteBezeichnung2 = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderMenge)
						this.WriteMenge = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderGesamtpreis)
						this.WriteGesamtpreis = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderAnteilSteuer)
						this.WriteAnteilSteuer = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderSteuerschlüssel)
						this.WriteSteuerschlüssel = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderKonto)
						this.WriteKonto = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderKostenstelle)
						this.WriteKostenstelle = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderKostenträger)
						this.WriteKostenträger = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderEinzelpreis)
						this.WriteEinzelpreis = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderRabatt)
						this.WriteRabatt = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderLieferdatum)
						this.WriteLieferdatum = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderBelegdatum)
						this.WriteBelegdatum = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderGeschäftspartner)
						this.WriteGeschäftspartner = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderLieferadresseStraße)
						this.WriteLieferadresseStraße = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderLieferadresseOrt)
						this.WriteLieferadresseOrt = item.Checked;
					else if(item.Text == GDPdUTabelleBelegpositionen.HeaderLieferadresseLand)
						this.WriteLieferadresseLand = item.Checked;
				}
			}
		}
	}
}
