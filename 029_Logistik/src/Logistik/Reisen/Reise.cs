/*
 * Holds a trip record with a number, a name and an Aufschlag date, stored in the Fahrtenbuchreise
 * table. It plugs into its base class by overriding hooks that give the table and entity naming,
 * the columns to write and how to fill fields from a reader. Nummer and ReiseName refuse the empty
 * string when set through their properties.
 */
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace Logistik.Reisen
{
	public class Reise : ZephirLockableDatenklasse
	{
		/// <summary>
		/// The Aufschlag date starts as a MinValue ZephirDate rather than null.
		/// </summary>
		public Reise(User User) : base()
		{
			this.aufschlag = new ZephirDate(DateTime.MinValue);
		}

		/// <summary>
		/// Aufschlag stays null here until LoadFields assigns it.
		/// </summary>
		public Reise(User User, int ID) : base(ID)
		{
		}

		public ZephirDate Aufschlag
		{
			get
			{
				return this.aufschlag;
			}
			set
			{
				this.aufschlag = value;
			}
		}

		public string Nummer
		{
			get
			{
				return this.nummer;
			}
			// Only the exact empty string is rejected, so null and whitespace are accepted.
			set
			{
				if (value != "")
				{
					this.nummer = value;
					return;
				}
				throw new ArgumentException(Sprachtools.Translate("Die Reise braucht eine Nummer."));
			}
		}

		public string ReiseName
		{
			get
			{
				return this.reiseName;
			}
			// Same rule as Nummer: only the empty string throws.
			set
			{
				if (value != "")
				{
					this.reiseName = value;
					return;
				}
				throw new ArgumentException(Sprachtools.Translate("Die Reise braucht einen Namen."));
			}
		}

		protected override void CreateEntityParameter(EntityParams Parms)
		{
			Parms.Tabelle = Fenvito.Dal.Schema.Tables.Fahrtenbuchreise;
			Parms.EntityBezeichnung = "Reise";
			Parms.EntityGeschlecht = Geschlecht.Femininum;
		}

		protected override DatabaseLibrary.Parameter[] GetSaveFields()
		{
			Parameter[] result = new Parameter[]
			{
				new Parameter(this.table.aNummer, this.nummer),
				new Parameter(this.table.aReiseName, this.reiseName),
				new Parameter(this.table.DatetimeAufschlag, this.aufschlag)
			};
			return result;
		}

		/// <summary>
		/// This writes the fields directly, bypassing the setters, so empty values read from the
		/// database load without an exception.
		/// </summary>
		protected override void LoadFields(IDataReaderEx RD)
		{
			this.reiseName = RD.GetString(this.table.aReiseName.ColumnName);
			this.nummer = RD.GetString(this.table.aNummer.ColumnName);
			this.aufschlag = RD.GetZephirDate(this.table.DatetimeAufschlag.ColumnName);
		}

		protected override void ValidateBeforeSave()
		{
		}

		private ZephirDate aufschlag;

		private DB_Connection dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;

		private Fenvito.Dal.Schema.FahrtenbuchreiseTable table = Fenvito.Dal.Schema.Tables.Fahrtenbuchreise;

		private Fenvito.Dal.Schema.FahrtenbuchreisezuordnungTable reizutab = Fenvito.Dal.Schema.Tables.Fahrtenbuchreisezuordnung;

		/// <summary>
		/// Starts empty, a value the Nummer setter itself would refuse.
		/// </summary>
		private string nummer = "";

		private string reiseName = "";
	}
}
