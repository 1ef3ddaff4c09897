/*
 * Represents one projektressourcen row: an assignment of a staff member or temporary worker to a
 * project and/or task, with target hours. Related project, task and employee objects are loaded
 * lazily from stored IDs, and setting them updates those IDs. LoadFields and GetSaveFields map the
 * IDs and target hours to the table columns, ValidateBeforeSave enforces the assignment rules, and
 * IstStunden sums booked hours with a fresh query on every read.
 */
using System;
using System.Data;
using WindowsControlLibrary.Interfaces;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using PersonalModul.Mitarbeiter;


namespace PersonalModul.Projektstunden
{
	public class Ressource : WindowsControlLibrary.Base.ZephirDatenklasse
	{
		/// <summary>
		/// Builds the resource from the current reader row, taking its ProjektRessourcenID as the
		/// record ID.
		/// </summary>
		internal Ressource(DatabaseLibrary.IDataReaderEx RD)
			:base(null, RD, RD.GetInt32("ProjektRessourcenID"))
		{
		}

		/// <summary>
		/// Creates an unsaved resource; an employee must be set before saving or validation throws.
		/// </summary>
		public Ressource(int ProjektID, int AufgabenID)
			: base(null)
		{
			this.projektID = ProjektID;
			this.aufgabenID = AufgabenID;
		}

		private WindowsControlLibrary.Interfaces.IAufgabe aufgabe;
		public WindowsControlLibrary.Interfaces.IAufgabe Aufgabe
		{
			get
			{
				// Cached after the first successful load, and loaded only for a valid task ID; the
				// type is resolved by name from the project module.
				if(aufgabe == null && DatensatzToolkit.IsValidID(this.aufgabenID))
					aufgabe = (WindowsControlLibrary.Interfaces.IAufgabe)ObjectSupport.ObjectLoader(Dlls.ProjektModul,"ProjektModul.Aufgaben.Aufgabe", this.aufgabenID);
				return aufgabe;
			}
			set
			{
				this.aufgabe = value;
				// Keeps the stored ID in step with the object so GetSaveFields writes the new
				// task.
				this.aufgabenID = value.GetNullSafeID();
			}
		}

		private WindowsControlLibrary.Interfaces.IProjekt projekt;
		public WindowsControlLibrary.Interfaces.IProjekt Projekt
		{
			get
			{
				if(projekt == null && DatensatzToolkit.IsValidID(this.projektID))
					projekt = (WindowsControlLibrary.Interfaces.IProjekt)ObjectSupport.ObjectLoader(Dlls.ProjektModul,"ProjektModul.Projekt", this.projektID);
				return projekt;
			}
			set
			{
				this.projekt = value;
				this.projektID = value.GetNullSafeID();
			}
		}

		private IMitarbeiter mitarbeiter;
		public IMitarbeiter Mitarbeiter
		{
			get
			{
				if(mitarbeiter == null)
					mitarbeiter = MitarbeiterHelper.Laden(persID, leiharbeiterID);
				return mitarbeiter;					
			}
			set
			{
				mitarbeiter = value;
				if(value == null)
				{
					persID = 0;
					leiharbeiterID = 0;
					return;
				}
				// Only one ID stays set: a staff member clears leiharbeiterID, any other type
				// clears persID.
				if(value.MitarbeiterTyp == MitarbeiterTyp.Personal)
				{
					persID		= value.GetNullSafeID();
					leiharbeiterID = 0;  
				}
				else
				{
					persID		= 0;
					leiharbeiterID = value.GetNullSafeID();  
				}
			}
		}

		public decimal IstStunden
		{
			get
			{
				Fenvito.Dal.Schema.ProjektstundenTable tbl = Fenvito.Dal.Schema.Tables.Projektstunden;
				WindowsControlLibrary.Dal.SelectQuery query = new WindowsControlLibrary.Dal.SelectQuery();
				query.From(tbl);
				query.Select(query.Functions.Sum(tbl.fpStunden));
				// Sums fpStunden over all hour rows of this resource; an empty result, as when no
				// hours are booked, yields 0.
				query.Where(tbl.ProjektRessourcenID == base.ID);
				string val = User.Current.Datenbankverbindung.gettext(query.QueryString);
				if(val == null || val == "")
					return 0;
				return decimal.Parse(val);
			}
		}
		
		private decimal sollstunden;
		public decimal SollStunden
		{
			get
			{
				return sollstunden;
			}
			set
			{
				// LoadFields also goes through this setter, so a negative stored value throws
				// while loading.
				if(value < 0)
					throw new ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sollstunden dürfen nicht negativ sein."));
				sollstunden = value;
			}
		}

		Fenvito.Dal.Schema.ProjektressourcenTable t = Fenvito.Dal.Schema.Tables.Projektressourcen;
		protected override void  CreateEntityParameter(WindowsControlLibrary.Base.Helper.EntityParams Parms)
		{
			Parms.Tabelle				= t;
			Parms.EntityBezeichnung	= "Ressource";
			Parms.EntityGeschlecht	= WindowsControlLibrary.Base.Helper.Geschlecht.Weiblich;
		}

		private int aufgabenID;
		private int leiharbeiterID;
		private int persID;
		private int projektID;

		protected override DatabaseLibrary.Parameter[] GetSaveFields()
		{
			return new Parameter[]{new Parameter(t.fpSollstunden, SollStunden),
									  new Parameter(t.ProjektID, DB_Connection.NullsafeInt(projektID)),
									  new Parameter(t.AufgabenID, DB_Connection.NullsafeInt(this.aufgabenID)),
									  new Parameter(t.PersID, DB_Connection.NullsafeInt(this.persID)),
									  new Parameter(t.LeihArbID, DB_Connection.NullsafeInt(this.leiharbeiterID))};
		}

		protected override void  LoadFields(DatabaseLibrary.IDataReaderEx RD)
		{
			this.SollStunden		= RD.GetDecimal(t.fpSollstunden.ColumnName);
			
			this.projektID		= RD.GetNullsafeInt(t.ProjektID.ColumnName);
			this.aufgabenID		= RD.GetNullsafeInt(t.AufgabenID.ColumnName);
			this.persID			= RD.GetNullsafeInt(t.PersID.ColumnName);
			this.leiharbeiterID	= RD.GetNullsafeInt(t.LeihArbID.ColumnName);
		}

		protected override void ValidateBeforeSave()
		{
			// Exclusive rule: the validity of persID and leiharbeiterID must differ, so neither or
			// both set throws.
			if(DatensatzToolkit.IsValidID(this.persID) == DatensatzToolkit.IsValidID(this.leiharbeiterID))
				throw new ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Entweder persID oder leiharbeiterID müssen gesetzt sein (Exklusiv)"));
			// At least one of project and task must be valid; both may be set.
			if(!DatensatzToolkit.IsValidID(this.projektID) && !DatensatzToolkit.IsValidID(this.aufgabenID))
				throw new DatabaseLibrary.Base.ZephirIllegalOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Ressource muss mindestens einem Projekt oder einer Aufgabe zugeordnet sein."));

		}
	}

	
}
