/*
 * Reads a chosen export directory of ASCII files and hands it, step by step, to
 * TechImportController, optionally limited by a client number range and by a date range of last
 * processing. The toolbar drives a two-phase flow. Prüfen normalizes both ranges through the
 * shared MandantenDatenBereich, requires a non-empty path and all eight fixed files, and on
 * success locks every input and enables Start; Rückgängig unlocks them again. Start runs the
 * controller steps synchronously on the UI thread in a fixed order, sharing one TechnologieReader
 * and one Ladebalken. An exception skips the remaining steps, drops reader and progress form, and
 * returns the form to input mode with the error text.
 */
using DatabaseLibrary;
using Import.DataSetKlassen.PPS;
using Import.DataSetKlassen.Personal;
using Import.DataSetKlassen.WaWi;
using Import.FenvitoProjektTechnologieImport.Auswahlformulare;
using Import.ZephirProjektTechnologieImport;
using Import.ZephirProjektTechnologieImport.Auswahlformulare;
using XMLExport.Dialoge;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace Import.FenvitoProjektTechnologieImport
{
    /// <summary>
    /// Holds the range settings and the data sets for the whole lifetime of the form; the data sets
    /// are created once in the constructor and reused by every import run.
    /// </summary>
    public class TechnologieImportFormular : Form
    {
        #region Programmstart

        public TechnologieImportFormular()
        {
            // InitializeComponent wires the CheckedChanged handlers, so every later change to the
            // two ignore checkboxes already runs those handlers.
            InitializeComponent();

            // Without a current user the constructor stops here, so the dates, the range object,
            // the tooltips and the data sets are not set up.
            if (User.Current == null)
            {
                return;
            }

            zdpTechnBis.FenvitoValue = DateTime.Today;
            // DateTime.Parse reads this with the current culture; since day and month are both 01,
            // the result is the same whichever part the culture reads first.
            zdpTechnVon.FenvitoValue = DateTime.Parse("01.01.2000");

            // Must exist before the checkboxes below are ticked, because their CheckedChanged
            // handlers write into it.
            mandantenDatenBereich = new MandantenDatenBereich();

            // Going from the designer default false to true raises CheckedChanged, which locks the
            // client range inputs and sets MandantenIgnorieren.
            cbMandantenIgnorieren.Checked = true;
            MandantenEinstellungenAus();

            cbDatumIgnorieren.Checked = true;
            DatumsEinstellungenAus();

            // Both flags start true, so until the user unticks a box neither range restricts the
            // import.
            mandantenDatenBereich.MandantenIgnorieren = cbMandantenIgnorieren.Checked;
            mandantenDatenBereich.DatenIgnorieren = cbDatumIgnorieren.Checked;

            this.toolTip.SetToolTip(this.buPfad, Sprachtools.Translate("Wählen Sie hier Ihr Verzeichnis mit den ASCII und Langtextdateien"));
            this.toolTip.SetToolTip(this.buAuslagerungsPfad, Sprachtools.Translate("Wählen Sie hier ein Verzeichnis welches zur Unterstützung des Imports verwendet werden kann"));
            this.toolTip.SetToolTip(this.buMandantenErweiterteEinstellungen, Sprachtools.Translate("Erweiterte Mandanteneinstellungen"));
            this.toolTip.SetToolTip(this.buTechnErweiterteEinstellungen, Sprachtools.Translate("Erweiterte Technologieeinstellungen"));

            this.buStart.ToolTipText = Sprachtools.Translate("Startet den Technologieimport");
            this.buPrüfen.ToolTipText = Sprachtools.Translate("Prüft Ihre aktuellen Einstellungen (Für den Start erforderlich)");
            this.buRückgängig.ToolTipText = Sprachtools.Translate("Schaltet wieder in den Eingabemodus zurück");
            this.buBeenden.ToolTipText = Sprachtools.Translate("Schließt das Technologieimportformular");

            // Created once here and passed to the controller on every import run of this form
            // instance.
            technologieDS = new TechnologieDataSet();
            arbeitsgangDS = new ArbeitsgangDataSet();
            personalDS = new PersonalDataSet();
            maschinenDS = new MaschineDataSet();
            werkzeugDS = new WerkzeugDataSet();
            wawiDS = new WaWiDataSet();

            // Starts empty, so Prüfen fails until a directory is chosen or typed.
            tbPfad.Text = "";
        }

        #endregion Programmstart

        #region Konstanten

        /// <summary>
        /// Each name is compared exactly and case-sensitively with the directory entries in
        /// ErforderlicheDateienVorhanden, and all eight must be present.
        /// </summary>
        private const string DateiTechnologieKopf = "D600.ASC";   
        private const string DateiTechnologiePosition = "D601.ASC";    
        private const string DateiKalkulationsvorgaben = "D605.ASC";
        private const string DateiArbeitsgang = "D610.ASC";
        private const string DateiMaschinen = "D620.ASC";
        private const string DateiWerkzeuge = "D621.ASC";
        private const string DateiMandantenstamm = "D997.ASC";
        private const string DateiPersonalstamm = "D016.ASC";        

        /// <summary>
        /// Step counts for the progress form: 2 for the check and 7 for the import; the file check
        /// passes their sum, 9, to each increment.
        /// </summary>
        private const int AnzahlPrüfVorgänge = 2;
        private const int AnzahlLadeVorgänge = 7;

        private const bool LadebalkenAnzeigen = true;

        #endregion Konstanten

        #region Klassenvariablen

        /// <summary>
        /// When true, Starten shows ImportWarnungsDialog first and imports only if it returns OK;
        /// when false the import starts at once.
        /// </summary>
        private bool WarnungsdialogAnzeigen;               

        private TechnologieDataSet technologieDS;
        private ArbeitsgangDataSet arbeitsgangDS;
        private PersonalDataSet personalDS;
        private MaschineDataSet maschinenDS;
        private WerkzeugDataSet werkzeugDS;
        private WaWiDataSet wawiDS;

        /// <summary>
        /// Replaced by a fresh, already scanned instance each time LadeDenTechnologieReader runs,
        /// so the import sees the directory content at import time, not at check time.
        /// </summary>
        private TechnologieReader technologiereader;        
        
        /// <summary>
        /// Shared by check and import; ImportWarNichtErfolgreich sets it to null, and the finally
        /// block in ImportStarten tests for that before closing.
        /// </summary>
        private Ladebalken ladebalken;
        private ImportWarnungsDialog warnungsdialog;
        /// <summary>
        /// Holds the client range, the date range, their ignore flags and the detailed selections;
        /// TechnologienImportieren receives it as a whole.
        /// </summary>
        private MandantenDatenBereich mandantenDatenBereich;

        /// <summary>
        /// Recreated each time one of the extended dialogs is opened.
        /// </summary>
        private Mandantenauswahl MandantenErweitert;
        private Technologieauswahl TechnologieErweitert;

        #endregion Klassenvariablen

        #region Steuerelemente

        private IContainer components;
        private FenvitoTextBox tbPfad;
        private FenvitoLabel lblPfad;
        private GroupBox gbHinweis;
        private GroupBox gbEinstellungen;
        private Button buPfad;
        private FenvitoToolBar ToolBar;
        private ToolBarButton buStart;
        private ToolBarButton buBeenden;
        private ImageList Bilder;
        private ToolBarButton buPrüfen;
        private ToolBarButton buRückgängig;
        private GroupBox gbFeinEinstellungen;
        private GroupBox groupBox2;
        private FenvitoLabel lblTechnBis;
        private FenvitoLabel lblTechnVon;
        private GroupBox gbMandantenbereich;
        private IntegerTextBox tbMandBis;
        private IntegerTextBox tbMandVon;
        private FenvitoLabel lblMandVon;
        private FenvitoLabel lblMandBis;
        private Button buTechnErweiterteEinstellungen;
        private Button buMandantenErweiterteEinstellungen;
        private ToolTip toolTip;
        private Button buAuslagerungsPfad;
        private FenvitoLabel lblAuslagerungsPfad;
        private FenvitoLabel lblHinweis;
        private FenvitoCheckBox cbDatumIgnorieren;
        private FenvitoCheckBox cbMandantenIgnorieren;
        private FenvitoDatePicker zdpTechnVon;
        private FenvitoDatePicker zdpTechnBis;
        private FenvitoTextBox tbAuslagerungsPfad;

        #endregion Steuerelemente

        #region Allgemeine Funktionen

        /// <summary>
        /// The modal warning dialog blocks until closed, so its DialogResult can be read right
        /// after; the import then blocks the UI thread, which is why the form is repainted and the
        /// hint set before it starts.
        /// </summary>
        private void Starten()
        {
            if(WarnungsdialogAnzeigen) LadeDenWarnungsdialog();

            if (!WarnungsdialogAnzeigen || warnungsdialog.DialogResult == DialogResult.OK)
            {
                if (WarnungsdialogAnzeigen) warnungsdialog.Close();

                Update();

                LblHinweisText("\n" 
                    + "Import gestartet...\n\n" 
                    + "Dieser Vorgang kann, je nach Geschwindigkeit "
                    + "Ihres PC's und Größe der zu importierenden Dateien, bis zu einigen Stunden in Anspruch nehmen.");

                ImportStarten();
            }
        }       

        /// <summary>
        /// Both ranges are normalized before the progress form appears; the file check runs only
        /// when the path is filled, and every failing path inside it already writes its own message
        /// through StartmodusAus.
        /// </summary>
        private void Prüfen()
        {
            PrüfeMandanten();
            PrüfeDaten();
            LadeDenLadeBalken("FürPrüfung");
            LblHinweisText("\nEinstellungen prüfen gestartet...");

            if (ErforderlicheFelderAusgefüllt())
            {
                if (ErforderlicheDateienVorhanden())
                {
                    StartmodusAn("\n"
                        + "Sie haben alle Felder ausgefüllt und können nun den Technologieimport starten."); 
                }
            }
            else 
            {
                StartmodusAus("\n"
                    + "Sie haben nicht alle erforderlichen Felder ausgefüllt."); 
            }

            // The progress form is closed and disposed after every check that returns normally,
            // whatever the result.
            ladebalken.Close();
            ladebalken.Dispose();
        }

        private void Rückgängig()
        {
            StartmodusAus("");
        }

        private void Beenden()
        {
            Close();
        }

        /// <summary>
        /// Only the import directory is required; null or empty text returns false, and any
        /// exception, for example from the progress form, also counts as not filled.
        /// </summary>
        private bool ErforderlicheFelderAusgefüllt()
        {
            try
            {
                ladebalken.Aktion = "Prüfe erforderliche Felder";
                ladebalken.EinzelInkrementieren(AnzahlPrüfVorgänge);

                if (tbPfad.Text != null && tbPfad.Text != "")
                {                    
                    ladebalken.EinzelInkrementieren(AnzahlPrüfVorgänge);
                    return true;
                }

                return false;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Locks every input so the settings that were checked are the ones imported; only Start
        /// and Rückgängig stay usable.
        /// </summary>
        private void StartmodusAn(string Hinweistext)
        {
            buPfad.Enabled = false;
            buAuslagerungsPfad.Enabled = false;
            cbMandantenIgnorieren.Enabled = false;
            MandantenEinstellungenAus();
            cbDatumIgnorieren.Enabled = false;
            DatumsEinstellungenAus();

            buStart.Enabled = true;
            buPrüfen.Enabled = false;
            buRückgängig.Enabled = true;

            zdpTechnBis.Protected = true;
            zdpTechnVon.Protected = true;

            tbAuslagerungsPfad.Protected = true;
            tbPfad.Protected = true;
            tbMandVon.Protected = true;
            tbMandBis.Protected = true;

            cbDatumIgnorieren.Protected = true;
            cbMandantenIgnorieren.Protected = true;

            LblHinweisText(Hinweistext);
        }

        /// <summary>
        /// Unticking both ignore boxes raises their CheckedChanged handlers when they were ticked,
        /// so the range object's ignore flags become false and both ranges apply again.
        /// </summary>
        private void StartmodusAus(string Hinweistext)
        {
            buPfad.Enabled = true;
            buAuslagerungsPfad.Enabled = true;
            cbMandantenIgnorieren.Enabled = true;
            cbMandantenIgnorieren.Checked = false;
            MandantenEinstellungenAn();

            cbDatumIgnorieren.Enabled = true;
            cbDatumIgnorieren.Checked = false;
            DatumsEinstellungenAn();

            buStart.Enabled = false;
            buPrüfen.Enabled = true;
            buRückgängig.Enabled = false;

            zdpTechnBis.Protected = false;
            zdpTechnVon.Protected = false;

            tbAuslagerungsPfad.Protected = false;
            tbPfad.Protected = false;
            tbMandVon.Protected = false;
            tbMandBis.Protected = false;

            cbMandantenIgnorieren.Protected = false;
            cbDatumIgnorieren.Protected = false;

            LblHinweisText(Hinweistext);
        }

        #endregion Allgemeine Funktionen

        #region Buttongesteuerte Funktionen

        /// <summary>
        /// A click matches at most one button, so the independent ifs act like a switch.
        /// </summary>
        private void ToolBar_ButtonClick(Object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button == buStart) Starten();

            if (e.Button == buPrüfen) Prüfen();

            if (e.Button == buRückgängig) Rückgängig();

            if (e.Button == buBeenden) Beenden();
        }

        #endregion Buttongesteuerte Funktionen

        #region Import

        /// <summary>
        /// The steps run in this fixed order on the UI thread; an exception in any step skips all
        /// later ones and goes to ImportWarNichtErfolgreich.
        /// </summary>
        private void ImportStarten()
        {
            LadeDenLadeBalken("FürImport");
            LadeDenTechnologieReader();

            try
            {
                TechImportController.MaschinenImportieren(maschinenDS, technologiereader, ladebalken);
                TechImportController.WerkzeugeImportieren(werkzeugDS, technologiereader, ladebalken);

                // The base article step returns its collected errors as text, which is shown
                // before the remaining steps run.
                string fehler = TechImportController.BasisArtikelImportieren(wawiDS, technologiereader, ladebalken);
                FehlerAuswertenUndAnzeigen(fehler);

                TechImportController.PersonalstammImportieren(personalDS, technologiereader, ladebalken);
                TechImportController.StammArbeitsgängeImportieren(arbeitsgangDS, technologiereader, ladebalken);
                TechImportController.TechnologienImportieren(technologieDS, technologiereader, ladebalken, mandantenDatenBereich);
            }
            catch (Exception e)
            {
                // Only the exception message reaches the hint label, not its type or stack.
                ImportWarNichtErfolgreich(e.Message);
            }
            finally
            {
                // After a failure ladebalken is already null, so this closes the progress form
                // only on success; on success the form stays in start mode with the start hint.
                if (ladebalken != null) ladebalken.Close();
                Update();
            }
        }

        /// <summary>
        /// Wertet den Parameter aus und macht den Anwender auf evtl Fehler aufmerksam
        /// </summary>
        /// <param name="fehler">beinhaltet alle Fehler, welche im Import auftraten</param>
        private void FehlerAuswertenUndAnzeigen(string fehler)
        {
            // Shows the text regardless of its content, so a message box appears on every import
            // that reaches the base article step.
            MessageBox.Show(this, fehler);
        }        

        /// <summary>
        /// Drops the reader and progress form before unlocking the inputs, so the next check and
        /// import build fresh ones.
        /// </summary>
        private void ImportWarNichtErfolgreich(string fehler)
        {
            ladebalken.Close();
            Update();
            NichtBenötigteDatenLöschen();

            StartmodusAus("\n" 
                + "Import war nicht erfolgreich und wurde abgebrochen\n\n"
                + fehler);
        }        

        /// <summary>
        /// Only locks the range boxes and disables the extended button; the Checked state of the
        /// checkbox is left as it is.
        /// </summary>
        private void MandantenEinstellungenAus()
        {
            buMandantenErweiterteEinstellungen.Enabled = false;

            tbMandVon.Protected = true;
            tbMandBis.Protected = true;
        }

        private void MandantenEinstellungenAn()
        {
            buMandantenErweiterteEinstellungen.Enabled = true;

            tbMandVon.Protected = false;
            tbMandBis.Protected = false;
        }

        private void DatumsEinstellungenAus()
        {
            buTechnErweiterteEinstellungen.Enabled = false;

            zdpTechnVon.Protected = true;
            zdpTechnBis.Protected = true;        
        }

        private void DatumsEinstellungenAn()
        {
            buTechnErweiterteEinstellungen.Enabled = true;

            zdpTechnVon.Protected = false;
            zdpTechnBis.Protected = false;
        }

        /// <summary>
        /// Forces a collection right after dropping the references so the reader and dialogs can be
        /// reclaimed at once.
        /// </summary>
        private void NichtBenötigteDatenLöschen()
        {
            technologiereader = null;
            ladebalken = null;
            warnungsdialog = null;

            GC.Collect();
        }

        #endregion Import

        #region große Schaltflächen

        /// <summary>
        /// The text box is overwritten only when the user confirms a folder, so on cancel the
        /// previous path stays.
        /// </summary>
        private void buPfad_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folder = new FolderBrowserDialog())
            {
                if (folder.ShowDialog(this) == DialogResult.OK)
                    tbPfad.Text = folder.SelectedPath;
            }
        }

        #endregion große Schaltflächen

        #region Sonstiges

        /// <summary>
        /// A null text leaves the label unchanged while an empty one clears it; Update repaints at
        /// once because the long steps block the message loop.
        /// </summary>
        private void LblHinweisText(string text)
        {
            if(text != null)
            {
                lblHinweis.Text = text;
                lblHinweis.Update();
            }            
        }

        /// <summary>
        /// Maps indices 0 to 6 to one failure line each; any other index gives an empty string.
        /// </summary>
        private string FehlerAnalyse(int Dateiindex)
        {
            switch(Dateiindex)
            {
                case 0: return "\nBeim Auslesen der Mandantenstammdatei trat ein Fehler auf.";
                    
                case 1: return "\nArbeitsgänge konnten nicht importiert werden.";
                    
                case 2: return "\nMaschinen konnten nicht importiert werden.";
                    
                case 3: return "\nWerkzeuge konnten nicht importiert werden.";
                    
                case 4: return "\nKalkulationen konnten nicht importiert werden.";

                case 5: return "\nTechnologieköpfe konnten nicht importiert werden.";

                case 6: return "\nTechnologiepositionen konnten nicht importiert werden.";

                default: return "";
            }
        }

        #endregion Sonstiges

        #region Dateien

        /// <summary>
        /// Worked case: entries D600, D601, D605, D610, D620, D621 and D997 without D016 set flags
        /// 0 to 6, leave flag 7 false, and AlleDatenVorhanden reports the missing d016 file.
        /// </summary>
        private bool ErforderlicheDateienVorhanden()
        {
            // Index per file: 0 D610, 1 D620, 2 D621, 3 D605, 4 D600, 5 D601, 6 D997, 7 D016;
            // ErmittleNichtVorhandeneDateiAus uses the same indices.
            bool[] pflichtdaten = new bool[8];
            int pflichtdatenzähler = 0;

            ladebalken.Aktion = "Prüfe erforderliche Dateien";

            // Builds and scans a new reader for the current path before asking whether the
            // directory exists.
            LadeDenTechnologieReader();

            ladebalken.EinzelInkrementieren(AnzahlLadeVorgänge + AnzahlPrüfVorgänge);

            if (technologiereader.VerzeichnisVorhanden() == true)
            {
                foreach (string datei in technologiereader.VerzeichnisInhalt)
                {
                    switch (datei)
                    {
                        case DateiArbeitsgang:
                            pflichtdaten[0] = true;
                            pflichtdatenzähler++;
                            ladebalken.EinzelInkrementieren(AnzahlLadeVorgänge + AnzahlPrüfVorgänge);
                            break;

                        case DateiMaschinen:
                            pflichtdaten[1] = true;
                            pflichtdatenzähler++;
                            ladebalken.EinzelInkrementieren(AnzahlLadeVorgänge + AnzahlPrüfVorgänge);
                            break;

                        case DateiWerkzeuge:
                            pflichtdaten[2] = true;
                            pflichtdatenzähler++;
                            ladebalken.EinzelInkrementieren(AnzahlLadeVorgänge + AnzahlPrüfVorgänge);
                            break;

                        case DateiKalkulationsvorgaben:
                            pflichtdaten[3] = true;
                            pflichtdatenzähler++;
                            ladebalken.EinzelInkrementieren(AnzahlLadeVorgänge + AnzahlPrüfVorgänge);
                            break;

                        case DateiTechnologieKopf:
                            pflichtdaten[4] = true;
                            pflichtdatenzähler++;
                            ladebalken.EinzelInkrementieren(AnzahlLadeVorgänge + AnzahlPrüfVorgänge);
                            break;

                        case DateiTechnologiePosition:
                            pflichtdaten[5] = true;
                            pflichtdatenzähler++;
                            ladebalken.EinzelInkrementieren(AnzahlLadeVorgänge + AnzahlPrüfVorgänge);
                            break;

                        case DateiMandantenstamm:
                            pflichtdaten[6] = true;
                            pflichtdatenzähler++;                            
                            ladebalken.EinzelInkrementieren(AnzahlLadeVorgänge + AnzahlPrüfVorgänge);
                            break;

                        case DateiPersonalstamm:
                            pflichtdaten[7] = true;
                            pflichtdatenzähler++;
                            ladebalken.EinzelInkrementieren(AnzahlLadeVorgänge + AnzahlPrüfVorgänge);
                            break;
                    }

                    // The counter only ends the scan early; if a name appears twice it can reach 8
                    // with a flag still false, and the flag check below still reports that file.
                    if (pflichtdatenzähler == 8) break;
                }

                if (AlleDatenVorhanden(pflichtdaten))
                {
                    return true;
                }
            }
            else
            {
                // A missing directory resets to input mode here and returns false, so Prüfen adds
                // no further message.
                StartmodusAus("\n" + "Das angegebene Verzeichnis existiert nicht."); 
            }

            return false;
        }

        /// <summary>
        /// fehler stays null when nothing is missing; appending to null in C# treats it as empty,
        /// so a missing D621 yields a newline followed by the d621 line, which itself starts with a
        /// newline.
        /// </summary>
        private bool AlleDatenVorhanden(bool[] pflichtdaten)
        {
            int datenmarker = 0;
            string fehler = null;

            foreach (bool vorhandeneDatei in pflichtdaten)
            {
                if (vorhandeneDatei == false)
                {
                    fehler += "\n" + ErmittleNichtVorhandeneDateiAus(datenmarker);
                }

                datenmarker++;
            }

            if (fehler != null)
            {
                StartmodusAus("\n" 
                    + "Einstellungen prüfen fehlgeschlagen..." 
                    + fehler);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Indices outside 0 to 7 return null, which the concatenation in AlleDatenVorhanden turns
        /// into nothing.
        /// </summary>
        private string ErmittleNichtVorhandeneDateiAus(int dateiindex)
        {
            switch (dateiindex)
            {
                case 6: return "\n" 
                    + "Die Datei \"d997.ASC\" konnte im angegeben Verzeichnis nicht gefunden werden.";

                case 0: return "\n" 
                    + "Die Datei \"d610.ASC\" konnte im angegeben Verzeichnis nicht gefunden werden."; 

                case 1: return "\n" 
                    + "Die Datei \"d620.ASC\" konnte im angegeben Verzeichnis nicht gefunden werden."; 

                case 2: return "\n" 
                    + "Die Datei \"d621.ASC\" konnte im angegeben Verzeichnis nicht gefunden werden."; 

                case 3: return "\n" 
                    + "Die Datei \"d605.ASC\" konnte im angegeben Verzeichnis nicht gefunden werden."; 

                case 4: return "\n" 
                    + "Die Datei \"d600.ASC\" konnte im angegeben Verzeichnis nicht gefunden werden."; 

                case 5: return "\n" 
                    + "Die Datei \"d601.ASC\" konnte im angegeben Verzeichnis nicht gefunden werden."; 

                case 7: return "\n" 
                    + "Die Datei \"d016.ASC\" konnte im angegeben Verzeichnis nicht gefunden werden."; 

                default: return null;
            }
        }

        #endregion Dateien

        #region Ladefunktionen zur Vermeidung mehrfachen Programmcodes

        private void LadeDenWarnungsdialog()
        {
            warnungsdialog = new ImportWarnungsDialog();
            warnungsdialog.ShowDialog(this);
        }

        private void LadeDenTechnologieReader()
        {
            technologiereader = new TechnologieReader(tbPfad.Text);
            technologiereader.VerzeichnisScanner();
        }

        /// <summary>
        /// Only the two given names create a new progress form, with 2 or 7 steps; any other name
        /// shows whatever ladebalken already holds.
        /// </summary>
        private void LadeDenLadeBalken(string balkenart)
        {
            if (balkenart == "FürPrüfung")
                ladebalken = new Ladebalken(AnzahlPrüfVorgänge, balkenart);
            else if (balkenart == "FürImport")
                ladebalken = new Ladebalken(AnzahlLadeVorgänge, balkenart);

            ladebalken.Show();
            ladebalken.Update();
        }

        #endregion Ladefunktionen zur Vermeidung mehrfachen Programmcodes

        #region Erweiterte Einstellungen

        private void buMandantenErweiterteEinstellungen_Click(object sender, EventArgs e)
        {
            ErweiterteMandantenauswahl();
        }

        /// <summary>
        /// The dialog receives the current selection and it is written back only on OK, so
        /// cancelling keeps the earlier list.
        /// </summary>
        private void ErweiterteMandantenauswahl()
        {
            MandantenErweitert = new Mandantenauswahl();

            MandantenErweitert.ListViewVonAußenBeschreiben(mandantenDatenBereich.Mandanten);

            MandantenErweitert.ShowDialog(this);
            MandantenErweitert.Update();

            if (MandantenErweitert.DialogResult == DialogResult.OK)
            {
                mandantenDatenBereich.Mandanten = MandantenErweitert.ListViewVonAußenLesen();
            }

            MandantenErweitert.Close();
            Update();
        }

        /// <summary>
        /// Writes back the values the range object settled on, so the boxes show the range that
        /// will actually be used.
        /// </summary>
        private void PrüfeMandanten()
        {
            mandantenDatenBereich.MandantenBereichFestlegen(tbMandVon.Value, tbMandBis.Value);
            tbMandVon.Value = mandantenDatenBereich.MandantVon;
            tbMandBis.Value = mandantenDatenBereich.MandantBis;
        }

        private void buTechnErweiterteEinstellungen_Click(object sender, EventArgs e)
        {
            ErweiterteTechnologieAuswahl();
        }

        private void ErweiterteTechnologieAuswahl()
        {
            TechnologieErweitert = new Technologieauswahl();

            TechnologieErweitert.ListViewVonAußenBeschreiben(mandantenDatenBereich.Daten);

            TechnologieErweitert.ShowDialog(this);
            TechnologieErweitert.Update();

            if (TechnologieErweitert.DialogResult == DialogResult.OK)
            {
                mandantenDatenBereich.Daten = TechnologieErweitert.ListViewVonAußenLesen();
            }

            TechnologieErweitert.Close();
            Update();
        }

        /// <summary>
        /// If either picker has no value the stored date range stays as it was; otherwise only the
        /// date parts, without time, are passed.
        /// </summary>
        private void PrüfeDaten()
        {
            if(zdpTechnVon.FenvitoValue == null || zdpTechnBis.FenvitoValue == null)
                return;

            mandantenDatenBereich.DatenBereichFestlegen(zdpTechnVon.FenvitoValue.Date, zdpTechnBis.FenvitoValue.Date);            
            zdpTechnVon.FenvitoValue = mandantenDatenBereich.DatumVon;
            zdpTechnBis.FenvitoValue = mandantenDatenBereich.DatumBis;
        }


        /// <summary>
        /// Keeps the lock state of the client inputs and the range object's flag in step with the
        /// box; it also runs when code sets Checked.
        /// </summary>
        private void cbMandantenIgnorieren_CheckedChanged(object sender, EventArgs e)
        {
            if (cbMandantenIgnorieren.Checked)
            {
                MandantenEinstellungenAus();
            }
            else
            {
                MandantenEinstellungenAn();
            }

            mandantenDatenBereich.MandantenIgnorieren = cbMandantenIgnorieren.Checked;
        }

        /// <summary>
        /// Same as for the client box, applied to the date pickers and DatenIgnorieren.
        /// </summary>
        private void cbDatumIgnorieren_CheckedChanged(object sender, EventArgs e)
        {
            if (cbDatumIgnorieren.Checked)
            {
                DatumsEinstellungenAus();
            }
            else
            {
                DatumsEinstellungenAn();
            }

            mandantenDatenBereich.DatenIgnorieren = cbDatumIgnorieren.Checked;
        }

        /// <summary>
        /// Same confirm-only behaviour as the import directory button; Prüfen does not require this
        /// path.
        /// </summary>
        private void buAuslagerungsPfad_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folder = new FolderBrowserDialog())
            {
                if (folder.ShowDialog(this) == DialogResult.OK)
                    tbAuslagerungsPfad.Text = folder.SelectedPath;
            }
        }

        #endregion Erweiterte Einstellungen

        #region Designer

        /// <summary>
        /// The designer container owns the image list and the tooltip, so disposing it releases
        /// both.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Client boxes accept 0 to 999 and start at 1; Start and Rückgängig start disabled, so
        /// Prüfen must succeed before an import can begin.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TechnologieImportFormular));
            this.gbHinweis = new System.Windows.Forms.GroupBox();
            this.lblHinweis = new WindowsControlLibrary.FenvitoLabel();
            this.gbEinstellungen = new System.Windows.Forms.GroupBox();
            this.lblAuslagerungsPfad = new WindowsControlLibrary.FenvitoLabel();
            this.buAuslagerungsPfad = new System.Windows.Forms.Button();
            this.tbAuslagerungsPfad = new WindowsControlLibrary.FenvitoTextBox();
            this.gbFeinEinstellungen = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.zdpTechnBis = new WindowsControlLibrary.FenvitoDatePicker();
            this.zdpTechnVon = new WindowsControlLibrary.FenvitoDatePicker();
            this.cbDatumIgnorieren = new WindowsControlLibrary.FenvitoCheckBox();
            this.buTechnErweiterteEinstellungen = new System.Windows.Forms.Button();
            this.lblTechnBis = new WindowsControlLibrary.FenvitoLabel();
            this.lblTechnVon = new WindowsControlLibrary.FenvitoLabel();
            this.gbMandantenbereich = new System.Windows.Forms.GroupBox();
            this.cbMandantenIgnorieren = new WindowsControlLibrary.FenvitoCheckBox();
            this.tbMandBis = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.tbMandVon = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.buMandantenErweiterteEinstellungen = new System.Windows.Forms.Button();
            this.lblMandVon = new WindowsControlLibrary.FenvitoLabel();
            this.lblMandBis = new WindowsControlLibrary.FenvitoLabel();
            this.buPfad = new System.Windows.Forms.Button();
            this.lblPfad = new WindowsControlLibrary.FenvitoLabel();
            this.tbPfad = new WindowsControlLibrary.FenvitoTextBox();
            this.ToolBar = new WindowsControlLibrary.BaseControls.FenvitoToolBar();
            this.buStart = new System.Windows.Forms.ToolBarButton();
            this.buPrüfen = new System.Windows.Forms.ToolBarButton();
            this.buRückgängig = new System.Windows.Forms.ToolBarButton();
            this.buBeenden = new System.Windows.Forms.ToolBarButton();
            this.Bilder = new System.Windows.Forms.ImageList(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.gbHinweis.SuspendLayout();
            this.gbEinstellungen.SuspendLayout();
            this.gbFeinEinstellungen.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbMandantenbereich.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbHinweis
            // 
            this.gbHinweis.Controls.Add(this.lblHinweis);
            this.gbHinweis.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbHinweis.Location = new System.Drawing.Point(0, 48);
            this.gbHinweis.Name = "gbHinweis";
            this.gbHinweis.Size = new System.Drawing.Size(208, 448);
            this.gbHinweis.TabIndex = 1;
            this.gbHinweis.TabStop = false;
            this.gbHinweis.Text = " Hinweis";
            // 
            // lblHinweis
            // 
            this.lblHinweis.BackColor = System.Drawing.SystemColors.Info;
            this.lblHinweis.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHinweis.Location = new System.Drawing.Point(8, 24);
            this.lblHinweis.Name = "lblHinweis";
            this.lblHinweis.Size = new System.Drawing.Size(192, 416);
            this.lblHinweis.TabIndex = 0;
            this.lblHinweis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbEinstellungen
            // 
            this.gbEinstellungen.Controls.Add(this.lblAuslagerungsPfad);
            this.gbEinstellungen.Controls.Add(this.buAuslagerungsPfad);
            this.gbEinstellungen.Controls.Add(this.tbAuslagerungsPfad);
            this.gbEinstellungen.Controls.Add(this.gbFeinEinstellungen);
            this.gbEinstellungen.Controls.Add(this.buPfad);
            this.gbEinstellungen.Controls.Add(this.lblPfad);
            this.gbEinstellungen.Controls.Add(this.tbPfad);
            this.gbEinstellungen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbEinstellungen.Location = new System.Drawing.Point(216, 48);
            this.gbEinstellungen.Name = "gbEinstellungen";
            this.gbEinstellungen.Size = new System.Drawing.Size(512, 448);
            this.gbEinstellungen.TabIndex = 2;
            this.gbEinstellungen.TabStop = false;
            this.gbEinstellungen.Text = " Einstellungen";
            // 
            // lblAuslagerungsPfad
            // 
            this.lblAuslagerungsPfad.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAuslagerungsPfad.Location = new System.Drawing.Point(32, 72);
            this.lblAuslagerungsPfad.Name = "lblAuslagerungsPfad";
            this.lblAuslagerungsPfad.Size = new System.Drawing.Size(216, 21);
            this.lblAuslagerungsPfad.TabIndex = 6;
            this.lblAuslagerungsPfad.Text = "Verzeichnis für Auslagerungsdateien:";
            this.lblAuslagerungsPfad.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buAuslagerungsPfad
            // 
            this.buAuslagerungsPfad.Image = ((System.Drawing.Image)(resources.GetObject("buAuslagerungsPfad.Image")));
            this.buAuslagerungsPfad.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buAuslagerungsPfad.Location = new System.Drawing.Point(456, 72);
            this.buAuslagerungsPfad.Name = "buAuslagerungsPfad";
            this.buAuslagerungsPfad.Size = new System.Drawing.Size(19, 21);
            this.buAuslagerungsPfad.TabIndex = 5;
            this.buAuslagerungsPfad.Click += new System.EventHandler(this.buAuslagerungsPfad_Click);
            // 
            // tbAuslagerungsPfad
            // 
            this.tbAuslagerungsPfad.Location = new System.Drawing.Point(248, 72);
            this.tbAuslagerungsPfad.Name = "tbAuslagerungsPfad";
            this.tbAuslagerungsPfad.Size = new System.Drawing.Size(208, 21);
            this.tbAuslagerungsPfad.TabIndex = 4;
            // 
            // gbFeinEinstellungen
            // 
            this.gbFeinEinstellungen.Controls.Add(this.groupBox2);
            this.gbFeinEinstellungen.Controls.Add(this.gbMandantenbereich);
            this.gbFeinEinstellungen.Location = new System.Drawing.Point(8, 120);
            this.gbFeinEinstellungen.Name = "gbFeinEinstellungen";
            this.gbFeinEinstellungen.Size = new System.Drawing.Size(496, 320);
            this.gbFeinEinstellungen.TabIndex = 3;
            this.gbFeinEinstellungen.TabStop = false;
            this.gbFeinEinstellungen.Text = " Importiere Technologien im";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.zdpTechnBis);
            this.groupBox2.Controls.Add(this.zdpTechnVon);
            this.groupBox2.Controls.Add(this.cbDatumIgnorieren);
            this.groupBox2.Controls.Add(this.buTechnErweiterteEinstellungen);
            this.groupBox2.Controls.Add(this.lblTechnBis);
            this.groupBox2.Controls.Add(this.lblTechnVon);
            this.groupBox2.Location = new System.Drawing.Point(8, 168);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(480, 128);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Zeitraum der letzten Bearbeitung";
            // 
            // zdpTechnBis
            // 
            this.zdpTechnBis.Location = new System.Drawing.Point(312, 64);
            this.zdpTechnBis.MaxDate = new System.DateTime(9999, 12, 24, 0, 0, 0, 0);
            this.zdpTechnBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdpTechnBis.Name = "zdpTechnBis";
            this.zdpTechnBis.Size = new System.Drawing.Size(88, 21);
            this.zdpTechnBis.TabIndex = 11;
            // 
            // zdpTechnVon
            // 
            this.zdpTechnVon.Location = new System.Drawing.Point(120, 64);
            this.zdpTechnVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdpTechnVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdpTechnVon.Name = "zdpTechnVon";
            this.zdpTechnVon.Size = new System.Drawing.Size(88, 21);
            this.zdpTechnVon.TabIndex = 10;
            // 
            // cbDatumIgnorieren
            // 
            this.cbDatumIgnorieren.Location = new System.Drawing.Point(56, 32);
            this.cbDatumIgnorieren.Name = "cbDatumIgnorieren";
            this.cbDatumIgnorieren.Size = new System.Drawing.Size(200, 21);
            this.cbDatumIgnorieren.TabIndex = 9;
            this.cbDatumIgnorieren.Text = "Alle Daten mit einbeziehen";
            this.cbDatumIgnorieren.CheckedChanged += new System.EventHandler(this.cbDatumIgnorieren_CheckedChanged);
            // 
            // buTechnErweiterteEinstellungen
            // 
            this.buTechnErweiterteEinstellungen.Location = new System.Drawing.Point(312, 96);
            this.buTechnErweiterteEinstellungen.Name = "buTechnErweiterteEinstellungen";
            this.buTechnErweiterteEinstellungen.Size = new System.Drawing.Size(96, 24);
            this.buTechnErweiterteEinstellungen.TabIndex = 5;
            this.buTechnErweiterteEinstellungen.Text = "Erweitert...";
            this.buTechnErweiterteEinstellungen.Click += new System.EventHandler(this.buTechnErweiterteEinstellungen_Click);
            // 
            // lblTechnBis
            // 
            this.lblTechnBis.Location = new System.Drawing.Point(248, 64);
            this.lblTechnBis.Name = "lblTechnBis";
            this.lblTechnBis.Size = new System.Drawing.Size(48, 21);
            this.lblTechnBis.TabIndex = 4;
            this.lblTechnBis.Text = "Bis:";
            this.lblTechnBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTechnVon
            // 
            this.lblTechnVon.Location = new System.Drawing.Point(56, 64);
            this.lblTechnVon.Name = "lblTechnVon";
            this.lblTechnVon.Size = new System.Drawing.Size(48, 21);
            this.lblTechnVon.TabIndex = 3;
            this.lblTechnVon.Text = "Von:";
            this.lblTechnVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbMandantenbereich
            // 
            this.gbMandantenbereich.Controls.Add(this.cbMandantenIgnorieren);
            this.gbMandantenbereich.Controls.Add(this.tbMandBis);
            this.gbMandantenbereich.Controls.Add(this.tbMandVon);
            this.gbMandantenbereich.Controls.Add(this.buMandantenErweiterteEinstellungen);
            this.gbMandantenbereich.Controls.Add(this.lblMandVon);
            this.gbMandantenbereich.Controls.Add(this.lblMandBis);
            this.gbMandantenbereich.Location = new System.Drawing.Point(8, 32);
            this.gbMandantenbereich.Name = "gbMandantenbereich";
            this.gbMandantenbereich.Size = new System.Drawing.Size(480, 120);
            this.gbMandantenbereich.TabIndex = 7;
            this.gbMandantenbereich.TabStop = false;
            this.gbMandantenbereich.Text = "Mandantenbereich";
            // 
            // cbMandantenIgnorieren
            // 
            this.cbMandantenIgnorieren.Location = new System.Drawing.Point(56, 24);
            this.cbMandantenIgnorieren.Name = "cbMandantenIgnorieren";
            this.cbMandantenIgnorieren.Size = new System.Drawing.Size(200, 21);
            this.cbMandantenIgnorieren.TabIndex = 8;
            this.cbMandantenIgnorieren.Text = "Alle Mandanten mit einbeziehen";
            this.cbMandantenIgnorieren.CheckedChanged += new System.EventHandler(this.cbMandantenIgnorieren_CheckedChanged);
            // 
            // tbMandBis
            // 
            this.tbMandBis.Location = new System.Drawing.Point(312, 56);
            this.tbMandBis.MaxLength = 3;
            this.tbMandBis.MaxValue = 999;
            this.tbMandBis.MinValue = 0;
            this.tbMandBis.Name = "tbMandBis";
            this.tbMandBis.Size = new System.Drawing.Size(40, 21);
            this.tbMandBis.TabIndex = 6;
            this.tbMandBis.Value = 1;
            // 
            // tbMandVon
            // 
            this.tbMandVon.Location = new System.Drawing.Point(120, 56);
            this.tbMandVon.MaxLength = 3;
            this.tbMandVon.MaxValue = 999;
            this.tbMandVon.MinValue = 0;
            this.tbMandVon.Name = "tbMandVon";
            this.tbMandVon.Size = new System.Drawing.Size(40, 21);
            this.tbMandVon.TabIndex = 5;
            this.tbMandVon.Value = 1;
            // 
            // buMandantenErweiterteEinstellungen
            // 
            this.buMandantenErweiterteEinstellungen.Location = new System.Drawing.Point(312, 88);
            this.buMandantenErweiterteEinstellungen.Name = "buMandantenErweiterteEinstellungen";
            this.buMandantenErweiterteEinstellungen.Size = new System.Drawing.Size(96, 24);
            this.buMandantenErweiterteEinstellungen.TabIndex = 4;
            this.buMandantenErweiterteEinstellungen.Text = "Erweitert...";
            this.buMandantenErweiterteEinstellungen.Click += new System.EventHandler(this.buMandantenErweiterteEinstellungen_Click);
            // 
            // lblMandVon
            // 
            this.lblMandVon.Location = new System.Drawing.Point(56, 56);
            this.lblMandVon.Name = "lblMandVon";
            this.lblMandVon.Size = new System.Drawing.Size(48, 21);
            this.lblMandVon.TabIndex = 2;
            this.lblMandVon.Text = "Von:";
            this.lblMandVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMandBis
            // 
            this.lblMandBis.Location = new System.Drawing.Point(248, 56);
            this.lblMandBis.Name = "lblMandBis";
            this.lblMandBis.Size = new System.Drawing.Size(48, 21);
            this.lblMandBis.TabIndex = 3;
            this.lblMandBis.Text = "Bis:";
            this.lblMandBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buPfad
            // 
            this.buPfad.Image = ((System.Drawing.Image)(resources.GetObject("buPfad.Image")));
            this.buPfad.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buPfad.Location = new System.Drawing.Point(456, 40);
            this.buPfad.Name = "buPfad";
            this.buPfad.Size = new System.Drawing.Size(19, 21);
            this.buPfad.TabIndex = 2;
            this.buPfad.Click += new System.EventHandler(this.buPfad_Click);
            // 
            // lblPfad
            // 
            this.lblPfad.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPfad.Location = new System.Drawing.Point(32, 40);
            this.lblPfad.Name = "lblPfad";
            this.lblPfad.Size = new System.Drawing.Size(216, 21);
            this.lblPfad.TabIndex = 1;
            this.lblPfad.Text = "Verzeichnis der Exportdateien:";
            this.lblPfad.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPfad
            // 
            this.tbPfad.Location = new System.Drawing.Point(248, 40);
            this.tbPfad.Name = "tbPfad";
            this.tbPfad.Size = new System.Drawing.Size(208, 21);
            this.tbPfad.TabIndex = 0;
            // 
            // ToolBar
            // 
            this.ToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.ToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.buStart,
            this.buPrüfen,
            this.buRückgängig,
            this.buBeenden});
            this.ToolBar.DropDownArrows = true;
            this.ToolBar.ImageList = this.Bilder;
            this.ToolBar.Location = new System.Drawing.Point(0, 0);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.ShowToolTips = true;
            this.ToolBar.Size = new System.Drawing.Size(736, 42);
            this.ToolBar.TabIndex = 3;
            this.ToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBar_ButtonClick);
            // 
            // buStart
            // 
            this.buStart.Enabled = false;
            this.buStart.ImageIndex = 0;
            this.buStart.Name = "buStart";
            this.buStart.Text = "Start";
            this.buStart.ToolTipText = "Startet den Technologieimport";
            // 
            // buPrüfen
            // 
            this.buPrüfen.ImageIndex = 4;
            this.buPrüfen.Name = "buPrüfen";
            this.buPrüfen.Text = "Einstellungen prüfen";
            // 
            // buRückgängig
            // 
            this.buRückgängig.Enabled = false;
            this.buRückgängig.ImageIndex = 3;
            this.buRückgängig.Name = "buRückgängig";
            this.buRückgängig.Text = "Rückgängig";
            // 
            // buBeenden
            // 
            this.buBeenden.ImageIndex = 1;
            this.buBeenden.Name = "buBeenden";
            this.buBeenden.Text = "Beenden";
            this.buBeenden.ToolTipText = "Schließt den Technologieimport";
            // 
            // Bilder
            // 
            this.Bilder.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("Bilder.ImageStream")));
            this.Bilder.TransparentColor = System.Drawing.Color.Transparent;
            this.Bilder.Images.SetKeyName(0, "");
            this.Bilder.Images.SetKeyName(1, "");
            this.Bilder.Images.SetKeyName(2, "");
            this.Bilder.Images.SetKeyName(3, "");
            this.Bilder.Images.SetKeyName(4, "");
            // 
            // TechnologieImportFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(736, 501);
            this.Controls.Add(this.ToolBar);
            this.Controls.Add(this.gbEinstellungen);
            this.Controls.Add(this.gbHinweis);
            this.Name = "TechnologieImportFormular";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TechnologieImport";
            this.gbHinweis.ResumeLayout(false);
            this.gbEinstellungen.ResumeLayout(false);
            this.gbEinstellungen.PerformLayout();
            this.gbFeinEinstellungen.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.gbMandantenbereich.ResumeLayout(false);
            this.gbMandantenbereich.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
