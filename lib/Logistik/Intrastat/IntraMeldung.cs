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
	}
}
