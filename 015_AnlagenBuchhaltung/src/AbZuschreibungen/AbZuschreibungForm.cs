/*
 * Shows a dialog for entering one write-down or write-up of a fixed asset and writes the input
 * back into the AbZuschreibung object it was given. The constructor fills both choice lists, loads
 * the asset's data into a read-only upper group and the entry's data into the editable lower
 * group. When the dialog closes with OK, OnClosing calls Speichern, which checks the lower group,
 * turns the entered value into both an amount and a percentage of the acquisition cost, and saves
 * the entry. A failed save keeps the dialog open, and entries that are not new leave edit mode
 * once the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace AnlagenBuchhaltung.AbZuschreibungen
{
    public class AbZuschreibungForm : ZephirDialog
    {
        /// <summary>
        /// Asset the entry belongs to; its acquisition cost is the base for every
        /// amount-to-percentage conversion in Speichern.
        /// </summary>
        private AnlagenGüter.Anlagengut aktAnlagengut;

        private DB_Connection dbConn;
        /// <summary>
        /// Entry being edited; the same object passed to the constructor, changed in place and
        /// saved by Speichern.
        /// </summary>
        private AbZuschreibung aktAbZuschreibung;
        private FiBuModul.Sachkonto.SachKontoPicker sachKontoPicker4;
        private GroupBox gbAbschr;
        private FiBuModul.Sachkonto.SachKontoPicker sachKontoPicker3;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBetragProzent;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobBetragProzent;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAfa;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAbZuschrKto;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAnlagenkto;
        private WindowsControlLibrary.BaseControls.ZephirLabel laGrund;
        private WindowsControlLibrary.BaseControls.ZephirRichTextBox riGrund;
        private GroupBox gbAnlagegut;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox tbAK;
        internal WindowsControlLibrary.BaseControls.ZephirDatePicker dateKaufd;
        private WindowsControlLibrary.BaseControls.ZephirLabel laKaufd;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAK;
        private WindowsControlLibrary.BaseControls.ZephirLabel laBezeichnung;
        private WindowsControlLibrary.BaseControls.ZephirLabel laInventarNr;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbInventarNr;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBegonnen;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateFertiggestellt;
        private WindowsControlLibrary.BaseControls.ZephirLabel laBegonnen;
        private WindowsControlLibrary.BaseControls.ZephirLabel laFertiggestellt;
        public WindowsControlLibrary.BaseControls.ZephirDatePicker dateAbschrDatum;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAbschrDatum;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobArt;
        private WindowsControlLibrary.BaseControls.ZephirLabel laArt;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The caller supplies both the asset and the entry; neither is created here.
        /// </summary>
        public AbZuschreibungForm(AnlagenGüter.Anlagengut A, AbZuschreibung Abzuschreibung)
        {
            //
            // Erforderlich für die Unterstützung des Windows Form-Designers
            //
            InitializeComponent();

            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
            {
                return; // Die Im Designer hinzugefügten Controls können angezeigt werden
            }

            // When there is no current user, none of these fields are set and neither MaskenLaden
            // nor Bearbeiten runs.
            aktAbZuschreibung = Abzuschreibung;
            aktAnlagengut = A;
            dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;

            tbAK.Protected = true;
            tbBezeichnung.Protected = true;
            tbInventarNr.Protected = true;
            dateKaufd.Protected = true;
            dateBegonnen.Protected = true;
            dateFertiggestellt.Protected = true;

            // The lists must be filled before MaskenLaden, because it selects items from them.
            cobBetragProzent.Items.AddRange(AnlagenGüter.Abschrsatz.GetValues());
            cobArt.Items.AddRange(AnlagenGüter.AbZuschreibungsArt.GetValues());

            ZephirDialogHelper.SetEditable(gbAnlagegut, false);
            MaskenLaden();
            Bearbeiten();
        }

        #region Properties

        /// <summary>
        /// Returns the entry object passed to the constructor, which holds the edited values once
        /// the dialog has closed with a successful save.
        /// </summary>
        public AbZuschreibung AktAbZuschreibung
        {
            get { return aktAbZuschreibung; }
        }

        #endregion Properties

        /// <summary>
        /// Unlocks the whole dialog, then locks the asset group again, so that only the entry
        /// fields stay editable; reloads the fields when the entry reports edit mode, so the
        /// constructor may load them twice.
        /// </summary>
        public void Bearbeiten()
        {
            ZephirDialogHelper.SetEditable(this, true);
            ZephirDialogHelper.SetEditable(gbAnlagegut, false);
            if (aktAbZuschreibung.QueryEditmode())
            {
                //editieren der Daten
                MaskenLaden();
            }
        }

        /// <summary>
        /// Copies the asset and entry values into the controls; does nothing when there is no
        /// entry.
        /// </summary>
        public void MaskenLaden()
        {
            if (aktAbZuschreibung != null)
            {
                // Every load starts from the amount mode and the unplanned type; for an entry that
                // is not new, the type is replaced further down by the stored one.
                cobBetragProzent.SelectedItem =
                    AnlagenGüter.Abschrsatz.Betrag;
                cobArt.SelectedItem =
                    AnlagenGüter.AbZuschreibungsArt.Außerplanmäßig;
                // The acquisition-cost field shows Anschaffungskosten only when Einkaufspreis is
                // not zero, and shows 0 otherwise.
                if (aktAnlagengut.Einkaufspreis != 0)
                {
                    tbAK.Value = aktAnlagengut.Anschaffungskosten;
                }
                else
                {
                    tbAK.Value = 0;
                }

                if (aktAnlagengut.DateKaufdatum != null)
                {
                    dateKaufd.ZephirValue = aktAnlagengut.DateKaufdatum;
                }
                // The mode is found by comparing the shown text with the translated word, so the
                // value box gets the stored amount in amount mode and the stored percentage
                // otherwise.
                if (cobBetragProzent.Text
                    == Sprachtools.Translate("Betrag"))
                {
                    tbBetragProzent.Value = aktAbZuschreibung.AbZuschrBetrag;
                }
                else
                {
                    tbBetragProzent.Value = aktAbZuschreibung.AbZuschrSatz;
                }

                if (!aktAbZuschreibung.IsNew)
                {
                    if (aktAbZuschreibung.AbZuschrArt.Bezeichnung
                        == Sprachtools.Translate("planmäßige Abschreibung"))
                    {
                        cobArt.SelectedItem = aktAbZuschreibung.AbZuschrArt;
                    }
                    else if (aktAbZuschreibung.AbZuschrArt.Bezeichnung
                        == Sprachtools.Translate("Zuschreibung"))
                    {
                        cobArt.SelectedItem = aktAbZuschreibung.AbZuschrArt;
                    }
                    else
                    {
                        cobArt.SelectedItem = aktAbZuschreibung.AbZuschrArt;
                    }
                }
                dateAbschrDatum.ZephirValue =
                    aktAbZuschreibung.dateAbZuschr;
                riGrund.Text =
                    aktAbZuschreibung.AbZuschrGrund;
                tbInventarNr.Text = aktAnlagengut.InventarNr;
                tbBezeichnung.Text = aktAnlagengut.Bezeichnung;
                dateBegonnen.ZephirValue = aktAnlagengut.DateBaubeginn;
                dateFertiggestellt.ZephirValue =
                    aktAnlagengut.DateBauende;
                // Puts the cursor in the value box, which is the first field the user normally
                // changes.
                tbBetragProzent.Focus();
            }
        }

        /// <summary>
        /// Writes the controls back into the entry and saves it; returns false when there is no
        /// entry, a control in the entry group fails validation, or saving throws an
        /// ApplicationException. Other exception types are not caught here.
        /// </summary>
        protected bool Speichern()
        {
            if (aktAbZuschreibung == null ||
                    !ZephirDialogHelper.ValidateAllControls(gbAbschr))
            {
                return false;
            }

            // The date is corrected for the selected type before anything else reads it, and the
            // corrected date is shown in the picker and later stored.
            dateAbschrDatum.ZephirValue
                = AbZuschreibung.DatumsKorrektur((AnlagenGüter.AbZuschreibungsArt)cobArt.SelectedItem, dateAbschrDatum.ZephirValue);

            Abschreibungsplan.AbschreibungsplanListe AfaPl
                = new Abschreibungsplan.AbschreibungsplanListe(aktAnlagengut, Abschreibungsplan.PeriodenTyp.Monatlich);
            decimal Buchwert = aktAnlagengut.Anschaffungskosten;

            AnlagenGüter.Abschrsatz NeuerSatz
                = (AnlagenGüter.Abschrsatz)cobBetragProzent.SelectedItem;
            decimal NeuerBetrag;
            decimal NeuerSatzAlsProzent;
            NeuerBetrag = 0m;
            NeuerSatzAlsProzent = 0m;

            try
            {
                if (aktAbZuschreibung != null)
                {
                    aktAbZuschreibung.AbZuschrArt = (AnlagenGüter.AbZuschreibungsArt)cobArt.SelectedItem;
                    // Both values are kept in step. With acquisition cost 12000 and 5 entered as a
                    // percentage, the amount is 12000 * 5 / 100 = 600. With 600 entered as an
                    // amount, the percentage is 600 * 100 / 12000 = 5.
                    if (NeuerSatz == AnlagenGüter.Abschrsatz.Prozent)
                    {
                        NeuerSatzAlsProzent = tbBetragProzent.Value;
                        NeuerBetrag = aktAnlagengut.Anschaffungskosten
                            * NeuerSatzAlsProzent / 100;
                    }
                    else
                    {
                        NeuerBetrag = tbBetragProzent.Value;
                        // The division is skipped at acquisition cost 0, so the percentage stays 0
                        // instead of throwing a division by zero.
                        if (aktAnlagengut.Anschaffungskosten != 0)
                        {
                            NeuerSatzAlsProzent = NeuerBetrag
                                * 100 / aktAnlagengut.Anschaffungskosten;
                        }
                    }
                    if (dateAbschrDatum.ZephirValue != null)
                    {
                        foreach (Abschreibungsplan.AbschreibungsPeriode ap
                            in AfaPl.AbschreibungsPerioden)
                        {
                            if (ap.Jahr < dateAbschrDatum.ZephirValue.Date.Year
                                || (ap.Jahr == dateAbschrDatum.ZephirValue.Date.Year
                                    && ap.Monat <= dateAbschrDatum.ZephirValue.Date.Month))
                            {
                                // Alle bisher vorgesehenen (Außerplanmäßigen) Abschreibungen hinzurechnen
                                Buchwert += ap.Zuschreibungen;
                                Buchwert -= ap.Abschreibungsbetrag;
                                Buchwert -= ap.Sonderabschreibungen;
                                Buchwert -= ap.AußerplanmäßgigeAbschreibungen;
                            }

                            if (ap.Zeitgleich(aktAnlagengut.EndeAbschreibung)
                                && dateAbschrDatum.ZephirValue.Date.Year
                                    == aktAnlagengut.EndeAbschreibung.Year
                                && dateAbschrDatum.ZephirValue.Date.Month
                                    == aktAnlagengut.EndeAbschreibung.Month)
                            {
                                Buchwert -= ap.Zuschreibungen;
                                Buchwert += ap.Abschreibungsbetrag;
                                Buchwert += ap.Sonderabschreibungen;
                                Buchwert += ap.AußerplanmäßgigeAbschreibungen;
                            }
                        }
                    }

                    // For a scrapping, the rate and amount of the entry are not changed here; the
                    // user only gets a notice if a non-zero value was entered.
                    if (aktAbZuschreibung.AbZuschrArt != AnlagenGüter.AbZuschreibungsArt.Verschrottung)
                    {
                        if ((AnlagenGüter.Abschrsatz)cobBetragProzent.SelectedItem
                            == AnlagenGüter.Abschrsatz.Betrag)
                        {
                            // The value box is rewritten in the selected mode, so the user sees
                            // the value that was stored.
                            tbBetragProzent.Value = NeuerBetrag;
                            aktAbZuschreibung.AbZuschrSatz = NeuerSatzAlsProzent;
                            aktAbZuschreibung.AbZuschrBetrag = NeuerBetrag;
                        }
                        else
                        {
                            tbBetragProzent.Value = NeuerSatzAlsProzent;
                            aktAbZuschreibung.AbZuschrSatz = NeuerSatzAlsProzent;
                            aktAbZuschreibung.AbZuschrBetrag = NeuerBetrag;
                        }
                    }
                    else if (tbBetragProzent.Value != 0)
                    {
                        MessageBox.Show(this,
                            Sprachtools.Translate("Bei einer Verschrottung beträgt der Wert automatisch 0."),
                            Sprachtools.S_Achtung,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    // Date and reason are stored for every type, including scrapping.
                    aktAbZuschreibung.dateAbZuschr = dateAbschrDatum.ZephirValue;
                    aktAbZuschreibung.AbZuschrGrund = riGrund.Text;
                }
                aktAbZuschreibung.Save();
            }
            catch (ApplicationException exp)
            {
                // The error is reported to the user, and false keeps the dialog open.
                ZephirEvents.Notification(exp);
                return false;
            }
            return true;
        }

        #region "Dispose" methods

        /// <summary>
        /// Saving happens only when the dialog is closed with OK. A failed save resets the result
        /// to Cancel and cancels the close, so the user can correct the input.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (DialogResult == DialogResult.OK && !Speichern())
            {// Falsche Eingabe
                this.DialogResult = DialogResult.Cancel;
                e.Cancel = true;
                return;
            }

            // Only entries that are not new leave edit mode here, and this also runs when the
            // dialog is closed without saving.
            if (aktAbZuschreibung != null && !aktAbZuschreibung.IsNew)
            {
                aktAbZuschreibung.LeaveEditmode();
            }
        }

        /// <summary>
        /// Bereinigen, alle verwendeten Ressourcen
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released when called from Dispose; the base class
            // releases the rest.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion "Dispose" methods

        #region Designer generated code

        /// <summary>
        /// Builds the layout. buttonPanel, buOK and buAbbrechen are not declared in this class, so
        /// they come from the base dialog. gbAnlagegut is docked to the top for the asset's
        /// read-only data. gbAbschr holds the entry fields that Speichern validates. The
        /// SetChildIndex calls at the end fix the z-order that docking depends on.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbAbschr = new System.Windows.Forms.GroupBox();
            this.laArt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.dateAbschrDatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.laAbschrDatum = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.sachKontoPicker4 = new FiBuModul.Sachkonto.SachKontoPicker();
            this.sachKontoPicker3 = new FiBuModul.Sachkonto.SachKontoPicker();
            this.tbBetragProzent = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.cobBetragProzent = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.laAfa = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laAbZuschrKto = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laAnlagenkto = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.riGrund = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.laGrund = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbAnlagegut = new System.Windows.Forms.GroupBox();
            this.dateBegonnen = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateFertiggestellt = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.laBegonnen = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laFertiggestellt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laBezeichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laInventarNr = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbInventarNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbAK = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dateKaufd = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.laKaufd = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laAK = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buttonPanel.SuspendLayout();
            this.gbAbschr.SuspendLayout();
            this.gbAnlagegut.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(588, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(500, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 327);
            this.buttonPanel.Size = new System.Drawing.Size(674, 40);
            // 
            // gbAbschr
            // 
            this.gbAbschr.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAbschr.Controls.Add(this.laArt);
            this.gbAbschr.Controls.Add(this.cobArt);
            this.gbAbschr.Controls.Add(this.dateAbschrDatum);
            this.gbAbschr.Controls.Add(this.laAbschrDatum);
            this.gbAbschr.Controls.Add(this.sachKontoPicker4);
            this.gbAbschr.Controls.Add(this.sachKontoPicker3);
            this.gbAbschr.Controls.Add(this.tbBetragProzent);
            this.gbAbschr.Controls.Add(this.cobBetragProzent);
            this.gbAbschr.Controls.Add(this.laAfa);
            this.gbAbschr.Controls.Add(this.laAbZuschrKto);
            this.gbAbschr.Controls.Add(this.laAnlagenkto);
            this.gbAbschr.Controls.Add(this.riGrund);
            this.gbAbschr.Controls.Add(this.laGrund);
            this.gbAbschr.Location = new System.Drawing.Point(0, 120);
            this.gbAbschr.Name = "gbAbschr";
            this.gbAbschr.Size = new System.Drawing.Size(672, 208);
            this.gbAbschr.TabIndex = 2;
            this.gbAbschr.TabStop = false;
            this.gbAbschr.Text = "Abschreibung / Zuschreibung";
            // 
            // laArt
            // 
            this.laArt.Location = new System.Drawing.Point(8, 64);
            this.laArt.Name = "laArt";
            this.laArt.Size = new System.Drawing.Size(100, 23);
            this.laArt.TabIndex = 57;
            this.laArt.Text = "Art";
            this.laArt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobArt
            // 
            this.cobArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobArt.Location = new System.Drawing.Point(156, 64);
            this.cobArt.Name = "cobArt";
            this.cobArt.SelectedID = 0;
            this.cobArt.Size = new System.Drawing.Size(248, 23);
            this.cobArt.TabIndex = 56;
            // 
            // dateAbschrDatum
            // 
            this.dateAbschrDatum.AllowEmpty = false;
            this.dateAbschrDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateAbschrDatum.Location = new System.Drawing.Point(568, 32);
            this.dateAbschrDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateAbschrDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateAbschrDatum.Name = "dateAbschrDatum";
            this.dateAbschrDatum.Size = new System.Drawing.Size(88, 21);
            this.dateAbschrDatum.TabIndex = 54;
            this.dateAbschrDatum.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateAbschrDatum.Uhrzeitmöglich = false;
            // 
            // laAbschrDatum
            // 
            this.laAbschrDatum.Location = new System.Drawing.Point(432, 26);
            this.laAbschrDatum.Name = "laAbschrDatum";
            this.laAbschrDatum.Size = new System.Drawing.Size(133, 32);
            this.laAbschrDatum.TabIndex = 55;
            this.laAbschrDatum.Text = "Datum der\rAb- / Zuschreibung";
            this.laAbschrDatum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // sachKontoPicker4
            // 
            this.sachKontoPicker4.BezeichnungVisible = false;
            this.sachKontoPicker4.Location = new System.Drawing.Point(173, 396);
            this.sachKontoPicker4.Name = "sachKontoPicker4";
            this.sachKontoPicker4.Size = new System.Drawing.Size(384, 22);
            this.sachKontoPicker4.TabIndex = 53;
            this.sachKontoPicker4.TextBoxVisible = false;
            // 
            // sachKontoPicker3
            // 
            this.sachKontoPicker3.BezeichnungVisible = false;
            this.sachKontoPicker3.Location = new System.Drawing.Point(173, 362);
            this.sachKontoPicker3.Name = "sachKontoPicker3";
            this.sachKontoPicker3.Size = new System.Drawing.Size(384, 21);
            this.sachKontoPicker3.TabIndex = 52;
            this.sachKontoPicker3.TextBoxVisible = false;
            // 
            // tbBetragProzent
            // 
            this.tbBetragProzent.BackColor = System.Drawing.SystemColors.Window;
            this.tbBetragProzent.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBetragProzent.Location = new System.Drawing.Point(156, 32);
            this.tbBetragProzent.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbBetragProzent.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbBetragProzent.Name = "tbBetragProzent";
            this.tbBetragProzent.Size = new System.Drawing.Size(112, 21);
            this.tbBetragProzent.TabIndex = 46;
            this.tbBetragProzent.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // cobBetragProzent
            // 
            this.cobBetragProzent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobBetragProzent.Location = new System.Drawing.Point(276, 32);
            this.cobBetragProzent.Name = "cobBetragProzent";
            this.cobBetragProzent.SelectedID = 0;
            this.cobBetragProzent.Size = new System.Drawing.Size(128, 23);
            this.cobBetragProzent.Sorted = true;
            this.cobBetragProzent.TabIndex = 47;
            // 
            // laAfa
            // 
            this.laAfa.Location = new System.Drawing.Point(8, 32);
            this.laAfa.Name = "laAfa";
            this.laAfa.Size = new System.Drawing.Size(135, 21);
            this.laAfa.TabIndex = 2;
            this.laAfa.Text = "Ab-/Zuschreibung";
            this.laAfa.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laAbZuschrKto
            // 
            this.laAbZuschrKto.Location = new System.Drawing.Point(19, 396);
            this.laAbZuschrKto.Name = "laAbZuschrKto";
            this.laAbZuschrKto.Size = new System.Drawing.Size(135, 26);
            this.laAbZuschrKto.TabIndex = 11;
            this.laAbZuschrKto.Text = "Ab-/Zuschreibungs-konto";
            this.laAbZuschrKto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laAnlagenkto
            // 
            this.laAnlagenkto.Location = new System.Drawing.Point(19, 362);
            this.laAnlagenkto.Name = "laAnlagenkto";
            this.laAnlagenkto.Size = new System.Drawing.Size(120, 17);
            this.laAnlagenkto.TabIndex = 10;
            this.laAnlagenkto.Text = "Anlagenkonto";
            this.laAnlagenkto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // riGrund
            // 
            this.riGrund.AcceptsTab = true;
            this.riGrund.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.riGrund.BilderNichtMöglich = false;
            this.riGrund.HideSelection = false;
            this.riGrund.IsBeschreibung = true;
            this.riGrund.Location = new System.Drawing.Point(156, 96);
            this.riGrund.Maxspeicherplatz = 0;
            this.riGrund.Name = "riGrund";
            this.riGrund.Palette = null;
            this.riGrund.Protected = false;
            this.riGrund.Size = new System.Drawing.Size(496, 100);
            this.riGrund.TabIndex = 51;
            this.riGrund.TabStop = false;
            this.riGrund.Text = "";
            // 
            // laGrund
            // 
            this.laGrund.Location = new System.Drawing.Point(8, 96);
            this.laGrund.Name = "laGrund";
            this.laGrund.Size = new System.Drawing.Size(146, 21);
            this.laGrund.TabIndex = 9;
            this.laGrund.Text = "Ab- /Zuschreibungsgrund";
            this.laGrund.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbAnlagegut
            // 
            this.gbAnlagegut.Controls.Add(this.dateBegonnen);
            this.gbAnlagegut.Controls.Add(this.dateFertiggestellt);
            this.gbAnlagegut.Controls.Add(this.laBegonnen);
            this.gbAnlagegut.Controls.Add(this.laFertiggestellt);
            this.gbAnlagegut.Controls.Add(this.laBezeichnung);
            this.gbAnlagegut.Controls.Add(this.laInventarNr);
            this.gbAnlagegut.Controls.Add(this.tbBezeichnung);
            this.gbAnlagegut.Controls.Add(this.tbInventarNr);
            this.gbAnlagegut.Controls.Add(this.tbAK);
            this.gbAnlagegut.Controls.Add(this.dateKaufd);
            this.gbAnlagegut.Controls.Add(this.laKaufd);
            this.gbAnlagegut.Controls.Add(this.laAK);
            this.gbAnlagegut.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbAnlagegut.Location = new System.Drawing.Point(0, 0);
            this.gbAnlagegut.Name = "gbAnlagegut";
            this.gbAnlagegut.Size = new System.Drawing.Size(674, 120);
            this.gbAnlagegut.TabIndex = 5;
            this.gbAnlagegut.TabStop = false;
            this.gbAnlagegut.Text = "Anlagegut";
            // 
            // dateBegonnen
            // 
            this.dateBegonnen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBegonnen.Location = new System.Drawing.Point(568, 56);
            this.dateBegonnen.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBegonnen.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBegonnen.Name = "dateBegonnen";
            this.dateBegonnen.Size = new System.Drawing.Size(88, 21);
            this.dateBegonnen.TabIndex = 57;
            this.dateBegonnen.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateBegonnen.Uhrzeitmöglich = false;
            // 
            // dateFertiggestellt
            // 
            this.dateFertiggestellt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateFertiggestellt.Location = new System.Drawing.Point(568, 88);
            this.dateFertiggestellt.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateFertiggestellt.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateFertiggestellt.Name = "dateFertiggestellt";
            this.dateFertiggestellt.Size = new System.Drawing.Size(88, 21);
            this.dateFertiggestellt.TabIndex = 58;
            this.dateFertiggestellt.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateFertiggestellt.Uhrzeitmöglich = false;
            // 
            // laBegonnen
            // 
            this.laBegonnen.Location = new System.Drawing.Point(427, 56);
            this.laBegonnen.Name = "laBegonnen";
            this.laBegonnen.Size = new System.Drawing.Size(138, 21);
            this.laBegonnen.TabIndex = 56;
            this.laBegonnen.Text = "Begonnen am";
            this.laBegonnen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laFertiggestellt
            // 
            this.laFertiggestellt.Location = new System.Drawing.Point(427, 88);
            this.laFertiggestellt.Name = "laFertiggestellt";
            this.laFertiggestellt.Size = new System.Drawing.Size(138, 21);
            this.laFertiggestellt.TabIndex = 55;
            this.laFertiggestellt.Text = "Fertiggestellt am";
            this.laFertiggestellt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laBezeichnung
            // 
            this.laBezeichnung.Location = new System.Drawing.Point(8, 56);
            this.laBezeichnung.Name = "laBezeichnung";
            this.laBezeichnung.Size = new System.Drawing.Size(104, 21);
            this.laBezeichnung.TabIndex = 54;
            this.laBezeichnung.Text = "Bezeichnung";
            this.laBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laInventarNr
            // 
            this.laInventarNr.Location = new System.Drawing.Point(8, 24);
            this.laInventarNr.Name = "laInventarNr";
            this.laInventarNr.Size = new System.Drawing.Size(104, 21);
            this.laInventarNr.TabIndex = 53;
            this.laInventarNr.Text = "Inventarnummer";
            this.laInventarNr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(156, 56);
            this.tbBezeichnung.MaxLength = 32767;
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(248, 21);
            this.tbBezeichnung.TabIndex = 52;
            // 
            // tbInventarNr
            // 
            this.tbInventarNr.BackColor = System.Drawing.SystemColors.Window;
            this.tbInventarNr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbInventarNr.Location = new System.Drawing.Point(156, 24);
            this.tbInventarNr.MaxLength = 32767;
            this.tbInventarNr.Name = "tbInventarNr";
            this.tbInventarNr.Size = new System.Drawing.Size(248, 21);
            this.tbInventarNr.TabIndex = 51;
            // 
            // tbAK
            // 
            this.tbAK.BackColor = System.Drawing.SystemColors.Window;
            this.tbAK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAK.Location = new System.Drawing.Point(156, 88);
            this.tbAK.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbAK.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbAK.Name = "tbAK";
            this.tbAK.Size = new System.Drawing.Size(112, 21);
            this.tbAK.TabIndex = 46;
            this.tbAK.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // dateKaufd
            // 
            this.dateKaufd.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateKaufd.Location = new System.Drawing.Point(568, 24);
            this.dateKaufd.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateKaufd.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateKaufd.Name = "dateKaufd";
            this.dateKaufd.Size = new System.Drawing.Size(88, 21);
            this.dateKaufd.TabIndex = 48;
            this.dateKaufd.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateKaufd.Uhrzeitmöglich = false;
            // 
            // laKaufd
            // 
            this.laKaufd.Location = new System.Drawing.Point(427, 24);
            this.laKaufd.Name = "laKaufd";
            this.laKaufd.Size = new System.Drawing.Size(138, 21);
            this.laKaufd.TabIndex = 50;
            this.laKaufd.Text = "Kaufdatum";
            this.laKaufd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laAK
            // 
            this.laAK.Location = new System.Drawing.Point(8, 88);
            this.laAK.Name = "laAK";
            this.laAK.Size = new System.Drawing.Size(131, 21);
            this.laAK.TabIndex = 49;
            this.laAK.Text = "Anschaffungskosten";
            this.laAK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AbZuschreibungForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = null;
            this.ClientSize = new System.Drawing.Size(674, 367);
            this.Controls.Add(this.gbAbschr);
            this.Controls.Add(this.gbAnlagegut);
            this.Name = "AbZuschreibungForm";
            this.Text = "Ab- und Zuschreibung";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.gbAnlagegut, 0);
            this.Controls.SetChildIndex(this.gbAbschr, 0);
            this.buttonPanel.ResumeLayout(false);
            this.gbAbschr.ResumeLayout(false);
            this.gbAbschr.PerformLayout();
            this.gbAnlagegut.ResumeLayout(false);
            this.gbAnlagegut.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion Designer generated code
    }
}
