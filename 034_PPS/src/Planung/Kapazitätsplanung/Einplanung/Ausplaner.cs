/*
 * Takes a manufacturing order out of capacity scheduling. Unless suppressed, it first resets the
 * undo/redo log. It rejects orders that are Disponiert, or that are not Terminiert, Ausgesteuert
 * or Abgeschlossen. It then clears both date bounds, moves a Terminiert order back to Erstellt,
 * and deletes the order's resource allocations and scheduled operations by order ID.
 */
using System;


namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	/// <summary>
	/// Zusammenfassung für Ausplaner.
	/// </summary>
	public class Ausplaner
	{
        public static void Ausplanen(bool supressResetXML, PPS.Fertigungsaufträge.Fertigungsauftrag fa)
		{

            if (!supressResetXML)
                Einplanung.XML_Klassen.UndoRedoLog.ResetAll();

            // Disponiert would also fail the next check, but testing it first gives the specific
            // message asking to remove the material disposition.
            if (fa.Status == WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Disponiert)
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Löschen Sie zunächst die Materialdisposition!"));

            if (fa.Status != WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Terminiert   &&
                fa.Status != WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Ausgesteuert &&
                fa.Status != WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Abgeschlossen)
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate(
                    "{0} hat den Status {1}.\r\nNur Aufträge mit dem Status 'Terminiert', 'Ausgesteuert' und 'Abgeschlossen' können ausgeplant werden." ,
                    fa.VolleNummer, fa.Status.Bezeichnung));

            fa.SpaetestensBeginnAm = null;
            fa.FruehestensFertigAm = null;


            // Only Terminiert orders change status. Ausgesteuert and Abgeschlossen orders keep
            // theirs but still lose their allocations below.
            if (fa.Status == WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Terminiert)
                PPS.Fertigungsaufträge.FAStatiChanger.Terminiert2Erstellt(fa);


            // The deletions run last, so an exception from a status check or from the status
            // change leaves allocations and operations in place.
            PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung.DeleteTerminierung(fa.ID);
            PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.TerminierterArbeitsgang.DeleteTerminierteAGbyAuftrag(fa.ID);
		}
	}
}
