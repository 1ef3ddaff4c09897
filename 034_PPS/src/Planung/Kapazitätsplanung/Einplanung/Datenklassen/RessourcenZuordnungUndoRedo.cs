/*
 * Keeps one link between a resource header and the Ressourcenbelegung of a tech position and
 * Bearbeitungstyp, so the link can be removed or added again by undo and redo. The link itself is
 * not stored here; it is found again in the database each time. Undo and Redo are allowed only in
 * turns: each successful call flips the undoRedo flag, and a failed call leaves it as it was.
 * Gelöscht decides the direction. For a deleted link, Undo restores it and Redo deletes it. For a
 * created link, Undo deletes it and Redo restores it.
 */
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen;
using PPS.Fertigungsaufträge;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen
{
    public class RessourcenZuordnungUndoRedo : IUndoRedo
    {
        #region Felder
        
        /// <summary>
        /// Flag zur Bestimmung des Vorgangs, der rückgängig gemacht werden soll; ERZEUGT - RB soll gelöscht werden; GELÖSCHT - RB soll wiederhergestellt werden
        /// </summary>
        public const bool ERZEUGT = false, GELÖSCHT = true;
        private bool gelöschtErzeugt = false;
        public const bool REDO = false, UNDO = true;

        private bool undoRedo = false;
        private int headerID = 0;
        private int techPosID = 0;
        private Bearbeitungstyp bearbeitungstyp;
        #endregion Felder

        #region Konstruktoren

        public RessourcenZuordnungUndoRedo(bool Gelöscht, int TechPosID, int HeaderID, Bearbeitungstyp Bearbeitungstyp)
        {
            Ressourcenbelegung.LoadRessourcenbelegung(Bearbeitungstyp, 
                TechPosID);
            // Starts on UNDO, so the first accepted call is Undo and Redo returns false until
            // then.
            this.undoRedo = UNDO;
            this.gelöschtErzeugt = Gelöscht;
            this.techPosID = TechPosID;
            this.bearbeitungstyp = Bearbeitungstyp;
            this.headerID = HeaderID;
        }

        #endregion Konstruktoren

        #region Methoden

		private bool Löschen() 
		{
			// Looks up the booking again instead of keeping its ID, because a restore in between
			// may have saved it under a new ID; a result of 0 means no booking exists, and nothing
			// changes.
			int RBID = Ressourcenbelegung.GetRessourcenbelegungsID(bearbeitungstyp, techPosID);
			if(RBID == 0)
				return false;
			else
			{
				Ressourcenbelegung.RessourcenzuordnungLöschen(headerID, RBID);
				undoRedo = !this.undoRedo;		// "um 180 Grad drehen"
				return true;
			}
		}

        public bool Redo(Fertigungsauftrag FA)
        {
            // Example for Gelöscht = false: Undo finds UNDO, calls Löschen and flips to REDO; this
            // Redo then passes and calls Wiederherstellen, which flips back to UNDO.
            if (undoRedo != REDO)
                return false;
            else
            {
                if(gelöschtErzeugt == ERZEUGT)
                    return Wiederherstellen();
                else
                    return Löschen();
            }
        }

        public bool Undo(Fertigungsauftrag FA)
        {
            if (undoRedo != UNDO)
                return false;
            else
            {
                if(gelöschtErzeugt == GELÖSCHT)
                    return Wiederherstellen();
                else
                    return Löschen();
            }
        }

		private bool Wiederherstellen() 
		{
			Ressourcenbelegung rb = Ressourcenbelegung.LoadRessourcenbelegung(bearbeitungstyp, techPosID);
			// Refuses when the booking is gone (ID 0) or when its time span collides on this
			// header, so a restore cannot double-book the resource.
			if(rb.ID == 0 ||
                Ressourcenbelegung.Kollidiert(rb.DateVon, rb.DateBis, headerID))
				return false;

            User.Current.Datenbankverbindung.InsertValues("ressourcenZuordnung",
                new Parameter("ressourcenbelegungsID", rb.ID),
                new Parameter("ressourcenheaderID", headerID));
				
			undoRedo = !this.undoRedo;		// "um 180 Grad drehen"
			return true;
		}
		#endregion Methoden
	}
}
