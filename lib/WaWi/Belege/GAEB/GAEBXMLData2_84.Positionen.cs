using System.IO;
using System.Xml.Serialization;
using WaWi.Belege.Interfaces;

namespace WaWi.Belege.GAEB
{
	partial class GAEBXMLData2_84
	{
		/// <summary>
		/// Liest die Angebotsdatei (DA84) in diese Instanz.
		/// </summary>
		public void ImportArtikelVonDatei(string Pfad, int codePage)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(GAEBXMLData2_84));
			using (FileStream fs = new FileStream(Pfad, FileMode.Open, FileAccess.Read))
			{
				GAEBXMLData2_84 datei = (GAEBXMLData2_84)serializer.Deserialize(fs);
				GAEBInfo = datei.GAEBInfo;
				ProjektInfo = datei.ProjektInfo;
				Vergabe = datei.Vergabe;
				Zusatztexte = datei.Zusatztexte;
			}
		}

		/// <summary>
		/// Das Angebot hat den Aufbau der Ausschreibung: die Positionen werden wie dort angelegt, danach
		/// bekommen sie die Einheitspreise des Angebots.
		/// </summary>
		public int ErzeugePositionen(IBeleg Beleg)
		{
			GAEBXMLData2 ausschreibung = new GAEBXMLData2(Beleg) { GAEBInfo = GAEBInfo, ProjektInfo = ProjektInfo, Vergabe = Vergabe, Zusatztexte = Zusatztexte };
			int positionen = ausschreibung.ErzeugePositionen(Beleg);
			MatchPreiseInBeleg(Beleg, ImportPreiseVonDatei(null));
			return positionen;
		}
	}
}
