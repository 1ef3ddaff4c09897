using System.IO;
using System.Xml.Serialization;
using WaWi.Belege.Interfaces;

namespace WaWi.Belege.GAEB
{
	partial class GAEBXMLData
	{
		/// <summary>
		/// Die gelesene Ausschreibung (DA83), aus der ErzeugePositionen die Positionen anlegt
		/// </summary>
		private GAEBXMLData2 ausschreibung;

		public void ImportArtikelVonDatei(string Pfad, int codePage)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(GAEBXMLData2));
			using (FileStream fs = new FileStream(Pfad, FileMode.Open, FileAccess.Read))
			{
				ausschreibung = (GAEBXMLData2)serializer.Deserialize(fs);
			}
			ausschreibung.Beleg = Beleg;
		}

		/// <summary>
		/// Liest die Preise und ordnet sie den vorhandenen Positionen zu; sie bleiben für ErzeugePositionen gespeichert.
		/// </summary>
		public void ImportUndMatchPreiseVonDatei(string Pfad, IBeleg beleg)
		{
			MatchPreiseInBeleg(beleg, ImportPreiseVonDatei(Pfad));
		}

		public int ErzeugePositionen(IBeleg Beleg)
		{
			int positionen = ausschreibung.ErzeugePositionen(Beleg);
			if (_preise != null)
			{
				MatchPreiseInBeleg(Beleg, _preise);
			}
			return positionen;
		}
	}
}
