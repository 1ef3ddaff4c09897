using System;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using CallaTia;

namespace WindowsControlLibrary.Logging
{
	/// <summary>
	/// Objekt für einen History-Eintrag
	/// </summary>
	public class HistoryObjekt
	{
		private System.DateTime aenderDate;
		/// <summary>
		/// der Datensatz
		/// </summary>
		public IDatensatz Datensatz;

		/// <summary>
		/// der alte Wert
		/// </summary>
		public object OldValue;
		/// <summary>
		/// der neue Wert
		/// </summary>
		public object NewValue;
		/// <summary>
		/// der Feldname
		/// </summary>
		public string Feldname;
		/// <summary>
		/// die Datensatz-Nummer
		/// </summary>
		public string Nummer;
		/// <summary>
		/// die Datensatz-Bezeichnung
		/// </summary>
		public string Bezeichnung;
		/// <summary>
		/// die Tabelle
		/// </summary>
		public HistoryTables Tabelle;
		/// <summary>
		/// der Grund
		/// </summary>
		public LogReason LogReason;
		/// <summary>
		/// der Benutzer
		/// </summary>
		public string UserName;

		/// <summary>
		/// das Änderungsdatum
		/// </summary>
		public System.DateTime DatumÄnderung
		{
			get
			{
				return aenderDate;
			}
			set
			{
				aenderDate = value;
			}
		}
		

		/// <summary>
		/// soll die Nummer und die Bezeichnung gespeichert werden?
		/// </summary>
		public bool SaveNrBez = true;

		/// <summary>
		/// von wo kopiert
		/// </summary>
		public string CopyFrom = "";

		/// <summary>
		/// konstruktor
		/// </summary>
		/// <param name="ds">der Datensatz</param>
		/// <param name="table">die Tabelle</param>
		public HistoryObjekt(IDatensatz ds, HistoryTables table)
		{
			Tabelle = table;
			Datensatz = ds;
		}

		/// <summary>
		/// in die history schreiben
		/// </summary>
		public void Save()
		{
			// Without a record nothing is written.
			if(Datensatz!=null)
			{
				String oldValueString = "";
				String newValueString = "";
				String logReason = "";

				if (OldValue != null) 
					oldValueString = OldValue.ToString();
				if (NewValue != null) 
					newValueString = NewValue.ToString();

				// The leading space is needed because History joins the parts without separators.
				if (LogReason == LogReason.wurdeAngelegt) 
					logReason = " wurde angelegt";
				else if (LogReason == LogReason.wurdeGelöscht)
					logReason = " wurde gelöscht";
				else 
					logReason = " wurde verändert";

				try 
				{
					// Only the copy variant adds the "als Kopie von" part to the note.
					if (CopyFrom == "") 
					{
						if (SaveNrBez)	
							History.SaveLogInfo(oldValueString, newValueString, logReason, Nummer, Bezeichnung, Feldname, Datensatz, Tabelle);
						else 
							History.SaveLogInfo(oldValueString, newValueString, logReason, "", "", Feldname, Datensatz, Tabelle);
					}
					else 
					{
						if (SaveNrBez)	
							History.SaveLogInfo(oldValueString, newValueString, logReason, Nummer, Bezeichnung, Feldname, Datensatz, Tabelle, CopyFrom);
						else 
							History.SaveLogInfo(oldValueString, newValueString, logReason, "", "", Feldname, Datensatz, Tabelle, CopyFrom);

						// CopyFrom is cleared after use so a later Save on the same object is
						// logged as a normal change.
						CopyFrom = "";
					}
				}
				catch (Exception) 
				{
				}
			}
		}
	}
}
