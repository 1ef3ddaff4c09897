/*
 * Holds two time-object snapshots for one operation of a production order and writes one or the
 * other into that operation's own-work record. The constructor sets the flag to UNDO, so Undo must
 * come first. After that Undo and Redo alternate: each succeeds only when the flag allows it, then
 * flips it.
 */
using WindowsControlLibrary.Interfaces;
using PPS.Planung;
using PPS.Fertigungsaufträge;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen
{
    using Zeitobjekt = PPS.Planung.Zeitobjekt;
  public class EigenleistungZeitobjektUndoRedo : IUndoRedo
  {
    public const bool UNDO = true;
    public const bool REDO = false;
    

    private Zeitobjekt undo, redo;
    private int arbeitsgangID;
    private bool undoRedo;

    public EigenleistungZeitobjektUndoRedo(Zeitobjekt undo, Zeitobjekt redo, int arbeitsgangID)
    {
      this.arbeitsgangID = arbeitsgangID;
      this.undo = undo;
      this.redo = redo;
      this.undoRedo = UNDO;
    }       
    

    #region IUndoRedo Members

    public bool Undo(Fertigungsauftrag auftrag)
    {
      if (!this.undoRedo)
        return false;
        
      try
      {
        // Only the first direct sub-position of the main position that is an operation with the
        // stored ID is changed. No match, or any exception while loading or saving, returns false,
        // and UndoRedoObjekt turns that into a rollback.
        foreach (FertigungsauftragPosition pos in auftrag.HauptPosition.UnterPositionen)
        {
          if (pos.Typ == FAPositionsTyp.Arbeitsgang && pos.KomponentenID == this.arbeitsgangID)
          {
            Arbeitsgänge.Eigenleistung eigl = pos.TechPosition.Arbeitsgang.Eigenleistung;

            eigl.Zeitobjekt = undo;

            eigl.Save();

            this.undoRedo = REDO;

            return true;
          }
        }
      }
      catch
      { }

      return false;
    }

    public bool Redo(Fertigungsauftrag auftrag)
    {
      if (this.undoRedo)
        return false;

      try
      {
        foreach (FertigungsauftragPosition pos in auftrag.HauptPosition.UnterPositionen)
        {
          if (pos.Typ == FAPositionsTyp.Arbeitsgang && pos.KomponentenID == arbeitsgangID)
          {
            Arbeitsgänge.Eigenleistung eigl = pos.TechPosition.Arbeitsgang.Eigenleistung;

            eigl.Zeitobjekt = redo;

            eigl.Save();

            this.undoRedo = UNDO;
            
            return true;
          }
        }
      }
      catch
      { }

      return false;
    }

    #endregion

  }
}
