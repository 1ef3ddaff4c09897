/*
 * Shows LieferantenAuswahlDialog for an article's catalogue entries on the main window's thread
 * and keeps the user's supplier choice on one shared instance. Instance creates that instance
 * under a lock. RunDialog switches to the UI thread if needed, skips the dialog when it has
 * nothing to offer, and otherwise copies the selection into the two properties the caller reads
 * afterwards.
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
  public class LieferantenAuswahlDialogThreadsafe
  {
    private delegate DialogResult RunDialogCallback(Lieferantenkatalog[] lieferantenKatalog, Artikel artikel, string text, int defaultLieferantID, bool istBaugruppe, WertEinheit ppsMenge, decimal ekp);

    private static LieferantenAuswahlDialogThreadsafe instance = null;
    /// <summary>
    /// Guards the lazy creation, so threads that call Instance at the same time all get the same
    /// object.
    /// </summary>
    private static readonly object instanceLock = new object();

    private bool mFixerLieferant;
    private LieferantenZuordnung mLieferantenZuordnung;

    public static LieferantenAuswahlDialogThreadsafe Instance()
    {
      lock (instanceLock)
      {
        if (instance == null)
          instance = new LieferantenAuswahlDialogThreadsafe();
        return instance;
      }
    }

    private LieferantenAuswahlDialogThreadsafe()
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

    /// <summary>
    /// Returns None without showing anything when the dialog's Rabatte list is empty. Otherwise it
    /// returns the result the dialog closed with, and all arguments go to the dialog unchanged.
    /// </summary>
    public DialogResult RunDialog(Lieferantenkatalog[] lieferantenkatalogArray, Artikel artikel, string text, int defaultLieferantID, bool istBaugruppe, WertEinheit ppsMenge, decimal ekp)
    {
      // Invoke runs the re-entered call synchronously on the UI thread and returns its boxed
      // DialogResult.
      if (ZephirBaseForm.MainWindow.InvokeRequired)
      {
        RunDialogCallback enableSelectionChanged = new RunDialogCallback(this.RunDialog);
        return (DialogResult)ZephirBaseForm.MainWindow.Invoke(enableSelectionChanged, new object[] { lieferantenkatalogArray, artikel, text, defaultLieferantID, istBaugruppe, ppsMenge, ekp });
      }

      LieferantenAuswahlDialog dlg;

      dlg = new LieferantenAuswahlDialog(lieferantenkatalogArray, artikel, text, defaultLieferantID, istBaugruppe, ppsMenge, ekp);

      try
      {
        // On this early return the stored results are not updated, and finally still disposes the
        // dialog.
        if (dlg.Rabatte.Items.Count == 0)
          return DialogResult.None;

        ProgressDialogAsync.DisposeProgressbar();

        // Both the dialog owner and the progress-bar calls use ZephirBaseForm.MainWindow.
        DialogResult dr = dlg.ShowDialog(ZephirBaseForm.MainWindow);
        ProgressDialogAsync.ResumeProgressbar(ZephirBaseForm.MainWindow);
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
