namespace WaWi.Berichtsgenerator{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using WindowsControlLibrary.Globalization;

	/// <summary>
	/// GoBD-Tabelle der Belegpositionen (Einkaufsbelege), in der Art der Buchungstabelle dieses Namensraums: die Spalten
	/// der älteren Tabelle (Fenvito.Berichtsgenerator.GDPdU) und dazu Mandant und Bearbeiter, die der GDPdUExporter
	/// schreibt. Format, Header und Row nennen dieselben Spalten in derselben Reihenfolge.
	/// </summary>
	public class GDPdUTabelleBelegpositionen : GDPdUTabelle
	{
		#region Konstanten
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
		public const string HeaderMandant = "Mandant";
		public const string HeaderBearbeiter = "Bearbeiter";
		#endregion

		public GDPdUTabelleBelegpositionen()
		{
			ResetValues();
			url = Sprachtools.TranslateVar("Belege") + ".csv";
			datenträgernummer = "Datentraeger";
		}

		public bool WriteBelegTyp = true;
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
		public bool WriteMandant = true;
		public bool WriteBearbeiter = true;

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
		public string RowMandant;
		public string RowBearbeiter;

		override public string Bezeichnung
		{
			get{ return "Belegpositionen"; }
		}

		override public string Beschreibung
		{
			get{ return "enthaelt alle Belegpositionen über einen angebenenen Zeitraum"; }
		}

		override public string Format
		{
			get{
				// die laufende Nummer wird immer geschrieben
				string Format = "AlphaNumeric;";
				if(WriteBelegTyp)
					Format = Format + "AlphaNumeric;";
				if(WriteBelegnummer)
					Format = Format + "Numeric;";
				if(WriteBezahlt)
					Format = Format + "AlphaNumeric;";
				if(WriteVerbucht)
					Format = Format + "AlphaNumeric;";
				if(WriteArtikelnummer)
					Format = Format + "AlphaNumeric;";
				if(WriteBezeichnung1)
					Format = Format + "AlphaNumeric;";
				if(WriteBezeichnung2)
					Format = Format + "AlphaNumeric;";
				if(WriteMenge)
					Format = Format + "Numeric;";
				if(WriteGesamtpreis)
					Format = Format + "Numeric;";
				if(WriteAnteilSteuer)
					Format = Format + "AlphaNumeric;";
				if(WriteSteuerschlüssel)
					Format = Format + "AlphaNumeric;";
				if(WriteKonto)
					Format = Format + "AlphaNumeric;";
				if(WriteKostenstelle)
					Format = Format + "AlphaNumeric;";
				if(WriteKostenträger)
					Format = Format + "AlphaNumeric;";
				if(WriteEinzelpreis)
					Format = Format + "Numeric;";
				if(WriteRabatt)
					Format = Format + "Numeric;";
				if(WriteLieferdatum)
					Format = Format + "Date;";
				if(WriteBelegdatum)
					Format = Format + "Date;";
				if(WriteGeschäftspartner)
					Format = Format + "AlphaNumeric;";
				if(WriteLieferadresseStraße)
					Format = Format + "AlphaNumeric;";
				if(WriteLieferadresseOrt)
					Format = Format + "AlphaNumeric;";
				if(WriteLieferadresseLand)
					Format = Format + "AlphaNumeric;";
				if(WriteMandant)
					Format = Format + "AlphaNumeric;";
				if(WriteBearbeiter)
					Format = Format + "AlphaNumeric;";
				return Format.Substring(0, Format.Length - 1);
			}
		}

		override public string Header
		{
			get{
				string header = Sprachtools.TranslateVar(HeaderID) + ";";
				if(WriteBelegTyp)
					header = header + Sprachtools.TranslateVar(HeaderBelegTyp) + ";";
				if(WriteBelegnummer)
					header = header + Sprachtools.TranslateVar(HeaderBelegnummer) + ";";
				if(WriteBezahlt)
					header = header + Sprachtools.TranslateVar(HeaderBezahlt) + ";";
				if(WriteVerbucht)
					header = header + Sprachtools.TranslateVar(HeaderVerbucht) + ";";
				if(WriteArtikelnummer)
					header = header + Sprachtools.TranslateVar(HeaderArtikelnummer) + ";";
				if(WriteBezeichnung1)
					header = header + Sprachtools.TranslateVar(HeaderBezeichnung1) + ";";
				if(WriteBezeichnung2)
					header = header + Sprachtools.TranslateVar(HeaderBezeichnung2) + ";";
				if(WriteMenge)
					header = header + Sprachtools.TranslateVar(HeaderMenge) + ";";
				if(WriteGesamtpreis)
					header = header + Sprachtools.TranslateVar(HeaderGesamtpreis) + ";";
				if(WriteAnteilSteuer)
					header = header + Sprachtools.TranslateVar(HeaderAnteilSteuer) + ";";
				if(WriteSteuerschlüssel)
					header = header + Sprachtools.TranslateVar(HeaderSteuerschlüssel) + ";";
				if(WriteKonto)
					header = header + Sprachtools.TranslateVar(HeaderKonto) + ";";
				if(WriteKostenstelle)
					header = header + Sprachtools.TranslateVar(HeaderKostenstelle) + ";";
				if(WriteKostenträger)
					header = header + Sprachtools.TranslateVar(HeaderKostenträger) + ";";
				if(WriteEinzelpreis)
					header = header + Sprachtools.TranslateVar(HeaderEinzelpreis) + ";";
				if(WriteRabatt)
					header = header + Sprachtools.TranslateVar(HeaderRabatt) + ";";
				if(WriteLieferdatum)
					header = header + Sprachtools.TranslateVar(HeaderLieferdatum) + ";";
				if(WriteBelegdatum)
					header = header + Sprachtools.TranslateVar(HeaderBelegdatum) + ";";
				if(WriteGeschäftspartner)
					header = header + Sprachtools.TranslateVar(HeaderGeschäftspartner) + ";";
				if(WriteLieferadresseStraße)
					header = header + Sprachtools.TranslateVar(HeaderLieferadresseStraße) + ";";
				if(WriteLieferadresseOrt)
					header = header + Sprachtools.TranslateVar(HeaderLieferadresseOrt) + ";";
				if(WriteLieferadresseLand)
					header = header + Sprachtools.TranslateVar(HeaderLieferadresseLand) + ";";
				if(WriteMandant)
					header = header + Sprachtools.TranslateVar(HeaderMandant) + ";";
				if(WriteBearbeiter)
					header = header + Sprachtools.TranslateVar(HeaderBearbeiter) + ";";
				return header.Substring(0, header.Length - 1);
			}
		}

		/// <summary>
		/// Texte gehen durch ReplaceInvalidChars; Zahlen, Datumsangaben und J/N stehen unverändert.
		/// </summary>
		override public string Row
		{
			get{
				string row = RowID + ";";
				if(WriteBelegTyp)
					row = row + ReplaceInvalidChars(RowBelegTyp) + ";";
				if(WriteBelegnummer)
					row = row + RowBelegnummer + ";";
				if(WriteBezahlt)
					row = row + RowBezahlt + ";";
				if(WriteVerbucht)
					row = row + RowVerbucht + ";";
				if(WriteArtikelnummer)
					row = row + ReplaceInvalidChars(RowArtikelnummer) + ";";
				if(WriteBezeichnung1)
					row = row + ReplaceInvalidChars(RowBezeichnung1) + ";";
				if(WriteBezeichnung2)
					row = row + ReplaceInvalidChars(RowBezeichnung2) + ";";
				if(WriteMenge)
					row = row + ReplaceInvalidChars(RowMenge) + ";";
				if(WriteGesamtpreis)
					row = row + RowGesamtpreis + ";";
				if(WriteAnteilSteuer)
					row = row + RowAnteilSteuer + ";";
				if(WriteSteuerschlüssel)
					row = row + ReplaceInvalidChars(RowSteuerschlüssel) + ";";
				if(WriteKonto)
					row = row + ReplaceInvalidChars(RowKonto) + ";";
				if(WriteKostenstelle)
					row = row + ReplaceInvalidChars(RowKostenstelle) + ";";
				if(WriteKostenträger)
					row = row + ReplaceInvalidChars(RowKostenträger) + ";";
				if(WriteEinzelpreis)
					row = row + RowEinzelpreis + ";";
				if(WriteRabatt)
					row = row + RowRabatt + ";";
				if(WriteLieferdatum)
					row = row + RowLieferdatum + ";";
				if(WriteBelegdatum)
					row = row + RowBelegdatum + ";";
				if(WriteGeschäftspartner)
					row = row + ReplaceInvalidChars(RowGeschäftspartner) + ";";
				if(WriteLieferadresseStraße)
					row = row + ReplaceInvalidChars(RowLieferadresseStraße) + ";";
				if(WriteLieferadresseOrt)
					row = row + ReplaceInvalidChars(RowLieferadresseOrt) + ";";
				if(WriteLieferadresseLand)
					row = row + ReplaceInvalidChars(RowLieferadresseLand) + ";";
				if(WriteMandant)
					row = row + ReplaceInvalidChars(RowMandant) + ";";
				if(WriteBearbeiter)
					row = row + ReplaceInvalidChars(RowBearbeiter) + ";";
				return row.Substring(0, row.Length - 1);
			}
		}

		override public void ResetValues()
		{
			RowID = "";
			RowBelegTyp = "";
			RowBelegnummer = "";
			RowBezahlt = "";
			RowVerbucht = "";
			RowArtikelnummer = "";
			RowBezeichnung1 = "";
			RowBezeichnung2 = "";
			RowMenge = "";
			RowGesamtpreis = "";
			RowAnteilSteuer = "";
			RowSteuerschlüssel = "";
			RowKonto = "";
			RowKostenstelle = "";
			RowKostenträger = "";
			RowEinzelpreis = "";
			RowRabatt = "";
			RowLieferdatum = "";
			RowBelegdatum = "";
			RowGeschäftspartner = "";
			RowLieferadresseStraße = "";
			RowLieferadresseOrt = "";
			RowLieferadresseLand = "";
			RowMandant = "";
			RowBearbeiter = "";
		}

		/// <summary>
		/// Die abwählbaren Spalten (ohne die laufende Nummer), übersetzt und angehakt; gesetzt schaltet jede
		/// Spalte nach ihrem Haken (Text wie die Konstanten).
		/// </summary>
		override public ICollection ListViewItems
		{
			get{
				ArrayList Items = new ArrayList();
				// Every column is offered, checked where it is written, so that a column turned off
				// can be turned on again.
				string[] Heads = new string[]{HeaderID, HeaderBelegTyp, HeaderBelegnummer, HeaderBezahlt, HeaderVerbucht,
					HeaderArtikelnummer, HeaderBezeichnung1, HeaderBezeichnung2, HeaderMenge, HeaderGesamtpreis, HeaderAnteilSteuer,
					HeaderSteuerschlüssel, HeaderKonto, HeaderKostenstelle, HeaderKostenträger, HeaderEinzelpreis, HeaderRabatt,
					HeaderLieferdatum, HeaderBelegdatum, HeaderGeschäftspartner, HeaderLieferadresseStraße, HeaderLieferadresseOrt,
					HeaderLieferadresseLand, HeaderMandant, HeaderBearbeiter};
				bool[] Write = new bool[]{true, WriteBelegTyp, WriteBelegnummer, WriteBezahlt, WriteVerbucht,
					WriteArtikelnummer, WriteBezeichnung1, WriteBezeichnung2, WriteMenge, WriteGesamtpreis, WriteAnteilSteuer,
					WriteSteuerschlüssel, WriteKonto, WriteKostenstelle, WriteKostenträger, WriteEinzelpreis, WriteRabatt,
					WriteLieferdatum, WriteBelegdatum, WriteGeschäftspartner, WriteLieferadresseStraße, WriteLieferadresseOrt,
					WriteLieferadresseLand, WriteMandant, WriteBearbeiter};
				for(int i = 1; i < Heads.Length; i++){
					ListViewItem Item = new ListViewItem(new string[1]);
					Item.SubItems[0].Text = Heads[i];
					Item.Checked = Write[i];
					Items.Add(Item);
				}
				return Items;
			}
			set{
				foreach(ListViewItem Item in value){
					if(Item.Text == Sprachtools.TranslateVar(HeaderBelegTyp))
						WriteBelegTyp = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderBelegnummer))
						WriteBelegnummer = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderBezahlt))
						WriteBezahlt = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderVerbucht))
						WriteVerbucht = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderArtikelnummer))
						WriteArtikelnummer = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderBezeichnung1))
						WriteBezeichnung1 = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderBezeichnung2))
						WriteBezeichnung2 = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderMenge))
						WriteMenge = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderGesamtpreis))
						WriteGesamtpreis = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderAnteilSteuer))
						WriteAnteilSteuer = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderSteuerschlüssel))
						WriteSteuerschlüssel = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderKonto))
						WriteKonto = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderKostenstelle))
						WriteKostenstelle = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderKostenträger))
						WriteKostenträger = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderEinzelpreis))
						WriteEinzelpreis = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderRabatt))
						WriteRabatt = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderLieferdatum))
						WriteLieferdatum = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderBelegdatum))
						WriteBelegdatum = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderGeschäftspartner))
						WriteGeschäftspartner = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderLieferadresseStraße))
						WriteLieferadresseStraße = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderLieferadresseOrt))
						WriteLieferadresseOrt = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderLieferadresseLand))
						WriteLieferadresseLand = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderMandant))
						WriteMandant = Item.Checked;
					else if(Item.Text == Sprachtools.TranslateVar(HeaderBearbeiter))
						WriteBearbeiter = Item.Checked;
				}
			}
		}
	}
}
