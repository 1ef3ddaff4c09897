using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using Base=WindowsControlLibrary.Base;
using WindowsControlLibrary;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen;
using PPS.Ressourcen;
using PPS.Ressourcen.Mitarbeiter;
using Betriebskalender.Kalender;
using Betriebskalender.Betriebskalendar;
using Betriebskalender.EinsatzPlanung;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Globalization;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung;


namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte {
	/// <summary>
	/// Die Unterbrechungsobjekte sind Objekte, die den Zeitanteil darstellen, zu dem an einer Ressource 
	/// nicht gearbeitet wird.
	/// </summary>
	public class FLSUnterbrechungObjekt : IZeichnenObjekt {
		#region Instanzenvariablen
		/// <summary>
		/// Screen pixels at scroll position zero; Draw subtracts the scroll offsets, so these stay
		/// fixed while the view scrolls.
		/// </summary>
		private int drawCoordLeft; 
		private int drawCoordRight;
		private int drawCoordTop;
		private int drawCoordBottom; 

		private int drawLevel; 
		/// <summary>
		/// Both ends start at FSLeitstand.MINDATE until the constructor overwrites them with the
		/// given start and end.
		/// </summary>
		private System.DateTime startZeitUTC = FSLeitstand.MINDATE;	
		private System.DateTime endeZeitUTC = FSLeitstand.MINDATE;	
	
		private bool isFeiertag;

		/// <summary>
		/// Public because AufRessourcenAufteilen groups by it; ObjektID exposes the same value.
		/// </summary>
		public int ressourceheaderid;



		#endregion

		#region Eigenschaften
		public int DrawCoordLeft {
			get { return drawCoordLeft; }
			set { drawCoordLeft = value; }
		}
		public int DrawCoordRight {
			get { return drawCoordRight; }
			set { drawCoordRight = value; }
		}
		public int DrawCoordTop {
			get { return drawCoordTop; }
			set { drawCoordTop = value; }
		}
		public int DrawCoordBottom {
			get { return drawCoordBottom; }
			set { drawCoordBottom = value; }
		}
		public int DrawLevel {
			get { return drawLevel; }
			set { drawLevel = value; }
		}
		public int ObjektID {
			get { return this.ressourceheaderid; }
		}

		public DateTime StartZeit {
			get { return startZeitUTC; }
			set { startZeitUTC = value; }
		}
		public DateTime EndeZeit {
			get { return endeZeitUTC; }
			set { endeZeitUTC = value; }
		}
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Konstruktor zum Erzeugen eines Unterbrechungsobjekts.
		/// </summary>
		/// <param name="ressHeaderID">Die ID der Unterbrechungsressource bezogen auf die Graphikrepräsentation der Maschine</param>
		/// <param name="start">Datum/Zeit, bei der die Unterbrechung anfängt</param>
		/// <param name="ende">Datum/Zeit, bei der die Unterbrechung endet</param>
		/// <param name="isfeiertag">true wenn der Unterbrechungszeitraum ein Feiertag ist.</param>		
		public FLSUnterbrechungObjekt(int ressHeaderID,
									  DateTime start,
									  DateTime ende,
									  bool isfeiertag) {
			ressourceheaderid = ressHeaderID;
			DrawCoordLeft = 0;
			DrawCoordRight = 0;
			DrawCoordTop = 0;
			DrawCoordBottom = 0;
						
			startZeitUTC = start;
			endeZeitUTC = ende;
						
			isFeiertag = isfeiertag;
		}
		#endregion

		#region Zeichne Unterbrechungsobjekt
		/// <summary>
		/// Funktion zum Zeichnen des Arbeitsganges.
		/// </summary>
		/// <param name="gDraw">Das zu zeichnende Objekt</param>
		/// <param name="offsetX">Der Offset für den horizontalen Bildlauf</param>
		/// <param name="offsetY">Der Offset für den vertikalen Bildlauf</param>
		/// <param name="fanr">Die Fertigungsaufträgsnummer der Unterbrechung</param>
		/// <param name="posnr">Die Positionsnummer der Unterbrechung</param>
		/// <param name="breitebalken">true: Es werden breite Balken gezeichnet</param>
		public void Draw(Graphics gDraw, 
						 int offsetX, 
						 int offsetY,
						 string fanr,
						 string posnr,
						 bool breitebalken) {
			// A new Font, brush and StringFormat are created on every call and disposed again
			// before the method returns.
			Font font;
			if (breitebalken) {
				font = new Font("Arial", 8.0F);
			} else {
				font = new Font("Arial", 6.0F);
			}
			SolidBrush brushFG = new SolidBrush(Color.Black);
			StringFormat stringformat = new StringFormat();
			stringformat.FormatFlags = StringFormatFlags.NoWrap;
			stringformat.Alignment = StringAlignment.Center;
			stringformat.LineAlignment = StringAlignment.Center;

			// Berechnung der Größe und Position in Arbeitszeiteinheiten
			int leftMove = DrawCoordLeft - offsetX;
			int topMove = DrawCoordTop - offsetY;
			
			int rightMove = DrawCoordRight - offsetX;	
			int bottomMove = DrawCoordBottom - offsetY;

			// drawPen is static and shared by all instances, so this colour change persists until
			// the next Draw call sets it again.
			drawPen.Color = (isFeiertag) ? FSLeitstand.Black : FSLeitstand.Orange;
			int breite = rightMove - leftMove;
			int hoehe = bottomMove - topMove;

			// A zero-width interruption is drawn as a single vertical line; without this branch
			// FillRectangle and DrawRectangle would get a width of zero.
			if (rightMove == leftMove) {
				gDraw.DrawLine(drawPen,
							   leftMove,
							   topMove,
							   rightMove,
							   bottomMove - 1);
				font.Dispose();
				brushFG.Dispose();
				stringformat.Dispose();
				return;
			}

			// Rahmen zeichnen-> Der Hintergrund ist schon gezeichnet
			using (Brush fillBrush = drawPen.Brush) gDraw.FillRectangle(fillBrush,
									  leftMove,
									  topMove,
									  breite,
									  hoehe);
			gDraw.DrawRectangle(drawPen,
									  leftMove,
									  topMove,
									  breite,
									  hoehe);

			// Text des Objektes zeichnen
			if (breite > 20 && !string.IsNullOrEmpty(fanr)) {
				string bezeichnung = fanr + " - " +  Sprachtools.Translate("Pos. ") + posnr;			
				gDraw.DrawString(bezeichnung, font, brushFG, new System.Drawing.Rectangle(leftMove, topMove, breite, hoehe), stringformat);
				
			}
			font.Dispose();
			brushFG.Dispose();
			stringformat.Dispose();
		}
		#endregion
		

		#region statische Methoden
		/// <summary>
		/// Lädt alle Unterbrechungen für die anzuzeigenden Ressourcen. Die Unterbrechungen orientieren sich am Kalender. 
		/// Es werden auch Unterbrechungen geladen, die außerhalb des anzuzeigenden Zeitraums liegen - allerdings nur 
		/// gerade so weit, wie für die Zeichnung benötigt.
		/// </summary>
		/// <param name="vonLokal"></param>
		/// <param name="bisLokal"></param>
		/// <param name="listeZeichenObjekte"></param>
		/// <returns></returns>
		public static IList<FLSUnterbrechungObjekt> LadeUnterbrechungen(DateTime vonLokal, DateTime bisLokal, FLSZeichenObjekteCollection listeZeichenObjekte) {

			//wir können nur spalten- bzw. tageweise (also Durchschnitt) aufs Mal
			DateTime max = vonLokal.AddDays(1);

			// Switches on the database caches for the whole load, because the shift model and
			// calendar are queried repeatedly per resource and day; the finally block switches
			// them off again even when an exception is thrown.
			Zeitmodell.CacheDataFromDB_EinsatzplanungCollection = true;
			Betriebskalendar.CacheDataFromDB_GetBetriebskalender = true;

			try {
				Dictionary<int, Betriebskalendar> schÜbersicht = new Dictionary<int, Betriebskalendar>();
				IList<FLSUnterbrechungObjekt> unterbrechungen = new List<FLSUnterbrechungObjekt>();

				// Holidays are fetched once for the whole range and sorted, so the inner loop can
				// walk them with a forward-only index.
				List<DateTime> feiertage = Betriebskalendar.FeiertageList(vonLokal, bisLokal, User.Current.Mandant.DefaultBundID).Cast<DateTime>().ToList();
				feiertage.Sort(new DateTimeComparer(false));
				
				ArrayList resis = new ArrayList();
				List<int> personal = new List<int>();
				// First pass collects only the personnel IDs of workers, so all absences are read
				// in one database call instead of one per resource.
				foreach (FLSZeichenObjekte element in listeZeichenObjekte) {
					if (element is FLSRessourcenObjekt) {
						if(((FLSRessourcenObjekt)element).Ressource != null){
							if(((FLSRessourcenObjekt)element).Ressource.StrukturTyp == StrukturTyp.Arbeitskraft){
								personal.Add(((PPS.Ressourcen.Mitarbeiter.Arbeitskraft)((FLSRessourcenObjekt)element).Ressource).PersonalID);
							}
						}
					}
				}

                // pers is indexed by PersonalID further down; a worker without an entry in the
                // dictionary makes that indexer throw KeyNotFoundException.
                Dictionary<int, List<AbwesenheitObj>> pers =
          PPS.Ressourcen.Mitarbeiter.Arbeitskraft.AbwesenheitOhneFehlzeitenSortiert_AusDB(
              personal,
              vonLokal,
              bisLokal
          );
				foreach (FLSZeichenObjekte ele in listeZeichenObjekte) {
				
					// The holiday and absence indexes restart for every resource and only move
					// forward, which relies on ti increasing monotonically within one resource.
					int feiertagIndex = 0;
					int abwesenheitIndex = 0;
								
					if (ele is FLSRessourcenObjekt) {
						if(((FLSRessourcenObjekt)ele).Ressource != null){
							// The double negation reduces to: the resource is a worker or a
							// machine.
							if(!(((FLSRessourcenObjekt)ele).Ressource.StrukturTyp != StrukturTyp.Arbeitskraft) || !(((FLSRessourcenObjekt)ele).Ressource.StrukturTyp != StrukturTyp.Maschine)){
								//nicht zugeordnete werden zu gleich als abwesend behandelt!						
								List<AbwesenheitObj> persAbwesend =
									(((FLSRessourcenObjekt)ele).Ressource.StrukturTyp == StrukturTyp.Arbeitskraft) ?
									pers[((PPS.Ressourcen.Mitarbeiter.Arbeitskraft)((FLSRessourcenObjekt)ele).Ressource).PersonalID]
									: new List<AbwesenheitObj>();

								if (persAbwesend == null) {
									persAbwesend = new List<AbwesenheitObj>();
								}
							
								// resis is reused for every resource; clearing it first makes the
								// builder see exactly one resource, which is why index [0] is used
								// below.
								resis.Clear();
								resis.Add(((FLSRessourcenObjekt)ele).Ressource);
								//der kalender ist damit unwichtig!
								//daher Schichtmodellpersonenbezogen
								SchichtKapazitätBuilder skvb = new SchichtKapazitätBuilder(resis);
                            


								DateTime unterbrAnfang = vonLokal;

								DateTime unterbrEnd;
								// The range runs one day past bisLokal, so a shift starting on the
								// last day that reaches into the following day is still covered.
								for (DateTime ti = vonLokal; ti < bisLokal.AddDays(1); ti = ti.AddDays(1)) {
									for (
										int epsZe = 0;
										epsZe < skvb.RessSchichtmodellZuordnung[0].sez.Length;
										epsZe++
									) {
										Zeitmodell zm = skvb.RessSchichtmodellZuordnung[0].sez[epsZe].zm;
										bool freietag = false;
										// The inner while also advances ti itself, so one pass of
										// the outer for can consume several days while the time
										// model stays current.
										while (zm.IsAktuell(ti) && ti <= bisLokal.AddDays(1)) {
											// DayOfWeek gives Sunday as 0; it is remapped to 7 so
											// weekdays run 1 to 7 and wt-1 indexes Von_k and Bis_k
											// as 0 to 6.
											int wt = (int)ti.DayOfWeek;
											if (wt == 0) {
												wt = 7;
											}
											int wn = 
												zm.AktWoNummer(
													zm.AbstandWochen(ti, zm.Beginn)
											);
											EinsatzplanungObjekt epo =
												skvb.RessSchichtmodellZuordnung[0].sez[epsZe].GetEpo(wt, wn);

											// AKTUELLEN SCHICHTPLAN FÜR DEN KALENDERTAG HOLEN
											if (epo != null) {
												Betriebskalendar schnetzel;
												// Shifts are cached per SchichtID, so AktSchicht is
												// read once per shift across all resources and days.
												if (!schÜbersicht.ContainsKey(epo.SchichtID)) {
													schnetzel = epo.AktSchicht;
													schÜbersicht.Add(schnetzel.ID, schnetzel);
												} else {
													schnetzel = schÜbersicht[epo.SchichtID];
												}
												freietag = false;
												if (!epo.ArbeitAnFeiertage) {
												 
													if (feiertage.Count > 0) {
                                                        // Nebenbedingung Feiertage (nicht arbeiten an...)
                                                        while (feiertagIndex < feiertage.Count - 1 && feiertage[feiertagIndex] < ti ) {
															feiertagIndex ++;
														}
														freietag = feiertage[feiertagIndex] == ti;
													}
												}

												if (!freietag && persAbwesend.Count > 0) {

													// Skips absences that ended before ti; the same
													// last-entry guard keeps the index inside the list.
													while (abwesenheitIndex < persAbwesend.Count - 1 && persAbwesend[abwesenheitIndex].AbwZeitBis < ti ) {
														abwesenheitIndex ++;
													}					

													AbwesenheitObj abw = persAbwesend[abwesenheitIndex];
													freietag = abw.AbwZeitVon <= ti && abw.AbwZeitBis >= ti;
												}
												
											
												if (freietag) {
													//ist die Unterbrechung zuende?
													if (unterbrAnfang > ti) {
														// ti.Date.AddMinutes(-1) is 23:59 of the previous
														// day; the interruption only starts at ti if the
														// resource was not still in a shift then.
														if (!InSchicht(skvb, ti.Date.AddMinutes(-1))) {
															unterbrAnfang = ti; 
														} 
													}
													// A start time at or after the end time, compared as
													// text, marks a shift that ends on the next day; the
													// comparison assumes Von_k and Bis_k are in
													// zero-padded "HH:mm" form.
													if(schnetzel.Von_k[wt-1].CompareTo(schnetzel.Bis_k[wt-1]) == 0 || 
													schnetzel.Von_k[wt-1].CompareTo(schnetzel.Bis_k[wt-1]) == 1){
														unterbrEnd = new DateTime(
															ti.Year,
															ti.Month,
															ti.Day,
															Convert.ToInt32(schnetzel.Bis_k[wt-1].Substring(0,2)),
															Convert.ToInt32(schnetzel.Bis_k[wt-1].Substring(3,2)),
															0
														);
														unterbrEnd = unterbrEnd.AddDays(1).AddMinutes(1);
													}else{	
														unterbrEnd = ti.AddDays(1).AddMinutes(-1);
													}
												}
																					
												// Overwrites the start and end worked out in the
												// holiday branch above, so the values from that
												// branch never reach the object created below.
												unterbrAnfang = new DateTime(
													ti.Year,
													ti.Month,
													ti.Day,
													Convert.ToInt32(schnetzel.Von_k[wt-1].Substring(0,2)),
													Convert.ToInt32(schnetzel.Von_k[wt-1].Substring(3,2)),
													0
												);

												if(schnetzel.Von_k[wt-1].CompareTo(schnetzel.Bis_k[wt-1]) == 0
													|| schnetzel.Von_k[wt-1].CompareTo(schnetzel.Bis_k[wt-1]) == 1
												){//anfang und ende sind gleich, dh. wir gehen bis ans ende des tages
													unterbrEnd = new DateTime(
														ti.Year,
														ti.Month,
														ti.Day,
														Convert.ToInt32(schnetzel.Bis_k[wt-1].Substring(0,2)),
														Convert.ToInt32(schnetzel.Bis_k[wt-1].Substring(3,2)),
														0
													);
													// For an overnight shift the end lies on the next
													// day: e.g. 22:00 to 06:00 gives ti 06:00 plus 1441
													// minutes, which is the next day at 06:01.
													unterbrEnd = unterbrEnd.AddMinutes(1440+1); //1440 min in einem tag
												}else{
													unterbrEnd = new DateTime(
														ti.Year,
														ti.Month,
														ti.Day,
														Convert.ToInt32(schnetzel.Bis_k[wt-1].Substring(0,2)),
														Convert.ToInt32(schnetzel.Bis_k[wt-1].Substring(3,2)),
														0
													);
													unterbrEnd = unterbrEnd.AddMinutes(1);
												}

												// The end is capped at midnight of bisLokal, so no
												// block is drawn past the visible range.
												DateTime ende_rein = unterbrEnd.AddMinutes(1) < bisLokal.Date ? unterbrEnd.AddMinutes(1) : bisLokal.Date; //danach kommt erst der neue Tag
												
												if (ende_rein >= unterbrAnfang) {

													//Unterbrechungsobjekt erzeugen
													//Eingaben der Ressource entnehmen

													FLSUnterbrechungObjekt temp =
														new FLSUnterbrechungObjekt(
															((FLSRessourcenObjekt)ele).Ressource.RessourcenHeaderID,
																unterbrAnfang, ende_rein,
															freietag
														);
													//Ergebnisse speichern
													unterbrechungen.Add(temp);
												}
											}

											// Here ti advances by one day, and the for loop adds
											// another day after the while ends, so one day can be
											// skipped when a time model runs out.
											ti = ti.AddDays(1);
											if (!zm.IsAktuell(ti)) {
												break;
											}
										}
										// Adds a closing block from max, one day after vonLokal,
										// up to unterbrAnfang once the walk has passed the first
										// day.
										if (ti > max && max.Date >= unterbrAnfang) {
											//Unterbrechungsobjekt erzeugen
											//Eingaben der Ressource entnehmen
											FLSUnterbrechungObjekt temp =
												new FLSUnterbrechungObjekt(
													((FLSRessourcenObjekt)ele).Ressource.RessourcenHeaderID,
													max, unterbrAnfang,
													freietag
											);
											//Ergebnisse speichern
											unterbrechungen.Add(temp);
										}
									}
								}
							}

						}
					}
				}
				return unterbrechungen;
			} catch (Exception E) {
				// Rethrowing with "throw E" resets the stack trace to this line.
				throw E;
			} finally {
				Zeitmodell.CacheDataFromDB_EinsatzplanungCollection = false;
				Betriebskalendar.CacheDataFromDB_GetBetriebskalender = false;
			}
		}


		/// <summary>
		/// Prüfung ob ein Zeitpunkt innerhalb des Arbeitszeitraumes liegt.
		/// </summary>
		/// <param name="resObj">Die Ressource, für die die Prüfung stattfinden soll</param>
		/// <param name="time">Der zu prüfende Zeitpunkt</param>
		/// <returns>True wenn innerhalb der Laufzeiten</returns>
		public static bool InSchicht(FLSRessourcenObjekt resObj, DateTime time) {
			ArrayList resids = new ArrayList();
			resids.Add(resObj);
			//der kalender ist damit unwichtig!
            //daher Schichtmodellpersonenbezogen

			SchichtKapazitätBuilder skvb = new SchichtKapazitätBuilder(resids);
			// Only the overload with a ref parameter fills in the shift end; this overload throws
			// it away.
			DateTime Schichtende = new DateTime();
			return InSchicht(skvb, time, ref Schichtende);
        }


		/// <summary>
		/// Prüfung ob ein Zeitpunkt innerhalb des Arbeitszeitraumes liegt.
		/// </summary>
		/// <param name="skb">Die Ressourcen, die die Tabellen zuzuordnen haben</param>
		/// <param name="time">Der zu prüfende Zeitpunkt</param>
		/// <returns>True wenn innerhalb der Laufzeiten</returns>
		private static bool InSchicht(SchichtKapazitätBuilder skb, DateTime time) {
			DateTime Schichtende = new DateTime();
			return InSchicht(skb, time, ref Schichtende);
		}

		/// <summary>
		/// Prüfung ob ein Zeitpunkt innerhalb des Arbeitszeitraumes liegt.
		/// </summary>
		/// <param name="skb">Die Ressource, für die die Prüfung stattfinden soll</param>
		/// <param name="time">Der zu prüfende Zeitpunkt</param>
		/// <param name="Schichtende">Datumsvariable für die Rückgabe des Schichtendzeitpunkts</param>
		/// <returns>True wenn innerhalb der Laufzeiten</returns>
		private static bool InSchicht(SchichtKapazitätBuilder skb, DateTime time, ref DateTime Schichtende) {
			return InSchicht(skb, time, ref Schichtende, false);
		}

		/// <summary>
		/// Prüfung ob ein Zeitpunkt innerhalb des Arbeitszeitraumes liegt.
		/// </summary>
		/// <param name="skb">Die Ressource, für die die Prüfung stattfinden soll</param>
		/// <param name="time">Der zu prüfende Zeitpunkt</param>
		/// <param name="Schichtende">Datumsvariable für die Rückgabe des Schichtendzeitpunkts</param>
		/// <param name="rekursiverAufruf">True wenn es sich um einen rekursiven Aufruf handelt. Dann wird nicht
		/// vorgestern untersucht.</param>
		/// <returns>True wenn innerhalb der Laufzeiten</returns>
		private static bool InSchicht(SchichtKapazitätBuilder skb, DateTime time, ref DateTime Schichtende, bool rekursiverAufruf) {
			// Holidays are looked up just for the single day being checked; callers that already
			// know this pass istFeiertag to the public overload and avoid the database query.
			List<DateTime> feiertage = Betriebskalendar.FeiertageList(time, time, User.Current.Mandant.DefaultBundID).Cast<DateTime>().ToList();
			return InSchicht(skb,time,ref Schichtende,rekursiverAufruf,feiertage.Count > 0);
		}

		public static bool InSchicht(SchichtKapazitätBuilder skb, DateTime time, ref DateTime Schichtende, bool rekursiverAufruf, bool istFeiertag) {
			// Reset to DateTime.MinValue, so callers see no stale shift end when false is
			// returned.
			Schichtende = new DateTime();

			if (skb.RessSchichtmodellZuordnung[0].sez.Length == 0) {
				return false;
			}

			for (int epsZe = 0; epsZe < skb.RessSchichtmodellZuordnung[0].sez.Length; epsZe++) {
				bool hatSchicht = false;
				Zeitmodell zm = skb.RessSchichtmodellZuordnung[0].sez[epsZe].zm;
				if (zm.IsAktuell(time)) {
					hatSchicht = true;

					// Schichtplanung für den aktuellen Tag prüfen
					int wt = (int)time.DayOfWeek;
					if (wt == 0) {
						wt = 7;
					}
					int wn =
						zm.AktWoNummer(
						zm.AbstandWochen(time.Date, zm.Beginn));

					for (int i = 0; i < skb.RessSchichtmodellZuordnung[0].sez[epsZe].epo.Length; i++) {
						EinsatzplanungObjekt epo = skb.RessSchichtmodellZuordnung[0].sez[epsZe].epo[i];
						if (epo.WoTag == wt && epo.WoNr == wn) {
							Betriebskalendar schnetzel = epo.AktSchicht;
											
							// Aktuell nicht an Feiertagen gearbeitet wird

							//Prüfung istFeiertag eingefügt, damit die Übersicht schneller ist
							//und nicht auf die Datenbank zugreift müssen.
							if (!epo.ArbeitAnFeiertage && istFeiertag) {
								return false;
							}
										
							DateTime w_start =
								new DateTime(time.Year, 
											 time.Month, 
											 time.Day,
											 Convert.ToInt32(schnetzel.Von_k[wt-1].Substring(0,2)),
											 Convert.ToInt32(schnetzel.Von_k[wt-1].Substring(3,2)),
											 0);
							DateTime w_ende =
								new DateTime(time.Year,
											 time.Month,
											 time.Day,
											 Convert.ToInt32(schnetzel.Bis_k[wt-1].Substring(0,2)),
											 Convert.ToInt32(schnetzel.Bis_k[wt-1].Substring(3,2)),
											 0);

							// An end time earlier than the start means the shift crosses midnight,
							// e.g. 22:00 to 06:00 ends at 06:00 of the next day.
							if (w_start > w_ende) {
								w_ende = w_ende.AddDays(1);
							}
							Schichtende = w_ende;

							// Before the shift start on this day: stop looking and fall through to
							// the check of the previous day's shift.
							if (!(w_start <= time)) {
								break;
							}

							return w_ende > time;
						}

					}
				}
				// A time model that is not current is skipped, so a later model can still
				// apply.
				if (!hatSchicht) {
					continue;
				}
			}

			// The recursion goes only one level, so only the previous day is checked, never the
			// day before that.
			if (rekursiverAufruf) {
				return false;
			}
							
			// Es kann sein, daß man in einem früheren Tag eingeplant wird und in den aktuellen
			// Tag reinragt. Daher diesen kurz checken.
			DateTime dt = new DateTime();
			// 23:59 of the previous day; a shift that is running then and ends after time means
			// time is still inside that shift.
			DateTime gestern = time.Date.AddMinutes(-1);
			return InSchicht(skb, gestern, ref dt, true) && dt > time;
		}
		#endregion
		
		#region Inventarisierer 
		/// <summary>
		/// Ordnet die Unterbrechungen anhand ihrer Ressourcenzugehörigkeit zu Listen 
		/// sortiert nach Ressource zu.
		/// </summary>
		/// <param name="unterbrechungen"></param>
		/// <returns></returns>
		internal static SortedList<int, List<FLSUnterbrechungObjekt>> AufRessourcenAufteilen(IList<FLSUnterbrechungObjekt> unterbrechungen) {
			// SortedList keeps the resources ordered by header ID; each list keeps the input order
			// of its interruptions.
			SortedList<int, List<FLSUnterbrechungObjekt>> resLists = new SortedList<int, List<FLSUnterbrechungObjekt>>();
			
			foreach(FLSUnterbrechungObjekt unterbrechung in unterbrechungen){
				List<FLSUnterbrechungObjekt> temp;
				if (!resLists.TryGetValue(unterbrechung.ressourceheaderid, out temp)) {
					temp = new List<FLSUnterbrechungObjekt>();
					resLists.Add(unterbrechung.ressourceheaderid, temp);
				}
				temp.Add(unterbrechung);
			}
			return resLists;
		}
		#endregion

		private static SolidBrush grayBrush = new SolidBrush(Color.LightGray);
		/// <summary>
		/// Shared by all instances; Draw sets its colour to black or orange on every call, so the
		/// light gray is only the starting value.
		/// </summary>
		protected static Pen drawPen = new Pen(grayBrush);
    	}
}
