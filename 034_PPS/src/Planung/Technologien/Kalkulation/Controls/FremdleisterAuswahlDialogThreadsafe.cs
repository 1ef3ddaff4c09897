/*
 * Shows FremdleisterAuswahlDialog on the main window's thread for a list of rabatte and stores the
 * chosen LieferantenZuordnung and FixerLieferant on a single shared instance. Callers read both
 * properties after RunDialog returns.
 */
using WindowsControlLibrary;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lieferantenkatalog;

namespace PPS.Planung.Technologien.Kalkulation.Controls
{
  public class FremdleisterAuswahlDialogThreadsafe
  {
    /// <summary>
    /// Mirrors RunDialog's parameters so this.RunDialog binds to it, and Invoke passes the object
    /// array in this order.
    /// </summary>
    private delegate DialogResult RunDialogCallback(ArrayList rabatte, string caption, string text, int defaultLieferantID, decimal ppsMenge);

    private static FremdleisterAuswahlDialogThreadsafe instance = null;

    private bool mFixerLieferant;
    private LieferantenZuordnung mLieferantenZuordnung;

    public static FremdleisterAuswahlDialogThreadsafe Instance()
    {
      if (instance == null)
        instance = new FremdleisterAuswahlDialogThreadsafe();
      return instance;
    }

    private FremdleisterAuswahlDialogThreadsafe()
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

    public DialogResult RunDialog(ArrayList rabatte, string caption, string text, int defaultLieferantID, decimal ppsMenge)
    {
      // Called from a worker thread, Invoke waits for the re-entered RunDialog on the UI thread
      // and returns its boxed result.
      if (ZephirBaseForm.MainWindow.InvokeRequired)
      {
        RunDialogCallback enableSelectionChanged = new RunDialogCallback(this.RunDialog);
        return (DialogResult)ZephirBaseForm.MainWindow.Invoke(enableSelectionChanged, new object[] { rabatte, caption, text, defaultLieferantID, ppsMenge });
      }

      FremdleisterAuswahlDialog dlg = new FremdleisterAuswahlDialog(rabatte, text, defaultLieferantID, ppsMenge);
      // caption becomes the window title, while text is passed to the constructor.
      dlg.Text = caption;

      try
     {
        // The rabatte count is not checked here, so the dialog opens even for an empty list.
        ProgressDialogAsync.DisposeProgressbar();

        DialogResult dr = dlg.ShowDialog(ZephirBaseForm2.MainWindow);
        ProgressDialogAsync.ResumeProgressbar(ZephirBaseForm2.MainWindow);
        this.mLieferantenZuordnung = dlg.LieferantenZuordnung;
        // Both results are read before finally disposes the dialog.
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
