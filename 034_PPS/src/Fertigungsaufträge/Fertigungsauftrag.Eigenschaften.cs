/*
 * Holds the state flags, identifiers and derived display values of a production order, plus
 * operations that check, restore, archive and extend it. Most properties wrap private fields of
 * the partial class. Grobterminiert, KwTerminiert, Simuliert, Terminiert, Disponiert and
 * AnzahlPositionen instead run a database query on every read. BottomUp and TopDown both read and
 * rewrite AusschussStrategie, and two option flags share bits of iOptionen. The checks
 * AbbruchBeiArtikelSperre and AbbruchBeiEinheitenkonflikt recurse into UnterAufträge and report
 * failure by throwing ApplicationException, while ArbeitsgangWiederherstellen runs inside one
 * transaction with several static caches switched on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Rabatte;
using WaWi.Geschäftspartner;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Ressourcen;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Der Datensatz für die Verwaltung der Fertigungsaufträge
	/// </summary>
	public partial class Fertigungsauftrag : ILockableDatensatz, ICustomizedRecord, IFertigungsauftrag
	{
		public bool IsNew {
			[System.Diagnostics.DebuggerStepThrough()]
			get { return neu; }
		}
		#region bool-Properties

        public bool BottomUp
        {
            get
            {
                // True for either bottom-up variant; any other strategy value reads as false.
                return AusschussStrategie == Planung.AusschussStrategie.SimpleBottomUp
                    || AusschussStrategie == Planung.AusschussStrategie.AbsoluteBottomUp;
            }
            set
            {
                // Only the direction is flipped and the Simple/Absolute kind is kept. For example,
                // true on AbsoluteTopDown gives AbsoluteBottomUp. A strategy already in the
                // requested direction, or any value outside the four named ones, is left
                // unchanged.
                if (value)
                {
                    if (AusschussStrategie == Planung.AusschussStrategie.SimpleTopDown)
                    {
                        AusschussStrategie = Planung.AusschussStrategie.SimpleBottomUp;
                    }
                    else if (AusschussStrategie == Planung.AusschussStrategie.AbsoluteTopDown)
                    {
                        AusschussStrategie = Planung.AusschussStrategie.AbsoluteBottomUp;
                    }
                }
                else
                {
                    if (AusschussStrategie == Planung.AusschussStrategie.SimpleBottomUp)
                    {
                        AusschussStrategie = Planung.AusschussStrategie.SimpleTopDown;
                    }
                    else if (AusschussStrategie == Planung.AusschussStrategie.AbsoluteBottomUp)
                    {
                        AusschussStrategie = Planung.AusschussStrategie.AbsoluteTopDown;
                    }
                }
            }
        }

		/// <summary>
		/// wenn true werden die Eigenleistungen der Arbeitsgänge zwischengespeichert
		/// </summary>
		public bool CacheEigenleistungen
		{
			get
			{
				return dictEigenleistungen != null;
			}
			// Works as a nesting counter. Each true increments leveleigenleistungcache, and only
			// the first true builds the dictionary. Each false decrements it, and the cache is
			// dropped at zero. Example: true, true, false keeps the cache at level 1, and a second
			// false clears it, so callers must pair their true and false calls.
			set
			{
				if (value)
				{
					if (dictEigenleistungen == null)
					{
						// The counter is reset whenever the dictionary is rebuilt, so a count
						// driven below zero by extra false calls does not carry over into a new
						// caching phase.
						leveleigenleistungcache = 0;
						dictEigenleistungen = new Dictionary<int, Eigenleistung>();
						
						try
						{
							// Caching is on while the direct sub-positions are read; the finally
							// block switches it off again, which resets every position's
							// TechPosition through the TechPositionCaching setter.
							TechPositionCaching = true;
							foreach (FertigungsauftragPosition pos in HauptPosition.UnterPositionen)
							{
								// Only in-house work steps with a loaded technology position and
								// work step are cached, keyed by the position ID.
								if (pos.Typ == FAPositionsTyp.Arbeitsgang && pos.IstEigenfertigung
									&& pos.TechPosition != null && pos.TechPosition.Arbeitsgang != null)
								{
									Eigenleistung eigenfertigung = pos.TechPosition.Arbeitsgang.Eigenleistung;
									// Positions without an Eigenleistung are not added, and a
									// repeated position ID keeps its first entry, so the
									// dictionary can hold fewer entries than there are work steps.
									if (eigenfertigung != null && !dictEigenleistungen.ContainsKey(pos.ID))
									{
										dictEigenleistungen.Add(pos.ID, eigenfertigung);
									}
								}
							}
						}
						finally
						{
							TechPositionCaching = false;
						}
					}
					leveleigenleistungcache++;
				}
				else
				{
					leveleigenleistungcache--;
					// Uses <= 0 so the cache is also released when unbalanced false calls push the
					// counter below zero.
					if (leveleigenleistungcache <= 0)
					{
						dictEigenleistungen = null;
					}
				}
			}
		}

		public bool Deleted
		{
			get
			{
				// Reports false unconditionally.
				return false;
			}
		}

		/// <summary>
		/// Gibt wahr falls Disponiert wurde
		/// </summary>
		public bool Disponiert
		{
			get
			{
				// An order without positions counts as disposed.
				if (GetAllePositionen().Count == 0)
					return true;
				
				bool disp = false;
				// If no technology position carries material or assemblies, there is nothing to
				// dispose, and the order counts as disposed without querying the database.
				foreach (TechnologiePosition TP in Technologie.Positioncollection)
				{
					if (TP.MaterialCollection.Count > 0 || TP.BaugruppenCollection.Count > 0)
					{
						disp = true;
						break;
					}
				}
				if (!disp)
					return true;
				
				// Builds an OR list over all position IDs; for positions 5 and 9 the result is
				// "(fapID = 5 OR fapID = 9)".
				string where = "(";
				for (int i = 0; i < GetAllePositionen().Count; i++)
				{										
					FertigungsauftragPosition Fap = (FertigungsauftragPosition)GetAllePositionen()[i];
					
					where += "fapID = " + Fap.ID.ToString();
									
					// Appends " OR " after every position except the last, since Count - i equals
					// 1 only on the final pass.
					if (GetAllePositionen().Count - i != 1)
					{
						where += " OR ";
					}
				}
				where += ")";
				
				// Disposed means at least one withdrawal proposal for these positions already has
				// a reservation ID.
				return System.Convert.ToInt32(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM entnahmevorschlag WHERE ReservID IS NOT NULL AND " + where)) > 0;
			}
		}
		/// <summary>
		/// Gibt true wenn der Durchlauf bereits gedruckt wurde.
		/// </summary>
		public bool DurchlaufGedruckt
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return bDurchlauf; }
			set { bDurchlauf = value; }
		}
		/// <summary>
		/// liefert true falls der Vorgang im Editier-Modus ist
		/// </summary>
		public bool Editiermodus
		{
			// Without row-version info the record counts as editable; otherwise the version info
			// decides.
			get { return (rowVersionInfo == null) || rowVersionInfo.Editiermodus; }
		}
		/// <summary>
		/// wenn true wurde die Fehlersammelkarte bereits gedruckt
		/// </summary>
		public bool FehlerSammelGedruckt
		{
			get { return bFehlersammelkarte; }
			set { bFehlersammelkarte = value; }
		}
		public bool GrobterminierungAlsLetztes
		{
			get
			{
				// Bit value 2 of iOptionen. The setter changes only this bit and leaves bit 1,
				// used by TechnologieGeändertWarnung, untouched. Unlike that property, it does not
				// call SetModified.
				return ((iOptionen & 2) == 2);
			}
			set
			{
				if (value)
				{
					iOptionen = iOptionen | 2;
				}
				else
				{
					iOptionen = iOptionen & (~2);
				}
			}
		}
		/// <summary>
		/// Gibt wahr falls eine offene Materialposition vorhanden ist
		/// </summary>
		public bool HatOffeneMaterialPositionen
		{
			get
			{
				// Reads the field rather than HauptPosition, so it returns false while the main
				// position is not loaded. Otherwise it asks each direct sub-position, which
				// decides for itself, and stops at the first true.
				if (hauptPosition != null)
				{
					foreach (FertigungsauftragPosition pos in hauptPosition.UnterPositionen)
					{
						if (pos.HatOffeneMaterialPositionen) return true;
					}
				}
				return false;
			}
		}
		/// <summary>
		/// Liefert true falls der Datensatz bereits grobterminiert wurde
		/// </summary>
		public bool Grobterminiert
		{
			get
			{
				// Queries the database on each read; true as soon as one rough-scheduling row
				// exists for this order.
				return System.Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM grobterminierungposition WHERE auftragID=" + auftragID)) > 0;
			}
		}
		/// <summary>
		/// wenn true dann kann der gerade editierte FA nicht von einer anderen Form geändert werden
		/// </summary>
		public bool InEditFormGeladen
		{
			get
			{
				return inEditFormGeladen;
			}
			internal set
			{
				// A request to set true is honoured only in edit mode; outside edit mode the flag
				// ends up false either way.
				if (value)
				{
					if (Editiermodus)
					{
						inEditFormGeladen = true;
					}
					else
					{
						inEditFormGeladen = false;
					}
				}
				else
				{
					inEditFormGeladen = false;
				}
			}
		}
		/// <summary>
		/// liefert true falls der Auftrag archiviert ist
		/// </summary>
		public bool IstArchiviert
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return bArchiv; }
			set
			{
				// Acts only on a real change. When hauptPosition is not loaded yet, only the
				// order's own flag changes.
				if (bArchiv != value)
				{
					if (hauptPosition != null) // HACK! initialisieren verursacht LazyLoading des hpn -> dreimal Datenbankzugriff....
						hauptPosition.IstArchiviert = value;     // im Zuge der Archivierung sollen immer alle FAPositionen archiviert (resp. deachiviert) werden 
					bArchiv = value;
				}
			}
		}
		
		public bool IstLieferterminFix
		{
			get
			{
				return bLieferTerminFix;
			}
			set
			{
				bLieferTerminFix = value;
			}
		}
		public bool IstMuster
		{
			get
			{
				return bMuster;
			}
			set
			{
				bMuster = value;
			}
		}
		/// <summary>
		/// wahr wenn Kooperation-Blatt schon gedruckt wurde.
		/// </summary>
		public bool KooperationGedruckt
		{
			get
			{
				return bKooperation;
			}
			set
			{
				bKooperation = value;
			}
		}
		/// <summary>
		/// Liefert true falls der Datensatz bereits KwTerminiert wurde
		/// </summary>
		public bool KwTerminiert
		{
			get
			{
				// Queries the database on each read; true once any week-scheduling row exists for
				// this order.
				return System.Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM kwterminierungposition WHERE auftragID=" + auftragID)) > 0;
			}
		}
		/// <summary>
		/// Gibt wahr falls der Lohnschein bereits gedruckt wurde
		/// </summary>
		public bool LohnscheinGedruckt
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return bLohnschein; }
			set { bLohnschein = value; }
		}
		/// <summary>
		/// Liefert true falls der Datensatz bereits gedruckt wurde
		/// </summary>
		public bool MaterialGedruckt
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return bMaterialschein; }
			set { bMaterialschein = value; }
		}
		/// <summary>
		/// liefert true falls dieser FA verändert wurde (unsaved)
		/// </summary>
		public bool Modified
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return geaendert; }
			set { geaendert = value; }
		}
		/// <summary>
		/// Wahr wenn schon gedruckt
		/// </summary>
		public bool PackanweisungGedruckt
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return bPackanweisung; }
			set { bPackanweisung = value; }
		}
		/// <summary>
		/// Wahr wenn Qualitätskontrolle schon gedruckt
		/// </summary>
		public bool QualitaetsKontrollGedruckt
		{
			get
			{
				return bQualitaetskontrollkarte;
			}
			set
			{
				bQualitaetskontrollkarte = value;
			}
		}
		/// <summary>
		/// wahr wenn dieser FA bei einer Rückmeldung rstriktiv nach Verbrauchsmengen suchen soll
		/// </summary>
		public bool RestriktiveBDE
		{
			get
			{
				return restriktiveBDE;
			}
			set
			{
				restriktiveBDE = value;
			}
		}
		/// <summary>
		/// Gibt wahr falls Ressourcenbelegungen zu diesem Auftrag vorhanden sind
		/// </summary>
		public bool Simuliert
		{
			get
			{
				// Queries the database on each read; true once any resource allocation row
				// references this order.
				return System.Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM ressourcenbelegung WHERE FeAuID=" + auftragID)) > 0;
			}
		}
		public bool TechKopie
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return techKopie; }
			set { techKopie = value; }
		}
		public bool TechnologieGeändertWarnung
		{
			get
			{
				return ((iOptionen & 1) == 1);
			}
			set
			{
				// The old value is kept so SetModified runs only when bit 1 actually changes, not
				// when the flag is set to its current value.
				int OriginalOptionen = iOptionen;

				if (value)
				{
					iOptionen = iOptionen | 1;
				}
				else
				{
					iOptionen = iOptionen & (~1);
				}

				if (iOptionen != OriginalOptionen)
					SetModified();
			}
		}

		/// <summary>
		/// wenn true wird Position im ToString zwischengespeichert
		/// </summary>
		public bool TechPositionCaching
		{
			get
			{
				return techPositionCaching;
			}
			set
			{
				// Switching caching off resets the cached TechPosition of every position, so later
				// reads fetch it afresh; switching it on leaves the positions as they are.
				techPositionCaching = value;
				if (!techPositionCaching && HauptPosition != null)
				{
					foreach (FertigungsauftragPosition pos in GetAllePositionen())
					{
						pos.ResetTechPosition();
					}
				}
			}
		}
		/// <summary>
		/// Liefert wahr falls schon einmal eine FAG-Position zu diesem FA in der Datenbank gespeichert wurde,- egal, ob sie terminiert wurde oder nicht
		/// </summary>
		public bool Terminiert
		{
			get
			{
				// Adds the counts from resource allocations and scheduled work steps with UNION
				// ALL; for example, 0 + 3 = 3 gives true. A position saved without any scheduling
				// row does not count.
				return System.Convert.ToInt32(dbConn.getScalar("SELECT SUM(cnt) AS cnt FROM (SELECT COUNT(*) AS cnt FROM ressourcenbelegung WHERE FeAuID=" + auftragID + " UNION ALL SELECT COUNT(*) AS cnt FROM terminierterag WHERE AuftragID=" + auftragID + ") AS t")) > 0;
			}
		}

        public bool TopDown
        {
            get
            {
                // Mirror of BottomUp: true for either top-down variant.
                return AusschussStrategie == Planung.AusschussStrategie.SimpleTopDown
                    || AusschussStrategie == Planung.AusschussStrategie.AbsoluteTopDown;
            }
            set
            {
                // Flips only the direction and keeps the Simple/Absolute kind; for example, false
                // on SimpleTopDown gives SimpleBottomUp.
                if (value)
                {
                    if (AusschussStrategie == Planung.AusschussStrategie.SimpleBottomUp)
                    {
                        AusschussStrategie = Planung.AusschussStrategie.SimpleTopDown;
                    }
                    else if (AusschussStrategie == Planung.AusschussStrategie.AbsoluteBottomUp)
                    {
                        AusschussStrategie = Planung.AusschussStrategie.AbsoluteTopDown;
                    }
                }
                else
                {
                    if (AusschussStrategie == Planung.AusschussStrategie.SimpleTopDown)
                    {
                        AusschussStrategie = Planung.AusschussStrategie.SimpleBottomUp;
                    }
                    else if (AusschussStrategie == Planung.AusschussStrategie.AbsoluteTopDown)
                    {
                        AusschussStrategie = Planung.AusschussStrategie.AbsoluteBottomUp;
                    }
                }
            }
        }

		#endregion

		#region int-Properties

		public int AuftragNummer
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return auftragNummer; }
			set { auftragNummer = value; }
		}

		/// <summary>
		/// gibt die enthaltese Druckoption (hält sich WaWiArtikel-Belegen) wieder
		/// </summary>
		public int Druckoptionen
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return iDruckoption; }
			set { iDruckoption = value; }
		}
		/// <summary>
		/// liefert die ID des Erstellers
		/// </summary>
		public int ErstelltVonID
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return erstelltVonID; }
		}
		/// <summary>
		/// liefert die eigene ID (Primärschlüssel)
		/// </summary>
		public int ID
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return auftragID; }
		}
		private int leftValue
		{
			get
			{
				return left;
			}
		}
		/// <summary>
		/// die ID der ursprünglichen Technologie
		/// </summary>
		internal int OriginalTechnologieID
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return originalTechnologieID; }
			set { originalTechnologieID = value; }
		}
		/// <summary>
		/// Liefert die ID des Vaterfertigungsauftrags
		/// </summary>
		public int ParentFAID
		{
			get
			{
				return parentFAID;
			}
		}
		public int ParentFapID
		{
			get
			{
				return parentFapID;
			}
			set
			{
				parentFapID = value;
			}
		}
		/// <summary>
		/// die ID der übergeordneten MatPosID
		/// </summary>
		public int ParentMatPosID
		{
			get { return parentMatPosID; }
			set { parentMatPosID = value; }
		}
		private int rightValue
		{
			get
			{
				return right;
			}
		}
		/// <summary>
		/// liefert die ID der Vorkalkulation zu diesem FA
		/// </summary>
		public int VorkalkulationID
		{
			get { return vorkalkulationID; }
			// Clearing the cached vorkalkulation object keeps it from staying tied to the previous
			// ID.
			set
			{
				vorkalkulationID = value;
				vorkalkulation = null;
			}
		}
		public int WerkbereichID
		{
			get { return werkbereichID; }
			set { werkbereichID = value; }
		}
		#endregion

		#region string-Properties
		/// <summary>
		/// Anzahl der in diesem FA verwendeten TechPos-Positionen (ohne entfaellt-Ausnahmen)
		/// </summary>
		public string AnzahlPositionen
		{
			get
			{
				// Counts distinct PositionIDs among positions without a deletion reference. The
				// LEFT JOIN makes an order without positions yield one row with 0 instead of no
				// row, and the result is returned as text.
				return dbConn.getSingleColumn_Raw("SELECT COUNT(DISTINCT(fap.PositionID)) AS Positionen FROM fertigungsauftrag f LEFT JOIN fertigungsauftragsposition fap ON f.AuftragID=fap.AuftragID AND fap.fapgeloeschtid IS NULL WHERE f.auftragID = " + ID, new Parameter[] { })[0].ToString();
			}
		}

		public string Bez2
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return bez2; }
		}

		/// <summary>
		/// Gibt die Version des Auftrags zurück
		/// </summary>
		public string Version
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return version; }
			set { version = value; }
		}
		/// <summary>
		/// Gibt die Auftragsnummer - inkl. Auftragstyp - zurück
		/// </summary>
		public string VolleNummer
		{
			get
			{
				// Type abbreviation, a space, then the number; with abbreviation "AB" and number
				// 123 this gives "AB 123".
				return Art.Kürzel + " " + AuftragNummer;
			}
		}
		public string VolleNummerListview
		{
			get
			{
				// Same as VolleNummer but without the space, giving "AB123" for the example above.
				return Art.Kürzel + AuftragNummer;
			}
		}
		public string ZeichnungsNummer
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get { return zeichnungsNummer; }
			set { zeichnungsNummer = value; }
		}
		#endregion
		
		public void AbbruchBeiArtikelSperre(out FertigungsauftragPosition FAP)
		{
			// The main article is checked first. Articles with ID 1 or lower are exempt from the
			// block check.
			if (HauptPosition.WaWiArtikel.BasisArtikel.ArtikelSperre &&
			    HauptPosition.WaWiArtikel.BasisArtikel.ID > 1) {
				throw new ApplicationException(VolleNummer + "\r\n" +
				                               Sprachtools.Translate("Der Artikel ist gesperrt") + ": "
				                               + HauptPosition.WaWiArtikel.Artikelnummer + " - "
				                               + HauptPosition.Bezeichnung);
			}
			// Checks the positions at levels 0 and 1, then each sub-order recursively. FAP is
			// reassigned by every call, so when sub-orders exist it holds the result of the last
			// sub-order checked.
			AbbruchBeiArtikelSperre(HauptPosition.UnterPositionen, 0, out FAP);
			foreach (Fertigungsauftrag FA in UnterAufträge) {
				FA.AbbruchBeiArtikelSperre(out FAP);
			}
		}
		

		/// <summary>
		/// Bricht die Programmausführung ab wenn ein Artikel im Fertigungsauftrag gesperrt ist.
		/// </summary>
		/// <param name="Fapc"></param>
		/// <param name="Level"></param>
		/// <param name="Fap"></param>
		private void AbbruchBeiArtikelSperre(ArrayList Fapc, int Level, out FertigungsauftragPosition Fap)
		{
			// Fap starts as null and is set to a blocked position when a replacement or an abort
			// happens. The two tables are local to each call, so replacements found at level 1 are
			// applied at the end of that same call.
			Fap = null;
			Hashtable hashtblMatPos = new Hashtable();
			Hashtable hashtblFAP = new Hashtable();
			for (int i = 0; i <= Fapc.Count - 1; i++)
			{
				FertigungsauftragPosition fapos = (FertigungsauftragPosition) Fapc[i];
				// Only material and technology positions are checked; articles with ID 1 or lower
				// are exempt, as for the main position.
				if (fapos.Typ == FAPositionsTyp.Material || fapos.Typ == FAPositionsTyp.Technologie) {
					if (fapos.WaWiArtikel.BasisArtikel.ArtikelSperre && fapos.WaWiArtikel.BasisArtikel.ID > 1) {
						// With alternatives, the user chooses a successor article. Cancelling, or
						// confirming without a choice, sets abbruchwegenArtikelsperre and throws
						// with just the order number. Without alternatives it throws with the
						// article number and description.
						if (fapos.WaWiArtikel.GetAlternativArtikel().Length > 0) {
							using (PPSAlternativArtikelDlg frm = new PPSAlternativArtikelDlg(fapos.WaWiArtikel)) {
								if (frm.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK && frm.ausgewählerArtikel != null) {
									MaterialPosition matpos = null;
									Fap = fapos;
									// Looks for the material entry of this position by matching
									// both its material assignment ID and its technology position
									// ID.
									if (Fap.Typ == FAPositionsTyp.Material && Fap.TechPosition.MaterialCollection.Count > 0) {
										foreach (MaterialPosition mpos in Fap.TechPosition.MaterialCollection) {
											if (mpos.MatZuOrdnungID == Fap.TechPosMatZuordnungID && mpos.TechPosID == Fap.TechPosID) {
												matpos = mpos;
												break;
											}
										}
									}
									if (matpos != null && matpos.VariantenID == 1) {
										Fap.TechPosition.MaterialCollection.Remove(matpos, false); //keine Löschung in Datenbank!!
									}
									
									// A new material entry is built only when the successor
									// differs from the current article. It takes over the old
									// position number, quantities, customer-supply and optional
									// flags, and remark.
									if (matpos != null && matpos.Artikel.ID != frm.ausgewählerArtikel.FolgeArtikel.VariantenID) {
										MaterialPosition newMatPos = new MaterialPosition(Fap.TechPosition, frm.ausgewählerArtikel.FolgeArtikel.VariantenID);
										newMatPos.PosNum = matpos.PosNum;
										newMatPos.DirektArtikelBezeichnung = frm.ausgewählerArtikel.FolgeArtikel.Bezeichnung;
										newMatPos.EKP = frm.ausgewählerArtikel.FolgeArtikel.EKP;
										newMatPos.LagerplatzID = frm.ausgewählerArtikel.FolgeArtikel.TempDefaultLager.ID;
										newMatPos.Lieferant = frm.ausgewählerArtikel.FolgeArtikel.BasisArtikel.Lieferant;
										newMatPos.Lieferzeit = frm.ausgewählerArtikel.FolgeArtikel.VorlaufBestellung;
										// The old numeric quantity is re-expressed in the
										// successor's PPS unit and multiplied by the chosen
										// quantity; a fixed quantity of 2 and a chosen quantity of
										// 3 give 6.
										newMatPos.MengeFix = new WertEinheit(matpos.MengeFix.Wert, frm.ausgewählerArtikel.FolgeArtikel.BasisArtikel.PPSEinheit) * frm.ausgewählerArtikel.Menge;
										newMatPos.MengeVar = new WertEinheit(matpos.MengeVar.Wert, frm.ausgewählerArtikel.FolgeArtikel.BasisArtikel.PPSEinheit) * frm.ausgewählerArtikel.Menge;
										newMatPos.IsDirektArtikel = false;
										newMatPos.MaterialFaktor = 0;
										newMatPos.IsKundenbeistellung = matpos.IsKundenbeistellung;
										newMatPos.OptionalSelected = matpos.OptionalSelected;
										newMatPos.Bemerkung = matpos.Bemerkung;
										
										// The replaced assignment and the affected position are
										// recorded for the clean-up at the end of the call.
										// Hashtable.Add throws if the same key occurs twice.
										hashtblMatPos.Add(matpos.MatZuOrdnungID, matpos.GetMatZuordnungBaseDaten());
										hashtblFAP.Add(fapos.ID, fapos);
										
										newMatPos.Update();
									}
									
								} else {
									abbruchwegenArtikelsperre = true;
									Fap = fapos;
									throw new ApplicationException(VolleNummer + "\r\n");
								}
							}
						} else {
							abbruchwegenArtikelsperre = true;
							Fap = fapos;
							throw new ApplicationException(VolleNummer + "\r\n" + Sprachtools.Translate("Der Artikel ist gesperrt") + ": "
							                               + fapos.WaWiArtikel.Artikelnummer+ " - " + fapos.Bezeichnung);
						}
					}
				}
				// Recursion stops below level 1, so only positions at depth 0 and 1 are checked.
				// The recursive call reassigns Fap, so at level 0 Fap reflects the last child
				// list.
				if (Level < 1) {
					AbbruchBeiArtikelSperre(fapos.UnterPositionen, Level + 1, out Fap);
				}
			}
			if (Level == 1 && hashtblMatPos.Keys.Count > 0) {
				// Runs backwards so removing an entry does not shift the indices still to be
				// visited. Here the replaced entries are removed with deletion (true), unlike the
				// in-memory removal above, and the collection is then re-sorted.
				for (int i2 = Fap.TechPosition.MaterialCollection.Count - 1; i2 >= 0; i2 += -1) {
					MaterialPosition matpos = Fap.TechPosition.MaterialCollection[i2];
					if (hashtblMatPos.ContainsKey(matpos.MatZuOrdnungID)) {
						Fap.TechPosition.MaterialCollection.Remove(matpos, true);
					}
				}
				Fap.TechPosition.MaterialCollection.TableNeuSortieren();
				// Fap is the last position for which an alternative was chosen; its parent
				// position is updated against the changed technology position.
				UpdateFertigungsauftragsPositionOnÄnderung(Fap.OberPosition, Fap.TechPosition, hashtblFAP);
			}
		}

		/// <summary>
		/// Wirft eine Exception falls Technologie-Positionen, Einheiten anderer Dimensionen (zB Stk, Kg) aufweisen
		/// </summary>
		public void AbbruchBeiEinheitenkonflikt()
		{
			// Compares the unit of the last work step's output with the lot size unit of the
			// technology; sub-orders are checked recursively afterwards.
			if (Technologie.EinheitenkonfliktLosgrößeLetzterAG()) {
				throw new ApplicationException(Sprachtools.Translate("Technologie") + ": " + Technologie.Nummer + " - " + Technologie.Bezeichnung + "\r\n"
				                               + Sprachtools.Translate("Einheiten von Ausbringmenge des letzten Arbeitsganges und der Losgröße der Technologie sind verschieden."));
			}
			foreach (Fertigungsauftrag FA in UnterAufträge) {
				FA.AbbruchBeiEinheitenkonflikt();
			}
		}

		/// <summary>
		/// Fügt einen Beleg bzw. einen Auftrag hinzu
		/// </summary>
		/// <param name="Belz">Der Belegzuordnung (zu Aufträgen)</param>
		public void AddBelegZuordnung(BelegZuordnung Belz)
		{
			// Created lazily, so the first assignment also creates the collection.
			if(BelegZuordnungCollection==null) BelegZuordnungCollection=new BelegZuordnungCollection();
            // An assignment with the same BelegID and BestellungArtikelPositionenID already
            // present makes the call return without any change.
            for (int i = BelegZuordnungCollection.Count - 1; i >= 0; i += -1)
            {
                if (BelegZuordnungCollection[i].BelegID == Belz.BelegID & BelegZuordnungCollection[i].BestellungArtikelPositionenID == Belz.BestellungArtikelPositionenID) return;
            }
			Belz.FertAuftragID=ID;
			BelegZuordnungCollection.Add(Belz);
            // Written to the database only when the assignment is new, the order has a non-zero ID
            // and the assignment is not a dummy; otherwise it exists only in memory.
            if (Belz.IsNew == true & ID != 0 & Belz.IsDummy == false)
            {
                Belz.ZuordnungID = dbConn.InsertValues_ID("FeAuftragBelegzuordnung", new Parameter[]
                {
                    new Parameter("FeAuftragID", ID),
                    new Parameter("WawiBelegID", Belz.BelegID),
                    new Parameter("VariantenID", Belz.VarianteID),
                    new Parameter("KundenID", Belz.KundenID),
                    new Parameter("BestellungArtikelPositionenID", Belz.BestellungArtikelPositionenID),
                    new WertParameter("fpMenge", Belz.Menge),
                    new EinheitParameter("fpMengeWE", Belz.Menge),
                    new WertParameter("fpMengeZusatz", Belz.ZusatzMenge),
                    new EinheitParameter("fpMengeZusatzWE", Belz.ZusatzMenge)
                });
                // Marked as stored so a later save does not insert it a second time.
                Belz.IsNew=false;
            }
        }

		public void AllePositionenLöschen()
		{
			HauptPosition.Delete();
		}
		
		/// <summary>
		/// Stellt einen gelöschten Arbeitsgang in seiner Technologie wieder her
		/// </summary>
		/// <param name="Fap"></param>
		/// <returns></returns>
		public string ArbeitsgangWiederherstellen(FertigungsauftragPosition Fap)
		{
			// Returns an empty string on success or when the position is not hidden, and a message
			// for known failures. Such messages do not trigger a rollback: the finally block
			// commits unless an exception escaped.
			bool rollback = false;
			// Static caches are switched on for the whole restore and switched off again in the
			// finally block.
			RessourcenFactory.CacheDataFromDB = true;
			Maschine.CacheDataFromDB = true;
			Arbeitskraft.CacheDataFromDB = true;
			Artikel.CacheDataFromDB = true;
			Arbeitsgang.CacheDataFromDB_Arbeitsgänge = true;
			Lieferant.CacheDataFromDB_Lieferanten = true;
			User.Current.Datenbankverbindung.BeginTransaction();
			try {
				if (Fap.IsHidden) {
					if (Fap.Typ == FAPositionsTyp.Arbeitsgang) {
						Arbeitsgang Ag = null;
						try {
							// If the master work step can no longer be loaded, a message is
							// returned instead of an exception.
							Ag = new Arbeitsgang(Fap.GelöschteFAPDaten.StammArbeitsgangID);
						} catch {
							return Sprachtools.Translate("Der Stammarbeitsgang existiert nicht mehr.");
						}
						try {
							Ag = Ag.CopyForAuftrag(false);
						} catch (ApplicationException e) {
							return e.Message;
						}
						
						TechnologiePosition TechPos = new TechnologiePosition(Technologie.Positioncollection, Technologie);
						// The restored technology position gets the next free position number
						// below the main position.
						TechPos.PositionsNummer = GetNextPosNummerInt(HauptPosition);
						TechPos.Überführungsflag = 0; //keine Überführung
						TechPos.IsNew = true;
						
						Fap.GelöschteFAPDaten.CopyTo(Ag, TechPos);
						
						// bestehende Fremdleistungs-Rabatte, die auf unserer TechPos basieren wiederherstellen (TechPos-Infos gehen beim speichern des A-Gangs mit den FG-Infos verpolt)
						List<FLRabattCache> arrFLRabattCache = FLRabattCache.FremdleistungTechPosWiederherstellen(Fap.ID, TechPos);
						
						Technologie.Positioncollection.UpdateSinglePosition(TechPos, true);
		
						// bestehende Fremdleistungs-Rabatte, die auf unserer TechPos basieren müssen nochmals gespeichert werden, da TechPos-Id nun geändert wurde
						RabattCollection Staffelpreise = RabattCollection.TechnologiePositionStaffelpreise(TechPos.ID, false);
						// Each cached discount is written again against the price scales now
						// stored under the new technology position ID.
						foreach (FLRabattCache fLRabattCache in arrFLRabattCache) {
							fLRabattCache.RabattWiederherstellen(Staffelpreise);
						}
						
						// The copied work step is saved within an edit-mode bracket.
						Ag.QueryEditmode();
						Ag.Save();
						Ag.LeaveEditmode();
						
						Fap.LöschenRückgängigAG(TechPos);
						Fap.Save(ID, true);
						
						// Ressourcen, Material und Baugruppen dieses Arbeitsgangs wiederherstellen
						int MaxPos = 0;
						// MaxPos runs through all three restore steps, each returning the updated
						// value for the next.
						MaxPos = UebernahmeRessourcen(MaxPos, Fap);
						MaxPos = UebernahmeMaterial(MaxPos, Fap);
						MaxPos = UebernahmeBaugruppe(MaxPos, Fap);
						
						// Runs last, so the restored resources, material and assemblies are part
						// of the quantity calculation.
						MengenVerrechnen(HauptPosition, NICHT_SPEICHERN);
					} else {
						return Sprachtools.Translate("Die Ausgewählte Position ist kein Arbeitsgang.");
					}
				} else {
					return "";
				}

				return "";
			} catch (Exception e) {
				// Marks the transaction for rollback before rethrowing, so the finally block rolls
				// back instead of committing.
				rollback = true;
				throw e;
			} finally {
				if (rollback) {
					WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				} else {
					WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				}
				RessourcenFactory.CacheDataFromDB = false;
				Maschine.CacheDataFromDB = false;
				Arbeitskraft.CacheDataFromDB = false;
				Artikel.CacheDataFromDB = false;
				Arbeitsgang.CacheDataFromDB_Arbeitsgänge = false;
				Lieferant.CacheDataFromDB_Lieferanten = false;
			}
		}
		
		public void Archivieren()
		{
			// Sets the field directly, so unlike the IstArchiviert setter it does not touch
			// hauptPosition.
			bArchiv = true;
			foreach (FertigungsauftragPosition F in GetAllePositionen())
			{
				dbConn.nonquery("DELETE FROM LagerEinzelobjekte WHERE FapID = " + F.ID);            // falls Lagerbelege über EL-Scanner Zuordnung auf unterschiedlichen Palleten geführt hatten bleibt ansonsten der EL hängen...
			}
			
			// Persists only the archive flag of this order.
			dbConn.UpdateValues("Fertigungsauftrag", "AuftragID = " + ID.ToString(), new Parameter[] {
			                    	new Parameter("bArchiv", bArchiv)
			                    });
			
			LagerEinzelobjekt.LöscheUnbenutzteObjekte();
		}
		
		/// <summary>
		/// fragt in den GetrennteBestückungen die Option zur Lagerbuchung ab.
		/// </summary>
		/// <param name="PflegeWahl"></param>
		/// <param name="Fap"></param>
		/// <returns>liefert die gewählten Optionen</returns>
		private bool[] AskLagerpflegeWahl(bool[] PflegeWahl, FertigungsauftragPosition Fap)
		{
			// Die letzten zwei Positionen im PflegeWahl-Array stellen die zwei Optionen dar 1. Vollzählige Entnahme, 2. Ohne Lagerpflege Ausbuchen
			if (Fap.Typ == FAPositionsTyp.Technologie)
			{
				// The array is filled in place and returned: index 0 is material care, 1 full
				// withdrawal, 2 booking out without stock care. It must hold at least three
				// elements.
				FaMaterialLoeschenDlg frm = new FaMaterialLoeschenDlg(Fap, this.ID);
				using (frm) {
					if (frm.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK) {
						PflegeWahl[0] = frm.PflegeMaterial;
						PflegeWahl[1] = frm.PflegeVoll;
						PflegeWahl[2] = frm.PflegeOhne;
						// When the user chooses to reactivate stock care, only index 0 is set
						// true; index 2 keeps its value.
						if (PflegeWahl[2]) {
							if (MessageBox.Show(ZephirBaseForm4.MainWindow,
							                    Sprachtools.Translate("Ohne die Lagerpflege läßt sich der Lagerbestand nicht mehr mit\nden vorhandenen Belegen und Inventuren abgleichen!\n\nMöchten Sie die Lagerpflege wieder aktivieren?"),
							                    Sprachtools.S_Achtung,
							                    MessageBoxButtons.YesNo,
							                    MessageBoxIcon.Exclamation,
							                    MessageBoxDefaultButton.Button1) == DialogResult.Yes)
							{
								PflegeWahl[0] = true;
							}
						}
					}
					else
					{
						// A cancelled dialog clears the first three options. Positions that are
						// not technology positions return the array unchanged.
						for (int i = 0; i < 3; i++)
						{
							PflegeWahl[i] = false;
						}
						return PflegeWahl;
					}
				}
			}
			return PflegeWahl;
		}
		
		/// <summary>
		/// löscht alle Entnahmevorschläge bei allen ungestarteten Fertigungsaufträgen, die zur Reservierung führten
		/// </summary>
		private void AufträgeDispoLöschen()
		{
			// Deletes the proposals of this order itself, then recurses. Sub-orders in status
			// Eingesteuert are skipped together with their own sub-orders.
			Disposition.Programmgesteuert.DispoLöschen.Löschen(this, false, false);
			foreach (Fertigungsauftrag Auftrag in UnterAufträge)
			{
				if (Auftrag.Status != FertigungsauftragStatus.Eingesteuert)
				{
					Auftrag.AufträgeDispoLöschen();
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="AusschussDifferenz">beim Einbuchen des Anfangsbestands übergeben wir hier quasi als temporäre Ausbuchung die Differenz</param>
		public void AusschussMelden(WertEinheit AusschussDifferenz)
		{
			// The total is created lazily in the unit of the first reported difference.
			if (this.mAusschuss == null) {
				this.mAusschuss = new WertEinheit(0, AusschussDifferenz.AktEinheit);
			}
			// Rounds the difference up before adding and then keeps the total at zero or above.
			// Example: total 1 with a difference of -2.7 gives ceiling -2, total -1, clamped to 0;
			// a difference of 2.3 adds 3.
			this.mAusschuss.Wert += Math.Ceiling(AusschussDifferenz.Wert);
			this.mAusschuss.Wert = Math.Max(0, this.mAusschuss.Wert);
		}
	}
}
