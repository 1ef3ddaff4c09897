using System.Collections;
using System.Data;
using Import.DataSetKlassen.FiBu;
using Import.DataSetKlassen.Personal;
using Import.DataSetKlassen.PPS;
using Import.DataSetKlassen.Stammdaten;
using Import.DataSetKlassen.WaWi;

namespace Benutzerimport.Base
{
	/// <summary>
	/// Die Zielfelder (Zephir-Ansicht) eines Importtyps: die Spalten der Tabelle des Import-DataSet, in die die Importklasse
	/// des Typs sammelt, in ihrer Reihenfolge. Der Index eines Feldes ist der ZielIndex einer Zuordnung; die Importklassen
	/// schreiben den Feldinhalt in die Spalte dieses Index.
	/// </summary>
	public static class ZephirSpalten
	{
		private static ArrayList felder = new ArrayList();
		private static ArrayList typen = new ArrayList();

		/// <summary>
		/// Die Feldnamen des zuletzt geladenen Importtyps.
		/// </summary>
		public static ArrayList Felder
		{
			get { return felder; }
		}

		/// <summary>
		/// Die Datentypen (Name des .NET-Typs der Spalte) zu Felder, Index für Index.
		/// </summary>
		public static ArrayList Typen
		{
			get { return typen; }
		}

		/// <summary>
		/// Lädt Felder und Typen des Importtyps; für einen Typ ohne Tabelle (die Gruppen PPSTypen, FiBuTypen …) bleiben sie leer.
		/// </summary>
		public static void GetZephirFelderUndTypen(ImportTyp typ)
		{
			felder = new ArrayList();
			typen = new ArrayList();
			DataTable tabelle = Tabelle(typ);
			if (tabelle == null)
				return;
			foreach (DataColumn spalte in tabelle.Columns)
			{
				felder.Add(spalte.ColumnName);
				typen.Add(spalte.DataType.Name);
			}
		}

		/// <summary>
		/// Die Tabelle, in die die Importklasse des Typs ihre Datensätze sammelt (null für die Gruppen).
		/// </summary>
		public static DataTable Tabelle(ImportTyp typ)
		{
			switch (typ)
			{
				case ImportTyp.Werkzeuge: return new PPSDataSet().Werkzeug;
				case ImportTyp.Maschinen: return new PPSDataSet().Maschine;
				case ImportTyp.Arbeitsgänge: return new PPSDataSet().Arbeitsgang;
				case ImportTyp.Kostenstellen: return new FiBuDataSet().Kostenstelle;
				case ImportTyp.Sachkonten: return new FiBuDataSet().Sachkonto;
				case ImportTyp.Steuerschlüssel: return new FiBuDataSet().Steuerschlüssel;
				case ImportTyp.Zahlungsbedingungen: return new FiBuDataSet().Zahlungsbedingung;
				case ImportTyp.Orte: return new StammdatenDataSet().Ort;
				case ImportTyp.Kontaktadressen: return new StammdatenDataSet().Kontaktadressen;
				case ImportTyp.Rohstoffpreise: return new StammdatenDataSet().Rohstoffpreis;
				case ImportTyp.Termine: return new StammdatenDataSet().Termine;
				case ImportTyp.Personal: return new PersonalDataSet().Personal;
				case ImportTyp.Kunden: return new WaWiDataSet().Kunden;
				case ImportTyp.Lieferanten: return new WaWiDataSet().Lieferanten;
				case ImportTyp.Ansprechpartner: return new WaWiDataSet().Ansprechpartner;
				case ImportTyp.Projekte: return new WaWiDataSet().Projekte;
				case ImportTyp.Artikel: return new WaWiDataSet().Artikel;
				case ImportTyp.Belege: return new WaWiDataSet().Belege;
				case ImportTyp.Belegpositionen: return new WaWiDataSet().Belegpositionen;
				case ImportTyp.Stücklisten: return new WaWiDataSet().Stücklisten;
				case ImportTyp.Stücklistenpositionen: return new WaWiDataSet().StücklistenPositionen;
				case ImportTyp.Katalogartikelstücklistenpositionen: return new WaWiDataSet().KatalogartikelStücklistenPositionen;
				case ImportTyp.Katalogartikelpreise: return new WaWiDataSet().Katalogartikelpreise;
				case ImportTyp.BankverbindungenGP: return new WaWiDataSet().Bankverbindungen;
				case ImportTyp.Artikeltext: return new WaWiDataSet().Artikeltext;
				case ImportTyp.Lager: return new WaWiDataSet().Lager;
				case ImportTyp.Katalogartikel: return new WaWiDataSet().Katalogartikel;
				case ImportTyp.Artikelpreise: return new WaWiDataSet().Artikelpreise;
				case ImportTyp.Folgeartikel: return new WaWiDataSet().Folgeartikel;
				default: return null;
			}
		}
	}
}
