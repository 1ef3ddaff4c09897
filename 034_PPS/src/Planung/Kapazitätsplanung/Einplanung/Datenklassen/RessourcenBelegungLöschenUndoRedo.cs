using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen;
using PPS.Fertigungsaufträge;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen
{
    /// <summary>
    /// Undo/redo entry for one resource booking that was either created or deleted; it keeps a full
    /// copy of the booking so it can be recreated after deletion.
    /// </summary>
    public class RessourcenBelegungLöschenUndoRedo : RessourcenBelegungBase, IUndoRedo
    {
        #region Felder

        /// <summary>
        /// Work order status that belongs to the state without the booking (fsLöschen) and with it
        /// (fsWiederherstellen).
        /// </summary>
        private FertigungsauftragStatus fsLöschen = null,
            fsWiederherstellen = null;

        /// <summary>
        /// Flag zur Bestimmung des Vorgangs, der rückgängig gemacht werden soll; ERZEUGT - RB soll gelöscht werden; GELÖSCHT - RB soll wiederhergestellt werden
        /// </summary>
        public const bool ERZEUGT = false, GELÖSCHT = true;
        /// <summary>
        /// Which action is being reversed: with ERZEUGT, undo deletes and redo restores; with
        /// GELÖSCHT it is the other way round.
        /// </summary>
        private bool gelöschtErzeugt = false;
        public const bool REDO = false, UNDO = true;

        private bool undoRedo = false;
        private int id = 0;

        #endregion Felder

        #region Konstruktoren

        /// <summary>
        /// FSUndo is the status to set on undo and FSRedo the status to set on redo; Gelöscht
        /// decides which of them means "booking exists".
        /// </summary>
        public RessourcenBelegungLöschenUndoRedo(Ressourcenbelegung RB, FertigungsauftragStatus FSUndo, FertigungsauftragStatus FSRedo, bool Gelöscht)
        {
            // Verbindung zur DB aufbauen
            dbConn = User.Current.Datenbankverbindung;

            // alle Eigenschaften erfüllen
            this.ressourcenbelegungID = 0;	// damit ein Neudatensatz entsteht
            this.auftragID = RB.AuftragID;
            this.posID = RB.TechPosID;
            this.dateVon = RB.DateVon;
            this.dateBis = RB.DateBis;
            this.fa_dateVon = RB.Fa_dateVon;
            this.fa_dateBis = RB.Fa_dateBis;
            // The resource list is cloned so later changes to the source booking's list do not
            // alter this snapshot.
            this.involvedRessourcen = (ArrayList)RB.InvolvedRessourcen.Clone();
            this.color = RB.Farbe;
            this.labelbezeichnung = RB.Labelbezeichnung;
            this.balkenbezeichnung = RB.Balkenbezeichnung;
            this.bearbeitungstyp = RB.BearbeitungsTyp;
            this.fertigungsauftragtyp = RB.Fertigungsauftragtyp;

            // A new entry always starts in the undo state, so Redo returns false until Undo has
            // succeeded.
            this.undoRedo = UNDO;

            // ausnahme: fsLöschen und fsWiederherstellen, abhängig von dem Flag "Gelöscht"
            if (Gelöscht)
            {
                fsWiederherstellen = FSUndo;
                fsLöschen = FSRedo;
                gelöschtErzeugt = GELÖSCHT;
            }
            else
            {
                fsWiederherstellen = FSRedo;
                fsLöschen = FSUndo;
                gelöschtErzeugt = ERZEUGT;
            }
        }

        #endregion Konstruktoren

        #region Methoden

        public bool UndoRedo
        {
            get { return undoRedo; }
        }

        /// <summary>
        /// Removes the booking only if the order is in one of the two known statuses; any other
        /// status means the order was changed elsewhere and the step is refused.
        /// </summary>
        private bool Löschen(Fertigungsauftrag FA)
        {
            // es ist denkbar, dass der RB in irgendeiner anderen Weise verändert wurde
            // zunächst also überprüfen, ob's der FSWiederherstellen jetzt ist
            if (FA.Status != fsLöschen)
            {
                if (FA.Status != fsWiederherstellen)
                    return false;
                else
                {
                    // dann ist auf fsLöschen zu setzen, denn die Existenz des FSWiederherstellen bedeutet nicht das Vorhandensein des RB's
                    FA.Status = fsLöschen;
                    try
                    {
                        // If the status cannot be saved, false is returned before the booking is
                        // deleted, so status and booking stay consistent.
                        FA.Save(false, false, false, false);
                        FA.QueryEditmode();
                    }
                    catch
                    {
                        return false;
                    }
                }
            }

            // dann den Datensatz löschen; die restlichen Daten müssen nicht verändert werden
            Ressourcenbelegung.DeleteRB(this.auftragID, this.posID, this.bearbeitungstyp);

            // nachdem der Datensatz gelöscht wurde, kann die id = 0 gesetzt werden und noch der Rest
            this.id = 0;

            // und der undoRedo - Zustand muss auch aktualisiert werden
            this.undoRedo = !this.undoRedo;		// "um 180 Grad drehen"

            // alle Aktionen waren erfolgreich
            return true;
        }

        public bool Redo(Fertigungsauftrag Auftrag)
        {
            // Redo is allowed only after a successful Undo; otherwise it returns false without
            // changing anything.
            if (undoRedo != REDO)
                return false;
            else
            {
                if(gelöschtErzeugt == ERZEUGT)
                    return Wiederherstellen(Auftrag);
                else
                    return Löschen(Auftrag);
            }
        }

        public bool Undo(Fertigungsauftrag Auftrag)
        {
            if (undoRedo != UNDO)
                return false;
            else
            {
                if(gelöschtErzeugt == GELÖSCHT)
                    return Wiederherstellen(Auftrag);
                else
                    return Löschen(Auftrag);
            }
        }

        /// <summary>
        /// Recreates the booking from the snapshot; a collision with existing bookings on the same
        /// resources in the same period refuses the restore before any status change.
        /// </summary>
        private bool Wiederherstellen(Fertigungsauftrag FA)
        {
            if(Ressourcenbelegung.Kollidiert(dateVon, dateBis, involvedRessourcen))
                return false;

            // es ist denkbar, dass der RB in irgendeiner anderen Weise verändert wurde
            // zunächst also überprüfen, ob's der FSWiederherstellen jetzt ist
            if (FA.Status != fsWiederherstellen)
            {
                if (FA.Status != fsLöschen)
                    return false;
                else
                {
                    // dann ist auf fsWiederherstellen zu setzen, denn die Existenz des FSLöschen bedeutet nicht das Fehlen des RB's
                    FA.Status = fsWiederherstellen;
                    try
                    {
                        FA.Save(false, false, false, false);
                        FA.QueryEditmode();
                    }
                    catch
                    {
                        return false;
                    }
                }
            }

            // dann den Datensatz neu erstellen
            Ressourcenbelegung RB_Neu = new Ressourcenbelegung(auftragID, posID, color, bearbeitungstyp, fertigungsauftragtyp, FertigungsauftragStatus.Terminiert, 0);

            // während alle anderen Eigenschaften gebunden werden, muss noch die neue ID als anerkannte ID übernommen werden
            this.id = RB_Neu.ID;

            // und der undoRedo - Zustand muss auch aktualisiert werden
            this.undoRedo = !this.undoRedo;		// "um 180 Grad drehen"

            // dann den restlichen Datensatz ergänzen
            RB_Neu.Labelbezeichnung = this.labelbezeichnung;
            RB_Neu.Balkenbezeichnung = this.balkenbezeichnung;
            RB_Neu.DateVon = this.dateVon;
            RB_Neu.DateBis = this.dateBis;
            RB_Neu.Fa_dateVon = this.fa_dateVon;
            RB_Neu.Fa_dateBis = this.fa_dateBis;
            RB_Neu.InvolvedRessourcen = (ArrayList)this.involvedRessourcen.Clone();
            RB_Neu.Save();

            // alle Aktionen waren erfolgreich
            return true;
        }

        /// <summary>
        /// Builds one entry per booking with the same statuses and direction, in the order of the
        /// input list.
        /// </summary>
        public static ArrayList GetUndoRedo(ArrayList Ressourcenbelegungen, FertigungsauftragStatus FSUndo, FertigungsauftragStatus FSRedo, bool Gelöscht)
        {
            ArrayList LeS = new ArrayList();
            foreach (Ressourcenbelegung RB in Ressourcenbelegungen)
                LeS.Add(new RessourcenBelegungLöschenUndoRedo(RB, FSUndo, FSRedo, Gelöscht));
            return LeS;
        }

        #endregion Methoden

    }
}
