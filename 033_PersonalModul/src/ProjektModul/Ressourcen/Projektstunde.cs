using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Base;
using System;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using Fenvito.Dal.Schema;

namespace ProjektModul.Ressourcen
{
	/// <summary>
	///  Stellt eine Projektstunde dar.
	/// </summary>
	public class Projektstunde : ZephirDatenklasse
	{
		/// <summary>
		/// Schema table shared by CreateEntityParameter, GetSaveFields and LoadFields, so column
		/// names stay consistent.
		/// </summary>
		Fenvito.Dal.Schema.ProjektstundenTable t = Fenvito.Dal.Schema.Tables.Projektstunden;

		#region Eigenschaften

		/// <summary>
		/// Liefert die Ressource, die die Stunde gearbeitet hat.
		/// </summary>
		public Ressource Ressource
		{
			get { return ressource; }
		}

		/// <summary>
		/// Gibt die Anzahl gearbeitete Stunden an.
		/// </summary>
		public decimal Stunden
		{
			get { return stunden; }
			set 
			{ 
				// Zero is rejected as well as negative values, so a new record holds 0 until it is
				// assigned.
				if (value<=0) 
				{
					throw new ArgumentException(Sprachtools.Translate("Stunden dürfen nicht null oder negativ sein."));
				}
				stunden = value; 			
			}
		}

		/// <summary>
		/// Bemerkungen zu der Projektstunde.
		/// </summary>
		public string Bemerkungen
		{
			get { return bemerkungen; }
			set 
			{ 
				// Null is rejected; an empty string is the default and is allowed.
				if (value==null) 
				{
					throw new ArgumentNullException(Sprachtools.Translate("value"));
				}
				bemerkungen = value;
			}
		}

		/// <summary>
		/// Das Datum, an dem die Projektstunden geleistet wurden.
		/// </summary>
		public DateTime Datum
		{
			get { return datum; }
			set 
			{ 
				// MinValue and MaxValue are refused so that unset sentinel dates are never saved.
				if (value==DateTime.MaxValue || value==DateTime.MinValue) 
				{
					throw new ArgumentOutOfRangeException(Sprachtools.Translate("value"));
				}
				datum = value;
			}
		}
		#endregion

		#region Member-Variablen

		/// <summary>
		/// Im Datum wird gespeichert, an welchem Datum die Projektstunden geleistet wurden.
		/// </summary>
		DateTime datum = User.Current.Datenbankverbindung.GetDate();
		decimal stunden;
		string bemerkungen="";
		Ressource ressource;
		#endregion

		/// <summary>
		/// Erzeugt eine neue Arbeitsstunde für die übergebene Ressource.
		/// </summary>
		/// <param name="ressource">Die Ressource, die die Stunden gearbeitet hat.</param>
		public Projektstunde(Ressource ressource) : base(null)
		{
			if (ressource==null) 
			{
				throw new ArgumentNullException(Sprachtools.Translate("ressource"));
			}
			this.ressource=ressource;
		}

		/// <summary>
		/// Initialisiert den Datensatz mit vorhandenen Daten.
		/// </summary>
		/// <param name="ressource">Die Ressource, die die Stunden gearbeitet hat.</param>
		/// <param name="rd">Ein offener IDataReader, der auf dem zu lesenden Datensatz steht.</param>
		internal Projektstunde(Ressource ressource, IDataReaderEx rd) : base(null, rd, rd.GetInt32("ProjektstundenID"))
		{
			if (ressource==null) 
			{
				throw new ArgumentNullException(Sprachtools.Translate("ressource"));
			}
			if (rd==null) 
			{
				throw new ArgumentNullException(Sprachtools.Translate("rd"));
			}
			this.ressource=ressource;
		}

		/// <summary>
		/// Gibt einige grundlegende Daten für die Datenbankbehandlung des Datensatzes weiter.
		/// </summary>
		/// <param name="parms">Ein Parameterobjekt, in das wir die Daten hineinschreiben können.</param>
		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = t;
			parms.EntityBezeichnung = "Projektstunde";
			parms.EntityGeschlecht=Geschlecht.MaennlichWeiblich;
		}

		/// <summary>
		/// Steuert dar Speichern der Daten.
		/// </summary>
		protected override Parameter[] GetSaveFields()
		{
			// The resource object itself is passed as the parameter value for the resource ID
			// column.
			return new Parameter[] 
			{ 
				new Parameter(t.aBemerkungen, Bemerkungen),
				new Parameter(t.dateDatum, Datum),
				new Parameter(t.fpStunden, Stunden),
				new Parameter(t.ProjektRessourcenID, ressource)
			};
		}

		/// <summary>
		/// Läd die Datenklasse aus dem übergebenen IDataReader.
		/// </summary>
		/// <param name="rd">Der IDataReader von dem die Daten gelesen werden.</param>
		protected override void LoadFields(IDataReaderEx rd)
		{
			// Bemerkungen and Datum go through their setters, so a null remark or a
			// MinValue/MaxValue date in the database makes loading throw.
			Bemerkungen = rd.GetString(t.aBemerkungen.ColumnName);
			Datum = rd.GetDateTime(t.dateDatum.ColumnName);
			// Assigned to the field directly, skipping the positive check, so stored zero or
			// negative hours still load.
			stunden = rd.GetDecimal(t.fpStunden.ColumnName);
		}

		/// <summary>
		/// Alle Prüfungen, die vor dem Speichern nur innerhalb dieser Klasse stattfinden, werden
		/// hier durchgeführt. Als Beispiel kann eine Wertebereichsprüfung der Daten verwendet werden.
		/// Mehrschichtige Prüfungen gehören aber thematisch in die Geschäftslogik und werden nicht
		/// hier definiert.
		/// </summary>
		protected override void ValidateBeforeSave()
		{
		}
	}
}
