/*
 * Offers two RunDialog overloads on one shared instance. One builds LieferantenMAtAuswahlDialog
 * from an ArrayList of rabatte plus an artikelbezeichnung string. The other builds
 * LieferantenAuswahlDialog from Lieferantenkatalog entries. Both marshal to the main window's
 * thread, return None for an empty Rabatte list, bracket ShowDialog with the progress-bar calls
 * and copy the selection afterwards. Because both write the same two fields, whichever overload
 * ran last decides what LieferantenZuordnung and FixerLieferant return.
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
  public class LieferantenMatAuswahlDialogThreadsafe
  {
    /// <summary>
    /// Each delegate type matches exactly one overload. Converting this.RunDialog to it picks that
    /// overload, so the marshalled call lands in the same overload it left.
    /// </summary>
    private delegate DialogResult RunDialogCallback(ArrayList rabatte, Artikel artikel, string artikelbezeichnung, string text, int defaultLieferantID, bool istBaugruppe, WertEinheit ppsMenge, decimal ekp);
    private delegate DialogResult RunKatalogDialogCallback(Lieferantenkatalog[] lieferantenKatalog, Artikel artikel, string text, int defaultLieferantID, bool istBaugruppe, WertEinheit ppsMenge, decimal ekp);

    private static LieferantenMatAuswahlDialogThreadsafe instance = null;
    
    private bool mFixerLieferant;
    private LieferantenZuordnung mLieferantenZuordnung;

    public static LieferantenMatAuswahlDialogThreadsafe Instance()
    {
      if (instance == null)
        instance = new LieferantenMatAuswahlDialogThreadsafe();
      return instance;
    }

    private LieferantenMatAuswahlDialogThreadsafe()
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
    /// ArrayList variant: returns None when the dialog's Rabatte list is empty, otherwise the
    /// result the dialog closed with.
    /// </summary>
    public DialogResult RunDialog(ArrayList rabatte, Artikel artikel, string artikelbezeichnung, string text, int defaultLieferantID, bool istBaugruppe, WertEinheit ppsMenge, decimal ekp)
    {
      if (ZephirBaseForm.MainWindow.InvokeRequired)
      {
        RunDialogCallback enableSelectionChanged = new RunDialogCallback(this.RunDialog);
        // The argument order must match RunDialogCallback, because Invoke matches the array to the
        // parameters by position.
        return (DialogResult)ZephirBaseForm.MainWindow.Invoke(enableSelectionChanged, new object[] { rabatte, artikel, artikelbezeichnung, text, defaultLieferantID, istBaugruppe, ppsMenge, ekp });
      }

      LieferantenMAtAuswahlDialog dlg = new LieferantenMAtAuswahlDialog(rabatte, artikel, artikelbezeichnung, text, defaultLieferantID, istBaugruppe, ppsMenge, ekp);

      try
      {
        // No dialog is shown, and the fields keep the values of the previous run of either
        // overload.
        if (dlg.Rabatte.Items.Count == 0)
          return DialogResult.None;

        ProgressDialogAsync.DisposeProgressbar();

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

    /// <summary>
    /// Catalogue variant: the same steps as above, but it builds LieferantenAuswahlDialog from
    /// lieferantenkatalogArray instead of a rabatte list.
    /// </summary>
    public DialogResult RunDialog(Lieferantenkatalog[] lieferantenkatalogArray, Artikel artikel, string text, int defaultLieferantID, bool istBaugruppe, WertEinheit ppsMenge, decimal ekp)
    {
      if (ZephirBaseForm.MainWindow.InvokeRequired)
      {
        // RunKatalogDialogCallback is used here, so this.RunDialog resolves to this overload
        // rather than the ArrayList one.
        RunKatalogDialogCallback enableSelectionChanged = new RunKatalogDialogCallback(this.RunDialog);
        return (DialogResult)ZephirBaseForm.MainWindow.Invoke(enableSelectionChanged, new object[] { lieferantenkatalogArray, artikel, text, defaultLieferantID, istBaugruppe, ppsMenge, ekp });
      }

      LieferantenAuswahlDialog dlg = new LieferantenAuswahlDialog(lieferantenkatalogArray, artikel, text, defaultLieferantID, istBaugruppe, ppsMenge, ekp);

      try
      {
        if (dlg.Rabatte.Items.Count == 0)
          return DialogResult.None;

        ProgressDialogAsync.DisposeProgressbar();

        DialogResult dr = dlg.ShowDialog(ZephirBaseForm.MainWindow);
        ProgressDialogAsync.ResumeProgressbar(ZephirBaseForm.MainWindow);
        // These assignments overwrite whatever the ArrayList overload stored earlier.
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
