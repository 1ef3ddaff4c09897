using System.Collections;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.LaufendeNummern;

namespace Fenvito
{
	/// <summary>
	/// Die Einrichtung der Nummernkreise: alle Zeilen der Tabelle laufendenummern als Laufnummer, die die
	/// Nummerneinrichtung zeigt, ändert und mit <see cref="Save"/> zurückschreibt.
	/// </summary>
	public class StammEinrichtung : ILockableDatensatz
	{
		private readonly DB_Connection dbConn;
		private Laufnummer[] laufendeNummern;
		private bool modified;
		private bool editiermodus;

		private StammEinrichtung(DB_Connection dbConn)
		{
			this.dbConn = dbConn;
			Laden();
		}

		/// <summary>Liest die Nummernkreise des angemeldeten Mandanten.</summary>
		public static StammEinrichtung GetAktuelleEinrichtung()
		{
			return new StammEinrichtung(User.Current.Datenbankverbindung);
		}

		private void Laden()
		{
			ArrayList liste = new ArrayList();
			foreach (IList zeile in dbConn.getmore("SELECT aBez FROM laufendenummern ORDER BY nummernindex, aBez"))
				liste.Add(new Laufnummer(dbConn, zeile[0].ToString()));
			laufendeNummern = (Laufnummer[])liste.ToArray(typeof(Laufnummer));
			modified = false;
		}

		public Laufnummer[] LaufendeNummern
		{
			get { return laufendeNummern; }
		}

		public int ID
		{
			get { return 0; }
		}

		public bool IsNew
		{
			get { return false; }
		}

		public bool Modified
		{
			get { return modified; }
		}

		public bool Editiermodus
		{
			get { return editiermodus; }
		}

		public void Save()
		{
			foreach (Laufnummer l in laufendeNummern)
				l.Save(dbConn);
			modified = false;
			editiermodus = false;
		}

		public void Delete()
		{
		}

		public void Reject()
		{
			Laden();
		}

		public void SetModified()
		{
			modified = true;
		}

		public bool QueryEditmode()
		{
			editiermodus = true;
			return true;
		}

		public void LeaveEditmode()
		{
			editiermodus = false;
			modified = false;
		}
	}
}
