/*
 * Turns resource bookings, absences and shift calendars into pixel-positioned drawing objects for
 * a planning chart whose horizontal scale is 80 pixels per hour, day or week, depending on the
 * display mode. The booking conversion has to run first, because it sets the visible window start
 * and end that the time header, absence and shift-gap conversions all measure their x positions
 * from. Rows are found by matching resource header IDs against the RessourcenObjekt list given to
 * the constructor, whose bounding rectangles give the y positions. Shift membership is decided by
 * the static InSchicht overloads, which read the first shift-model assignment of a
 * SchichtKapazitätBuilder and look one day back for shifts running past midnight.
 */
using DatabaseLibrary;
using Betriebskalender;
using Betriebskalender.Kalender;
using Betriebskalender.Betriebskalendar;
using System.Linq;
using Betriebskalender.EinsatzPlanung;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Ressourcen;
using PPS.Einrichtung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Globalization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
   /// <summary>
   /// Wandelt die Fremdobjekte (Datenbanklistenobjekte) der Ressourcenbelegungen 
   /// und der Zeitobjekte (Uhrzeiten) in eigene Objekte für die Darstellung (BalkenObjekt bzw. ZeitObjekt)
   /// </summary>
   public class Converter
   {
      // Breite eines Zeitobjektes (Studente) in Pixel
      public const int breite = 80;

      /// <summary>
      /// Left edge of the visible window; every x coordinate in this class is computed as the
      /// distance from this value.
      /// </summary>
      private DateTime start;
      /// <summary>
      /// Right edge of the visible window: the latest booking end, but never earlier than the
      /// database server's time at the moment the bookings were converted.
      /// </summary>
      private DateTime ende;

      private int planGroundWidth;
      private PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen.Anzeigemodus.Art anzeigeModus;

      /// <summary>
      /// Copy of the bookings from the last conversion; FindStart and FindEnde scan it.
      /// </summary>
      private ArrayList ressourcenBelegungen = new ArrayList();

      /// <summary>
      /// Rows given to the constructor; their Ressource and BoundingRectangle decide which row each
      /// bar, absence or gap lands on.
      /// </summary>
      private ArrayList ressourcenObjekte = new ArrayList();

      /// <summary>
      /// Rebuilt from scratch by each ConvertPositionen2BalkenObjekten call.
      /// </summary>
      private BalkenObjektList balkenObjekte = new BalkenObjektList();
      /// <summary>
      /// Absence pieces that start at or after the server time of the conversion; filled by
      /// AddAbwesenheitsobjekt.
      /// </summary>
      private ArrayList abwesenheitZukunftObjekte = new ArrayList();
      /// <summary>
      /// Absence pieces that start before that time, including the part of a running absence up to
      /// now.
      /// </summary>
      private ArrayList abwesenheitVergangenheitObjekte = new ArrayList();

      /// <summary>
      /// Header cells rebuilt by ConvertTimespan2ZeitObjekten.
      /// </summary>
      private ArrayList zeitObjekte = new ArrayList();

      /// <summary>
      /// Shift gaps for each row, rebuilt by CreateUnterbrechungsobjekte; the setter swaps in
      /// another list, which the next build then clears and refills.
      /// </summary>
      private ArrayList unterbrechungObjekte = new ArrayList();

      #region Public-Eigenschaften

      /// <summary>
      /// Anfang des angezeigten Zeitfensters
      /// </summary>
      public DateTime AnzeigeStart
      {
         get { return start; }
      }

      /// <summary>
      /// Ende des angezeigten Zeitfensters
      /// </summary>
      public DateTime AnzeigeEnde
      {
         get { return ende; }
      }

      /// <summary>
      /// 1 Stunde, 1 Tag oder 1 Woche == 80 Pixel
      /// </summary>
      public Hilfsklassen.Anzeigemodus.Art AnzeigeModus
      {
         get { return anzeigeModus; }
      }

      /// <summary>
      /// Liste der berechneten BalkenObjekte
      /// </summary>
      public BalkenObjektList BalkenObjekte
      {
         get { return balkenObjekte; }
      }

      /// <summary>
      /// Abwesenheiten im Zeit- und Darstellungszeitfenster
      /// </summary>
      public ArrayList AbwesenheitZukunftObjekte
      {
         get { return abwesenheitZukunftObjekte; }
      }

      /// <summary>
      /// Abwesenheiten im Vergangenheits-Zeitfenster
      /// </summary>
      public ArrayList AbwesenheitVergangenheitObjekte
      {
         get { return abwesenheitVergangenheitObjekte; }
      }

      /// <summary>
      /// Liste der berechneten ZeitObjekte
      /// </summary>
      public ArrayList ZeitObjekte
      {
         get { return zeitObjekte; }
      }

      /// <summary>
      /// Liste der Unterbrechungsobjekte
      /// </summary>
      public ArrayList UnterbrechungObjekte
      {
         get { return unterbrechungObjekte; }
         set { unterbrechungObjekte = value; }
      }

      #endregion

      /// <summary>
      /// Konstruktor
      /// </summary>
      /// <param name="ressourcenObjekte">Die angelegten RessourcenObjekte</param>
      /// <param name="planGroundWidth">Die Breite der Zeichenfläche der Ressource</param>
      public Converter(ArrayList ressourcenObjekte, int planGroundWidth)
      {
         // The entries are copied into this class's own list, so later additions to or removals
         // from the caller's ArrayList don't change which rows are used.
         this.ressourcenObjekte.AddRange(ressourcenObjekte);
         this.planGroundWidth = planGroundWidth;
      }

      /// <summary>
      /// Lower bound for start, set only by the DateTime overload below.
      /// </summary>
      DateTime ZeitstrahlAb;
      /// <summary>
      /// Database date read in the DateTime overload; start is pulled back to it when the bookings
      /// begin later.
      /// </summary>
      DateTime MinumumAb;
      /// <summary>
      /// Entry point for a fresh chart: records the requested start and the database date, then
      /// converts with clamping on. Calling the bool overload with setStart true without this one
      /// first leaves both bounds at default(DateTime).
      /// </summary>
      public void ConvertPositionen2BalkenObjekten(ArrayList ressourcenBelegungen, Hilfsklassen.Anzeigemodus.Art anzeigeModus, DateTime von)
      {
         ZeitstrahlAb = von;
         MinumumAb = User.Current.Datenbankverbindung.GetDate();
         ConvertPositionen2BalkenObjekten(ressourcenBelegungen, anzeigeModus, true);
      }
      /// <summary>
      /// Wandelt Ressourcenbelegungen in BalkenObjekte um
      /// </summary>
      /// <param name="ressourcenBelegungen">Liste aller zu ändernden Ressourcenbelegungen</param>
      /// <param name="anzeigeModus">Anzeigemodus (Stunde, Tag oder Woche)</param>
      public void ConvertPositionen2BalkenObjekten(ArrayList ressourcenBelegungen, Hilfsklassen.Anzeigemodus.Art anzeigeModus, bool setStart)
      {
         // Clears the previous bars and replaces the stored bookings, so the window is derived
         // only from the bookings of this call.
         this.anzeigeModus = anzeigeModus;
         balkenObjekte.Clear();
         this.ressourcenBelegungen.Clear();
         this.ressourcenBelegungen.AddRange(ressourcenBelegungen);

         // FindStart gives the earliest booking day at midnight; with no bookings it is the last
         // day DateTime allows.
         start = FindStart();
         // The second clamp runs after the first, so when ZeitstrahlAb lies later than MinumumAb
         // the database date wins and start ends up at MinumumAb.
         if (setStart)
         {
            if (start < ZeitstrahlAb)
               start = ZeitstrahlAb;

            if (start > MinumumAb && MinumumAb.Year > 0)
               start = MinumumAb;
         }
         // With no bookings FindEnde returns DateTime.MinValue, and the check below then sets ende
         // to the server time.
         ende = FindEnde();
         // Keeps the current moment inside the window, so absence splitting at now and shift gaps
         // up to now can be drawn.
         if (ende < User.Current.Datenbankverbindung.GetDateTime())
         {
            ende = User.Current.Datenbankverbindung.GetDateTime();
         }

         int x = 0;
         int width = 0;

         // Maps a RessourcenHeaderID to the top y of every row showing that resource, so a
         // resource shown in several rows gets one bar per row; rows without a Ressource are
         // skipped.
         Dictionary<int, List<int>> lookup = new Dictionary<int, List<int>>();
         List<int> lzz = null;
         foreach (RessourcenObjekt resObj in ressourcenObjekte)
         {
            if (resObj.Ressource != null)
            {
               if (!lookup.TryGetValue(resObj.Ressource.RessourcenHeaderID, out lzz))
               {
                  lzz = new List<int>();
                  lookup.Add(resObj.Ressource.RessourcenHeaderID, lzz);
               }

               lzz.Add(resObj.BoundingRectangle.Top);
            }
         }

         // x and width depend only on the booking's times, so they are computed once per booking
         // and shared by every row it is drawn in.
         foreach (Ressourcenbelegung rb in this.ressourcenBelegungen)
         {
            // Hour mode gives 80 pixels per hour; e.g. a booking from 08:30 to 10:00 on the start
            // day gives x 680 and width 120.
            if (this.anzeigeModus == Hilfsklassen.Anzeigemodus.Art.StundenGenau)
            {
               x = (int)((rb.DateVon - start).TotalHours * breite);
               width = (int)((rb.DateBis - rb.DateVon).TotalHours * breite);
            }
            else
            {
               // Day mode divides by 1 (80 pixels per day) and week mode by 7 (80 pixels per
               // week); e.g. in week mode a booking starting 3.5 days after start gets x 40. The
               // cast drops fractions of a pixel.
               x = (int)((rb.DateVon - start).TotalDays * breite / ZeitFaktorErmitteln(anzeigeModus));
               width = (int)((rb.DateBis - rb.DateVon).TotalDays * breite / ZeitFaktorErmitteln(anzeigeModus));
            }

            // Only involved resources that have a row in the lookup produce bars; the others are
            // passed over without a message.
            foreach (int invResID in rb.InvolvedRessourcen)
            {
               if (lookup.TryGetValue(invResID, out lzz))
               {
                  string toolTip = "";
                  // Offers get a validity section and orders a delivery-date section; offer
                  // validity is compared against the local clock, not the server time used for the
                  // window.
                  if (rb.Fertigungsauftragtyp == FertigungsauftragTyp.Angebot)
                  {
                     toolTip += Sprachtools.Translate("Angebot ");
                     if (rb.AngebotBis != default)
                     {
                        toolTip += Sprachtools.Translate("gültig bis") + " " + rb.AngebotBis.ToShortDateString();
                        // An expired offer is reported instead of the end-date warning, so at most
                        // one of the two warnings appears.
                        if (rb.AngebotBis < DateTime.Now)
                        {
                           toolTip += " " + Sprachtools.Translate("(ABGELAUFEN!)");
                        }
                        else if (rb.AngebotBis < rb.Fa_dateBis)
                        {
                           toolTip += " " + Sprachtools.Translate("(Liefertermin kann nicht gehalten werden!)");
                        }
                     }
                  }
                  else
                  {
                     // default means no delivery date was set, and then the section is left out.
                     if (rb.Liefertermin != default)
                     {
                        toolTip += Sprachtools.Translate("Liefertermin für Auftrag") + ": " + rb.Liefertermin.ToShortDateString();

                        // Finished orders never get a warning; otherwise an overdue delivery date
                        // is reported in preference to one that falls before the order end.
                        if (rb.FAStatus != FertigungsauftragStatus.Abgeschlossen && rb.Liefertermin < DateTime.Now)
                        {
                           toolTip += " " + Sprachtools.Translate("(ABGELAUFEN!)");
                        }
                        else if (rb.FAStatus != FertigungsauftragStatus.Abgeschlossen && rb.Liefertermin < rb.Fa_dateBis)
                        {
                           toolTip += " " + Sprachtools.Translate("(Liefertermin kann nicht gehalten werden!)");
                        }
                     }
                  }

                  string Dauer = "";
                  try
                  {
                     // ConvertZeitObjekte2Int returns von minus bis, which is negative for a
                     // normal booking, hence Math.Abs; any exception in the conversion leaves the
                     // duration text empty.
                     Dauer = Time2String(Convert.ToUInt32(Math.Abs(ConvertZeitObjekte2Int(rb.DateVon, rb.DateBis))));
                  }
                  catch { }

                  string Fa_Dauer = "";
                  try
                  {
                     // Same for the whole order's start and end, shown on the second detail line.
                     Fa_Dauer = Time2String(Convert.ToUInt32(Math.Abs(ConvertZeitObjekte2Int(rb.Fa_dateVon, rb.Fa_dateBis))));
                  }
                  catch { }


                  // A blank line separates the warning section from the details only when there is
                  // a warning section.
                  if (toolTip != "")
                  {
                     toolTip += "\n\n";
                  }
                  toolTip +=
                     rb.Labelbezeichnung + "\n" +
                     Sprachtools.Translate("AG - Start") + ": " + rb.DateVon.ToShortDateString() + " " + rb.DateVon.ToShortTimeString() + " " +
                     Sprachtools.Translate("AG - Ende") + " : " + rb.DateBis.ToShortDateString() + " " + rb.DateBis.ToShortTimeString() + " (" + Sprachtools.Translate("Dauer") + ": " + Dauer + ")" + "\n" +

                     Sprachtools.Translate("FA - Start") + ": " + rb.Fa_dateVon.ToShortDateString() + " " + rb.Fa_dateVon.ToShortTimeString() + " " +
                     Sprachtools.Translate("FA - Ende") + ": " + rb.Fa_dateBis.ToShortDateString() + " " + rb.Fa_dateBis.ToShortTimeString() + " (" + Sprachtools.Translate("Dauer") + ": " + Fa_Dauer + ")" + "\n" +

                     Sprachtools.Translate("FA - Status") + ": " + rb.FAStatus.Bezeichnung;

                  // One bar per row of this resource, all sharing x, width, tooltip and colour,
                  // with the booking and order IDs kept for later lookup.
                  foreach (int y in lzz)
                  {
                     balkenObjekte.Add(
                        new BalkenObjekt(
                           x,
                           y,
                           2,
                           width,
                           bOHöhe,
                           rb.Farbe,
                           rb.Balkenbezeichnung,
                           toolTip,
                           rb.ID,
                           invResID,
                           rb.Fertigungsauftragtyp,
                           rb.FeAuID,
                           Color.Black));
                  }
               }
            }
         }
      }
      /// <summary>
      /// Bar height used for booking bars; AddAbwesenheitsobjekt derives one of its arguments from
      /// it as well.
      /// </summary>
      const int bOHöhe = 14;
      /// <summary>
      /// Rebuilds both absence lists for all rows, querying from start (or from the server time
      /// when auchVergangenheit is false) up to ende; start and ende have to come from a prior
      /// booking conversion.
      /// </summary>
      public void ConvertAbwesenheiten2BalkenObjekten(Hilfsklassen.Anzeigemodus.Art anzeigeModus, bool auchVergangenheit)
      {
         abwesenheitZukunftObjekte.Clear();
         abwesenheitVergangenheitObjekte.Clear();
         // Workers are queried by their row ID and machines by their RessourcenHeaderID; other
         // structure types get no absences.
         ArrayList ak = new ArrayList();
         ArrayList masch = new ArrayList();

         foreach (RessourcenObjekt resObj in ressourcenObjekte)
         {
            if (resObj.Ressource != null)
            {
               if (resObj.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft)
               {
                  ak.Add(((IDatabaseRow)resObj.Ressource).ID);
               }
               else if (resObj.Ressource.StrukturTyp == StrukturTyp.Maschine)
               {
                  masch.Add(resObj.Ressource.RessourcenHeaderID);
               }
            }
         }

         // Without auchVergangenheit nothing before the server time is requested.
         DateTime von = auchVergangenheit ? start : User.Current.Datenbankverbindung.GetDateTime();

         ArrayList abwesenheit = Abwesenheit.GetAbwesenheit_AK(ak, von, ende);
         abwesenheit.AddRange(Abwesenheit.GetAbwesenheit_Masch(masch, von, ende));

         // Caches the row top per RessourcenHeaderID, so the row list is searched once per
         // resource; unlike bookings, an absence is drawn only in the first matching row.
         Dictionary<int, int> lookup = new Dictionary<int, int>();

         foreach (Abwesenheit item in abwesenheit)
         {
            int x = 0;
            int yz = 0;
            int width = 0;

            Color farbe;
            string bezeichnung;
            int rhid = item.RessourcenHeaderID;
            AbwesenheitObj abwObj = item;

            // Each type gets a fixed colour and a translated label, and types not listed are
            // skipped by the continue below; Wartung and Urlaub share green, Reparatur and Krank
            // olive, Fehler and Fehlzeit red.
            if (abwObj.AbwesenheitArt == AbwesenheitsTyp.Stillstand)
            {
               farbe = Color.FromArgb(0, 0, 0);
               bezeichnung = Sprachtools.Translate("Stillstand");
            }
            else if (abwObj.AbwesenheitArt == AbwesenheitsTyp.Fehler)
            {
               farbe = Color.FromArgb(255, 0, 0);
               bezeichnung = Sprachtools.S_Fehler;
            }
            else if (abwObj.AbwesenheitArt == AbwesenheitsTyp.Reparatur)
            {
               farbe = Color.FromArgb(192, 192, 0);
               bezeichnung = Sprachtools.Translate("Reparatur");
            }
            else if (abwObj.AbwesenheitArt == AbwesenheitsTyp.Wartung)
            {
               farbe = Color.FromArgb(0, 192, 0);
               bezeichnung = Sprachtools.Translate("Wartung");
            }
            else if (abwObj.AbwesenheitArt == AbwesenheitsTyp.Inspektion)
            {
               farbe = Color.FromArgb(0, 0, 255);
               bezeichnung = Sprachtools.Translate("Inspektion");
            }
            else if (abwObj.AbwesenheitArt == AbwesenheitsTyp.Urlaub)
            {
               farbe = Color.FromArgb(0, 192, 0);
               bezeichnung = Sprachtools.Translate("Urlaub");
            }
            else if (abwObj.AbwesenheitArt == AbwesenheitsTyp.Krank)
            {
               farbe = Color.FromArgb(192, 192, 0);
               bezeichnung = Sprachtools.Translate("krank");
            }
            else if (abwObj.AbwesenheitArt == AbwesenheitsTyp.Fehlzeit)
            {
               farbe = Color.FromArgb(255, 0, 0);
               bezeichnung = Sprachtools.Translate("Fehlzeit");
            }
            else
            {
               continue;
            }

            // The tooltip gets the absence period and, when there is one, the remark on a new
            // line.
            bezeichnung += " " + abwObj.AbwZeitVon.ToString() + " - " + abwObj.AbwZeitBis.ToString();
            if (item.Bemerkung.Length > 0)
            {
               bezeichnung += "\r\n" + item.Bemerkung;
            }

            // weiter stays false when no row shows this resource, and then nothing is drawn for
            // this absence.
            bool weiter = false;
            if (lookup.ContainsKey(rhid))
            {
               yz = lookup[rhid];
               weiter = true;
            }
            else
            {
               foreach (RessourcenObjekt resObj in ressourcenObjekte)
               {
                  if (resObj.Ressource != null && resObj.Ressource.RessourcenHeaderID == rhid)
                  {
                     yz = resObj.BoundingRectangle.Top;
                     lookup.Add(rhid, yz);
                     weiter = true;
                     break;
                  }
               }
            }

            if (weiter)
            {
               // now is read once and used both as the split point and for the future test.
               DateTime tmpVon = abwObj.AbwZeitVon,
                  tmpBis = abwObj.AbwZeitBis,
                  now = User.Current.Datenbankverbindung.GetDateTime();
               // An absence running across now is split: the part up to now goes to the past list
               // and the rest, starting at now, to the future list. E.g. 08:00 to 16:00 with now
               // 10:00 yields 08:00 to 10:00 past and 10:00 to 16:00 future.
               if (abwObj.AbwZeitVon < now && abwObj.AbwZeitBis > now)
               {
                  tmpBis = User.Current.Datenbankverbindung.GetDateTime();
                  AddAbwesenheitsobjekt(farbe, bezeichnung, tmpVon, tmpBis, x, yz, width, false);

                  tmpBis = abwObj.AbwZeitBis;
                  tmpVon = now;
               }
               // For an absence not crossing now, tmpVon is its own start, so it lands in the
               // future list only if it starts at or after now.
               AddAbwesenheitsobjekt(farbe, bezeichnung, tmpVon, tmpBis, x, yz, width, tmpVon >= now);
            }
         }
      }
      /// <summary>
      /// Positions one absence piece on the same scale as bookings and files it by the zukunft
      /// flag; the x and width arguments are overwritten by the computed values.
      /// </summary>
      private void AddAbwesenheitsobjekt(Color color, string toolTip, DateTime von, DateTime bis, int x, int y, int width, bool zukunft)
      {
         if (anzeigeModus == Hilfsklassen.Anzeigemodus.Art.StundenGenau)
         {
            x = (int)((von - start).TotalHours * breite);
            width = (int)((bis - von).TotalHours * breite);
         }
         else
         {
            x = (int)((von - start).TotalDays * breite / ZeitFaktorErmitteln(anzeigeModus));
            width = (int)((bis - von).TotalDays * breite / ZeitFaktorErmitteln(anzeigeModus));
         }

         // The piece is shifted right by one pixel, carries no label, booking or order IDs, and
         // passes its colour in both colour positions.
         BalkenObjekt bo = new BalkenObjekt(
            x + 1,
            y,
            bOHöhe - 1,
            width,
            6, //balkenobjekte auf 6 Pixel normiert
            color,
            "",
            toolTip,
            0,
            0,
            FertigungsauftragTyp.Einsatzplanung,
            0,
            color);

         if (zukunft)
         {
            abwesenheitZukunftObjekte.Add(bo);
         }
         else
         {
            abwesenheitVergangenheitObjekte.Add(bo);
         }
      }

      /// <summary>
      /// Difference a minus b in whole seconds, truncated toward zero; e.g. a 10:01:30 and b
      /// 10:00:00 give 90, and swapped they give -90.
      /// </summary>
      public static int ConvertZeitObjekte2Int(DateTime a, DateTime b)
      {
         return (int)((a.Ticks - b.Ticks) / TimeSpan.TicksPerSecond);
      }

      /// <summary>
      /// Wandelt eine Anzahl von Sekunden in eine String um (60 | 1 min)
      /// </summary>
      /// <param name="zeit_in_sec">Anzahl der insgesamt abgelaufenen Sekunden</param>
      public static string Time2String(uint zeit_in_sec)
      {
         // The uint is cast to int for the TimeSpan; e.g. 90061 seconds give 1 day, 1 hour, 1
         // minute and 1 second.
         TimeSpan t = new TimeSpan(0, 0, (int)zeit_in_sec);
         string zeit = "";
         int t_tage = t.Days;
         int t_stunden = t.Hours;
         int t_minuten = t.Minutes;
         int t_sekunden = t.Seconds;

         // Years are counted as 365 days each, without leap days.
         int t_jahre = (int)Math.Floor((decimal)t.Days / 365);

         // Anzeige begrenzen
         if (EinheitenTabelle.GetEinheitByID(PPSEinrichtung.GetEinrichtung().MaxZeitEinheit).ID == 15 && t_jahre > 0) // Jahre
         {
            // When the configured largest unit is the years unit and at least one year has passed,
            // whole years are written first and taken off the days.
            zeit += t_jahre + " " + EinheitenTabelle.GetEinheitByID(15) + " ";
            t_tage -= (t_jahre * 365);
         }
         else if (EinheitenTabelle.GetEinheitByID(PPSEinrichtung.GetEinrichtung().MaxZeitEinheit).ID == 14) // Tage
         {
            // For the days unit, years are not split off, so all days stay in t_tage.
            if (t_jahre > 0)
            {
               t_tage = t.Days;
            }
         }
         else if (EinheitenTabelle.GetEinheitByID(PPSEinrichtung.GetEinrichtung().MaxZeitEinheit).ID == 13) // Stunde
         {
            // For the hours unit, days are folded into hours; e.g. 90061 seconds become 25 hours,
            // 1 minute and 1 second.
            t_stunden += t_tage * 24;
            t_tage = 0;
         }
         else if (EinheitenTabelle.GetEinheitByID(PPSEinrichtung.GetEinrichtung().MaxZeitEinheit).ID == 12) // Minuten
         {
            // For the minutes unit, days and hours are folded into minutes; 90061 seconds become
            // 1501 minutes and 1 second.
            t_stunden += t_tage * 24;
            t_tage = 0;
            t_minuten += t_stunden * 60;
            t_stunden = 0;
         }
         else if (EinheitenTabelle.GetEinheitByID(PPSEinrichtung.GetEinrichtung().MaxZeitEinheit).ID == 11) // Sekunden
         {
            // For the seconds unit everything is folded into seconds, so 90061 comes back as a
            // single number.
            t_stunden += t_tage * 24;
            t_tage = 0;
            t_minuten += t_stunden * 60;
            t_stunden = 0;
            t_sekunden += t_minuten * 60;
            t_minuten = 0;
         }

         // Parts that are zero are left out, and each unit label comes from EinheitenTabelle.
         if (t_tage > 0)
            zeit = zeit + t_tage + " " + EinheitenTabelle.GetEinheitByID(14) + " ";
         if (t_stunden > 0)
            zeit = zeit + t_stunden + " " + EinheitenTabelle.GetEinheitByID(13) + " ";
         if (t_minuten > 0)
            zeit = zeit + t_minuten + " " + EinheitenTabelle.GetEinheitByID(12) + " ";
         // Seconds are written when nonzero or when nothing else was written, so 0 seconds yields
         // 0 with the seconds label, while 3600 seconds yields only the hour part with a trailing
         // space.
         if (zeit.Length == 0 || t_sekunden > 0)
            zeit = zeit + t_sekunden + " " + EinheitenTabelle.GetEinheitByID(11);

         return zeit;
      }

      /// <summary>
      /// Wandelt Zeitobjekte in Zeitobjekte (Uhrzeiten) um
      /// </summary>
      /// <param name="modus">1h-, 1Tag- oder 1Woche-Modus</param>
      public void ConvertTimespan2ZeitObjekten(Hilfsklassen.Anzeigemodus.Art modus, List<DateTime> feiertage)
      {
         // Header cells are placed from start on the same scale as the bars, each 80 pixels wide.
         zeitObjekte.Clear();

         if (modus == Hilfsklassen.Anzeigemodus.Art.StundenGenau)
         {
            // Runs to the last hour of ende's day, not just to ende, so the header covers ende's
            // whole day.
            for (DateTime t = start; t.Date <= this.ende.Date; t = t.AddHours(1))
            {
               int x = (int)((t - start).TotalHours * breite);

               zeitObjekte.Add(new ZeitObjekt(x, 0, breite, t.ToShortDateString() + "\n" + t.ToShortTimeString(), ""));
            }
         }
         else if (modus == Hilfsklassen.Anzeigemodus.Art.Tag)
         {
            // fi only moves forward, which works because days are visited in ascending order and
            // the scan expects the holidays in ascending order.
            int fi = 0; //wir beginnt beim 1. Feiertag der Liste
            bool istFeiertag = false;
            if (feiertage == null)
            {
               // When the caller passes no holidays, they are fetched for the window plus one day
               // for the client's DefaultBundID.
               feiertage = Betriebskalendar.FeiertageList(start.Date, ende.Date.AddHours(24), User.Current.Mandant.DefaultBundID).Cast<DateTime>().ToList();
               feiertage.Sort(new DateTimeComparer(false));
            }
            for (DateTime t = start; t.Date <= ende.Date; t = t.AddDays(1))
            {
               if (feiertage.Count > 0)
               {
                  // The pointer stops at the first holiday not before t, or at the last entry; a
                  // day is flagged only on exact equality, so t has to be at midnight like the
                  // start FindStart returns.
                  while (fi < feiertage.Count - 1 && feiertage[fi] < t)
                     fi++;
                  istFeiertag = feiertage[fi] == t;
               }
               else
                  istFeiertag = false;

               // In day mode each day is 80 pixels, so the third day after start lies at x 240.
               int x = (int)((t - start).TotalDays * breite);

               // Sundays and holidays get a red header.
               if (istFeiertag || t.DayOfWeek == DayOfWeek.Sunday)
               {
                  zeitObjekte.Add(new ZeitObjekt(x, 0, breite, t.ToString("dddd") + "\n" + t.ToShortDateString(), "", Color.Red));
               }
               else
               {
                  zeitObjekte.Add(new ZeitObjekt(x, 0, breite, t.ToString("dddd") + "\n" + t.ToShortDateString(), ""));
               }
            }
         }
         else if (modus == Hilfsklassen.Anzeigemodus.Art.Woche)
         {
            // Weeks are numbered with the first-four-day rule and Monday as first day, using the
            // current culture's calendar.
            System.Globalization.Calendar calendar = System.Globalization.CultureInfo.CurrentCulture.Calendar;
            DateTime d = start;
            string week = calendar.GetWeekOfYear(d, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday).ToString();
            int cnt = 0;
            // Counts the days from start up to the next change of week number, leaving d on the
            // first day of the next week; e.g. a start on a Thursday gives cnt 4 and d the
            // following Monday.
            while (calendar.GetWeekOfYear(d, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday).ToString() == week) // Wir sind noch in der alten Woche
            {
               d = d.AddDays(1);
               cnt++;
            }

            string Zusatz = "";
            // Keeps d.AddDays(-7) from going below DateTime.MinValue.
            if (d > DateTime.MinValue.AddDays(7))
            {
               DateTime von2 = d.AddDays(-7);
               DateTime bis2 = d.AddDays(-1);
               // The label covers the week before d, that is the start's week, using the first
               // five characters of each short date, such as day and month in a dd.MM.yyyy
               // culture.
               Zusatz = von2.ToShortDateString().Substring(0, 5) + " - " + bis2.ToShortDateString().Substring(0, 5);
            }

            // The partial first week is scaled to its days with integer arithmetic: 4 days give
            // 80*4/7 = 45 pixels.
            zeitObjekte.Add(new ZeitObjekt(0, 0, breite * cnt / ZeitFaktorErmitteln(modus), ("KW " + week), Zusatz));

            // Full weeks follow, each 80 pixels wide, beginning at the first day of the week after
            // start's week.
            for (DateTime t = d; t.Date <= ende.Date; t = t.AddDays(7))
            {
               DateTime bis = t.AddDays(6);
               Zusatz = t.ToShortDateString().Substring(0, 5) + " - " + bis.ToShortDateString().Substring(0, 5);

               week = calendar.GetWeekOfYear(t, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday).ToString();

               // x is the days from start divided by 7, times 80; with start on a Thursday the
               // Monday four days later lands at 45, right after the partial first cell.
               int x = (int)((t - start).TotalDays / ZeitFaktorErmitteln(modus) * breite);

               zeitObjekte.Add(new ZeitObjekt(x, 0, breite, ("KW " + week), Zusatz));
            }
         }
      }

      /// <summary>
      /// Shows a modeless progress dialog without a cancel button, then builds the shift gaps and
      /// returns the holidays of the window; the worker overload closes the dialog when done or on
      /// failure.
      /// </summary>
      public void CreateUnterbrechungsobjekte(out List<DateTime> feiertage)
      {
         feiertage = new List<DateTime>();

         // erst den ProgressBar defininieren und initialisieren
         WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3 pd = new ProgressDialog3();
         pd.Text = Sprachtools.Translate("Schichtmodelle werden geladen");
         pd.ShowCancelButton = false;

         // dann anzeigen ...
         pd.Show(ZephirBaseForm4.MainWindow);

         CreateUnterbrechungsobjekte(pd, out feiertage);
      }

      /// <summary>
      /// Checks whether time falls inside a shift of the given object, using a builder created just
      /// for it; the shift end is discarded.
      /// </summary>
      public static bool InSchicht(RessourcenObjekt resObj, DateTime time)
      {
         SchichtKapazitätBuilder skb = new SchichtKapazitätBuilder(new ArrayList() { resObj });
         DateTime schichtende = default(DateTime);
         return InSchicht(skb, time, ref schichtende);
      }

      private static bool InSchicht(SchichtKapazitätBuilder skb, DateTime time)
      {
         DateTime schichtende = default(DateTime);
         return InSchicht(skb, time, ref schichtende);
      }

      private static bool InSchicht(SchichtKapazitätBuilder skb, DateTime time, ref DateTime Schichtende)
      {
         return InSchicht(skb, time, ref Schichtende, false);
      }

      /// <summary>
      /// Looks up holidays for time's date only and passes on whether any exists to the full check.
      /// </summary>
      private static bool InSchicht(SchichtKapazitätBuilder skb, DateTime time, ref DateTime Schichtende, bool rekursiverAufruf)
      {
         List<DateTime> feiertage = Betriebskalendar.FeiertageList(time, time, User.Current.Mandant.DefaultBundID).Cast<DateTime>().ToList();
         bool tmpAnFeiertagen = feiertage.Count > 0;

         return InSchicht(skb, time, ref Schichtende, rekursiverAufruf, tmpAnFeiertagen);
      }

      /// <summary>
      /// Berechnet, ob <paramref name="time"/> innerhalb einer Schicht liegt.
      /// </summary>
      public static bool InSchicht(SchichtKapazitätBuilder skb, DateTime time, ref DateTime Schichtende, bool rekursiverAufruf, bool istFeiertag)
      {
         // Reset first, so callers see default(DateTime) when no shift applies.
         Schichtende = default(DateTime);
         // Only the first shift-model assignment of the builder is examined; with no models there
         // is no shift at all.
         if (skb.RessSchichtmodellZuordnung[0].sez.Length == 0)
            return false;

         // Models are tried in order; the first one current at time whose plan has an entry for
         // the weekday and week number decides, unless time lies before that shift's start, in
         // which case the next model is tried.
         for (int i = 0; i < skb.RessSchichtmodellZuordnung[0].sez.Length; i++)
         {
            bool anfeiertagen = false;
            Zeitmodell zm = skb.RessSchichtmodellZuordnung[0].sez[i].zm;
            if (zm.IsAktuell(time))
            {
               anfeiertagen = true;
               // DayOfWeek counts Sunday as 0; remapping it to 7 gives Monday 1 to Sunday 7,
               // matching WoTag and the Von_k/Bis_k index tmpTag - 1.
               int tmpTag = (int)time.DayOfWeek;
               if (tmpTag == 0)
                  tmpTag = 7;
               // The week number within the model's rotation comes from the weeks elapsed since
               // the model began.
               int aktiveWoNummer = zm.AktWoNummer(zm.AbstandWochen(time.Date, zm.Beginn));
               for (int ii = 0; ii < skb.RessSchichtmodellZuordnung[0].sez[i].epo.Length; ii++)
               {
                  EinsatzplanungObjekt epo = skb.RessSchichtmodellZuordnung[0].sez[i].epo[ii];

                  if (epo.WoTag == tmpTag && epo.WoNr == aktiveWoNummer)
                  {
                     Betriebskalendar tmpKal = epo.AktSchicht;
                     // A shift not worked on holidays makes a holiday time count as outside any
                     // shift, without trying the remaining models.
                     if (epo.ArbeitAnFeiertage == false && istFeiertag)
                        return false;
                     // Von_k and Bis_k hold times as text with the hour in the first two
                     // characters and the minute in characters four and five, e.g. 06:00.
                     DateTime von = new DateTime(time.Year, time.Month, time.Day, Convert.ToInt32(tmpKal.Von_k[tmpTag - 1].Substring(0, 2)), Convert.ToInt32(tmpKal.Von_k[tmpTag - 1].Substring(3, 2)), 0);
                     DateTime bis = new DateTime(time.Year, time.Month, time.Day, Convert.ToInt32(tmpKal.Bis_k[tmpTag - 1].Substring(0, 2)), Convert.ToInt32(tmpKal.Bis_k[tmpTag - 1].Substring(3, 2)), 0);
                     // A shift ending before it starts runs past midnight; e.g. 22:00 to 06:00 on
                     // Monday gives Monday 22:00 to Tuesday 06:00.
                     if (von > bis)
                        bis = bis.AddDays(1);
                     Schichtende = bis;

                     // Before this day's shift start, time can still belong to the previous day's
                     // overnight shift, which the look-back below checks.
                     if (von > time)
                        break;
                     return bis > time;
                  }
               }
            }

            // A model that does not apply to time is skipped, so the next model is checked.
            if (anfeiertagen == false)
               continue;
         }

         // The look-back itself doesn't look back again, which limits the recursion to one level.
         if (rekursiverAufruf)
            return false;

         // Checks one minute before midnight of the previous day, with holidays looked up again
         // for that date, and accepts only if that shift ends after time; e.g. Tuesday 03:00 with
         // a 22:00 to 06:00 shift: Monday 23:59 lies in the shift ending Tuesday 06:00, so the
         // result is true.
         DateTime tmp = default(DateTime), tmp2 = time.Date.AddMinutes(-1);
         return InSchicht(skb, tmp2, ref tmp, true) && tmp > time;
      }

      /// <summary>
      /// Walks each worker or machine row day by day through the window and records the stretches
      /// between shifts as gaps; days that are holidays without holiday work, or that fall into an
      /// absence, let the gap run past the shift start instead of ending it.
      /// </summary>
      private void CreateUnterbrechungsobjekte(WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3 pd, out List<DateTime> feiertage)
      {
         // The database caches for shift models and calendars are switched on for the loop and
         // switched off again in finally, also when an exception occurs.
         Zeitmodell.CacheDataFromDB_EinsatzplanungCollection = true;
         Betriebskalendar.CacheDataFromDB_GetBetriebskalender = true;
         if (pd != null)
         {
            // One progress step per row, including rows without a resource.
            pd.SetMaximum(ressourcenObjekte.Count);
         }

         try
         {
            // alle Schichtmodelle laden die RessourcenObjekten zugeordnet sind
            DateTime ende = AnzeigeEnde.AddDays(1);
            // From here on ende is the local one day past AnzeigeEnde, hiding the field, which the
            // absence query names as this.ende; calendars per shift are kept here and filled from
            // epo.AktSchicht on first use.
            Dictionary<int, Betriebskalendar> unternehmensKalender = new Dictionary<int, Betriebskalendar>();
            unterbrechungObjekte.Clear();
            int x = 0, width = 0;
            // Die Feiertage des aktuellen Zeitfensters holen.
            feiertage = Betriebskalender.Betriebskalendar.Betriebskalendar.FeiertageList(AnzeigeStart, ende, User.Current.Mandant.DefaultBundID).Cast<DateTime>().ToList();
            // The holiday scan below only moves forward and relies on ascending order.
            feiertage.Sort(new DateTimeComparer(false));

            ArrayList zugeordnet = new ArrayList();
            // Absences are loaded in one query for all worker rows, keyed by PersonalID.
            List<int> personalIDs = new List<int>();
            foreach (RessourcenObjekt resObj in ressourcenObjekte)
            {
               if (resObj.Ressource != null)
               {
                  if (resObj.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft)
                  {
                     personalIDs.Add(((Arbeitskraft)(object)resObj.Ressource).PersonalID);
                  }
               }
            }
            Dictionary<int, List<AbwesenheitObj>> res_AbwesenheitObj_Lookup = Arbeitskraft.AbwesenheitOhneFehlzeitenSortiert_AusDB(personalIDs, start, this.ende);
            foreach (RessourcenObjekt resObj in ressourcenObjekte)
            {
               // pFeiertag and zmiAbwesenheit are forward-only pointers per row into the holiday
               // and absence lists, which works because t only grows.
               int pFeiertag = 0;
               int zmiAbwesenheit = 0;
               if (pd != null)
               {
                  pd.Increment(1);
               }

               if (resObj.Ressource != null)
               {
                  if (resObj.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft ||
                      resObj.Ressource.StrukturTyp == StrukturTyp.Maschine)
                  {
                     // Machines get an empty absence list, so only holidays break their shift
                     // pattern.
                     List<AbwesenheitObj> resObj_AbwesenheitObj = resObj.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft ?
                        res_AbwesenheitObj_Lookup[((Arbeitskraft)(object)resObj.Ressource).PersonalID] :
                        new List<AbwesenheitObj>();
                     if (resObj_AbwesenheitObj == null)
                        resObj_AbwesenheitObj = new List<AbwesenheitObj>();

                     // The builder is created with the Ressource itself, and the InSchicht calls
                     // below read its first model assignment.
                     SchichtKapazitätBuilder builder = new SchichtKapazitätBuilder(new ArrayList() { resObj.Ressource });
                     // ezdStart marks where the current gap begins; it starts at the window start.
                     DateTime ezdStart = AnzeigeStart;
                     DateTime ezdEnde;
                     // A start in year 1 is skipped, since stepping one minute before its day
                     // could leave the DateTime range.
                     if (ezdStart.Year > 1)
                     {
                        DateTime d = ezdStart;

                        // If a shift from the day before start runs into it, the first gap begins
                        // one minute after that shift ends.
                        if (InSchicht(builder, ezdStart.Date.AddMinutes(-1), ref d))
                           ezdStart = d.AddMinutes(1);
                     }

                     // Days run from the window start to two days past AnzeigeEnde.
                     for (DateTime t = AnzeigeStart; t < ende.AddDays(1); t = t.AddDays(1))
                     {
                        // Each model is given the days for which it is current; t is also advanced
                        // inside the while loop, so the following models and the for loop continue
                        // from the day reached.
                        for (int zmi = 0; zmi < builder.RessSchichtmodellZuordnung[0].sez.Length; zmi++) // Schichtmodelle durchlaufen
                        {
                           Zeitmodell m = builder.RessSchichtmodellZuordnung[0].sez[zmi].zm;
                           while (m.IsAktuell(t) && t <= ende.AddDays(1))
                           {
                              int tag = (int)t.DayOfWeek;
                              if (tag == 0) tag = 7;
                              int woNr = m.AktWoNummer(m.AbstandWochen(t, m.Beginn));
                              // Without a plan entry for this weekday and week the day sets no gap
                              // boundary and the gap keeps running.
                              EinsatzplanungObjekt epo = builder.RessSchichtmodellZuordnung[0].sez[zmi].GetEpo(tag, woNr);
                              if (epo != null)
                              {
                                 Betriebskalendar unternehmensKalendar;
                                 if (!unternehmensKalender.ContainsKey(epo.SchichtID))
                                 {
                                    unternehmensKalendar = epo.AktSchicht;
                                    unternehmensKalender.Add(unternehmensKalendar.ID, unternehmensKalendar);
                                 }
                                 else
                                 {
                                    unternehmensKalendar = unternehmensKalender[epo.SchichtID];
                                 }


                                 // an Feiertagen keine Schicht erstellen
                                 bool feiertag = false;
                                 // Holidays count only for shifts not worked on holidays; the
                                 // pointer stops at the first holiday not before t, and a match
                                 // needs exact equality with t.
                                 if (!epo.ArbeitAnFeiertage && feiertage.Count > 0)
                                 {
                                    while (pFeiertag < feiertage.Count - 1 && feiertage[pFeiertag] < t)
                                       pFeiertag++;
                                    feiertag = feiertage[pFeiertag] == t;
                                 }

                                 // wenn die Ressource in Ausfall ist, soll auch keine Schichtunterbrechung geliefert werden
                                 if (!feiertag && resObj_AbwesenheitObj.Count > 0)
                                 {
                                    // An absence covering t is treated like a holiday; the pointer
                                    // skips absences that ended before t, relying on the list
                                    // being sorted by time.
                                    while (zmiAbwesenheit < resObj_AbwesenheitObj.Count - 1 && resObj_AbwesenheitObj[zmiAbwesenheit].AbwZeitBis < t)
                                       zmiAbwesenheit++;
                                    AbwesenheitObj ao = resObj_AbwesenheitObj[zmiAbwesenheit];
                                    feiertag = ao.AbwZeitVon <= t && ao.AbwZeitBis >= t;
                                 }

                                 // On such a day the gap runs on past where the shift would have
                                 // started.
                                 if (feiertag)
                                 {
                                    // AnfangsWert wenn wir im aktuellen UnterbrechungsZeitraum nicht mehr im blauen Fenster sind
                                    if (ezdStart > t)
                                    {
                                       if (!InSchicht(builder, t.Date.AddMinutes(-1)))
                                          ezdStart = t;
                                    }

                                    // A Von_k not lower than Bis_k as text marks an overnight
                                    // shift; the gap then ends one minute after that shift's end
                                    // on the next day, otherwise at 23:59 of t.
                                    if (unternehmensKalendar.Von_k[tag - 1].CompareTo(unternehmensKalendar.Bis_k[tag - 1]) == 0 ||
                                        unternehmensKalendar.Von_k[tag - 1].CompareTo(unternehmensKalendar.Bis_k[tag - 1]) == 1)
                                    {
                                       ezdEnde = new DateTime(t.Year, t.Month, t.Day, Convert.ToInt32(unternehmensKalendar.Bis_k[tag - 1].Substring(0, 2)), Convert.ToInt32(unternehmensKalendar.Bis_k[tag - 1].Substring(3, 2)), 0);
                                       ezdEnde = ezdEnde.AddDays(1).AddMinutes(1);
                                    }
                                    else
                                    {
                                       ezdEnde = t.AddDays(1).AddMinutes(-1);
                                    }
                                 }
                                 else
                                 {
                                    // On a working day the gap ends one minute before the shift
                                    // starts; e.g. a 06:00 start ends it at 05:59, and with the
                                    // minute added back below the drawn gap reaches 06:00.
                                    ezdEnde = new DateTime(t.Year, t.Month, t.Day, Convert.ToInt32(unternehmensKalendar.Von_k[tag - 1].Substring(0, 2)), Convert.ToInt32(unternehmensKalendar.Von_k[tag - 1].Substring(3, 2)), 0);
                                    ezdEnde = ezdEnde.AddMinutes(-1);
                                 }

                                 // The drawn end is capped at midnight of the local ende; gaps
                                 // ending before their start are not drawn.
                                 DateTime bis = ezdEnde.AddMinutes(1) < ende.Date ? ezdEnde.AddMinutes(1) : ende.Date;
                                 if (bis >= ezdStart)
                                 {
                                    // Same scale as bookings: 80 pixels per hour, day or week.
                                    if (anzeigeModus == Hilfsklassen.Anzeigemodus.Art.StundenGenau)
                                    {
                                       x = (int)((ezdStart - start).TotalHours * breite);
                                       width = (int)((bis - ezdStart).TotalHours * breite);
                                    }
                                    else
                                    {
                                       x = (int)((ezdStart - start).TotalDays * breite / ZeitFaktorErmitteln(anzeigeModus));
                                       width = (int)((bis - ezdStart).TotalDays * breite / ZeitFaktorErmitteln(anzeigeModus));
                                    }

                                    unterbrechungObjekte.Add(new UnterbrechungObjekt(x, resObj.BoundingRectangle.Bottom - 3 /* Anpassung an Balkenlinien*/, width));
                                 }
                                 // The next gap begins one minute after the shift ends: on the
                                 // following day for an overnight shift (1441 minutes is one day
                                 // plus one minute), otherwise on t itself; e.g. 06:00 to 14:00
                                 // sets it to 14:01 and 22:00 to 06:00 to the next day's 06:01.
                                 if (unternehmensKalendar.Von_k[tag - 1].CompareTo(unternehmensKalendar.Bis_k[tag - 1]) == 0 ||
                                     unternehmensKalendar.Von_k[tag - 1].CompareTo(unternehmensKalendar.Bis_k[tag - 1]) == 1)
                                 {
                                    ezdStart = new DateTime(t.Year, t.Month, t.Day, Convert.ToInt32(unternehmensKalendar.Bis_k[tag - 1].Substring(0, 2)), Convert.ToInt32(unternehmensKalendar.Bis_k[tag - 1].Substring(3, 2)), 0);
                                    ezdStart = ezdStart.AddMinutes(1441);
                                 }
                                 else
                                 {
                                    ezdStart = new DateTime(t.Year, t.Month, t.Day, Convert.ToInt32(unternehmensKalendar.Bis_k[tag - 1].Substring(0, 2)), Convert.ToInt32(unternehmensKalendar.Bis_k[tag - 1].Substring(3, 2)), 0);
                                    ezdStart = ezdStart.AddMinutes(1);
                                 }
                              }
                              // Moves to the next day; the while stops once the model no longer
                              // applies.
                              t = t.AddDays(1);
                              if (!m.IsAktuell(t))
                                 break;
                           }
                           // Past the window the open gap is closed at midnight of the local ende,
                           // unless it would start after that, and the model loop ends.
                           if (t > ende)
                           {
                              if (ende.Date < ezdStart)
                                 break;

                              if (anzeigeModus == Hilfsklassen.Anzeigemodus.Art.StundenGenau)
                              {
                                 x = (int)((ezdStart - start).TotalHours * breite);
                                 width = (int)((ende.Date - ezdStart).TotalHours * breite);
                              }
                              else
                              {
                                 x = (int)((ezdStart - start).TotalDays * breite / ZeitFaktorErmitteln(anzeigeModus));
                                 width = (int)((ende.Date - ezdStart).TotalDays * breite / ZeitFaktorErmitteln(anzeigeModus));
                              }
                              unterbrechungObjekte.Add(new UnterbrechungObjekt(x, resObj.BoundingRectangle.Bottom - 3 /* Anpassung an Balkenlinien*/, width));
                              break;
                           }
                        }
                     }
                  }
               }
            }
         }
         catch (Exception ex)
         {
            throw ex;
         }
         finally
         {
            // Caches are reset and the dialog is closed even when the build fails.
            Zeitmodell.CacheDataFromDB_EinsatzplanungCollection = false;
            Betriebskalendar.CacheDataFromDB_GetBetriebskalender = false;

            if (pd != null)
            {
               pd.CloseDialog(false);
            }
         }
      }

      /// <summary>
      /// Ermittelt das früheste Startdatum der Ressourcenbelegungsliste
      /// </summary>
      private DateTime FindStart()
      {
         // With no bookings earliest stays DateTime.MaxValue, which the truncation turns into
         // midnight of 31 December 9999.
         DateTime earliest = DateTime.MaxValue;
         foreach (Ressourcenbelegung rb in ressourcenBelegungen)
         {
            if (rb.DateVon < earliest)
            {
               earliest = rb.DateVon;
            }
         }
         // Truncates to midnight so the window and the day headers start at a day boundary; e.g.
         // 14:35 on a day gives 00:00 of that day.
         earliest = new DateTime(earliest.Year, earliest.Month, earliest.Day, 0, 0, 0);
         return earliest;
      }

      /// <summary>
      /// Ermittelt das späteste Enddatum der Ressourcenbelegungsliste
      /// </summary>
      private DateTime FindEnde()
      {
         // No truncation here, so the window ends at the exact latest booking end; with no
         // bookings DateTime.MinValue comes back.
         DateTime latest = DateTime.MinValue;
         foreach (Ressourcenbelegung rb in ressourcenBelegungen)
         {
            if (rb.DateBis > latest)
            {
               latest = rb.DateBis;
            }
         }

         return latest;
      }

      /// <summary>
      /// Divisor that turns days into display units: 1 for hour and day modes, 7 for week mode and
      /// 0 for any other mode.
      /// </summary>
      private int ZeitFaktorErmitteln(Hilfsklassen.Anzeigemodus.Art anzeigeModus)
      {
         if (anzeigeModus == Hilfsklassen.Anzeigemodus.Art.StundenGenau)
            return 1;
         else if (anzeigeModus == Hilfsklassen.Anzeigemodus.Art.Tag)
            return 1;
         else if (anzeigeModus == Hilfsklassen.Anzeigemodus.Art.Woche)
            return 7;

         return 0;
      }
   }
}
