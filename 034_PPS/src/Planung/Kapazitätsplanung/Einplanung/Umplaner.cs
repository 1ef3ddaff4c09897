/*
 * Moves a production order's bars on the planning chart by unscheduling the order and scheduling
 * it again, and converts between chart x-coordinates and dates. Umplanen captures undo data for
 * the current allocations and scheduled operations and clears the order's date limits. It takes
 * the target time from the caller or derives it from the selected bars, runs the Einplaner,
 * restores the bar colour and logs the old and new state to UndoRedoLog as one entry. The
 * conversions use 80 pixels per hour, day or week, depending on the display mode.
 */
using System;
using System.Collections;
using System.Drawing;
using PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	/// <summary>
	/// Zusammenfassung für Umplaner.
	/// </summary>
	public class Umplaner
	{
		#region Umplanen

		public static void Umplanen(
      PPS.Fertigungsaufträge.Fertigungsauftrag fa,
      ArrayList balkenObjekte,
      DateTime anzeigeStart,
      Anzeigemodus.Art anzeigeModus,
      DateTime neuerZeitpunkt,
      Planungstyp richtung,
      Materialplanungstyp matPlan)
		{
      // The level is read before BeginTransaction, so Commit and Rollback below run only when the
      // level is above this value; a transaction opened by the caller is left for the caller to
      // end.
      int level = User.Current.Datenbankverbindung.TransactionLevel;
      try
			{

        User.Current.Datenbankverbindung.BeginTransaction();

        ArrayList undoRedoObjekte = new ArrayList();

        // Every new allocation gets the colour of the first bar's allocation after rescheduling,
        // so balkenObjekte must hold at least one element or this index throws.
        Color farbe = new Ressourcenbelegung(((BalkenObjekt)balkenObjekte[0]).RessourcenBelegungsID).Farbe;

        ArrayList auftragsBelegungen = new ArrayList();
        foreach (BalkenObjekt belegung in balkenObjekte)
        {
          auftragsBelegungen.Add(new Ressourcenbelegung(belegung.RessourcenBelegungsID));
        }

        TerminierterArbeitsgang.GetTerminierteAGbyAuftrag(fa.ID);
        
        if (fa.Status == FertigungsauftragStatus.Disponiert)
        {
          throw new ApplicationException(Sprachtools.Translate("Löschen Sie zunächst die Materialdisposition!"));
        }

        if (fa.Status == FertigungsauftragStatus.Abgeschlossen)
        {
          TerminierterArbeitsgang.DeleteTerminierteAGbyAuftrag(fa.ID);
          Ressourcenbelegung.DeleteTerminierung(fa.ID);
        }

				// Every status except Terminiert and Ausgesteuert throws here, and the catch then
				// rolls back whatever this call opened.
				if (fa.Status != FertigungsauftragStatus.Terminiert && fa.Status != FertigungsauftragStatus.Ausgesteuert)
					throw new ApplicationException(Sprachtools.Translate("{0} hat den Status {1}.\r\nNur Aufträge mit dem Status 'Terminiert', und 'Ausgesteuert' können ausgeplant werden.",
						fa.VolleNummer,
						fa.Status.Bezeichnung));


        //UNDO-Objekt anlegen, bevor die Belegungen gelöscht werden.
        undoRedoObjekte.AddRange(RessourcenBelegungLöschenUndoRedo.GetUndoRedo(Ressourcenbelegung.LoadRessourcenbelegungen(fa.ID), fa.Status, fa.Status, true));
        // These entries are read from the database before the Einplaner replaces the allocations,
        // and they end up at the tail of the logged list.
        undoRedoObjekte.AddRange(TerminierterArbeitsgangUndoRedo.GetUndoRedo(TerminierterArbeitsgang.GetTerminierteAGbyAuftrag(fa.ID)));

					//"Ausplanen"
					fa.SpaetestensBeginnAm = null;
					fa.FruehestensFertigAm = null;

					//Normalfall: neuerZeitpunkt wurde vom Aufrufer (SingleMove?!?)
					//nur in Sonderfällen (Multimove?!?) muss der neue Zeitpunkt erechnet werden.
					if (neuerZeitpunkt == default(DateTime))
						neuerZeitpunkt = GetNeuerZeitpunkt(balkenObjekte, richtung, anzeigeModus, anzeigeStart);

					if (fa.Status == FertigungsauftragStatus.Abgeschlossen)
						throw new ApplicationException(Sprachtools.Translate("Abgeschlossene Fertigungsaufträge können nicht neu verplant werden!"));

					//Einplanung starten
					Einplaner einplaner = new Einplaner(ref fa, richtung, matPlan, neuerZeitpunkt, true, false, false, true);
					// If ExaktDurchlaufen is false, the exception below sends control to the
					// catch, which rolls back the deletions together with the new schedule.
					einplaner.EinplanungStarten();
					
					if (!einplaner.ExaktDurchlaufen)
						throw new ApplicationException(Sprachtools.Translate("Umplanung abgebrochen."));
					else
					{
						//Einplanung funktioniert - Farbe wieder setzen.
						foreach (Ressourcenbelegung r in einplaner.RessourcenBelegungen)
						{
							r.Farbe = farbe;
							r.Save();
						}
					}

          //Redo logik hinzufügen
          ArrayList neueBelegungen = new ArrayList();
          // The logged list holds the new scheduled operations, then the new allocations, then the
          // pre-move entries. UndoRedoObjekt.Undo walks it forwards and Redo walks it backwards.
          neueBelegungen.AddRange(TerminierterArbeitsgangUndoRedo.GetUndoRedo(TerminierterArbeitsgang.GetTerminierteAGbyAuftrag(fa.ID)));
          neueBelegungen.AddRange(RessourcenBelegungLöschenUndoRedo.GetUndoRedo(Ressourcenbelegung.LoadRessourcenbelegungen(fa.ID), fa.Status,fa.Status, false));
          neueBelegungen.AddRange(undoRedoObjekte);         
          fa.Save(false, false,false,false);

          UndoRedoLog.Log(neueBelegungen, fa.ID);

          if (User.Current.Datenbankverbindung.TransactionLevel > level)
            User.Current.Datenbankverbindung.Commit();
			}
			catch (Exception ex)
			{
				// The rollback uses the same level check as the commit, and the exception is
				// rethrown to the caller.
				if (User.Current.Datenbankverbindung.TransactionLevel > level)
					User.Current.Datenbankverbindung.Rollback();

				//Rethrow exception
				throw ex;
			}
		}

		/// <summary>
		/// Orders bars by the left edge of their bounding rectangle, ascending; equal edges compare
		/// as 0.
		/// </summary>
		private class BalkenObjektComparer : IComparer
		{
			#region IComparer Members

			int IComparer.Compare(object x, object y)
			{
				int linkeGrenzeX = ((BalkenObjekt)x).BoundingRectangle.Left;
				int linkeGrenzeY = ((BalkenObjekt)y).BoundingRectangle.Left;
				if (linkeGrenzeX == linkeGrenzeY)
					return 0;
				else if (linkeGrenzeX < linkeGrenzeY)
					return -1;
				else
					return 1;
			}

			#endregion
		}

		/// <summary>
		/// Ermittelt einen Zeitpunkt anhand der Koordinaten des Zeitstrahls
		/// </summary>
		/// <param name="ausgewählteBalkenObjekte">Die Zeichenobjekte, die sich verschieben lassen</param>
		/// <param name="richtung">Die Richtung der Planung (vom zielpunkt erechnen)</param>
		private static DateTime GetNeuerZeitpunkt(ArrayList ausgewählteBalkenObjekte, Planungstyp richtung, Anzeigemodus.Art anzeigeModus, DateTime anzeigeStart)
		{
			// ZielpunktVorwärts takes the smallest left edge and any other direction the largest
			// right edge. For example, bars spanning 40–120 and 100–200 give 40 or 200. A null or
			// empty list leaves 0, which converts to anzeigeStart itself.
			int pivot = 0, gemeinsamerZielWert = 0;
			
			if (ausgewählteBalkenObjekte != null && ausgewählteBalkenObjekte.Count > 0)
			{
				//Bei Rückwärtsplanung ganz links (die früheste Belegung)
				if (richtung == Planungstyp.ZielpunktVorwärts)
				{
					gemeinsamerZielWert = ((BalkenObjekt)ausgewählteBalkenObjekte[0]).BoundingRectangle.Left;
					for (int i = 1; i < ausgewählteBalkenObjekte.Count; i++)
					{
						pivot = ((BalkenObjekt)ausgewählteBalkenObjekte[i]).BoundingRectangle.Left;
						if (pivot < gemeinsamerZielWert)
							gemeinsamerZielWert = pivot;
					}
				}
				//ganz rechts bei Vorwärtsplanung wegen der minütigen Genauigkeit.
				else
				{
					gemeinsamerZielWert = ((BalkenObjekt)ausgewählteBalkenObjekte[0]).BoundingRectangle.Right;
					for (int i = 1; i < ausgewählteBalkenObjekte.Count; i++)
					{
						pivot = ((BalkenObjekt)ausgewählteBalkenObjekte[i]).BoundingRectangle.Right;
						if (pivot > gemeinsamerZielWert)
							gemeinsamerZielWert = pivot;
					}
				}
			}
			return KoordinatenInDatumUmrechnen(gemeinsamerZielWert, anzeigeModus, anzeigeStart);
		}

    /// <summary>
    /// Rechnent die x-Koordinate in eine DateTime um.
    /// </summary>
    public static DateTime KoordinatenInDatumUmrechnen(int x, Anzeigemodus.Art anzeigeModus, DateTime anzeigeStart)
    {
      TimeSpan zeitablauf = new TimeSpan(0);
      if (anzeigeModus == Anzeigemodus.Art.Stunde)
      {
        // At 80 pixels per hour, x = 120 gives 1.5 hours, split into 1 hour and 30 minutes.
        float pivot = x / (float)80;
        int pivotStd = (int)pivot;
        int pivotMin = (int)(((float)pivot - pivotStd) * 60);
        zeitablauf = new TimeSpan(0, pivotStd, pivotMin, 0);


      }
      else if (anzeigeModus == Anzeigemodus.Art.Tag)
      {
        // At 80 pixels per day, x = 100 gives 1.25 days: 1 day, then 0.25 × 24 = 6 hours, with
        // nothing left for minutes.
        float pivotday = x / (float)80;
        int pivotDay = (int)pivotday;

        float pivothr = ((float)pivotday - pivotDay);
        int pivotHr = (int)(pivothr * 24);

        int pivotMin = (int)((pivothr - pivotHr / (float)24) * 24 * 60);
        zeitablauf = new TimeSpan(pivotDay, pivotHr, pivotMin, 0);
      }
      else if (anzeigeModus == Anzeigemodus.Art.Woche)
      {
        float pivotwk = x / (float)80;
        // At 80 pixels per week, pivotWk counts whole days, since it is passed as the days
        // argument of TimeSpan; x = 80 gives 7 days and no remainder.
        int pivotWk = (int)(pivotwk * 7);

        float pivothr = ((float)pivotwk - (float)pivotWk / 7);
        int pivotHr = (int)(pivothr * 7 * 24);

        int pivotMin = (int)((pivothr - (float)pivotHr / 7 / 24) * 7 * 24 * 60);

        zeitablauf = new TimeSpan(pivotWk, pivotHr, pivotMin, 0);

      }
      else if (anzeigeModus == Anzeigemodus.Art.Monat)
      {
        //soll sowieso nicht mehr umgesetzt wdn.
        throw new ApplicationException(Sprachtools.Translate("Für diesen Anzeigemodus wird das Verschieben noch nicht unterstützt!"));
      }
      else if (anzeigeModus == Anzeigemodus.Art.Jahr)
      {
        //soll sowieso nicht mehr umgesetzt wdn.
        throw new ApplicationException(Sprachtools.Translate("Für diesen Anzeigemodus wird das Verschieben noch nicht unterstützt!"));
      }
      else
      {
        // Monat and Jahr already throw above, so only Stunde, Tag and Woche produce a date.
        throw new ApplicationException(Sprachtools.Translate("Unbekannter Anzeigemodus!"));
      }

      return anzeigeStart.Add(zeitablauf);
    }

		#endregion

    /// <summary>
    /// Rechnet ein Datum in Koordinaten um. 
    /// </summary>
		public static int  DatumInKoordinatenUmrechnen(DateTime datum, Anzeigemodus.Art anzeigeModus, DateTime anzeigeStart)
		{
			// This inverts KoordinatenInDatumUmrechnen at the same 80-pixel scale, truncating
			// toward zero. In day mode, 1.5 days after anzeigeStart maps to 120, and earlier dates
			// give negative values.
			TimeSpan ts = datum - anzeigeStart;

			if (anzeigeModus == Anzeigemodus.Art.Stunde)
			{
				return (int)(ts.TotalHours * 80);
			}
			else if (anzeigeModus == Anzeigemodus.Art.Tag)
			{
				return (int)(ts.TotalDays * 80);
			}
			else if (anzeigeModus == Anzeigemodus.Art.Woche)
			{
				return (int)(ts.TotalDays / 7 * 80);
			}
			else
			{
				throw new ApplicationException(Sprachtools.Translate("Nicht unterstützter AnzeigeModus!"));
			}
		}

	}
}
