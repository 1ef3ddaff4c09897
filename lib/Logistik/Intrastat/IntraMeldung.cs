using System;
using DatabaseLibrary;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Globalization;

namespace Logistik.Intrastat
{
	/// <summary>
	/// Eine Intrastat-Meldung (Tabelle intrastatmeldungen) für den Zeitraum von MeldungVon bis MeldungBis; ihre Positionen
	/// (IntraMeldPos) stehen in intrastatmeldungspositionen. Eine abgeschlossene Meldung wird nicht mehr geändert.
	/// </summary>
	public class IntraMeldung : ZephirLockableDatenklasse
	{
		private IntrastatmeldungenTable table = Tables.Intrastatmeldungen;
		private bool gespeichertAbgeschlossen;

		public IntraMeldung()
		{
			Datum = new ZephirDate(DateTime.Today);
			DateTime monat = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);
			MeldungVon = new ZephirDate(monat);
			MeldungBis = new ZephirDate(monat.AddMonths(1).AddDays(-1));
		}

		public IntraMeldung(int ID) : base(ID)
		{
		}

		public ZephirDate Datum { get; set; }
		public ZephirDate MeldungVon { get; set; }
		public ZephirDate MeldungBis { get; set; }
		public string Bemerkungen { get; set; } = "";
		public bool Abgeschlossen { get; set; }

		protected override void CreateEntityParameter(EntityParams Parms)
		{
			Parms.Tabelle = Tables.Intrastatmeldungen;
			Parms.EntityBezeichnung = "Intrastat-Meldung";
			Parms.EntityGeschlecht = Geschlecht.Femininum;
		}

		protected override Parameter[] GetSaveFields()
		{
			return new Parameter[] {
				new Parameter(table.Datum, Datum),
				new Parameter(table.dateMeldungVon, MeldungVon),
				new Parameter(table.dateMeldungBis, MeldungBis),
				new Parameter(table.aBemerkungen, Bemerkungen),
				new Parameter(table.bAbgeschlossen, Abgeschlossen)
			};
		}

		protected override void LoadFields(IDataReaderEx RD)
		{
			Datum = RD.GetZephirDate(table.Datum.ColumnName);
			MeldungVon = RD.GetZephirDate(table.dateMeldungVon.ColumnName);
			MeldungBis = RD.GetZephirDate(table.dateMeldungBis.ColumnName);
			Bemerkungen = RD.GetNullsafeString(table.aBemerkungen.ColumnName);
			Abgeschlossen = RD.GetBoolean(table.bAbgeschlossen.ColumnName);
			gespeichertAbgeschlossen = Abgeschlossen;
		}

		protected override void ValidateBeforeSave()
		{
			if (gespeichertAbgeschlossen)
				throw new ArgumentException(Sprachtools.Translate("Die Meldung ist abgeschlossen und kann nicht mehr geändert werden."));
			if (MeldungVon == null || MeldungBis == null || MeldungBis.CompareTo(MeldungVon) < 0)
				throw new ArgumentException(Sprachtools.Translate("Der Meldezeitraum ist ungültig."));
		}

		protected override void SaveAdditionalData()
		{
			gespeichertAbgeschlossen = Abgeschlossen;
		}

		/// <summary>Löscht die Meldung mit ihren Positionen.</summary>
		protected override void DeleteImpl()
		{
			Db.nonquery("DELETE FROM intrastatmeldungspositionen WHERE IntraMeldungsID=@id", new Parameter("id", ID));
			base.DeleteImpl();
		}

		/// <summary>
		/// Legt die Positionen (IntraMeldPos) der gespeicherten Meldung aus den noch nicht gemeldeten Positionen der
		/// Wareneingänge ihres Zeitraums an, deren Artikel eine Warennummer hat und deren Lieferanschrift in einem Land mit
		/// Intrastat-Kürzel liegt (Geschäftsart 11, Kauf), und merkt diese Positionen als gemeldet. Gibt ihre Zahl zurück.
		/// </summary>
		public int PositionenErzeugen()
		{
			if (IsNew || Abgeschlossen)
				throw new ArgumentException(Sprachtools.Translate("Positionen werden nur für eine gespeicherte, offene Meldung erzeugt."));
			ZephirDataTable zdt = new ZephirDataTable(Db, "SELECT 0 AS MeldungsPositionenID, 0 AS IntraMeldungsID, a.EinkaufArtikelPositionenID," +
				" e.BelegTyp, v.VariantenID, ba.aWarenNr AS aWarenNummer, a.aArtikelbezeichnungSprache AS aWarenBezeichnung," +
				" l.aIntrastatKrzZeichen AS aVersendungsBestimmungsLand, IFNULL(ul.aIntrastatKrzZeichen, '') AS aUrsprungsLand," +
				" '' AS aBestimmungsUrsprungsRegion, a.fpMenge * a.fpEinzelGewicht AS Eigenmasse, a.fpEinzelGewichtWE AS fpGewichtWE," +
				" a.fpMenge AS Menge, a.fpGesamtpreis AS RechnungsBetrag, a.fpGesamtpreis AS StatistischerWarenwert, 11 AS GeschaeftsArtNr," +
				" 0 AS InventurLagerBuchungID FROM einkaufartikelpositionen a JOIN einkaufbeleg e ON e.BelegID = a.BelegID" +
				" JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID = a.BestellungArtikelPositionenID" +
				" JOIN varianten v ON v.VariantenID = b.ArtikelID JOIN basisartikel ba ON ba.BasisArtikelID = v.BasisArtikelID" +
				" JOIN anschrift an ON an.AnschriftID = e.AnschriftID JOIN land l ON l.LandID = an.LandID LEFT JOIN land ul ON ul.LandID = ba.IntraLandID" +
				" WHERE e.BelegTyp = " + (int)WindowsControlLibrary.Belege.BelegTyp.Wareneingang + " AND a.bIntraGemeldet = 0 AND ba.aWarenNr <> ''" +
				" AND l.aIntrastatKrzZeichen <> '' AND e.dateErstellung >= " + DbTools.ValueToDBValue(MeldungVon.Date) +
				" AND e.dateErstellung < " + DbTools.ValueToDBValue(MeldungBis.Date.AddDays(1)) + " ORDER BY a.EinkaufArtikelPositionenID");
			foreach (System.Data.DataRow zeile in zdt.Rows)
			{
				IntraMeldPos pos = new IntraMeldPos(new ZephirDataRow(zdt, zeile), true, ID, true);
				Db.nonquery("UPDATE einkaufartikelpositionen SET bIntraGemeldet = 1 WHERE EinkaufArtikelPositionenID=@id", new Parameter("id", pos.Positionsschlüssel));
			}
			return zdt.Rows.Count;
		}
	}
}
