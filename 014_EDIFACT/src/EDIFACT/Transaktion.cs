/*
 * Maps one row of the EDIFACT transaction table onto a lockable data object: number, description,
 * creation and export dates, a one-character status, profile, customer, file name, the interchange
 * bytes and a log. CreateEntityParameter names the table for the base class, LoadFields copies a
 * reader row into the fields and GetSaveFields returns the values to write, all using the shared
 * table field. The record id is read on load but is not among the saved values. Export date and
 * interchange are optional on load: a null column leaves the field as it was.
 */
using System;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using DatabaseLibrary.Dal;
using Fenvito.Dal.Schema;

namespace EDIFACT
{
	/// <summary>
	/// Zusammenfassung für Transaktion.
	/// </summary>
	public class Transaktion : ZephirLockableDatenklasse
	{
		#region Attribute
		private int taID;
		private string nummer;
		private string bezeichnung;
		private ZephirDate erstellDatum;
		private ZephirDate exportDatum;
		private char status;
		private int profilID;
		private string kundenID;
		private byte[] interchange;
		private string log;
		/// <summary>
		/// Schema of the transaction table, shared by LoadFields and GetSaveFields for every column
		/// name.
		/// </summary>
		Fenvito.Dal.Schema.EdifacttransaktionenTable table = Fenvito.Dal.Schema.Tables.Edifacttransaktionen;
		/// <summary>
		/// Starts as an empty string, so a new transaction carries a file name value even if none
		/// is set.
		/// </summary>
		private string dateiName="";
		#endregion

		#region Konstruktoren
		public Transaktion()
		{
		}

		public Transaktion(int id) : base(id)
		{
		}
		#endregion

		#region Eigenschaften
		public int TransaktionenID
		{
			get
			{
				return this.taID;
			}
			set
			{
				this.taID=value;
			}
		}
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
		public string Bezeichnung
		{
			get
			{
				return this.bezeichnung;
			}
			set
			{
				this.bezeichnung=value;
			}
		}
		public ZephirDate ErstellDatum
		{
			get
			{
				return this.erstellDatum;
			}
			set
			{
				this.erstellDatum=value;
			}
		}
		public ZephirDate ExportDatum
		{
			get
			{
				return this.exportDatum;
			}
			set
			{
				this.exportDatum=value;
			}
		}
		public char Status
		{
			get
			{
				return this.status;
			}
			set
			{
				this.status=value;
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
		public string KundenID
		{
			get
			{
				return this.kundenID;
			}
			set
			{
				this.kundenID=value;
			}
		}
		public string DateiName
		{
			get
			{
				return this.dateiName;
			}
			set
			{
				this.dateiName=value;
			}
		}
		public byte[] Interchange
		{
			get
			{
				return this.interchange;
			}
			set
			{
				this.interchange=value;
			}
		}
		public string Log
		{
			get
			{
				return this.log;
			}
			set
			{
				this.log=value;
			}
		}
		#endregion

		#region abstrakte Methoden & virtuelle überschreiben
		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle    = Fenvito.Dal.Schema.Tables.Edifacttransaktionen;
			parms.EntityBezeichnung = "Transaktion";
			parms.EntityGeschlecht = Geschlecht.Femininum;
		}
		/// <summary>
		/// Die namenstypischen Werte zum sichern liefern.
		/// </summary>
		/// <returns></returns>
		protected override Parameter[] GetSaveFields()
		{
			// Ten values, each a column paired with its property; the id column is not among them.
			return new Parameter[] 
			{
				new Parameter(table.aNummer, Nummer),
				new Parameter(table.aBezeichnung, Bezeichnung),
				new Parameter(table.dateErstelldatum, ErstellDatum),
				new Parameter(table.dateExportdatum, ExportDatum),
				new Parameter(table.aStatus, Status),
				new Parameter(table.Profil, ProfilID),
				new Parameter(table.Kunde, KundenID),
				new Parameter(table.aDateiname, DateiName),
				new Parameter(table.bLobinterchange, Interchange),
				new Parameter(table.aLog, Log),
				// VersionHash is not written here: it holds the record's lock and version (DataRowLocker); the table's hash
				// code written there took the lock away and, when negative, made the version update overflow the column.
			};
		}

		/// <summary>
		/// Bevor der Datensatz gesichert wird sollte an dieser Methode
		/// noch ein paar Prüfungen stattfinden, ob die Daten insgesamt
		/// stimmig sind.
		/// Es sollte hier keine Logik implementiert werden, sondern nur
		/// Prüfungen.
		/// </summary>
		protected override void ValidateBeforeSave()
		{
			// Adds no checks of its own; only the base class validation runs.
			base.ValidateBeforeSave ();
		}
		protected override void LoadFields(IDataReaderEx rd)
		{
			this.taID = rd.GetInt32(table.EdifacttransaktionenID.ColumnName);
			this.nummer = rd.GetString(table.aNummer.ColumnName);
			this.bezeichnung = rd.GetString(table.aBezeichnung.ColumnName);
			this.dateiName = rd.GetString(table.aDateiname.ColumnName);
			// The creation date is read without a null check, so the column is expected to hold a
			// value.
			this.erstellDatum = (ZephirDate) rd.GetDateTime(table.dateErstelldatum.ColumnName);
			if(!rd.IsDBNull(table.dateExportdatum.ColumnName))this.exportDatum = (ZephirDate) rd.GetDateTime(table.dateExportdatum.ColumnName);
			this.kundenID = rd.GetString(table.Kunde.ColumnName);
			this.profilID = rd.GetInt32(table.Profil.ColumnName);
			// Status is a single character, read with GetChar and saved back as a char.
			this.status = rd.GetChar(table.aStatus.ColumnName);
			this.log = rd.GetString(table.aLog.ColumnName);
			// Interchange is loaded only when the column is not null; otherwise the field keeps
			// its previous contents.
			if(!rd.IsDBNull(table.bLobinterchange.ColumnName))
			{
				// The using block disposes the StreamReader and with it the blob stream; the bytes
				// come from BaseStream directly and are not decoded as text.
				using(System.IO.StreamReader str = new System.IO.StreamReader(rd.GetStream(table.bLobinterchange.ColumnName)))
				{
					// An empty stream leaves interchange unchanged.
					if(str.BaseStream.Length>0)
					{
						this.interchange = new byte[(int)str.BaseStream.Length-1];
						str.BaseStream.Read(interchange,0,(int)str.BaseStream.Length-1);
					}
				}
			}

		}


		#endregion
	}
}
