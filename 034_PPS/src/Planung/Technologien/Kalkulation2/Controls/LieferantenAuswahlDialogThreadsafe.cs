/*
 * Shows the supplier selection dialog from any thread and keeps its outcome for later reading.
 * Callers get one shared object through Instance() and call RunDialog; when the main window needs
 * invoking, RunDialog re-enters itself on the UI thread through a delegate. On the UI thread it
 * builds the dialog and pauses the progress display around the modal call. It then copies the
 * chosen supplier assignment and the fixed-supplier flag into fields before disposing the dialog,
 * and callers read them through the two properties afterwards.
 */
using PPS.Planung.Technologien.Kalkulation2.Controls;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;


namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
    public class LieferantenAuswahlDialogThreadsafe
    {
        private static LieferantenAuswahlDialogThreadsafe instance;

        private bool mFixerLieferant;
        private LieferantenZuordnung mLieferantenZuordnung;

        private LieferantenAuswahlDialogThreadsafe()
        {
        }

        public static LieferantenAuswahlDialogThreadsafe Instance()
        {
            // Created on the first call; later calls return the same object, so one RunDialog's
            // results remain until the next run overwrites them.
            if (instance == null)
            {
                instance = new LieferantenAuswahlDialogThreadsafe();
            }
            return instance;
        }

        public bool FixerLieferant
        {
            get
            {
                return mFixerLieferant;
            }

            set
            {
                mFixerLieferant = value;
            }
        }

        public LieferantenZuordnung LieferantenZuordnung
        {
            get
            {
                return mLieferantenZuordnung;
            }

            set
            {
                mLieferantenZuordnung = value;
            }
        }


        public DialogResult RunDialog(WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog[] lieferantenkatalogArray, WaWi.Artikel.Artikelstamm.Artikel artikel, string text, int defaultLieferantID, bool istBaugruppe, WertEinheit ppsMenge)
        {
            if (ZephirBaseForm.MainWindow.InvokeRequired)
            {
                // Invoke blocks until the UI thread finishes the recursive call, which then takes
                // the else branch; its result comes back as object and is cast.
                RunDialogCallback RDCback = new RunDialogCallback(RunDialog);
                object[] arguments = new object[]{lieferantenkatalogArray, artikel, text, defaultLieferantID, istBaugruppe,ppsMenge};
                DialogResult result = (DialogResult)ZephirBaseForm.MainWindow.Invoke(RDCback,arguments);
                return result;
            }
            else
            {
                LieferantenAuswahlDialog dialog = new LieferantenAuswahlDialog(lieferantenkatalogArray, artikel, text, defaultLieferantID, istBaugruppe, ppsMenge);
            
                ProgressDialogAsync.DisposeProgressbar();
                DialogResult result = dialog.ShowDialog(ZephirBaseForm.MainWindow);
                ProgressDialogAsync.ResumeProgressbar(ZephirBaseForm.MainWindow);
                // Read before Dispose so the values are taken while the form still exists.
                mLieferantenZuordnung = dialog.LieferantenZuordnung;
                mFixerLieferant = dialog.FixerLieferant;
                dialog.Dispose();
                return result;
            }
        }


        private delegate DialogResult RunDialogCallback(WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog[] lieferantenKatalog, WaWi.Artikel.Artikelstamm.Artikel artikel, string text, int defaultLieferantID, bool istBaugruppe, WertEinheit ppsMenge);

    }
}
