using DatabaseLibrary;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Pakete
{
	/// <summary>
	/// Eine Sendung einer Verladung (Tabelle sendung3, Kopf in Tabelle verladung).
	/// </summary>
	public class Sendung3 : IVersendungPosition
	{
		private readonly int id;
		private readonly int verladungsnummer;
		private readonly int position;
		private readonly int kundeID;
		private Geschäftspartner.Geschäftspartner sendungKunde;

		/// <summary>
		/// Lädt die Sendung mit der DatenbankID ID.
		/// </summary>
		public Sendung3(int ID)
		{
			id = ID;
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT IFNULL(v.nummer,0) AS nummer, IFNULL(s.position,0) AS position, " +
				"IF(IFNULL(s.kundeid,0)>0, s.kundeid, IFNULL(v.kundeid,0)) AS kundeid " +
				"FROM sendung3 s LEFT JOIN verladung v ON v.verladungid=s.verladungid WHERE s.sendung3id=?",
				new Parameter("sendung3id", ID)))
			{
				if (reader.Read())
				{
					verladungsnummer = System.Convert.ToInt32(reader.GetValue("nummer"));
					position = System.Convert.ToInt32(reader.GetValue("position"));
					kundeID = System.Convert.ToInt32(reader.GetValue("kundeid"));
				}
			}
		}

		public int ID { get { return id; } }

		public Sendung3 Sendung { get { return this; } }

		/// <summary>
		/// Die Nummer der Sendung in Listen und Titeln: Nummer der Verladung und Position der Sendung darin, z. B. "12/3".
		/// </summary>
		public string ColNummer { get { return verladungsnummer + "/" + position; } }

		/// <summary>
		/// Der Kunde der Sendung, ohne eigenen der Kunde der Verladung; null, wenn keiner eingetragen ist.
		/// </summary>
		public Geschäftspartner.Geschäftspartner SendungKunde
		{
			get
			{
				if (sendungKunde == null && kundeID > 0)
					sendungKunde = new Kunden(kundeID);
				return sendungKunde;
			}
		}
	}
}
