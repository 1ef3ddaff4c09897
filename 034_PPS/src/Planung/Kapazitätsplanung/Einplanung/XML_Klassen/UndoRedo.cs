/*
 * Keeps undo and redo history for planning changes as two static stacks of entries, each tied to
 * one production order and holding a list of IUndoRedo items. Log pushes onto the undo stack and
 * empties the redo stack. Undo and Redo apply the top entry inside a database transaction, then
 * move it to the other stack. JoinUndo merges the newest undo entries of one order into a single
 * entry.
 */
using System;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen
{
  /// <remarks>
  /// Neue Logik implementiert. Die Last Klasse ist obsolete.
  /// </remarks>
  public class UndoRedoLog
  {

    private UndoRedoLog()
    { }

    /// <summary>
    /// Session 1 Planungsergebnis:
    /// Undo.Push(ResourcenBelegungen)
    /// Undo.Push(TerminierteArbeitsgänge)
    /// 
    /// Session 2 Planungsergebnis:
    /// Undo.Push(ResourcenBelegungen)
    /// Undo.Push(TerminierteArbeitsgänge)
    /// 
    /// Session 3 Planungsergebnis:
    /// Undo.Push(ResourcenBelegungen)
    /// Undo.Push(TerminierteArbeitsgänge)
    /// 
    /// Undo() 
    /// Undo.Pop() -> TerminierteArbeitsgänge: 
    /// ->RedoPush(TerminierteArbeitsgänge)
    /// 
    /// Undo()
    /// Undo.Pop()-> TerminierteArbeitsgänge: 
    /// ->RedoPush(TerminierteArbeitsgänge) 
    /// Undo.Pop() ->ResourcenBelegungen 
    /// ->RedoPush(ResourcenBelegungen)
    /// 
    /// Redo()
    /// Redo.Pop() ->ResourcenBelegungen
    /// ->UndoPush(ResourcenBelegungen)
    /// 
    /// Planungsergebnis: 
    /// Undo.Push(ResourcenBelegungen)
    /// Undo.Push(TerminierteArbeitsgänge)
    /// ->ALLES WEG : 
    /// Redo.Reset() 
    /// </summary>
    public static void Undo(PPS.Fertigungsaufträge.Fertigungsauftrag auftrag)
    {
      // The edit-mode check runs before anything is popped, so a refusal leaves both stacks
      // unchanged.
      if (!auftrag.Editiermodus)
        throw new ApplicationException(Sprachtools.Translate("{0} befindet sich nicht im Bearbeiten-Modus!", auftrag.VolleNummer));

      UndoRedoObjekt objekt = Stack.Undo.Pop();

      if (objekt == null)
        throw new ApplicationException(Sprachtools.Translate("Rückgängigmachen (Undo) nicht möglich."));

      try
      {

        objekt.Undo(auftrag);

      }
      catch (Exception ex)
      {
        // On failure the popped entry is dropped and the rest of the undo stack is cleared before
        // rethrowing; the redo stack is kept.
        Stack.Undo.ResetAll();
        throw ex;
      }

      Stack.Redo.Push(objekt);
    }


    public static void Redo(PPS.Fertigungsaufträge.Fertigungsauftrag auftrag)
    {
      if (!auftrag.Editiermodus)
        throw new ApplicationException(Sprachtools.Translate("{0} befindet sich nicht im Bearbeiten-Modus!", auftrag.VolleNummer));

      UndoRedoObjekt objekt = Stack.Redo.Pop();

      if (objekt == null)
        throw new ApplicationException(Sprachtools.Translate("Wiederholen (Redo) nicht möglich."));

      try
      {
        objekt.Redo(auftrag);
      }
      catch (Exception ex)
      {
        // Same as in Undo: a failed redo clears the redo stack and keeps the undo stack.
        Stack.Redo.ResetAll();
        throw ex;
      }

      Stack.Undo.Push(objekt);
    }

    public static void Log(ArrayList undoRedoObjekte, int faID)
    {
      // Every push clears the redo stack, so Redo works only after Undo calls with no logging in
      // between.
      Stack.Undo.Push(new UndoRedoObjekt(undoRedoObjekte, faID));
     
      //Nach jeder Logvorgang die Redo-Funktion löschen
      Stack.Redo.ResetAll();
    }

    public static void Log(IUndoRedo undoRedoObjekt, int faID)
    {
      Stack.Undo.Push(new UndoRedoObjekt(undoRedoObjekt, faID));

      //Nach jeder Logvorgang die Redo-Funktion löschen
      Stack.Redo.ResetAll();
    }

    public static void ResetAll()
    {
      Stack.Undo.ResetAll();
      Stack.Redo.ResetAll();
    }

    public static void JoinUndo(int count)
    {
      Stack.Undo.Join(count);
    }

    #region properties

    public static bool CanRedo
    {
      get { return !Stack.Redo.stackLeer; }
    }

    public static bool CanUndo
    {
      get { return !Stack.Undo.stackLeer; }
    }

    public static int NextRedoAuftragID
    {
      get
      {
        // 0 means there is no pending entry, here and in NextUndoAuftragID.
        if (Stack.Redo.stackLeer)
          return 0;

        return  Stack.Redo.Top().FertigungsaAuftragID;
      }
    }

    public static int NextUndoAuftragID
    {
      get
      {
        if (Stack.Undo.stackLeer)
          return 0;

        return Stack.Undo.Top().FertigungsaAuftragID;
      }
    }

    #endregion
  }

	class Stack
	{
    private Stack()
    {
      stack = new ArrayList();
    }

    /// <summary>
    /// Undo and Redo are the only instances, created once through these static fields.
    /// </summary>
    internal static Stack Undo = new Stack();

    internal static Stack Redo = new Stack();

    private ArrayList stack;

    internal void Push(UndoRedoObjekt objekt)
    {
      stack.Add(objekt);

      // Each stack keeps at most 100 entries; the 101st push drops the oldest entry at index 0.
      if (stack.Count > 100)
        stack.RemoveAt(0);
    }

    internal UndoRedoObjekt Pop()
    {
      // An empty stack returns null, which UndoRedoLog turns into its own error message.
      if (stack.Count == 0)
        return null;

      UndoRedoObjekt objekt = (UndoRedoObjekt)stack[stack.Count - 1];
      stack.RemoveAt(stack.Count - 1);
      return objekt;
    }


    internal UndoRedoObjekt Top()
    {
      if (stack.Count == 0)
        return null;

      return (UndoRedoObjekt) stack[stack.Count - 1];
    }

    private UndoRedoObjekt NextToTop()
    {
      if (stack.Count < 2)
        return null;

      return (UndoRedoObjekt)stack[stack.Count - 2];
    }

    internal void Join(int count)
    {
      // This tries count - 1 merges, each folding the next-to-top entry into the top one. For
      // example, entries A, B, C of one order, with C on top and count 3, become one entry holding
      // C's items, then B's, then A's. If the two top entries belong to different orders, nothing
      // is removed and later passes retry the same pair.
      for (int i = 1; i < count && stack.Count > 1; i++)
        Join();
    }

    private void Join()
    {
      UndoRedoObjekt stackTop = Top();
      UndoRedoObjekt stackNextToTop = NextToTop();

      if (stackTop == null || stackNextToTop == null)
        return;

      if (stackTop.Add(stackNextToTop))
        stack.RemoveAt(stack.Count - 2);
    }

    internal void ResetAll()
    {
      stack = new ArrayList();
    }

    internal bool stackLeer
    {
      get { return stack.Count == 0; }
    }
  }

  internal class UndoRedoObjekt
  {
    private ArrayList undoRedoObjekte;
    private int fertigungsaAuftragID;

    public int FertigungsaAuftragID
    {
      get { return fertigungsaAuftragID; }
    }

    public UndoRedoObjekt(ArrayList undoRedoObjekte, int faID)
    {
      // Shallow copy, so later changes to the caller's list do not alter this entry.
      this.undoRedoObjekte = (ArrayList) undoRedoObjekte.Clone();
      this.fertigungsaAuftragID = faID;
    }

    public UndoRedoObjekt(IUndoRedo undoRedoObjekt, int faID)
    {
      undoRedoObjekte = new ArrayList();
      undoRedoObjekte.Add(undoRedoObjekt);
      this.fertigungsaAuftragID = faID;
    }

    public void Undo(PPS.Fertigungsaufträge.Fertigungsauftrag auftrag)
    {
      //Transaktion
      try
      {
        User.Current.Datenbankverbindung.BeginTransaction();

        // Items are undone in list order. The first one returning false aborts, and the catch
        // rolls back the transaction.
        foreach (IUndoRedo irr in this.undoRedoObjekte)//forwards
          if (!irr.Undo(auftrag))
            throw new ApplicationException(Sprachtools.Translate("Rückgängigmachen (Undo) nicht möglich."));

        User.Current.Datenbankverbindung.Commit();

      }
      catch (Exception ex)
      {
        //Rollback, Rethrow
        User.Current.Datenbankverbindung.Rollback();

        throw ex;
      }
    }

    public void Redo(PPS.Fertigungsaufträge.Fertigungsauftrag auftrag)
    {
      //Transaktion
      try
      {
        User.Current.Datenbankverbindung.BeginTransaction();
        // Redo walks the items from last to first, the reverse of Undo.
        for (int i = undoRedoObjekte.Count-1; i >= 0; i--)
          if (!((IUndoRedo)undoRedoObjekte[i]).Redo(auftrag))//reverse
            throw new ApplicationException(Sprachtools.Translate("Wiederherstellen (Redo) nicht möglich."));

        User.Current.Datenbankverbindung.Commit();
      }
      catch (Exception ex)
      {
        //Rollback, Rethrow
        User.Current.Datenbankverbindung.Rollback();

        throw ex;
      }
    }

    internal bool Add(UndoRedoObjekt anzufügendesObjekt)
    {
      // Entries of different orders are never merged; returning false tells Join to leave both in
      // place.
      if (anzufügendesObjekt.fertigungsaAuftragID != this.fertigungsaAuftragID)
        return false;
      
      this.undoRedoObjekte.AddRange(anzufügendesObjekt.undoRedoObjekte);

      return true;
    }
  }

}
