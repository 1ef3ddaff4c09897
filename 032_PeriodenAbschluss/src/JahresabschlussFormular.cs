/*
 * Runs the two-stage year-end closing of a bookkeeping year, a provisional stage and then a final
 * one, from a single-tab dialog. MaskenLaden decides which stage is open. It first tries to load a
 * year already marked provisional; if that fails, it falls back to the year named in the
 * bookkeeping parameters. It then sets the two toolbar buttons and fills the read-only mask.
 * Either button first runs Speichern, an ordered chain of precondition checks and confirmations,
 * and only on true starts VorlJahresabschluss or Jahresabschluss. The fields aktPeriode and jahr
 * carry the state between these steps and are reloaded after every run.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using CallaTia;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;

namespace PeriodenAbschluss
{
    public class JahresabschlussFormular : WindowsControlLibrary.Base.ZephirBaseForm2
    {
        /// <summary>
        /// Current booking period; backs Datensatz and is rebuilt after each successful closing so
        /// the mask shows the period that is then current.
        /// </summary>
        private BuchungPeriode aktPeriode;
        /// <summary>
        /// Business year shown in the mask; null until MaskenLaden has run, and EntsperrtePerioden
        /// and Speichern dereference it.
        /// </summary>
        private GeschaeftsJahr jahr;
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
        private System.Windows.Forms.TabPage tpJahr;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbBuchJahrBis;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbBuchMonatBis;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbBuchJahrVon;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbBuchMonatVon;
        private WindowsControlLibrary.BaseControls.ZephirLabel label46;
        private WindowsControlLibrary.BaseControls.ZephirLabel label45;
        private WindowsControlLibrary.BaseControls.ZephirLabel label44;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateEnde;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBeginn;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private System.Windows.Forms.GroupBox gbKonto;
        private SachKontoPicker ucSaldenvortragKu;
        private WindowsControlLibrary.BaseControls.ZephirLabel label22;
        private SachKontoPicker ucSaldenvortragSK;
        private SachKontoPicker ucSaldenvortragLi;
        private WindowsControlLibrary.BaseControls.ZephirLabel label21;
        private WindowsControlLibrary.BaseControls.ZephirLabel label15;
        private System.Windows.Forms.GroupBox gbJahr;
        private System.Windows.Forms.GroupBox gbTest;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbSitzUsr;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbSitzAll;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbBelegeUsr;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbBelegeAll;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private FiBuModul.Buchungsperiode.BuchPeriodePicker ucAktPeriode;
        private WindowsControlLibrary.BaseControls.ZephirLabel label20;
        /// <summary>
        /// Starts the provisional closing; enabled only by MaskenLaden.
        /// </summary>
        private System.Windows.Forms.ToolStripButton tsVorläufig;
        /// <summary>
        /// Starts the final closing; enabled only by MaskenLaden when a provisional year exists.
        /// </summary>
        private System.Windows.Forms.ToolStripButton tsEndgültig;
        private System.Windows.Forms.GroupBox gbDrucken;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbSoll;
        private WindowsControlLibrary.BaseControls.ZephirLabel label36;
        private WindowsControlLibrary.BaseControls.ZephirLabel label11;
        private WindowsControlLibrary.BaseControls.ZephirLabel label10;
        private WindowsControlLibrary.BaseControls.ZephirLabel label9;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbBilanz;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbBWA;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbGuV;
        private WindowsControlLibrary.BaseControls.ZephirLabel label38;
        private WindowsControlLibrary.BaseControls.ZephirLabel label37;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbAnzahlPerioden;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKTR;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKST;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbIst;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbKassenbücherAll;
        private WindowsControlLibrary.BaseControls.ZephirLabel label7;

        /// <summary>
        /// Delegates with Suche set to false.
        /// </summary>
        public JahresabschlussFormular(User User) : this(User, false) { }

        public JahresabschlussFormular(User User, bool Suche)
            : base(User, LizenzTyp.Perioden, "28")
        {
            InitializeComponent();
            InitZephirBaseClass(null, tcFormular, Suche);
            // With no user the layout exists but no data is loaded and the buttons keep their
            // designer state.
            if (User == null) return;

            ucAktPeriode.User = user;
            this.ucSaldenvortragKu.User = base.user;
            this.ucSaldenvortragLi.User = base.user;
            this.ucSaldenvortragSK.User = base.user;
            this.ucSaldenvortragKu.Funktion = KontoFunktion.KeineUmsatzbuchung;
            this.ucSaldenvortragLi.Funktion = KontoFunktion.KeineUmsatzbuchung;
            this.ucSaldenvortragSK.Funktion = KontoFunktion.KeineUmsatzbuchung;
            // Every tab page gets change handlers and starts read-only.
            foreach (System.Windows.Forms.TabPage tp in this.tcFormular.TabPages) { ChangedHandlerInstallieren(tp); SetEditable(tp, false);}

            LoadDefaultButtons();
            try
            {
                this.aktPeriode = new BuchungPeriode(base.user, BPStatus.Aktuell);
                MaskenLaden();
                UpdateButtons();
                // Both buttons disabled after loading means no stage is available yet, typically
                // because the current period is not the year's last month.
                if (!tsVorläufig.Enabled && !tsEndgültig.Enabled)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Der vorläufige Jahresabschluss kann erst \nvorgenommen werden wenn Sie sich \nim letzten Monat des Geschäftsjahres befinden "), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // A failed load leaves an empty mask instead of partly filled controls.
                LeereMaskeLaden(tcFormular);
                MessageBox.Show(this,ex.Message,Sprachtools.S_Achtung,MessageBoxButtons.OK,MessageBoxIcon.Information);
            } 
        }

        /// <summary>
        /// Exposes the current period as the form's record, so Speicherabfrage checks its Modified
        /// flag.
        /// </summary>
        protected override DatabaseLibrary.Base.IDatensatz Datensatz
        {
            get { return this.aktPeriode; }
        }

        /// <summary>
        /// Counts periods of the loaded year that are not locked and whose status is neither 1 nor
        /// 2, straight from the database; a null scalar counts as 0. Speichern blocks the closing
        /// while this is above zero.
        /// </summary>
        public int EntsperrtePerioden
        {
            get
            {
                object obj = this.dbConn.getScalar("SELECT COUNT(*) FROM buchungsperiode WHERE bGesperrt=0 AND eStatus NOT IN (1,2) AND JahrID=" + this.jahr.ID.ToString());
                return obj != null ? Convert.ToInt32(obj) : 0;
            }
        }

        /// <summary>
        /// Edit mode still keeps the year group read-only and protects the four counter boxes, so
        /// only the remaining controls become editable.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (!tsBearbeiten.Enabled) return;
            tsBearbeiten.Enabled = false;
            Editiermodus(true);

            SetEditable(this.gbJahr, false);

            this.tbBelegeAll.Protected = true;
            this.tbBelegeUsr.Protected = true;
            this.tbSitzAll.Protected = true;
            this.tbSitzUsr.Protected = true;
            UpdateButtons();
        }

        protected override void Drucken() { }

        /// <summary>
        /// Final closing. Returns true without acting when its button is disabled, and false on
        /// failed validation, missing year, a No answer or an exception, which is reported via
        /// ZephirEvents.
        /// </summary>
        private bool Jahresabschluss()
        {
            if (!tsEndgültig.Enabled) return true;
            if (!ValidateAllControls(tcFormular)) return false;
            if (this.jahr == null) return false;
            try
            {
                if (MessageBox.Show(this, Sprachtools.Translate("Der Jahresabschluss ist nicht widerrufbar\nMöchten Sie den Jahresabschluss jetzt starten?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    if (this.jahr.JahresAbschluss())
                    {
                        // The closing changes which period is current, so the period is reloaded
                        // before the mask.
                        this.aktPeriode = new BuchungPeriode(base.user, BPStatus.Aktuell);
                        MaskenLaden();
                        UpdateButtons();
                        return true;
                    }
                    // On failure the mask is refreshed with the unchanged period object.
                    MaskenLaden();
                    UpdateButtons();
                    return false;
                }
                else return false;
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
                return false;
            }
        }

        protected override void Kopieren() { }

        protected override void Löschen() { }

        /// <summary>
        /// Replaces the inherited toolbar items with just these five, so base actions such as new
        /// or delete are not offered.
        /// </summary>
        private void LoadDefaultButtons()
        {
            this.toolStripBase.Items.Clear();
            this.toolStripBase.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsVorläufig, this.tsEndgültig, this.tsDrucken, this.tsHilfe, this.tsBeenden });
        }

        protected override void MaskenLaden()
        {
            // Without bookkeeping parameters or a current period there is nothing to show, so the
            // mask keeps its previous values.
            if (FiBuParameter.GetFibuParameter() == null || this.aktPeriode == null)
                return;
            this.isLoading = true;
            try
            {
                // Used as a probe. If a provisionally closed year loads, only the final stage is
                // offered; an exception means there is none, and the catch branch loads the
                // parameter year instead.
                this.jahr = new GeschaeftsJahr(base.user, FiBuModul.Base.Jahresabschluss.Vorläufig);
                this.tsEndgültig.Enabled = this.jahr.Jahresabschluss == FiBuModul.Base.Jahresabschluss.Vorläufig;
                this.tsVorläufig.Enabled = false;
            }
            catch
            {
                this.jahr = new GeschaeftsJahr(base.user, FiBuParameter.GetFibuParameter().JahrID);
                // Provisional closing is allowed only in the last month of the year. Example: year
                // end 31.12.2023 with current period 12/2023 enables it, and period 11/2023 does
                // not. It also stays disabled once the year is already provisional.
                this.tsVorläufig.Enabled = this.aktPeriode.Monat == FiBuParameter.GetFibuParameter().DateEndeJahr.Month && this.aktPeriode.Jahr == FiBuParameter.GetFibuParameter().DateEndeJahr.Year && this.jahr.Jahresabschluss != FiBuModul.Base.Jahresabschluss.Vorläufig;
                this.tsEndgültig.Enabled = false;
            }
            this.dateBeginn.ZephirValue = this.jahr.DateBeginn;
            this.dateEnde.ZephirValue = this.jahr.DateEnde;
            this.tbBelegeAll.Value = this.jahr.BelegeAll;
            this.tbBelegeUsr.Value = this.jahr.BelegeUsr;
            this.tbSitzAll.Value = this.jahr.SitzungenAll;
            this.tbSitzUsr.Value = this.jahr.SitzungenUsr;
            this.tbAnzahlPerioden.Value = this.aktPeriode.EntsperrtePerioden.Count;
            this.tbKassenbücherAll.Value = this.jahr.Kassenblätter;
            this.ucAktPeriode.BuchPeriode = this.aktPeriode;
            // The from/to month and year boxes mirror the date pickers; a start of 01.01.2023
            // gives from 1/2023.
            this.tbBuchMonatBis.Value = this.dateEnde.ZephirValue.Date.Month;
            this.tbBuchJahrBis.Value = this.dateEnde.ZephirValue.Date.Year;
            this.tbBuchMonatVon.Value = this.dateBeginn.ZephirValue.Date.Month;
            this.tbBuchJahrVon.Value = this.dateBeginn.ZephirValue.Date.Year;
            this.ucSaldenvortragKu.Konto = FiBuParameter.GetFibuParameter().SaldenvortragKukonto;
            this.ucSaldenvortragLi.Konto = FiBuParameter.GetFibuParameter().SaldenvortragLikonto;
            this.ucSaldenvortragSK.Konto = FiBuParameter.GetFibuParameter().SaldenvortragSKkonto;
            this.isLoading = false;
        }

        protected override void Neu() { }

        protected override void Schnelldrucken() { }

        /// <summary>
        /// Prompts only when the record is modified. Yes returns the result of Speichern, Cancel
        /// returns false, and No falls through to true.
        /// </summary>
        protected override bool Speicherabfrage()
        {
            if (this.Datensatz != null && this.Datensatz.Modified)
            {
                switch (System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Der Jahresabschluss ist nicht widerrufbar\nMöchten Sie den Jahresabschluss starten?"), Sprachtools.Translate("Jahreswechsel"), System.Windows.Forms.MessageBoxButtons.YesNoCancel))
                {
                    case DialogResult.Yes:
                        return Speichern();
                    case DialogResult.Cancel:
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Pre-closing gate shared by both buttons; the checks run in a fixed order and the first
        /// one that fails ends with false. A helper form opened for periods, sessions or cash
        /// sheets also ends with false, so the user must click again to rerun all checks. Unposted
        /// receipts are the only blocker the user can continue past.
        /// </summary>
        protected override bool Speichern()
        {
            // UserTest counts logged-in users including this one, so any value above 1 means
            // someone else is connected.
            if (this.UserTest() > 1)
            {
                System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Während des Jahresabschlusses müssen ALLE anderen Nutzer das Programm verlassen."), Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return false;
            }
            if (EntsperrtePerioden > 0)
            {
                if (System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Um den Jahresabschluss durchzuführen\nmüssen Sie zuerst die Buchungsperioden des Vorjahres abschließen.\nMöchten Sie das nun tun?"), Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                {
                    // The using block disposes the period form even though it returns false from
                    // inside.
                    using (PeriodenabschlussFormular periodenabschlussFormular = new PeriodenabschlussFormular(this.user, false))
                    {
                        periodenabschlussFormular.ShowDialog(this);
                        return false;
                    }
                }
                else
                    return false;
            }
            if (jahr.BelegeAll > 0)
            {
                if (System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Sie haben noch unverbuchte Belege!\nMöchten Sie fortfahren?"), Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                    return false;
            }
            if (this.jahr.SitzungenAll > 0)
            {
                if (System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Um den Jahresabschluss durchzuführen\nmüssen Sie zuerst alle offenen Sitzungen beenden.\nMöchten Sie das nun tun?"), Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    using (ReWeModul.Sitzung.SitzungFormular sitzungFormular = new ReWeModul.Sitzung.SitzungFormular(user, false))
                    {
                        sitzungFormular.ShowDialog(this);
                    }
                    return false;
                }
                else
                    return false;
            }
            if (this.jahr.Kassenblätter > 0)
            {
                if (System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Um den Jahresabschluss durchzuführen\nmüssen Sie zuerst alle offenen Kassenblätter abschließen.\nMöchten Sie das nun tun?"), Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    using (ReWeModul.Kassenbuch.KassenblattFormular kassenblattFormular = new ReWeModul.Kassenbuch.KassenblattFormular(user, false))
                    {
                        kassenblattFormular.ShowDialog(this);
                        return false;
                    }
                }
                else
                    return false;
            }
            // Open payments block the closing without offering a way to continue or a helper form.
            if (this.jahr.ZahlungenAll > 0)
            {
                System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Sie haben noch {0} Zahlung(en) im Zahlungsverkehr. Diese müssen erst verbucht werden bevor der vorl. Jahreswechsel erfolgen kann.", new object[] { jahr.ZahlungenAll }));
                return false;
            }
            if (System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Haben Sie alle Auswertungen (Buchungsjournal, OP-Liste, Kontenblätter, Summen- und Saldenlisten) ausgedruckt?"), Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == DialogResult.No)
                return false;
            if (System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Haben Sie eine Datensicherung durchgeführt?"), Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == DialogResult.No)
                return false;
            return true;
        }

        /// <summary>
        /// True only when every CheckBox directly inside gbTest is checked and neither open
        /// sessions nor unposted receipts remain.
        /// </summary>
        private bool Test()
        {
            foreach (System.Windows.Forms.Control control in this.gbTest.Controls)
            {
                if (control != null && control is System.Windows.Forms.CheckBox && !((System.Windows.Forms.CheckBox)control).Checked)
                    return false;
            }
            return this.jahr.SitzungenAll <= 0 && this.aktPeriode.BelegeAll <= 0;
        }

        /// <summary>
        /// Empty body; button enabling is handled in MaskenLaden.
        /// </summary>
        protected override void UpdateButtons()
        {
        }

        /// <summary>
        /// Collects the numeric connection id from index 2 of each license user-list row and skips
        /// non-numeric ones. It joins them with commas and counts matching user rows in the
        /// database. Example: ids 17, "x", 42 give "17,42," trimmed to "17,42". With no ids it
        /// returns 1, as if only this user were connected.
        /// </summary>
        private int UserTest()
        {
            IList userList = Lizenzen.GetUserList(this.user.Mandant.Datenbank);
            string str1 = "";
            foreach (ArrayList arrayList in (IEnumerable)userList)
            {
                long connId;
                if (long.TryParse(arrayList[2].ToString(), out connId))
                    str1 = str1 + connId.ToString() + ",";
            }
            if (str1.Length > 0)
            {
                string str2 = str1.Substring(0, str1.Length - 1);
                return new ZephirDataTable(this.dbConn, "SELECT u.aUsername,CONCAT(u.aVName,' ',u.aName),u.dateEingeloggt,u.UserID,u.CurrentPort FROM User u, DbVerbindungen v WHERE v.ConnID in (" + str2 + ") AND u.UserID=v.UserID").RowCount;
            }
            else
                return 1;
        }

        /// <summary>
        /// Clearing Modified keeps Speicherabfrage from prompting again before the mask is
        /// reloaded.
        /// </summary>
        protected override void Verwerfen()
        {
            if (FiBuParameter.GetFibuParameter() == null)
                return;
            Editiermodus(false);
            this.aktPeriode.Modified = false;
            MaskenLaden();
            UpdateButtons();
        }

        /// <summary>
        /// Provisional closing: the carry-forward posting runs under a progress bar and wait
        /// cursor. kill tracks whether finally still has to close the progress bar, and the cursor
        /// is restored on every path.
        /// </summary>
        private bool VorlJahresabschluss()
        {
            if (!tsVorläufig.Enabled) return true;
            if (!ValidateAllControls(tcFormular)) return false;
            if (aktPeriode == null) return false;
            Cursor cursor = Cursor;
            bool kill = true;
            if (MessageBox.Show(this, Sprachtools.Translate("Der Jahresabschluss ist nicht widerrufbar\nMöchten Sie den Jahresabschluss jetzt starten?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                try
                {
                    ProgressDialogAsyncNew.Instance.StartProgressbar(null, Sprachtools.Translate("Führe vorläufigen Jahresabschluss durch..."));

                    Cursor = Cursors.WaitCursor;
                    if (ReWeModul.Buchung.Data.Standardbuchung.VortragsBuchung(user, aktPeriode, FiBuParameter.GetFibuParameter()))
                    {
                        aktPeriode = new BuchungPeriode(user, BPStatus.Aktuell);
                        MaskenLaden();
                        UpdateButtons();

                        Cursor = cursor;
                        // The progress bar is closed and kill cleared before the message box, so
                        // finally does not close it a second time.
                        ProgressDialogAsyncNew.Instance.DisposeProgressbar();
                        kill = false;
                        MessageBox.Show(this, Sprachtools.Translate("Das Geschäftsjahr wurde abgeschlossen!\n\nBitte beachten Sie dass nachträgliche Buchungen im Vorjahr die einen Saldovortrag auslösen \nnicht gelöscht werden können!\nBitte erstellen Sie gegebenenfalls eine Stornobuchung."), Sprachtools.Translate("Jahresabschluss"), MessageBoxButtons.OK, MessageBoxIcon.Information);

                        return true;
                    }
                    // On failure kill stays true, so finally closes the progress bar on this
                    // path.
                    MaskenLaden();
                    UpdateButtons();
                    return false;
                }
                catch (Exception ex)
                {
                    // The catch closes the progress bar itself and clears kill for the same
                    // reason.
                    kill = false;
                    ProgressDialogAsyncNew.Instance.DisposeProgressbar();
                    ZephirEvents.Notification(ex);
                    return false;
                }
                finally
                {
                    if (kill)
                        ProgressDialogAsyncNew.Instance.DisposeProgressbar();
                    Cursor = cursor;
                }
            }
            else return false;
        }

        /// <summary>
        /// Both closing buttons run the Speichern gate first; all other toolbar items go to the
        /// base handler.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == tsVorläufig)
            {
                if (Speichern())
                    VorlJahresabschluss();
            }
            else if (e.ClickedItem == tsEndgültig)
            {
                if (Speichern())
                    Jahresabschluss();
            }
            else base.OnToolstripItemClick(e);
        }

        /// <summary>
        /// Disposes designer components before the base form cleans up its own resources.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The preset year and month values are overwritten by MaskenLaden.
        /// gbDrucken, the cbIst, cbKST and cbKTR check boxes, and labels 3, 37 and 38 are created
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JahresabschlussFormular));
            this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tpJahr = new System.Windows.Forms.TabPage();
            this.gbDrucken = new System.Windows.Forms.GroupBox();
            this.cbSoll = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label36 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbBilanz = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbBWA = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbGuV = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.gbTest = new System.Windows.Forms.GroupBox();
            this.tbKassenbücherAll = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbKTR = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbKST = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbIst = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.tbAnzahlPerioden = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label38 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label37 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSitzUsr = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.tbSitzAll = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBelegeUsr = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.tbBelegeAll = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbKonto = new System.Windows.Forms.GroupBox();
            this.ucSaldenvortragKu = new FiBuModul.Sachkonto.SachKontoPicker();
            this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucSaldenvortragSK = new FiBuModul.Sachkonto.SachKontoPicker();
            this.ucSaldenvortragLi = new FiBuModul.Sachkonto.SachKontoPicker();
            this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbJahr = new System.Windows.Forms.GroupBox();
            this.ucAktPeriode = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBuchJahrBis = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.tbBuchMonatBis = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.tbBuchJahrVon = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.tbBuchMonatVon = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label46 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label45 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label44 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateEnde = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateBeginn = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tsVorläufig = new System.Windows.Forms.ToolStripButton();
            this.tsEndgültig = new System.Windows.Forms.ToolStripButton();
            this.tcFormular.SuspendLayout();
            this.tpJahr.SuspendLayout();
            this.gbDrucken.SuspendLayout();
            this.gbTest.SuspendLayout();
            this.gbKonto.SuspendLayout();
            this.gbJahr.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(221, 303);
            this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(682, 389);
            this.buErweitern.Size = new System.Drawing.Size(38, 25);
            this.buErweitern.Visible = false;
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(125, 303);
            this.buOK.Size = new System.Drawing.Size(86, 25);
            // 
            // tcFormular
            // 
            this.tcFormular.ControlGuid = new System.Guid("e98a0fce-3cdc-486e-ab8c-f74bccce1f30");
            this.tcFormular.Controls.Add(this.tpJahr);
            this.tcFormular.Location = new System.Drawing.Point(0, 56);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(720, 320);
            this.tcFormular.TabIndex = 0;
            // 
            // tpJahr
            // 
            this.tpJahr.Controls.Add(this.gbDrucken);
            this.tpJahr.Controls.Add(this.gbTest);
            this.tpJahr.Controls.Add(this.gbKonto);
            this.tpJahr.Controls.Add(this.gbJahr);
            this.tpJahr.Location = new System.Drawing.Point(4, 24);
            this.tpJahr.Name = "tpJahr";
            this.tpJahr.Size = new System.Drawing.Size(712, 292);
            this.tpJahr.TabIndex = 3;
            this.tpJahr.Text = "Geschäftsjahr";
            // 
            // gbDrucken
            // 
            this.gbDrucken.Controls.Add(this.cbSoll);
            this.gbDrucken.Controls.Add(this.label36);
            this.gbDrucken.Controls.Add(this.label11);
            this.gbDrucken.Controls.Add(this.label10);
            this.gbDrucken.Controls.Add(this.label9);
            this.gbDrucken.Controls.Add(this.cbBilanz);
            this.gbDrucken.Controls.Add(this.cbBWA);
            this.gbDrucken.Controls.Add(this.cbGuV);
            this.gbDrucken.Location = new System.Drawing.Point(368, 296);
            this.gbDrucken.Name = "gbDrucken";
            this.gbDrucken.Size = new System.Drawing.Size(336, 160);
            this.gbDrucken.TabIndex = 93;
            this.gbDrucken.TabStop = false;
            this.gbDrucken.Text = "Druckauswahl";
            this.gbDrucken.Visible = false;
            // 
            // cbSoll
            // 
            this.cbSoll.Location = new System.Drawing.Point(16, 128);
            this.cbSoll.Name = "cbSoll";
            this.cbSoll.Size = new System.Drawing.Size(16, 21);
            this.cbSoll.TabIndex = 88;
            // 
            // label36
            // 
            this.label36.Location = new System.Drawing.Point(40, 128);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(220, 21);
            this.label36.TabIndex = 87;
            this.label36.Text = "Jahresumsatzsteuervoranmeldung";
            this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(40, 96);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(216, 21);
            this.label11.TabIndex = 86;
            this.label11.Text = "Bilanz";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(40, 64);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(216, 21);
            this.label10.TabIndex = 85;
            this.label10.Text = "Betriebswirtschaftliche Auswertung";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(40, 32);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(216, 21);
            this.label9.TabIndex = 84;
            this.label9.Text = "Gewinn- und Verlustrechnung";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbBilanz
            // 
            this.cbBilanz.Location = new System.Drawing.Point(16, 96);
            this.cbBilanz.Name = "cbBilanz";
            this.cbBilanz.Size = new System.Drawing.Size(19, 16);
            this.cbBilanz.TabIndex = 83;
            // 
            // cbBWA
            // 
            this.cbBWA.Location = new System.Drawing.Point(16, 64);
            this.cbBWA.Name = "cbBWA";
            this.cbBWA.Size = new System.Drawing.Size(19, 16);
            this.cbBWA.TabIndex = 82;
            // 
            // cbGuV
            // 
            this.cbGuV.Location = new System.Drawing.Point(16, 32);
            this.cbGuV.Name = "cbGuV";
            this.cbGuV.Size = new System.Drawing.Size(19, 16);
            this.cbGuV.TabIndex = 81;
            // 
            // gbTest
            // 
            this.gbTest.Controls.Add(this.tbKassenbücherAll);
            this.gbTest.Controls.Add(this.label7);
            this.gbTest.Controls.Add(this.cbKTR);
            this.gbTest.Controls.Add(this.cbKST);
            this.gbTest.Controls.Add(this.cbIst);
            this.gbTest.Controls.Add(this.tbAnzahlPerioden);
            this.gbTest.Controls.Add(this.label8);
            this.gbTest.Controls.Add(this.label38);
            this.gbTest.Controls.Add(this.label37);
            this.gbTest.Controls.Add(this.label3);
            this.gbTest.Controls.Add(this.label2);
            this.gbTest.Controls.Add(this.label6);
            this.gbTest.Controls.Add(this.tbSitzUsr);
            this.gbTest.Controls.Add(this.tbSitzAll);
            this.gbTest.Controls.Add(this.label4);
            this.gbTest.Controls.Add(this.tbBelegeUsr);
            this.gbTest.Controls.Add(this.tbBelegeAll);
            this.gbTest.Controls.Add(this.label1);
            this.gbTest.Location = new System.Drawing.Point(398, 128);
            this.gbTest.Name = "gbTest";
            this.gbTest.Size = new System.Drawing.Size(314, 160);
            this.gbTest.TabIndex = 91;
            this.gbTest.TabStop = false;
            this.gbTest.Text = "Checkliste";
            // 
            // tbKassenbücherAll
            // 
            this.tbKassenbücherAll.BackColor = System.Drawing.SystemColors.Window;
            this.tbKassenbücherAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKassenbücherAll.Location = new System.Drawing.Point(240, 64);
            this.tbKassenbücherAll.MaxLength = 11;
            this.tbKassenbücherAll.Name = "tbKassenbücherAll";
            this.tbKassenbücherAll.Size = new System.Drawing.Size(66, 21);
            this.tbKassenbücherAll.TabIndex = 91;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(10, 64);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(224, 21);
            this.label7.TabIndex = 90;
            this.label7.Text = "Offene Kassenblätter";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbKTR
            // 
            this.cbKTR.Location = new System.Drawing.Point(384, 80);
            this.cbKTR.Name = "cbKTR";
            this.cbKTR.Size = new System.Drawing.Size(16, 26);
            this.cbKTR.TabIndex = 89;
            this.cbKTR.Visible = false;
            // 
            // cbKST
            // 
            this.cbKST.Location = new System.Drawing.Point(384, 56);
            this.cbKST.Name = "cbKST";
            this.cbKST.Size = new System.Drawing.Size(19, 25);
            this.cbKST.TabIndex = 88;
            this.cbKST.Visible = false;
            // 
            // cbIst
            // 
            this.cbIst.Location = new System.Drawing.Point(384, 32);
            this.cbIst.Name = "cbIst";
            this.cbIst.Size = new System.Drawing.Size(16, 21);
            this.cbIst.TabIndex = 87;
            this.cbIst.Visible = false;
            // 
            // tbAnzahlPerioden
            // 
            this.tbAnzahlPerioden.BackColor = System.Drawing.SystemColors.Window;
            this.tbAnzahlPerioden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAnzahlPerioden.Location = new System.Drawing.Point(240, 32);
            this.tbAnzahlPerioden.MaxLength = 11;
            this.tbAnzahlPerioden.Name = "tbAnzahlPerioden";
            this.tbAnzahlPerioden.Size = new System.Drawing.Size(66, 21);
            this.tbAnzahlPerioden.TabIndex = 86;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(10, 31);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(224, 21);
            this.label8.TabIndex = 85;
            this.label8.Text = "Offene Buchungsperioden";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label38
            // 
            this.label38.Location = new System.Drawing.Point(416, 80);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(232, 21);
            this.label38.TabIndex = 84;
            this.label38.Text = "Arbeitszeiterfassung für Mitarbeiter";
            this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label38.Visible = false;
            // 
            // label37
            // 
            this.label37.Location = new System.Drawing.Point(416, 56);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(160, 21);
            this.label37.TabIndex = 83;
            this.label37.Text = "Datensicherung";
            this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label37.Visible = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(416, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(256, 21);
            this.label3.TabIndex = 77;
            this.label3.Text = "Buchung der automatischen Zahlungen ";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label3.Visible = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(416, 144);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(130, 21);
            this.label2.TabIndex = 76;
            this.label2.Text = "von anderen Benutzer";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(416, 112);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(130, 21);
            this.label6.TabIndex = 75;
            this.label6.Text = "von anderen Benutzer";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSitzUsr
            // 
            this.tbSitzUsr.BackColor = System.Drawing.SystemColors.Window;
            this.tbSitzUsr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSitzUsr.Location = new System.Drawing.Point(624, 144);
            this.tbSitzUsr.MaxLength = 11;
            this.tbSitzUsr.Name = "tbSitzUsr";
            this.tbSitzUsr.Size = new System.Drawing.Size(66, 21);
            this.tbSitzUsr.TabIndex = 74;
            // 
            // tbSitzAll
            // 
            this.tbSitzAll.BackColor = System.Drawing.SystemColors.Window;
            this.tbSitzAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSitzAll.Location = new System.Drawing.Point(240, 128);
            this.tbSitzAll.MaxLength = 11;
            this.tbSitzAll.Name = "tbSitzAll";
            this.tbSitzAll.Size = new System.Drawing.Size(66, 21);
            this.tbSitzAll.TabIndex = 73;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(10, 128);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(224, 21);
            this.label4.TabIndex = 72;
            this.label4.Text = "Offene Sitzungen";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBelegeUsr
            // 
            this.tbBelegeUsr.BackColor = System.Drawing.SystemColors.Window;
            this.tbBelegeUsr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBelegeUsr.Location = new System.Drawing.Point(624, 112);
            this.tbBelegeUsr.MaxLength = 11;
            this.tbBelegeUsr.Name = "tbBelegeUsr";
            this.tbBelegeUsr.Size = new System.Drawing.Size(66, 21);
            this.tbBelegeUsr.TabIndex = 71;
            // 
            // tbBelegeAll
            // 
            this.tbBelegeAll.BackColor = System.Drawing.SystemColors.Window;
            this.tbBelegeAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBelegeAll.Location = new System.Drawing.Point(240, 96);
            this.tbBelegeAll.MaxLength = 11;
            this.tbBelegeAll.Name = "tbBelegeAll";
            this.tbBelegeAll.Size = new System.Drawing.Size(66, 21);
            this.tbBelegeAll.TabIndex = 70;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 95);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(224, 21);
            this.label1.TabIndex = 69;
            this.label1.Text = "Ungebuchte Belege";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbKonto
            // 
            this.gbKonto.Controls.Add(this.ucSaldenvortragKu);
            this.gbKonto.Controls.Add(this.label22);
            this.gbKonto.Controls.Add(this.ucSaldenvortragSK);
            this.gbKonto.Controls.Add(this.ucSaldenvortragLi);
            this.gbKonto.Controls.Add(this.label21);
            this.gbKonto.Controls.Add(this.label15);
            this.gbKonto.Location = new System.Drawing.Point(0, 128);
            this.gbKonto.Name = "gbKonto";
            this.gbKonto.Size = new System.Drawing.Size(392, 160);
            this.gbKonto.TabIndex = 90;
            this.gbKonto.TabStop = false;
            this.gbKonto.Text = "Saldenvortragskonten";
            // 
            // ucSaldenvortragKu
            // 
            this.ucSaldenvortragKu.BezeichnungVisible = false;
            this.ucSaldenvortragKu.Location = new System.Drawing.Point(162, 96);
            this.ucSaldenvortragKu.Name = "ucSaldenvortragKu";
            this.ucSaldenvortragKu.Size = new System.Drawing.Size(224, 21);
            this.ucSaldenvortragKu.TabIndex = 91;
            this.ucSaldenvortragKu.TextBoxVisible = false;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(8, 96);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(148, 21);
            this.label22.TabIndex = 92;
            this.label22.Text = "Kundenkonto";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucSaldenvortragSK
            // 
            this.ucSaldenvortragSK.BezeichnungVisible = false;
            this.ucSaldenvortragSK.Location = new System.Drawing.Point(162, 32);
            this.ucSaldenvortragSK.Name = "ucSaldenvortragSK";
            this.ucSaldenvortragSK.Size = new System.Drawing.Size(224, 21);
            this.ucSaldenvortragSK.TabIndex = 87;
            this.ucSaldenvortragSK.TextBoxVisible = false;
            // 
            // ucSaldenvortragLi
            // 
            this.ucSaldenvortragLi.BezeichnungVisible = false;
            this.ucSaldenvortragLi.Location = new System.Drawing.Point(162, 64);
            this.ucSaldenvortragLi.Name = "ucSaldenvortragLi";
            this.ucSaldenvortragLi.Size = new System.Drawing.Size(224, 21);
            this.ucSaldenvortragLi.TabIndex = 88;
            this.ucSaldenvortragLi.TextBoxVisible = false;
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(8, 64);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(148, 21);
            this.label21.TabIndex = 90;
            this.label21.Text = "Lieferantenkonto";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(8, 32);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(148, 21);
            this.label15.TabIndex = 89;
            this.label15.Text = "Sachkonto";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbJahr
            // 
            this.gbJahr.Controls.Add(this.ucAktPeriode);
            this.gbJahr.Controls.Add(this.label20);
            this.gbJahr.Controls.Add(this.tbBuchJahrBis);
            this.gbJahr.Controls.Add(this.tbBuchMonatBis);
            this.gbJahr.Controls.Add(this.tbBuchJahrVon);
            this.gbJahr.Controls.Add(this.tbBuchMonatVon);
            this.gbJahr.Controls.Add(this.label46);
            this.gbJahr.Controls.Add(this.label45);
            this.gbJahr.Controls.Add(this.label44);
            this.gbJahr.Controls.Add(this.dateEnde);
            this.gbJahr.Controls.Add(this.dateBeginn);
            this.gbJahr.Controls.Add(this.label5);
            this.gbJahr.Location = new System.Drawing.Point(0, 0);
            this.gbJahr.Name = "gbJahr";
            this.gbJahr.Size = new System.Drawing.Size(712, 128);
            this.gbJahr.TabIndex = 0;
            this.gbJahr.TabStop = false;
            // 
            // ucAktPeriode
            // 
            this.ucAktPeriode.BuchPeriode = null;
            this.ucAktPeriode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucAktPeriode.Location = new System.Drawing.Point(215, 32);
            this.ucAktPeriode.Name = "ucAktPeriode";
            this.ucAktPeriode.PeriodeID = 0;
            this.ucAktPeriode.Protected = false;
            this.ucAktPeriode.Size = new System.Drawing.Size(335, 24);
            this.ucAktPeriode.TabIndex = 90;
            // 
            // label20
            // 
            this.label20.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label20.Location = new System.Drawing.Point(8, 32);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(203, 24);
            this.label20.TabIndex = 89;
            this.label20.Text = "Aktuelle Buchungsperiode";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBuchJahrBis
            // 
            this.tbBuchJahrBis.BackColor = System.Drawing.SystemColors.Window;
            this.tbBuchJahrBis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBuchJahrBis.Location = new System.Drawing.Point(623, 96);
            this.tbBuchJahrBis.MaxLength = 11;
            this.tbBuchJahrBis.Name = "tbBuchJahrBis";
            this.tbBuchJahrBis.Size = new System.Drawing.Size(48, 21);
            this.tbBuchJahrBis.TabIndex = 74;
            this.tbBuchJahrBis.Value = 2003;
            // 
            // tbBuchMonatBis
            // 
            this.tbBuchMonatBis.BackColor = System.Drawing.SystemColors.Window;
            this.tbBuchMonatBis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBuchMonatBis.Location = new System.Drawing.Point(594, 96);
            this.tbBuchMonatBis.MaxLength = 11;
            this.tbBuchMonatBis.Name = "tbBuchMonatBis";
            this.tbBuchMonatBis.Size = new System.Drawing.Size(29, 21);
            this.tbBuchMonatBis.TabIndex = 73;
            this.tbBuchMonatBis.Value = 12;
            // 
            // tbBuchJahrVon
            // 
            this.tbBuchJahrVon.BackColor = System.Drawing.SystemColors.Window;
            this.tbBuchJahrVon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBuchJahrVon.Location = new System.Drawing.Point(623, 64);
            this.tbBuchJahrVon.MaxLength = 11;
            this.tbBuchJahrVon.Name = "tbBuchJahrVon";
            this.tbBuchJahrVon.Size = new System.Drawing.Size(48, 21);
            this.tbBuchJahrVon.TabIndex = 72;
            this.tbBuchJahrVon.Value = 2003;
            // 
            // tbBuchMonatVon
            // 
            this.tbBuchMonatVon.BackColor = System.Drawing.SystemColors.Window;
            this.tbBuchMonatVon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBuchMonatVon.Location = new System.Drawing.Point(594, 64);
            this.tbBuchMonatVon.MaxLength = 11;
            this.tbBuchMonatVon.Name = "tbBuchMonatVon";
            this.tbBuchMonatVon.Size = new System.Drawing.Size(29, 21);
            this.tbBuchMonatVon.TabIndex = 71;
            this.tbBuchMonatVon.Value = 12;
            // 
            // label46
            // 
            this.label46.Location = new System.Drawing.Point(505, 96);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(77, 21);
            this.label46.TabIndex = 70;
            this.label46.Text = " bis ";
            this.label46.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label45
            // 
            this.label45.Location = new System.Drawing.Point(411, 64);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(171, 21);
            this.label45.TabIndex = 69;
            this.label45.Text = "Buchungsperiode  von";
            this.label45.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label44
            // 
            this.label44.Location = new System.Drawing.Point(8, 96);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(197, 21);
            this.label44.TabIndex = 68;
            this.label44.Text = "Ende des Geschäftsjahres";
            this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateEnde
            // 
            this.dateEnde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateEnde.Location = new System.Drawing.Point(215, 96);
            this.dateEnde.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateEnde.MinDate = new System.DateTime(1, 12, 1, 0, 0, 0, 0);
            this.dateEnde.Name = "dateEnde";
            this.dateEnde.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.dateEnde.Size = new System.Drawing.Size(88, 21);
            this.dateEnde.TabIndex = 67;
            this.dateEnde.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateEnde.Uhrzeitmöglich = false;
            // 
            // dateBeginn
            // 
            this.dateBeginn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBeginn.Location = new System.Drawing.Point(215, 64);
            this.dateBeginn.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBeginn.MinDate = new System.DateTime(1, 12, 1, 0, 0, 0, 0);
            this.dateBeginn.Name = "dateBeginn";
            this.dateBeginn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.dateBeginn.Size = new System.Drawing.Size(88, 21);
            this.dateBeginn.TabIndex = 65;
            this.dateBeginn.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateBeginn.Uhrzeitmöglich = false;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 65);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(195, 21);
            this.label5.TabIndex = 66;
            this.label5.Text = "Beginn des Geschäftsjahres";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tsVorläufig
            // 
            this.tsVorläufig.AutoSize = false;
            this.tsVorläufig.Image = ((System.Drawing.Image)(resources.GetObject("tsVorläufig.Image")));
            this.tsVorläufig.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsVorläufig.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsVorläufig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsVorläufig.Name = "tsVorläufig";
            this.tsVorläufig.Size = new System.Drawing.Size(70, 36);
            this.tsVorläufig.Text = "Vorläufig";
            this.tsVorläufig.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsVorläufig.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsVorläufig.ToolTipText = "F2 - Vorläufiger Jahresabschluss";
            // 
            // tsEndgültig
            // 
            this.tsEndgültig.AutoSize = false;
            this.tsEndgültig.Image = ((System.Drawing.Image)(resources.GetObject("tsEndgültig.Image")));
            this.tsEndgültig.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsEndgültig.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsEndgültig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsEndgültig.Name = "tsEndgültig";
            this.tsEndgültig.Size = new System.Drawing.Size(70, 36);
            this.tsEndgültig.Text = "Endgültig";
            this.tsEndgültig.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsEndgültig.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsEndgültig.ToolTipText = "F2 - Endgültiger Jahresabschluss";
            // 
            // JahresabschlussFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(720, 381);
            this.Controls.Add(this.tcFormular);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "JahresabschlussFormular";
            this.Text = "Jahresabschluss";
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.tcFormular.ResumeLayout(false);
            this.tpJahr.ResumeLayout(false);
            this.gbDrucken.ResumeLayout(false);
            this.gbTest.ResumeLayout(false);
            this.gbTest.PerformLayout();
            this.gbKonto.ResumeLayout(false);
            this.gbJahr.ResumeLayout(false);
            this.gbJahr.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
