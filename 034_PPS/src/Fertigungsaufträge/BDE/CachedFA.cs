/*
 * Wraps a production order for the dialog BDE, keeping only the work steps directly under its main
 * position, in order. The constructor inserts each work step before the first cached entry that
 * KommtNach reports as coming after it, and it keeps the one that matches the order's last
 * position. History joins the histories of all cached positions in list order and keeps the result
 * until DeleteHistoryCache clears it. UpdateHistory adds a quantity difference to the later
 * entries of one position that share the edited entry's status.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Fertigungsaufträge.Enum;

namespace PPS.Fertigungsaufträge.BDE
{
	internal class CachedFA
	{
		public CachedFA(Fertigungsauftrag auftrag)
		{
			fertigungsauftrag = auftrag;

			// Nur die Hauptpositionen kopieren, weil im Dialog-BDE 'sowieso nur der Hauptarbeitsgang angezeigt wird.

            positionen = new System.Collections.ArrayList();

            // A missing main position or one without sub-positions stops construction with a
            // translated message.
            if (auftrag.HauptPosition == null || auftrag.HauptPosition.UnterPositionen.Count == 0)
                throw new System.ApplicationException(Sprachtools.Translate("Der Fertigungsauftrag enthält keine Positionen."));

			Eingelagert = new WertEinheit(auftrag.HauptPosition.Eingelagert);

            foreach (FertigungsauftragPosition pos in auftrag.HauptPosition.UnterPositionen)
            {
                if (pos.Typ == FAPositionsTyp.Arbeitsgang)
				{
					CachedFAP cachedPos = new CachedFAP(pos, this);

					int i = 0;
					// This is an insertion sort. i stops at the first entry that comes after the
					// new one, or at Count if none does, so entries that compare equal keep their
					// input order.
					for (i = 0; i < positionen.Count; i ++)
					{
						if (((CachedFAP)positionen[i]).KommtNach(cachedPos))
							break;
					}

					positionen.Insert(i, cachedPos);

					// The match is by ID because the cached wrapper is a new object, not the
					// order's own position.
					if (pos.ID == auftrag.LetztePosition.ID)
						LetztePosition = cachedPos;
				}
			}

			// Only a work step directly under the main position can become LetztePosition, so a
			// last position elsewhere or of another type makes construction fail.
			if (LetztePosition == null)
				throw new System.ApplicationException(Sprachtools.Translate("Letzte Position des Fertigungsauftrags nicht vorhanden."));
		}

		private ArrayList positionen;
		private Fertigungsauftrag fertigungsauftrag;
		private ArrayList history;
		public CachedFAP LetztePosition;

		public ArrayList History
		{
			get
			{
				// The list is built once and reused until DeleteHistoryCache sets it back to null.
				if (history == null)
				{
					history = new ArrayList();

					foreach (CachedFAP item in positionen)
						history.AddRange(item.History);
				}

				return history;
			}
		}

		public ArrayList Positionen
		{
			get
			{
				return positionen;
			}
		}

		public Fertigungsauftrag Fertigungsauftrag
		{
			get
			{
				return fertigungsauftrag;
			}
		}

		public bool IsModified
		{
			get
			{
				// The constructor guarantees at least one work step, so this check always has
				// positions to look at.
				foreach (CachedFAP fap in positionen)
				{
					if (fap.Modified)
						return true;
				}

				return false;
			}
		}

		public WertEinheit Eingelagert;
        public int ausschussgrundID = 0;

        public int AusschusgrundID
        {
            get
            {
                return this.ausschussgrundID;
            }
            set
            {
                this.ausschussgrundID = value;
            }
        }

		public CachedFAP GetLwFap(int fapID)
		{
			foreach (CachedFAP item in positionen)
			{
				// The search is linear and returns null when no cached work step has that ID.
				if (item.ID == fapID)
					return item;
			}

			return null;
		}

		public void DeleteHistoryCache()
		{
			history = null;
		}

		public ArrayList UpdateHistory(FertigungsauftragHistory aktHistory, WertEinheit differenz) 
		{
			ArrayList liNeueHistory = null;

			CachedFAP aktPosCached = GetLwFap(aktHistory.FapID);

            // The loop runs over a copy of the list, but the entries are the same objects, so
            // changes to them still take effect.
            System.Collections.ArrayList ohneZielLager = new System.Collections.ArrayList();
            ohneZielLager.AddRange(aktPosCached.History);

            foreach (FertigungsauftragHistory fapH in ohneZielLager)
			{
				// Entries registered at or after the edited entry's time qualify, and that
				// includes the edited entry itself if it is in this list.
				if (fapH.EingetragenAm >= aktHistory.EingetragenAm)
				{
					if (fapH.Status == aktHistory.Status)  // weitere 'Rückmeldungen' der Arbeitsgänge, die nach dem bearbeiteten
					{                     // Arbeitsgang liegen, müssen angepasst werden.
						// hier muss die Differenz auf z.B. Ausschuss verrechnet werden
                        if (fapH.Status == ArbeitsgangStatus.Ausschuss)
						{
							// The unit is saved first and restored after the addition, so the
							// entry keeps its own unit whatever unit the difference carries.
							Einheit einheit = fapH.Ausschuss.AktEinheit;
							fapH.Ausschuss += differenz;
							fapH.Ausschuss.ConvertTo(einheit);
						}
						else if (fapH.Status == ArbeitsgangStatus.Nacharbeit)
						{
							Einheit einheit = fapH.Nacharbeit.AktEinheit;
							fapH.Nacharbeit += differenz;
							fapH.Nacharbeit.ConvertTo(einheit);
						}
						else if (fapH.Status == ArbeitsgangStatus.Zurückgemeldet)
						{
							Einheit einheit = fapH.Istmenge.AktEinheit;
							fapH.Istmenge += differenz;
							fapH.Istmenge.ConvertTo(einheit);
						}
                        else
						{
							Einheit einheit = fapH.Istmenge.AktEinheit;
							fapH.Istmenge += differenz;
							fapH.Istmenge.ConvertTo(einheit);
						}
					}
				}
			}

			return liNeueHistory;
		}

	}
}
