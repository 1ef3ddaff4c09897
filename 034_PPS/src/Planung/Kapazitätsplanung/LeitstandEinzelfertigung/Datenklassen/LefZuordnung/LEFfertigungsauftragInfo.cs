using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using WindowsControlLibrary;
using PPS.Planung.Arbeitsgänge;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
	/// <summary>
	/// Beinhaltet alle benötigten Informationen für die Infotabelle unterhalb des Gantt und gibt sie als 
	/// @List&lt;LEFfertigungsauftragInfo&gt;
	/// </summary>
	public class LEFfertigungsauftragInfo
	{
		private string fapNummer = "0";
		/// <summary>
		/// Gibt die Positionsnummer des Fertigungsauftrags zurück
		/// </summary>
		public string FapNummer
		{
			get { return fapNummer; }
		}

		private string agBezeichnung = "";
		/// <summary>
		/// Gibt die Bezeichnung des Arbeitsgangs im Fertigungsauftrag zurück
		/// </summary>
		public string AgBezeichnung
		{
			get { return agBezeichnung; }
		}

		private string agTyp = "";
		/// <summary>
		/// Gibt an ob es sich um Arbeitsgang handelt oder nicht
		/// </summary>
		public string AgTyp
		{
			get { return agTyp; }
		}

		private string zuordnungBezeichnung = "";
		/// <summary>
		/// Bezeichnung einer Ablage oder einer Maschine
		/// </summary>
		public string ZuordnungBezeichnung
		{
			get { return zuordnungBezeichnung; }
		}

		private string zuordnungsTyp = Sprachtools.Translate("keine");
		/// <summary>
		/// Gibt den Typ der Zuordnung zurück
		/// </summary>
		public string ZuordnungsTyp
		{
			get { return zuordnungsTyp; }
		}

		private DateTime start = DateTime.MinValue;
		/// <summary>
		/// Gibt den Startzeitpunkt der ZUordnung zurück
		/// </summary>
		public DateTime Start
		{
			get { return start; }
		}

		private DateTime ende = DateTime.MinValue;
		/// <summary>
		/// Gibt den Endzeitpunkt der Zuordnung zurück
		/// </summary>
		public DateTime Ende
		{
			get { return ende; }
		}

		private int bruttoMinuten = -1;
		/// <summary>
		/// Gibt die Bruttominten der Zuordnung zurück
		/// </summary>
		public int BruttoMinuten
		{
			get { return bruttoMinuten; }
		}

		private int nettoMinuten = -1;
		/// <summary>
		/// Gibt die Nettominuten der Zuordnung zurpk
		/// </summary>
		public int NettoMinuten
		{
			get { return nettoMinuten; }
		}

		private int anzahlAK = -1;
		/// <summary>
		/// Gibt die Anzahl der Arbeitskräfte der Zuordnung zurück
		/// </summary>
		public int AnzahlAK
		{
			get { return anzahlAK; }
		}

		private string lefzBezeichnung = "";
		/// <summary>
		/// Gibt die Bezeichnung der Zuordnung
		/// </summary>
		public string LefzBezeichnung
		{
			get { return lefzBezeichnung; }
		}

		private int lefMaschID = 0;

		private LEFzuordnung lefZuordnung = null;
		/// <summary>
		/// Gibt die Zuordnung ungefiltert zurück
		/// </summary>
		public LEFzuordnung LefZuordnung
		{
			get { return lefZuordnung; }
		}

		/// <summary>
		/// Instances are only made by the static loaders. A field left unset keeps its default: -1
		/// minutes and staff, MinValue times, "keine" as the type.
		/// </summary>
		private LEFfertigungsauftragInfo()
		{
		}

		/// <summary>
		/// Lädt die Infos zu den FAs eines Beleges
		/// </summary>
		/// <param name="belegID"></param>
		/// <param name="faGetter"></param>
		/// <param name="nutzerEinstellungen"></param>
		/// <returns></returns>
		public static List<LEFfertigungsauftragInfo> GetInfoBeleg(int belegID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
		{
			// Only assignments with a machine or a storage place are listed here. Unplanned steps
			// of the document never appear.
			List<LEFfertigungsauftragInfo> lefil_liste = new List<LEFfertigungsauftragInfo>();
			List<int> maschennamenIDs = new List<int>();
			LEFablageCollection ablagen = new LEFablageCollection();
			ablagen.LadeEinträge();

			LEFfertigungsauftragInfo lefil;
			foreach (LEFzuordnung lefz in LEFzuordnung.LadeEinträgeBeleg(belegID, null, faGetter, nutzerEinstellungen, false))
			{
				lefil = new LEFfertigungsauftragInfo();
				if (lefz.LefMaschineID > 0 || lefz.LefAblageID > 0)
				{
					// Stored times are UTC and are shown in local time.
					lefil.start = lefz.StartZeitUTC.ToLocalTime();
					lefil.ende = lefz.EndeZeitUTC.ToLocalTime();
					// The entry is added before its fields are filled. This works because the list
					// holds a reference to the object.
					lefil_liste.Add(lefil);

					lefil.fapNummer = lefz.PositionAGinFA;
					lefil.agBezeichnung = lefz.BezeichnungArbeitsgang;
					lefil.agTyp = lefz.BearbTypToString;
					if (lefz.LefMaschineID > 0)
					{//maschine
						// Machine names are not looked up per row. The IDs are gathered so all
						// machines can be loaded in one batch after the loop.
						maschennamenIDs.Add(lefz.LefMaschineID);
						lefil.lefMaschID = lefz.LefMaschineID;
					}
					else if (lefz.LefAblageID != 0)
					{//Ablage
						// Linear search over all storage places. If no ID matches, the name stays
						// empty.
						foreach (LEFablage ab in ablagen)
						{
							if (ab.ID == lefz.LefAblageID)
							{
								lefil.zuordnungBezeichnung = ab.Bezeichnung;
								break;
							}
						}
					}
					lefil.zuordnungsTyp = ZuordnungTyp2String(lefz.LEFzuordnungTyp);
					lefil.bruttoMinuten = lefz.BruttoMinuten;
					lefil.nettoMinuten = lefz.NettoMinuten;
					lefil.anzahlAK = lefz.AnzahlMitarbeiter;
					lefil.lefzBezeichnung = lefz.Bezeichnung;
					lefil.lefZuordnung = lefz;
				}
			}

			// Second pass: machine names are filled in from one combined load. Rows without a
			// machine keep lefMaschID 0 and are skipped.
			if (maschennamenIDs.Count > 0)
			{
				LEFmaschineCollection maschinen = new LEFmaschineCollection();
				maschinen.LadeEinträge(maschennamenIDs);
				foreach (LEFfertigungsauftragInfo info in lefil_liste)
				{
					if (info.lefMaschID != 0)
					{
						foreach (LEFmaschine maschine in maschinen)
						{
							if (maschine.ID == info.lefMaschID)
							{
								info.zuordnungBezeichnung = maschine.MaschBez;
								break;
							}
						}
					}
				}
			}
			return lefil_liste;
		}

		/// <summary>
		/// Lädt Infos der Zuordnungen eines FAs
		/// </summary>
		/// <param name="faid"></param>
		/// <param name="faGetter"></param>
		/// <param name="nurEingeplant"></param>
		/// <param name="nutzerEinstellungen"></param>
		/// <returns></returns>
		public static List<LEFfertigungsauftragInfo> GetInfo(int faid, IFertigungsauftragGetter faGetter, bool nurEingeplant, LeitstandEFNutzereinstellungen nutzerEinstellungen)
		{
			List<LEFfertigungsauftragInfo> lefil_liste = new List<LEFfertigungsauftragInfo>();
			List<int> maschennamenIDs = new List<int>();
			LEFablageCollection ablagen = new LEFablageCollection();
			ablagen.LadeEinträge();

			LEFfertigungsauftragInfo lefil;
			foreach (LEFzuordnung lefz in LEFzuordnung.LadeEinträgeFA(faid, null, faGetter, nutzerEinstellungen, false))
			{
				lefil = new LEFfertigungsauftragInfo();
				// Unplanned steps keep Start and Ende at DateTime.MinValue. When nurEingeplant is
				// true they are dropped entirely.
				if (lefz.LefMaschineID > 0 || lefz.LefAblageID > 0)
				{
					lefil.start = lefz.StartZeitUTC.ToLocalTime();
					lefil.ende = lefz.EndeZeitUTC.ToLocalTime();
				}
				else if (nurEingeplant)
				{
					continue;
				}
				lefil_liste.Add(lefil);

				lefil.fapNummer = lefz.PositionAGinFA;
				lefil.agBezeichnung = lefz.BezeichnungArbeitsgang;
				lefil.agTyp = lefz.BearbTypToString;
				if (lefz.LefMaschineID > 0)
				{//maschine
					maschennamenIDs.Add(lefz.LefMaschineID);
					lefil.lefMaschID = lefz.LefMaschineID;
				}
				else if (lefz.LefAblageID != 0)
				{//Ablage
					foreach (LEFablage ab in ablagen)
					{
						if (ab.ID == lefz.LefAblageID)
						{
							lefil.zuordnungBezeichnung = ab.Bezeichnung;
							break;
						}
					}
				}
				lefil.zuordnungsTyp = ZuordnungTyp2String(lefz.LEFzuordnungTyp);
				lefil.bruttoMinuten = lefz.BruttoMinuten;
				lefil.nettoMinuten = lefz.NettoMinuten;
				lefil.anzahlAK = lefz.AnzahlMitarbeiter;
				lefil.lefzBezeichnung = lefz.Bezeichnung;
				lefil.lefZuordnung = lefz;
			}
			// Same batch lookup of machine names as in GetInfoBeleg.
			if (maschennamenIDs.Count > 0)
			{
				LEFmaschineCollection maschinen = new LEFmaschineCollection();
				maschinen.LadeEinträge(maschennamenIDs);
				foreach (LEFfertigungsauftragInfo info in lefil_liste)
				{
					if (info.lefMaschID != 0)
					{
						foreach (LEFmaschine maschine in maschinen)
						{
							if (maschine.ID == info.lefMaschID)
							{
								info.zuordnungBezeichnung = maschine.MaschBez;
								break;
							}
						}
					}
				}
			}
			
			//restliche Arbeitsgänge ergänzen:
			if (!nurEingeplant)
			{
				// Adds work steps of the order that have no assignment at all. They are matched to
				// existing rows by the position number string only.
				string dbString = @"SELECT fap.apositionsnummer, ag.abezeichnung, tp.bcaneigen
						FROM fertigungsauftragsposition fap
						JOIN arbeitsgang ag ON fap.auftragid=" + faid + " AND fap.etyp=1 AND fap.komponentenid=ag.arbeitsgangid" +
						" AND fap.fapgeloeschtid IS NULL JOIN techposition tp ON fap.techposid = tp.positionid";
				using (DataReaderEx result = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(dbString))
				{
					while (result.Read())
					{
						bool isInList = false;
						foreach (LEFfertigungsauftragInfo info in lefil_liste)
						{
							if (info.fapNummer == result.GetString("apositionsnummer"))
							{
								isInList = true;
								break;
							}
						}
						// Added rows carry only the number, name and type. Minutes and staff stay
						// -1, and the assignment type stays "keine".
						if (!isInList)
						{
							lefil = new LEFfertigungsauftragInfo();
							lefil_liste.Add(lefil);

							lefil.fapNummer = result.GetString("apositionsnummer");
							lefil.agBezeichnung = result.GetString("abezeichnung");
							lefil.agTyp = result.GetInt16("bcaneigen") == 1 ? Sprachtools.Translate("Eingenleistung") : Sprachtools.Translate("Fremdleistung");
						}
					}
				}
			}

			return lefil_liste;
		}

		/// <summary>
		/// Macht das aus der Arbeitsgangzuordnung einen Text bilden
		/// </summary>
		/// <param name="typ"></param>
		/// <returns></returns>
		private static string ZuordnungTyp2String(LEFzuordnungTyp typ)
		{
			// Any type not listed here falls through to "Liste".
			if (typ == LEFzuordnungTyp.MASCHINE)
				return Sprachtools.Translate("Maschine");
			if (typ == LEFzuordnungTyp.ABLAGE)
				return Sprachtools.Translate("Ablage");
			if (typ == LEFzuordnungTyp.FREMDLEISTER)
				return Sprachtools.Translate("Fremdleister");
			if(typ == LEFzuordnungTyp.SPEDITION)
				return Sprachtools.Translate("Spedition");
			return Sprachtools.Translate("Liste");
		}
	}
}
