using System;
using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace FormularModul
{
	/// <summary>
	/// Ein Formular (Zeile der Tabelle formulare): Bezeichnung, Matchcode, Dateiname der Vorlage,
	/// Steuercodes und die komprimierte Vorlage selbst (blobDaten). Neu angelegt (ID 0) wird es beim
	/// Speichern eingefügt, sonst geändert.
	/// </summary>
	public class Formulare
	{
		private readonly Benutzerverwaltung.User user;
		private int id;
		private int formularGrpID;
		private string bezeichnung = "";
		private string matchcode = "";
		private string dateiname = "";
		private string formcode = "";
		private byte[] bild;
		private MehrsprachenText bezeichnungSprachText;

		public Formulare(Benutzerverwaltung.User user)
		{
			this.user = user;
		}

		/// <summary>Lädt das Formular mit der ID "FormularID".</summary>
		public Formulare(Benutzerverwaltung.User user, int FormularID)
			: this(user)
		{
			using (DataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
				"SELECT FormularID, FormularGrpID, aName, aMatchcode, aFilename, aFormCodes, blobDaten FROM formulare WHERE FormularID=@id",
				new Parameter("id", FormularID)))
			{
				if (!rd.Read())
					return;
				id = rd.GetNullsafeInt("FormularID");
				formularGrpID = rd.GetNullsafeInt("FormularGrpID");
				bezeichnung = rd.GetNullsafeString("aName");
				matchcode = rd.GetNullsafeString("aMatchcode");
				dateiname = rd.GetNullsafeString("aFilename");
				formcode = rd.GetNullsafeString("aFormCodes");
				bild = rd.GetBytes("blobDaten");
			}
		}

		/// <summary>Noch nicht gespeichert (ID 0).</summary>
		public bool IsNew
		{
			get { return id == 0; }
		}

		public int ID
		{
			get { return id; }
			set { id = value; }
		}

		public int FormularGrpID
		{
			get { return formularGrpID; }
			set { formularGrpID = value; }
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value ?? ""; }
		}

		/// <summary>Die Bezeichnung in den weiteren Sprachen (null, solange keine gepflegt ist).</summary>
		public MehrsprachenText BezeichnungSprachText
		{
			get { return bezeichnungSprachText; }
			set { bezeichnungSprachText = value; }
		}

		public string Matchcode
		{
			get { return matchcode; }
			set { matchcode = value ?? ""; }
		}

		/// <summary>Der Dateiname der Vorlage, aus der das Formular geladen wurde.</summary>
		public string Dateiname
		{
			get { return dateiname; }
			set { dateiname = value ?? ""; }
		}

		/// <summary>Die Steuercodes, die in der Vorlage gefunden wurden.</summary>
		public string Formcode
		{
			get { return formcode; }
			set { formcode = value ?? ""; }
		}

		/// <summary>Die komprimierte Vorlage (blobDaten).</summary>
		public byte[] Bild
		{
			get { return bild; }
			set { bild = value; }
		}

		/// <summary>
		/// Schreibt das Formular: mit einer ID, die es noch nicht gibt, wird es unter dieser ID eingefügt,
		/// sonst geändert; Timestamp wird auf jetzt gesetzt, damit die Caches die neue Vorlage laden.
		/// </summary>
		public void Speichern()
		{
			DB_Connection db = user.Datenbankverbindung;
			Parameter[] werte =
			{
				new Parameter("FormularGrpID", formularGrpID),
				new Parameter("aName", bezeichnung),
				new Parameter("aMatchcode", matchcode),
				new Parameter("aFilename", dateiname),
				new Parameter("aFormCodes", formcode),
				new Parameter("blobDaten", (object)bild ?? DBNull.Value),
				new Parameter("Timestamp", DateTime.Now)
			};
			bool vorhanden = false;
			if (id != 0)
			{
				using (DataReaderEx rd = db.getResultReaderEx("SELECT FormularID FROM formulare WHERE FormularID=@id", new Parameter("id", id)))
					vorhanden = rd.Read();
			}
			if (vorhanden)
				db.UpdateValues("formulare", "FormularID=" + id, werte);
			else if (id != 0)
			{
				Parameter[] mitID = new Parameter[werte.Length + 1];
				mitID[0] = new Parameter("FormularID", id);
				werte.CopyTo(mitID, 1);
				db.InsertValues("formulare", mitID);
			}
			else
				id = db.InsertValues_ID("formulare", werte);
		}
	}
}
