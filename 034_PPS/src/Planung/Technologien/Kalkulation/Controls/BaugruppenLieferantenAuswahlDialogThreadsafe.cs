/*
 * Shows a supplier selection dialog for an assembly article on the main window's thread and keeps
 * the user's choice on one shared object. Callers get that object through Instance, call RunDialog
 * from any thread, then read LieferantenZuordnung and FixerLieferant. RunDialog re-enters itself
 * on the UI thread when needed, so the dialog is always built and shown there.
 */
using WindowsControlLibrary;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lieferantenkatalog;

namespace PPS.Planung.Technologien.Kalkulation.Controls
{
  public class BaugruppenLieferantenAuswahlDialogThreadsafe
  {
    /// <summary>
    /// Its parameters match RunDialog exactly, so the method group converts to it for
    /// Control.Invoke.
    /// </summary>
    private delegate DialogResult RunDialogCallback(Lieferantenkatalog[] lieferantenKatalog, Artikel artikel, string text, int defaultLieferantID, WertEinheit ppsMenge);

    private static BaugruppenLieferantenAuswahlDialogThreadsafe instance = null;

    private bool mFixerLieferant;
    private LieferantenZuordnung mLieferantenZuordnung;

    public static BaugruppenLieferantenAuswahlDialogThreadsafe Instance()
    {
      if (instance == null)
        instance = new BaugruppenLieferantenAuswahlDialogThreadsafe();
      return instance;
    }

    private BaugruppenLieferantenAuswahlDialogThreadsafe()
    {
    }

    public bool FixerLieferant
    {
      get { return this.mFixerLieferant; }
      set { this.mFixerLieferant = value; }
    }

    public LieferantenZuordnung LieferantenZuordnung
    {
      get { return this.mLieferantenZuordnung; }
      set { this.mLieferantenZuordnung = value; }
    }

    public DialogResult RunDialog(Lieferantenkatalog[] lieferantenkatalogArray, Artikel artikel, string text, int defaultLieferantID, WertEinheit ppsMenge)
    {
      // From another thread, Invoke blocks until the re-entered call finishes on the UI thread,
      // where InvokeRequired is false, and returns its boxed DialogResult.
      if (ZephirBaseForm.MainWindow.InvokeRequired)
      {
        RunDialogCallback enableSelectionChanged = new RunDialogCallback(this.RunDialog);
        return (DialogResult)ZephirBaseForm.MainWindow.Invoke(enableSelectionChanged, new object[] { lieferantenkatalogArray, artikel, text, defaultLieferantID, ppsMenge });
      }
        
      BaugruppenLieferantenAuswahlDialog dlg = new BaugruppenLieferantenAuswahlDialog(lieferantenkatalogArray, artikel, text, defaultLieferantID, ppsMenge);

      try
      {
        // An empty Rabatte list means nothing to choose: None is returned, the stored results keep
        // their previous values, and finally still disposes the dialog.
        if (dlg.Rabatte.Items.Count == 0)
          return DialogResult.None;

        ProgressDialogAsync.DisposeProgressbar();

        // The progress-bar calls bracket the modal ShowDialog, and the results are copied only
        // after the dialog has closed.
        DialogResult dr = dlg.ShowDialog(ZephirBaseForm2.MainWindow);
        ProgressDialogAsync.ResumeProgressbar(ZephirBaseForm2.MainWindow);
        this.mLieferantenZuordnung = dlg.LieferantenZuordnung;
        this.mFixerLieferant = dlg.FixerLieferant;

        return dr;
      }
      finally
      {
        if (dlg != null) dlg.Dispose();
      }
    }
  }
}
