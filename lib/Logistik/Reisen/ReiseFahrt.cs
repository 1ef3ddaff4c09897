using DatabaseLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Logistik.Reisen
{
	/// <summary>
	/// Eine Etappe einer Reise (Zeile der Tabelle fahrtenbuchreisezuordnung: Von- und Nach-Anschrift, Entfernung, Nutzung,
	/// Route) mit den Abfahrts- und Ankunftszeiten, die beim Eintragen der Reise ins Fahrtenbuch gewählt wurden.
	/// </summary>
	public class ReiseFahrt
	{
		public ReiseFahrt(Reise Reise, int ZuordnungID)
		{
			this.Reise = Reise;
			this.ZuordnungID = ZuordnungID;
			int vonID = 0, nachID = 0;
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM fahrtenbuchreisezuordnung WHERE FahrtenbuchReiseZuordnungID=@id", new Parameter("id", ZuordnungID)))
			{
				if (!rd.Read())
					return;
				vonID = rd.GetNullsafeInt("AnschriftVonID");
				nachID = rd.GetNullsafeInt("AnschriftNachID");
				Entfernung = rd.GetNullsafeDecimal("fpEntfernung");
				NutzungsID = rd.GetNullsafeInt("NutzungsID");
				RoutenID = rd.GetNullsafeInt("FahrzeugRouteID");
				Bemerkungen = rd.GetNullsafeString("aBemerkungen");
			}
			AnschriftVon = vonID > 0 ? new Anschrift(vonID) : new Anschrift();
			AnschriftNach = nachID > 0 ? new Anschrift(nachID) : new Anschrift();
		}

		public Reise Reise { get; }

		/// <summary>Die ID der Etappe in fahrtenbuchreisezuordnung.</summary>
		public int ZuordnungID { get; }

		public Anschrift AnschriftVon { get; private set; }
		public Anschrift AnschriftNach { get; private set; }
		public decimal Entfernung { get; private set; }
		public int NutzungsID { get; private set; }
		public int RoutenID { get; private set; }
		public string Bemerkungen { get; private set; } = "";

		public ZephirDate Abfahrt { get; set; }
		public ZephirDate Ankunft { get; set; }
	}
}
