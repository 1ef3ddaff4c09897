using System;
using System.Collections.Generic;
using System.Drawing;
using DatabaseLibrary;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen
{
	/// <summary>
	/// Der Balken eines feinterminierten Abschnitts auf der Plantafel der Feinterminierung (ZeichnenPanel,
	/// FLSRessourcenObjekt): Zeichenkoordinaten, Ziehen, Sortieren und Speichern, wie LEFzuordnung auf dem
	/// Leitstand der Einzelfertigung.
	/// </summary>
	public partial class feinzuordnung
	{
		private class DragDropDaten
		{
			public int DrawCoordLeft, DrawCoordRight, DrawCoordTop, DrawCoordBottom, X, Y, LimitX;
			public dragMode Mode;
		}

		private static readonly SolidBrush StaticBrush = new SolidBrush(Color.LightSteelBlue);
		private static readonly Font StaticFont = new Font("Tahoma", 7f);
		private static readonly StringFormat StaticStringFormat = new StringFormat(StringFormatFlags.NoWrap);

		public int DrawCoordLeft;
		public int DrawCoordRight;
		public int DrawCoordTop;
		public int DrawCoordBottom;
		public int DrawLevel;
		public bool AlarmFarben = false;
		public List<feinzuordnung> NachbarObjekte = new List<feinzuordnung>();

		private DragDropDaten dragDropDaten;
		private flsRessourcenbelegung ressourcenbelegung;
		private FLSRessourcenObjekt zeichenObjekt;
		private string ressourcenBezeichnung;
		private bool deleted;

		/// <summary>
		/// Beginn (UTC)
		/// </summary>
		public DateTime StartZeit { get { return startZeitUTC; } set { startZeitUTC = value; } }

		/// <summary>
		/// Ende (UTC)
		/// </summary>
		public DateTime EndeZeit { get { return endeZeitUTC; } set { endeZeitUTC = value; } }

		public int RessourcenheaderID { get { return ressourcenheaderID; } set { ressourcenheaderID = value; } }

		public ZuordnungStatus Status { get { return status; } set { status = value; } }

		public int FLSRessBelegungID { get { return ressBelegungID; } }

		public bool IsDeleted { get { return deleted; } }

		/// <summary>
		/// Die Belegung der Feinterminierung, zu der der Abschnitt gehört (flsressourcenbelegung).
		/// </summary>
		public flsRessourcenbelegung Ressourcenbelegung
		{
			get
			{
				if (ressourcenbelegung == null)
					ressourcenbelegung = ressBelegungID != 0 ? new flsRessourcenbelegung(ressBelegungID) : new flsRessourcenbelegung();
				return ressourcenbelegung;
			}
			set
			{
				ressourcenbelegung = value;
				ressBelegungID = value == null ? 0 : value.Ressourcenbelegungid;
			}
		}

		public int FertigungsauftragID { get { return ressBelegungID == 0 ? 0 : Ressourcenbelegung.FaID; } }

		public int TechPosID { get { return ressBelegungID == 0 ? 0 : Ressourcenbelegung.TechPosID; } }

		public string FAVollNummer { get { return Ressourcenbelegung.FertigungsauftragVolleNummer; } }

		public DateTime FaWunschEnde { get { return Ressourcenbelegung.FaEnde; } }

		public string ressouBezeichnungArbeitsgang { get { return Ressourcenbelegung.BezeichnungArbeitsgang; } }

		/// <summary>
		/// Bezeichnung der Ressource, auf der der Abschnitt liegt (ressourcenheader).
		/// </summary>
		public string RessourcenBezeichnung
		{
			get
			{
				if (ressourcenBezeichnung == null)
				{
					object bez = User.Current.Datenbankverbindung.getScalar("SELECT aBezeichnung FROM ressourcenheader WHERE RessourcenHeaderID = @id",
						new Parameter("id", ressourcenheaderID));
					ressourcenBezeichnung = bez == null || bez == DBNull.Value ? "" : bez.ToString();
				}
				return ressourcenBezeichnung;
			}
		}

		/// <summary>
		/// Arbeitsgang der Fertigung: nach ihm ordnet die Zeile die Balken eines Auftrags.
		/// </summary>
		public long TechPosIndex { get { return ressBelegungID == 0 ? 0 : Ressourcenbelegung.FapAgID; } }

		/// <summary>
		/// Nach dem Auftrag wird markiert (Nutzereinstellung MarkierterFAindex).
		/// </summary>
		public int FAindex { get { return FertigungsauftragID; } }

		public bool ZeiterfassungAbgeschlossen { get { return status == ZuordnungStatus.ABGESCHLOßEN; } }

		public string BearbTypToString
		{
			get
			{
				if (!IsEigenleistung)
					return Sprachtools.Translate("Fremdleistung");
				else if (bearbTyp == Bearbeitungstyp.Durchlauf)
					return Sprachtools.Translate("Bearbeiten");
				else
					return Sprachtools.Translate("Rüsten");
			}
		}

		/// <summary>
		/// Die Zeile (Ressource), auf der der Balken liegt.
		/// </summary>
		public void SetZeichenObjekt(FLSRessourcenObjekt objekt)
		{
			zeichenObjekt = objekt;
		}

		public bool KollidiertMit(feinzuordnung fz)
		{
			return fz.endeZeitUTC > this.startZeitUTC && fz.startZeitUTC < this.endeZeitUTC;
		}

		public bool IsVisible(int offsetX, int offsetY, int widthDrawPanel, int heightDrawPanel)
		{
			return DrawCoordRight >= offsetX && DrawCoordLeft <= widthDrawPanel + offsetX && DrawCoordBottom >= offsetY && DrawCoordTop <= heightDrawPanel + offsetY;
		}

		/// <summary>
		/// Zeichnet den Balken; im Ziehen (dragMode) nur den gezogenen, sonst nur die übrigen.
		/// </summary>
		public void Draw(Graphics gDraw, int offsetX, int offsetY, bool dragMode)
		{
			if (dragMode == (dragDropDaten == null)) return;
			int leftX = DrawCoordLeft - offsetX;
			int topY = DrawCoordTop - offsetY;
			int xLen = DrawCoordRight - DrawCoordLeft;
			int yLen = DrawCoordBottom - DrawCoordTop;
			Pen rahmen = status == ZuordnungStatus.FIXIERT ? FLSZeichenObjekte.penFixiert
				: ZeiterfassungAbgeschlossen ? FLSZeichenObjekte.penGreen : FLSZeichenObjekte.penBlack;
			if (xLen == 0)
			{
				gDraw.DrawLine(rahmen, leftX, topY, leftX, topY + yLen);
				return;
			}
			StaticBrush.Color = AlarmFarben ? Color.Orange : (ressBelegungID == 0 ? Color.LightSteelBlue : Ressourcenbelegung.BgColor);
			gDraw.FillRectangle(StaticBrush, leftX, topY, xLen, yLen);
			if (xLen > 20)
			{
				string text = (FertigungsauftragID != 0 ? FAVollNummer + "; " : "") + bezeichnung + " (" + BearbTypToString + ")";
				gDraw.DrawString(text, StaticFont, Brushes.Black, new Rectangle(leftX, topY, xLen, yLen), StaticStringFormat);
			}
			gDraw.DrawRectangle(rahmen, leftX, topY, xLen, yLen);
		}

		public void StartDrag(int x, int y, dragMode mode, Anzeigemodus.Art anzeigeModus)
		{
			dragDropDaten = new DragDropDaten();
			dragDropDaten.DrawCoordLeft = DrawCoordLeft;
			dragDropDaten.DrawCoordRight = DrawCoordRight;
			dragDropDaten.DrawCoordTop = DrawCoordTop;
			dragDropDaten.DrawCoordBottom = DrawCoordBottom;
			dragDropDaten.X = x;
			dragDropDaten.Y = y;
			dragDropDaten.Mode = mode;
			// die Nettozeit ist die kürzeste Länge des Balkens (in Pixeln nach dem Maßstab des Balkens)
			double minuten = (endeZeitUTC - startZeitUTC).TotalMinutes;
			int netto = minuten <= 0 ? 0 : (int)((DrawCoordRight - DrawCoordLeft) * Math.Min(1.0, nettoMinuten / minuten));
			if (mode == dragMode.DRAGEND)
				dragDropDaten.LimitX = DrawCoordLeft + netto;
			else if (mode == dragMode.DRAGSTART)
				dragDropDaten.LimitX = DrawCoordRight - netto;
		}

		public dragMode GetDragMode(int x)
		{
			if (DrawCoordRight == DrawCoordLeft) return dragMode.DRAGEND;
			if (x + 5 >= DrawCoordRight || x - 5 <= DrawCoordLeft)
				return DrawCoordRight + DrawCoordLeft - 2 * x >= 0 ? dragMode.DRAGSTART : dragMode.DRAGEND;
			return dragMode.NORESIZE;
		}

		public void Drag(int x, int y)
		{
			if (dragDropDaten == null) return;
			if (dragDropDaten.Mode == dragMode.DRAGSTART)
				DrawCoordLeft = Math.Min(dragDropDaten.DrawCoordLeft + (x - dragDropDaten.X), dragDropDaten.LimitX);
			else if (dragDropDaten.Mode == dragMode.DRAGEND)
				DrawCoordRight = Math.Max(dragDropDaten.DrawCoordRight + (x - dragDropDaten.X), dragDropDaten.LimitX);
			else
			{
				DrawCoordLeft = dragDropDaten.DrawCoordLeft + (x - dragDropDaten.X);
				DrawCoordRight = dragDropDaten.DrawCoordRight + (x - dragDropDaten.X);
				DrawCoordTop = dragDropDaten.DrawCoordTop + (y - dragDropDaten.Y);
				DrawCoordBottom = dragDropDaten.DrawCoordBottom + (y - dragDropDaten.Y);
			}
		}

		public void EndDrag(bool reset)
		{
			if (reset && dragDropDaten != null)
			{
				DrawCoordLeft = dragDropDaten.DrawCoordLeft;
				DrawCoordRight = dragDropDaten.DrawCoordRight;
				DrawCoordTop = dragDropDaten.DrawCoordTop;
				DrawCoordBottom = dragDropDaten.DrawCoordBottom;
			}
			dragDropDaten = null;
		}

		/// <summary>
		/// Setzt den Beginn (UTC); ÄNDERE_ENDEZEIT verschiebt das Ende um dieselbe Spanne, sonst bleibt es.
		/// </summary>
		public void SetstartZeit(DateTime utc, FLSzeitberechnung berechnung)
		{
			TimeSpan dauer = endeZeitUTC - startZeitUTC;
			startZeitUTC = utc;
			if (berechnung == FLSzeitberechnung.ÄNDERE_ENDEZEIT || endeZeitUTC < startZeitUTC)
				endeZeitUTC = startZeitUTC + dauer;
		}

		/// <summary>
		/// Setzt das Ende (UTC); ÄNDERE_STARTZEIT verschiebt den Beginn um dieselbe Spanne, sonst bleibt er.
		/// </summary>
		public void SetendeZeit(DateTime utc, FLSzeitberechnung berechnung)
		{
			TimeSpan dauer = endeZeitUTC - startZeitUTC;
			endeZeitUTC = utc;
			if (berechnung == FLSzeitberechnung.ÄNDERE_STARTZEIT || startZeitUTC > endeZeitUTC)
				startZeitUTC = endeZeitUTC - dauer;
		}

		/// <summary>
		/// Gleicht die Belegung ab: in ihrer Liste der Abschnitte steht dieser Abschnitt mit seinen neuen Zeiten.
		/// </summary>
		public void aktualisiereStartEnde()
		{
			if (ressourcenbelegung == null)
				return;
			IList<feinzuordnung> abschnitte = ressourcenbelegung.Feinzuordnungen;
			for (int i = abschnitte.Count - 1; i >= 0; i--)
				if (abschnitte[i] != this && abschnitte[i].id == id && id != 0)
					abschnitte.RemoveAt(i);
			if (!abschnitte.Contains(this))
				abschnitte.Add(this);
		}

		/// <summary>
		/// Beginn des linken bzw. Ende des rechten Nachbarn auf derselben Ressource (sonst der eigene Beginn/das eigene Ende).
		/// </summary>
		public DateTime Nachbar(bool links)
		{
			string sql = links
				? "SELECT MAX(ff.FLSDateBis) FROM flsfeinterminiert ff JOIN flsfeinzuordnung fz ON fz.FEINID = ff.FLSfeinID WHERE fz.RESSOURCENHEADERID = @ress AND ff.FLSfeinID <> @id AND ff.FLSDateBis <= @zeit"
				: "SELECT MIN(ff.FLSDateVon) FROM flsfeinterminiert ff JOIN flsfeinzuordnung fz ON fz.FEINID = ff.FLSfeinID WHERE fz.RESSOURCENHEADERID = @ress AND ff.FLSfeinID <> @id AND ff.FLSDateVon >= @zeit";
			object wert = User.Current.Datenbankverbindung.getScalar(sql, new Parameter("ress", ressourcenheaderID), new Parameter("id", id),
				new Parameter("zeit", links ? startZeitUTC : endeZeitUTC));
			if (wert == null || wert == DBNull.Value)
				return links ? startZeitUTC : endeZeitUTC;
			return Convert.ToDateTime(wert);
		}

		/// <summary>
		/// Teilt den Abschnitt am Zeitpunkt trennUTC: dieser endet dort, ein neuer Abschnitt derselben Belegung
		/// und Ressource beginnt dort; die Nettominuten werden nach der Dauer verteilt.
		/// </summary>
		public feinzuordnung Aufteilen(DateTime trennUTC)
		{
			if (trennUTC <= startZeitUTC || trennUTC >= endeZeitUTC)
				return null;
			double gesamt = (endeZeitUTC - startZeitUTC).TotalMinutes;
			feinzuordnung neu = new feinzuordnung();
			neu.ressBelegungID = ressBelegungID;
			neu.ressourcenbelegung = ressourcenbelegung;
			neu.ressourcenheaderID = ressourcenheaderID;
			neu.bearbTyp = bearbTyp;
			neu.faTyp = faTyp;
			neu.status = status;
			neu.bezeichnung = bezeichnung;
			neu.kommentar = kommentar;
			neu.startZeitUTC = trennUTC;
			neu.endeZeitUTC = endeZeitUTC;
			int nettoLinks = (int)Math.Round(nettoMinuten * (trennUTC - startZeitUTC).TotalMinutes / gesamt);
			neu.nettoMinuten = nettoMinuten - nettoLinks;
			this.nettoMinuten = nettoLinks;
			this.endeZeitUTC = trennUTC;
			this.Save();
			neu.Save();
			return neu;
		}

		/// <summary>
		/// Schreibt den Abschnitt (flsfeinterminiert) und seine Ressource (flsfeinzuordnung).
		/// </summary>
		public void Save()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			Parameter[] werte = new Parameter[] {
				new Parameter("RessBelegungID", ressBelegungID), new Parameter("FLSDateVon", startZeitUTC), new Parameter("FLSDateBis", endeZeitUTC),
				new Parameter("aBezeichnung", bezeichnung), new Parameter("eStatus", (int)status), new Parameter("aKommentar", kommentar),
				new Parameter("dauerNettoAG", (decimal)nettoMinuten), new Parameter("eBearbeitungstyp", (int)bearbTyp),
				new Parameter("RessourcenheaderID", ressourcenheaderID) };
			if (id == 0)
				id = db.InsertValues_ID("flsfeinterminiert", werte);
			else
				db.UpdateValues("flsfeinterminiert", "FLSfeinID = " + id, werte);
			db.nonquery("DELETE FROM flsfeinzuordnung WHERE FEINID = @id", new Parameter("id", id));
			if (ressourcenheaderID != 0)
				db.InsertValues("flsfeinzuordnung", new Parameter("FEINID", id), new Parameter("RESSOURCENHEADERID", ressourcenheaderID));
		}

		/// <summary>
		/// Speichern aus der automatischen Feinterminierung (FLSFein); der Abschnitt wird wie mit Save geschrieben.
		/// </summary>
		public void Save(bool prüfen)
		{
			Save();
		}

		public void Delete()
		{
			if (id != 0)
			{
				User.Current.Datenbankverbindung.nonquery("DELETE FROM flsfeinzuordnung WHERE FEINID = @id", new Parameter("id", id));
				User.Current.Datenbankverbindung.nonquery("DELETE FROM flsfeinterminiert WHERE FLSfeinID = @id", new Parameter("id", id));
			}
			deleted = true;
		}

		/// <summary>
		/// Liest den Abschnitt neu aus der Datenbank.
		/// </summary>
		public void Reload()
		{
			if (id == 0) return;
			using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(SELECT + "WHERE ff.FLSfeinID = @id", new Parameter("id", id)))
			{
				if (dr.Read())
					this.Lesen(dr);
			}
			ressourcenbelegung = null;
			ressourcenBezeichnung = null;
		}

		private static List<feinzuordnung> Lesen(string bedingung, params Parameter[] parameter)
		{
			List<feinzuordnung> liste = new List<feinzuordnung>();
			using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(SELECT + bedingung, parameter))
			{
				while (dr.Read())
				{
					feinzuordnung f = new feinzuordnung();
					f.Lesen(dr);
					liste.Add(f);
				}
			}
			return liste;
		}

		private static string InListe(IEnumerable<int> ids, List<Parameter> parameter)
		{
			List<string> namen = new List<string>();
			foreach (int faID in ids)
			{
				namen.Add("@fa" + namen.Count);
				parameter.Add(new Parameter("fa" + (namen.Count - 1), faID));
			}
			return namen.Count == 0 ? "NULL" : string.Join(",", namen);
		}

		/// <summary>
		/// Die Abschnitte im lokalen Zeitraum mit dem Status (KEINE: alle), im Werkbereich der Ressource (0: alle).
		/// </summary>
		public static IList<feinzuordnung> LadeEinträge(DateTime vonLokal, DateTime bisLokal, SortedList<int, FSLFehlerAG> meldungsListe,
			suchtyp suchTyp, int werkbereichID, ZuordnungStatus status, LeitstandNutzereinstellungen nutzerEinstellungen)
		{
			return Lesen("LEFT JOIN ressourcenheader h ON h.RessourcenHeaderID = ff.RessourcenheaderID " +
				"WHERE ff.FLSDateVon <= @bis AND ff.FLSDateBis >= @von AND (@status = 0 OR ff.eStatus = @status) AND (@wb = 0 OR h.WerkbereichID = @wb) ORDER BY ff.FLSDateVon",
				new Parameter("von", vonLokal.ToUniversalTime()), new Parameter("bis", bisLokal.ToUniversalTime()),
				new Parameter("status", (int)status), new Parameter("wb", werkbereichID));
		}

		/// <summary>
		/// Die Abschnitte der Fertigungsaufträge faIDs, nach Beginn geordnet.
		/// </summary>
		public static IList<feinzuordnung> LadeEinträgeFA(IList<int> faIDs, SortedList<int, FSLFehlerAG> meldungsListe, LeitstandNutzereinstellungen nutzerEinstellungen)
		{
			List<Parameter> parameter = new List<Parameter>();
			string inListe = InListe(faIDs ?? new List<int>(), parameter);
			return Lesen("WHERE rb.FaID IN (" + inListe + ") ORDER BY ff.FLSDateVon", parameter.ToArray());
		}

		/// <summary>
		/// Die Abschnitte der Aufträge zur Auswertung (nur feinterminierte Abschnitte mit Belegung).
		/// </summary>
		public static IList<feinzuordnung> ZurAuswertungLaden(IList<int> faIDs, SortedList<int, FSLFehlerAG> meldungsListe,
			LeitstandNutzereinstellungen nutzerEinstellungen, bool nurEigenleistung, bool sortiert)
		{
			List<feinzuordnung> liste = new List<feinzuordnung>();
			foreach (feinzuordnung f in LadeEinträgeFA(faIDs, meldungsListe, nutzerEinstellungen))
				if (!nurEigenleistung || f.IsEigenleistung)
					liste.Add(f);
			return sortiert ? QuickSort(liste, FLSsortierung.STARTZEIT) : liste;
		}

		/// <summary>
		/// Trägt die Aufträge mit Abschnitten im lokalen Zeitraum in faIDs ein (schon eingetragene bleiben).
		/// </summary>
		public static void LadeFaIDs(SortedList<int, FLSlightWeightFertigungsauftrag> faIDs, DateTime vonLokal, DateTime bisLokal, int kundeID,
			int arbeitsgangID, int variantenID, int fertigungsauftragID, int ressourcenID, object aufrufer, LeitstandNutzereinstellungen nutzerEinstellungen)
		{
			string sql = "SELECT DISTINCT fa.AuftragID, fa.eArt, fa.aAuftragNummer, fa.fpSollmenge, fa.fpSollmengeWE, fa.fpZusatzmenge, fa.fpZusatzmengeWE, fa.eStatus AS fastat, fa.aZeichnungsnummer " +
				"FROM flsfeinterminiert ff JOIN flsressourcenbelegung rb ON rb.FlsRessbelegungID = ff.RessBelegungID " +
				"JOIN fertigungsauftrag fa ON fa.AuftragID = rb.FaID " +
				"WHERE ff.FLSDateVon <= @bis AND ff.FLSDateBis >= @von AND (@fa = 0 OR fa.AuftragID = @fa) AND (@ress = 0 OR ff.RessourcenheaderID = @ress)";
			using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql, new Parameter("von", vonLokal.ToUniversalTime()),
				new Parameter("bis", bisLokal.ToUniversalTime()), new Parameter("fa", fertigungsauftragID), new Parameter("ress", ressourcenID)))
			{
				while (dr.Read())
				{
					int faID = dr.GetInt32("AuftragID");
					if (faIDs.ContainsKey(faID))
						continue;
					FLSlightWeightFertigungsauftrag fa = new FLSlightWeightFertigungsauftrag();
					fa.ID = faID;
					fa.SollmengePlusMehrarbeit = dr.GetWertEinheit("fpSollmenge") + dr.GetWertEinheit("fpZusatzmenge");
					fa.VolleNummer = FertigungsauftragArt.GetByID(dr.GetInt32("eArt")).Kürzel + dr.GetInt32("aAuftragNummer").ToString();
					fa.Status = FertigungsauftragStatus.GetByID(dr.GetInt32("fastat"));
					fa.Zeichnungsnummer = dr.IsDBNull("aZeichnungsnummer") ? "" : dr.GetString("aZeichnungsnummer");
					faIDs.Add(fa.ID, fa);
				}
			}
		}

		/// <summary>
		/// Ordnet die Abschnitte nach Aufträgen (innerhalb eines Auftrags nach Beginn).
		/// </summary>
		public static SortedList<int, List<feinzuordnung>> AufFertigungsaufträgeAufteilen(IList<feinzuordnung> inputList)
		{
			SortedList<int, List<feinzuordnung>> ergebnis = new SortedList<int, List<feinzuordnung>>();
			foreach (feinzuordnung f in QuickSort(inputList, FLSsortierung.STARTZEIT))
			{
				List<feinzuordnung> liste;
				if (!ergebnis.TryGetValue(f.FertigungsauftragID, out liste))
				{
					liste = new List<feinzuordnung>();
					ergebnis.Add(f.FertigungsauftragID, liste);
				}
				liste.Add(f);
			}
			return ergebnis;
		}

		/// <summary>
		/// Verteilt die Abschnitte auf die Zeilen der Maschinen und der Arbeitskräfte (Schlüssel: Ressourcenkopf).
		/// </summary>
		public static void AufZeichenObjekteAufteilen(IList<feinzuordnung> inputList, bool sortierenNachStartZeit,
			out SortedList<int, Listfeinzuordnung> fzMaschinen, out SortedList<int, Listfeinzuordnung> fzArbeiter)
		{
			fzMaschinen = new SortedList<int, Listfeinzuordnung>();
			fzArbeiter = new SortedList<int, Listfeinzuordnung>();
			Dictionary<int, int> typen = new Dictionary<int, int>();
			using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT RessourcenHeaderID, TypID FROM ressourcenheader"))
			{
				while (dr.Read())
					typen[dr.GetInt32(0)] = dr.IsDBNull(1) ? 0 : dr.GetInt32(1);
			}
			foreach (feinzuordnung f in inputList)
			{
				if (f.ressourcenheaderID == 0)
					continue;
				int typ;
				typen.TryGetValue(f.ressourcenheaderID, out typ);
				SortedList<int, Listfeinzuordnung> ziel = typ == (int)WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft ? fzArbeiter : fzMaschinen;
				Listfeinzuordnung liste;
				if (!ziel.TryGetValue(f.ressourcenheaderID, out liste))
				{
					liste = new Listfeinzuordnung();
					ziel.Add(f.ressourcenheaderID, liste);
				}
				liste.Add(f);
			}
			if (sortierenNachStartZeit)
			{
				foreach (Listfeinzuordnung liste in fzMaschinen.Values)
					Sortieren(liste);
				foreach (Listfeinzuordnung liste in fzArbeiter.Values)
					Sortieren(liste);
			}
		}

		private static void Sortieren(Listfeinzuordnung liste)
		{
			List<feinzuordnung> sortiert = QuickSort(liste, FLSsortierung.STARTZEIT);
			liste.Clear();
			liste.AddRange(sortiert);
		}

		/// <summary>
		/// Sortiert stabil nach Beginn, Ende oder Auftragsnummer.
		/// </summary>
		public static List<feinzuordnung> QuickSort(IList<feinzuordnung> list, FLSsortierung sortierung)
		{
			List<feinzuordnung> ergebnis = new List<feinzuordnung>(list);
			Comparison<feinzuordnung> vergleich;
			if (sortierung == FLSsortierung.ENDEZEIT)
				vergleich = (a, b) => a.endeZeitUTC.CompareTo(b.endeZeitUTC);
			else if (sortierung == FLSsortierung.AUFTRAGNUMMER)
				vergleich = (a, b) => string.CompareOrdinal(a.FAVollNummer, b.FAVollNummer);
			else
				vergleich = (a, b) => a.startZeitUTC.CompareTo(b.startZeitUTC);
			// stabil: bei Gleichheit bleibt die Reihenfolge der Eingabe
			List<KeyValuePair<int, feinzuordnung>> mitIndex = new List<KeyValuePair<int, feinzuordnung>>();
			for (int i = 0; i < ergebnis.Count; i++)
				mitIndex.Add(new KeyValuePair<int, feinzuordnung>(i, ergebnis[i]));
			mitIndex.Sort((a, b) => { int c = vergleich(a.Value, b.Value); return c != 0 ? c : a.Key.CompareTo(b.Key); });
			return mitIndex.ConvertAll(p => p.Value);
		}

		/// <summary>
		/// Fügt den Abschnitt (ersetzt er einen gleicher ID) nach Beginn geordnet ein.
		/// </summary>
		public static void InsertSortiert(List<feinzuordnung> list, feinzuordnung fz)
		{
			for (int i = list.Count - 1; i >= 0; i--)
				if (list[i] == fz || (fz.id != 0 && list[i].id == fz.id))
					list.RemoveAt(i);
			int index = 0;
			while (index < list.Count && list[index].startZeitUTC <= fz.startZeitUTC)
				index++;
			list.Insert(index, fz);
		}
	}
}
