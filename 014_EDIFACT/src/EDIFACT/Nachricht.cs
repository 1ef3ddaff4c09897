/*
 * Maps one row of the EDIFACT message table to an object with profile, transaction, object, number
 * and an optional group. CreateEntityParameter gives the base class its table and entity name;
 * LoadFields fills the fields from a reader and GetSaveFields supplies the values to store, both
 * through the shared table field. A group of -1 stands for no group: it is the initial value, and
 * it keeps the group column out of the saved values.
 */
using System;
using DatabaseLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using DatabaseLibrary.Dal;
using Fenvito.Dal.Schema;

namespace EDIFACT
{
	/// <summary>
	/// Zusammenfassung für Nachricht.
	/// </summary>
	public class Nachricht : ZephirDatenklasse
	{

		#region Attribute
		private int nachrichtenID;
		private int profilID;
		private int transaktionenID;

		public int Gruppe
		{
			get
			{
				return this.gruppe;
			}
			set
			{
				this.gruppe=value;
			}
		}
		private string objekt;
		public string Objekt
		{
			get
			{
				return this.objekt;
			}
			set
			{
				this.objekt=value;
			}
		}
		private string nummer;
		public string Nummer
		{
			get
			{
				return this.nummer;
			}
			set
			{
				this.nummer=value;
			}
		}
		/// <summary>
		/// Schema of the message table; LoadFields and GetSaveFields both take their column names
		/// from it.
		/// </summary>
		Fenvito.Dal.Schema.EdifactnachrichtenTable table = Fenvito.Dal.Schema.Tables.Edifactnachrichten;
		public int TransaktionenID
		{
			get
			{
				return this.transaktionenID;
			}
			set
			{
				this.transaktionenID=value;
			}
		}
		public int ProfilID
		{
			get
			{
				return this.profilID;
			}
			set
			{
				this.profilID=value;
			}
		}
		public int NachrichtenID
		{
			get
			{
				return this.nachrichtenID;
			}
			set
			{
				this.nachrichtenID=value;
			}
		}
		private int gruppe = -1;


		#endregion

		#region Konstruktoren


		public Nachricht(IDatensatz parent) : base(parent)
		{

		}

		public Nachricht(IDatensatz parent, int id) : base(parent, id)
		{
		}


		#endregion
		
		#region abstrakte Methoden implementieren
		
		/*
		 * Dies ist die einzige Methode, die überschrieben werden muss.
		 */
		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle    = Fenvito.Dal.Schema.Tables.Edifactnachrichten;
			parms.EntityBezeichnung = "Nachricht";
			parms.EntityGeschlecht = Geschlecht.Femininum;
		}

		#endregion

		#region virtuelle Methoden überschreiben
		/// <summary>
		/// Die namenstypischen Werte zum sichern liefern.
		/// </summary>
		/// <returns></returns>
		protected override Parameter[] GetSaveFields ()
		{
			// A set group is saved as a fifth value; with -1 the group column is left out
			// entirely, e.g. gruppe 3 yields five parameters and gruppe -1 yields four.
			if(this.gruppe!=-1)
			{
				return new Parameter[]
				{
					new Parameter(table.Profil, ProfilID),
					new Parameter(table.Transaktion, TransaktionenID),
					new Parameter(table.aObjekt, Objekt),
					new Parameter(table.Nummer, Nummer),
					new Parameter(table.Gruppe, this.gruppe)
				};
			}
			return new Parameter[]
			{
				new Parameter(table.Profil, ProfilID),
				new Parameter(table.Transaktion, TransaktionenID),
				new Parameter(table.aObjekt, Objekt),
				new Parameter(table.Nummer, Nummer)
			};
		}

		protected override void LoadFields(IDataReaderEx rd)
		{
			this.nachrichtenID = rd.GetInt32(table.EdifactnachrichtenID.ColumnName);
			this.transaktionenID = rd.GetInt32(table.Transaktion.ColumnName);
			this.profilID = rd.GetInt32(table.Profil.ColumnName);
			this.objekt = rd.GetString(table.aObjekt.ColumnName);
			this.nummer = rd.GetString(table.Nummer.ColumnName);
			// Group is nullable in the table: a null leaves gruppe at its current value, which for
			// a new object is -1.
			if(!rd.IsDBNull(table.Gruppe.ColumnName))this.gruppe = rd.GetInt32(table.Gruppe.ColumnName);

		}
		#endregion
	}
}
