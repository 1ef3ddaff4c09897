using System;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Dal.Schema;

namespace ProjektModul
{
	/// <summary>
	/// Ein Projekt (Tabelle projekte): Nummer, Bezeichnung, Beschreibung, Text, Start- und
	/// Abschlussdatum, Sollstunden, Status, Sperre und der Bearbeiter (personal.PersID).
	/// Wird vor dem Bearbeiten gesperrt (ZephirLockableDatenklasse).
	/// </summary>
	public partial class Projekt : ZephirLockableDatenklasse, IProjekt
	{
		private readonly ProjekteTable table = Tables.Projekte;

		private string nummer = "";
		private string bezeichnung = "";
		private string beschreibung = "";
		private string text = "";
		private ZephirDate start;
		private ZephirDate abschluss;
		private decimal sollstunden;
		private bool gesperrt;
		private StatusTyp status = StatusTyp.offen;
		private int bearbeiterID;
		private int bezeichnungID;

		/// <summary>
		/// Ein neues Projekt; es bekommt seine ID beim ersten Speichern.
		/// </summary>
		public Projekt()
			: base()
		{
		}

		/// <summary>
		/// Lädt das Projekt "ProjektID"; wirft ZephirRecordNotFoundException, wenn es fehlt.
		/// </summary>
		public Projekt(int ProjektID)
			: base(ProjektID)
		{
		}

		/// <summary>
		/// Sucht das Projekt mit der Nummer; wirft eine ApplicationException, wenn keines diese
		/// Nummer hat (die Auswahl behält dann den eingegebenen Text zur Prüfung).
		/// </summary>
		public static Projekt GetProjektbyNumber(User User, string Nummer)
		{
			string id = User.Datenbankverbindung.gettext("SELECT ProjektID FROM projekte WHERE Nummer=?", new Parameter("Nummer", Nummer));
			if (string.IsNullOrEmpty(id))
				throw new ApplicationException(Sprachtools.Translate("Das Projekt '{0}' wurde nicht gefunden.", Nummer));
			return new Projekt(int.Parse(id));
		}

		/// <summary>
		/// true, wenn "Andere" dasselbe Projekt ist (gleiche ID); false für null.
		/// </summary>
		public bool Vergleich(Projekt Andere)
		{
			return Andere != null && Andere.ID == this.ID;
		}

		public string Nummer
		{
			get { return nummer; }
			set { nummer = value ?? ""; SetModified(); }
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value ?? ""; SetModified(); }
		}

		public string Beschreibung
		{
			get { return beschreibung; }
			set { beschreibung = value ?? ""; SetModified(); }
		}

		/// <summary>
		/// Der freie Text zum Projekt.
		/// </summary>
		public string Text
		{
			get { return text; }
			set { text = value ?? ""; SetModified(); }
		}

		/// <summary>
		/// Beginn des Projekts; null, wenn keiner eingetragen ist.
		/// </summary>
		public ZephirDate Start
		{
			get { return start; }
			set { start = value; SetModified(); }
		}

		/// <summary>
		/// Abschluss des Projekts; null, wenn keiner eingetragen ist.
		/// </summary>
		public ZephirDate Abschluss
		{
			get { return abschluss; }
			set { abschluss = value; SetModified(); }
		}

		public decimal Sollstunden
		{
			get { return sollstunden; }
			set { sollstunden = value; SetModified(); }
		}

		public bool Gesperrt
		{
			get { return gesperrt; }
			set { gesperrt = value; SetModified(); }
		}

		public StatusTyp Status
		{
			get { return status; }
			set { status = value ?? StatusTyp.offen; SetModified(); }
		}

		/// <summary>
		/// personal.PersID des Bearbeiters; 0, wenn keiner eingetragen ist.
		/// </summary>
		public int BearbeiterID
		{
			get { return bearbeiterID; }
			set { bearbeiterID = value; SetModified(); }
		}

		/// <summary>
		/// Die Übersetzungen der Bezeichnung (projekte.aBezeichnungID); null, wenn es keine gibt.
		/// </summary>
		public MehrsprachenText BezeichnungSprachText
		{
			get { return bezeichnungID > 0 ? new MehrsprachenText(bezeichnungID) : null; }
		}

		public override string ToString()
		{
			return nummer + " " + bezeichnung;
		}

		#region ZephirDatenklasse

		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = table;
			parms.EntityBezeichnung = Sprachtools.Translate("Projekt");
			parms.EntityGeschlecht = Geschlecht.Sächlich;
		}

		protected override void LoadFields(IDataReaderEx rd)
		{
			nummer = rd.GetNullsafeString(table.Nummer.ColumnName);
			bezeichnung = rd.GetNullsafeString(table.aBezeichnung.ColumnName);
			beschreibung = rd.GetNullsafeString(table.aBeschreibung.ColumnName);
			text = rd.GetNullsafeString(table.aText.ColumnName);
			start = rd.GetZephirDate(table.dateStart.ColumnName);
			abschluss = rd.GetZephirDate(table.dateAbschluss.ColumnName);
			sollstunden = rd.GetNullsafeDecimal(table.fpSollstunden.ColumnName);
			gesperrt = rd.GetNullsafeBoolean(table.bSperre.ColumnName);
			status = StatusTyp.GetByID(rd.GetNullsafeInt(table.eStatus.ColumnName)) ?? StatusTyp.offen;
			bearbeiterID = rd.GetNullsafeInt(table.BearbeiterID.ColumnName);
			int.TryParse(rd.GetNullsafeString(table.aBezeichnungID.ColumnName), out bezeichnungID);
		}

		protected override Parameter[] GetSaveFields()
		{
			return new Parameter[] {
				new Parameter(table.Nummer, nummer),
				new Parameter(table.aBezeichnung, bezeichnung),
				new Parameter(table.aBeschreibung, beschreibung),
				new Parameter(table.aText, text),
				new Parameter(table.dateStart, start == null ? null : start.Date),
				new Parameter(table.dateAbschluss, abschluss == null ? null : abschluss.Date),
				new Parameter(table.fpSollstunden, sollstunden),
				new Parameter(table.bSperre, gesperrt),
				new Parameter(table.eStatus, status.ID),
				new Parameter(table.BearbeiterID, bearbeiterID == 0 ? null : bearbeiterID) };
		}

		/// <summary>
		/// Nummer und Bezeichnung müssen gesetzt sein, die Nummer ist eine ganze Zahl (projekte.Nummer) und darf kein
		/// anderes Projekt haben.
		/// </summary>
		protected override void ValidateBeforeSave()
		{
			if (nummer.Trim() == "")
				throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie eine Projektnummer ein."));
			if (!int.TryParse(nummer.Trim(), out _))
				throw new ApplicationException(Sprachtools.Translate("Die Projektnummer muss eine ganze Zahl sein."));
			if (bezeichnung.Trim() == "")
				throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie eine Bezeichnung ein."));
			string andere = Db.gettext("SELECT ProjektID FROM projekte WHERE Nummer=? AND ProjektID<>?",
				new Parameter("Nummer", nummer), new Parameter("ProjektID", ID));
			if (!string.IsNullOrEmpty(andere))
				throw new ApplicationException(Sprachtools.Translate("Die Projektnummer '{0}' ist bereits vergeben.", nummer));
		}

		#endregion
	}
}
