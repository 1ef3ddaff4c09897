/*
 * Shows a dialog listing contracts with due recurring documents and creates the selected ones.
 * Each contract gets one row for its next date, plus a cloned row for every later date up to the
 * database's current date. Rows already due start checked. Closing with OK requires at least one
 * checked row and then runs VerträgeVerarbeiten. That method checks each checked contract's
 * delivery block, credit limit and credit check age, then closes the contract's period and
 * activates the next one. The contract cache is switched on only for the duration of that loop.
 */
namespace WaWi.Belege.Verträge
{
    using DatabaseLibrary;
    using FiBuModul.FiBuEinrichtung;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Base.Helper;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.BaseControls.ListViewControl;
    using WindowsControlLibrary.Belege;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Misc;

    public class WiederkehrendeBelegeDlg : ZephirDialog
    {
        /// <summary>
        /// The token is handed to every processed contract through SetRowLockerToken.
        /// </summary>
        private Token token;
        private IContainer components;
        private ZephirListView lvBelege;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chFälligkeitsdatum;
        private ColumnHeader chWert;
        private ZephirLabel label2;
        private ColumnHeader chGeschäftspartner;
        private ColumnHeader chVertragsnummer;
        private ZephirCheckBox cbGenerieren;

        public WiederkehrendeBelegeDlg(Vertrag[] Offene, Token Token)
        {
            this.InitializeComponent();
            if (User.Current == null)
            {
                return;
            }
            this.token = Token;
            ((Control)base.OkButton).Text = Sprachtools.Translate("Erstellen");
            base.AbbrechenButton.Text = Sprachtools.Translate("Schließen");
            foreach (Vertrag vertrag in Offene)
            {
                try
                {
                    // The header text is reset for each contract, so with mixed contracts the last
                    // one decides whether the column reads customer or supplier.
                    if (BelegTypen.IsVerkaufbeleg(vertrag.VorlageBeleg.BelegTyp))
                    {
                        this.chGeschäftspartner.Text = Sprachtools.Translate("Kunde");
                    }
                    else
                    {
                        this.chGeschäftspartner.Text = Sprachtools.Translate("Lieferant");
                    }
                    // The array has one empty entry per column, so SubItems can be addressed by
                    // each header's Index.
                    ListViewItem item = new ListViewItem(new string[((ListView)this.lvBelege).Columns.Count]);
                    item.Tag = vertrag;
                    item.SubItems[this.chBezeichnung.Index].Text = vertrag.Bezeichnung;
                    item.SubItems[this.chVertragsnummer.Index].Text = vertrag.Vertragsnummer;
                    item.SubItems[this.chGeschäftspartner.Index].Text = (vertrag.VorlageBeleg.Geschäftspartner == null) ? "" : vertrag.VorlageBeleg.Geschäftspartner.FirmBez1;
                    item.SubItems[this.chFälligkeitsdatum.Index].Text = (vertrag.NächsterTermin == null) ? "" : vertrag.NächsterTermin.Date.ToShortDateString();
                    item.SubItems[this.chWert.Index].Text = vertrag.VorlageBeleg.Gesamtwert.ToString("n2");
                    // Due dates are compared with the date from the database connection, not the
                    // local clock. A row is pre-checked once that date is on or after the next due
                    // date.
                    if ((vertrag.NächsterTermin != null) && (User.Current.Datenbankverbindung.GetDate() >= vertrag.NächsterTermin.Date))
                    {
                        item.Checked = true;
                    }
                    if (vertrag.AktivierungAusstehend)
                    {
                        item.BackColor = Color.Gray;
                    }
                    this.lvBelege.Items.Add(item);
                    // The date advances inside the condition, and `date = date` does nothing. For
                    // example, with a next date of 1 Jan, monthly terms and a current date of 15
                    // Mar, clones are added for 1 Feb and 1 Mar; 1 Apr stops the loop. Clones keep
                    // the same Vertrag in Tag and the same checked state.
                    for (ZephirDate date = vertrag.NächsterTermin; ((date = vertrag.NächstenTerminBerechnen(date)) != null) && (date.Date <= User.Current.Datenbankverbindung.GetDate()); date = date)
                    {
                        ListViewItem item2 = (ListViewItem) item.Clone();
                        item2.SubItems[this.chFälligkeitsdatum.Index].Text = date.Date.ToShortDateString();
                        this.lvBelege.Items.Add(item2);
                    }
                }
                catch (Exception exception)
                {
                    // An error affects only this contract, and the loop continues with the next
                    // one. A row added before the error stays in the list.
                    ZephirEvents.Notification(exception.Message);
                }
            }
        }

        private void cbGenerieren_CheckedChanged(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.lvBelege.Items)
            {
                // The "Alle Markieren" box overwrites every row's individual check state, both
                // when checking and when unchecking.
                item.Checked = this.cbGenerieren.Checked;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaWi.Belege.Verträge.WiederkehrendeBelegeDlg));
            this.lvBelege = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chVertragsnummer = new System.Windows.Forms.ColumnHeader();
            this.chGeschäftspartner = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chFälligkeitsdatum = new System.Windows.Forms.ColumnHeader();
            this.chWert = new System.Windows.Forms.ColumnHeader();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbGenerieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 360);
            this.buttonPanel.Size = new System.Drawing.Size(666, 40);
            // 
            // lvBelege
            // 
            this.lvBelege.AllowColumnReorder = true;
            this.lvBelege.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.lvBelege.BackColor = System.Drawing.SystemColors.Window;
            this.lvBelege.CheckBoxes = true;
            this.lvBelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chVertragsnummer,
            this.chGeschäftspartner,
            this.chBezeichnung,
            this.chFälligkeitsdatum,
            this.chWert});
            this.lvBelege.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBelege.FullRowSelect = true;
            this.lvBelege.GridLines = true;
            this.lvBelege.HideSelection = false;
            this.lvBelege.Location = new System.Drawing.Point(0, 80);
            this.lvBelege.Name = "lvBelege";
            this.lvBelege.Protected = false;
            this.lvBelege.Size = new System.Drawing.Size(664, 272);
            this.lvBelege.SpalteAnpassen = true;
            this.lvBelege.TabIndex = 1001;
            this.lvBelege.UseCompatibleStateImageBehavior = false;
            this.lvBelege.View = System.Windows.Forms.View.Details;
            // 
            // chVertragsnummer
            // 
            this.chVertragsnummer.Text = "Nummer";
            this.chVertragsnummer.Width = 80;
            // 
            // chGeschäftspartner
            // 
            this.chGeschäftspartner.Text = "Geschäftspartner";
            this.chGeschäftspartner.Width = 254;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 175;
            // 
            // chFälligkeitsdatum
            // 
            this.chFälligkeitsdatum.Text = "Fällig";
            this.chFälligkeitsdatum.Width = 72;
            // 
            // chWert
            // 
            this.chWert.Text = "Wert";
            this.chWert.Width = 79;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(568, 40);
            this.label2.TabIndex = 1004;
            this.label2.Text = "Folgende Belege werden bald fällig. Bitte wählen Sie die jetzt zu erstellenden Be" +
                "lege in der Liste aus, oder klicken Sie auf Abbrechen.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbGenerieren
            // 
            this.cbGenerieren.Checked = true;
            this.cbGenerieren.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbGenerieren.Location = new System.Drawing.Point(8, 56);
            this.cbGenerieren.Name = "cbGenerieren";
            this.cbGenerieren.Size = new System.Drawing.Size(103, 21);
            this.cbGenerieren.TabIndex = 1005;
            this.cbGenerieren.Text = "Alle Markieren";
            this.cbGenerieren.CheckedChanged += new System.EventHandler(this.cbGenerieren_CheckedChanged);
            // 
            // WiederkehrendeBelegeDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(666, 400);
            this.Controls.Add(this.cbGenerieren);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lvBelege);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WiederkehrendeBelegeDlg";
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Zu generierende Vertragsbelege";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.lvBelege, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.cbGenerieren, 0);
            this.ResumeLayout(false);

        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // With an empty list, OK closes the dialog without processing anything.
            if ((base.DialogResult == DialogResult.OK) && (this.lvBelege.Items.Count != 0))
            {
                if (this.lvBelege.CheckedItems.Count == 0)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie mindestens einen Beleg aus der Liste aus."));
                    // Cancelling keeps the dialog open so the user can check a row.
                    e.Cancel = true;
                }
                else
                {
                    this.VerträgeVerarbeiten();
                }
            }
        }

        protected virtual void VerträgeVerarbeiten()
        {
            int num = 0;
            DB_Connection dB_Connection = User.Current.Datenbankverbindung;
            try
            {
                // The finally block resets Caching even if processing throws.
                Vertrag.Caching = true;
                foreach (ListViewItem item in this.lvBelege.CheckedItems)
                {
                    Vertrag tag = item.Tag as Vertrag;
                    tag.SetRowLockerToken(this.token);
                    // Checked contracts are added to the shared cache by ID unless that ID is
                    // already present.
                    if (!Vertrag.dictVerträgeCache.ContainsKey(tag.ID))
                    {
                        Vertrag.dictVerträgeCache.Add(tag.ID, tag);
                    }
                    WaWi.Geschäftspartner.Geschäftspartner geschäftspartner = tag.HauptBeleg.Geschäftspartner;
                    try
                    {
                        bool flag;
                        bool flag2;
                        bool flag3;
                        flag = geschäftspartner.KreditAusreichend(tag.VorlageBeleg.NettoGesamtWert);
                        flag2 = geschäftspartner.AnfragedatumsPruefung(tag.VorlageBeleg.Geschäftspartner.ID);
                        flag3 = false;
                        bool flag4 = false;
                        // Both block flags stay false when no kunden row exists for the partner ID
                        // taken from the VorlageBeleg.
                        DataReaderEx resultReaderEx = dB_Connection.getResultReaderEx("SELECT bLiefersperre,bLiefersperreLimit FROM kunden WHERE KundenID=" + tag.VorlageBeleg.Geschäftspartner.ID.ToString(), new Parameter[0]);
                        try
                        {
                            if (resultReaderEx.Read())
                            {
                                flag3 = resultReaderEx.GetBoolean("bLiefersperre");
                                flag4 = resultReaderEx.GetBoolean("bLiefersperreLimit");
                            }
                        }
                        finally
                        {
                            if (resultReaderEx != null)
                            {
                                resultReaderEx.Dispose();
                            }
                        }
                        if (flag3)
                        {
                            MessageBox.Show(this, "Der Kunde hat eine Liefersperre!\r\nEs findet keine Überführung statt!", "Stop", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            // The break ends the whole loop, so later checked contracts are not
                            // processed. The finally block still calls LeaveEditmode for this
                            // contract.
                            break;
                        }
                        // An exceeded credit limit stops processing only when the customer's
                        // bLiefersperreLimit flag is set.
                        if (!flag && flag4)
                        {
                            MessageBox.Show(this, "Kreditlimit wird überschritten!\r\nEs findet keine Überführung statt!", "Stop", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            break;
                        }
                        int kreditlimitJahre = FiBuParameter.GetFibuParameter().KreditlimitJahre;
                        // A KreditlimitJahre value of 0 turns off the age check for the last
                        // credit inquiry. The message uses "Jahr" for 1 and "Jahre" otherwise.
                        if (!flag2 && (kreditlimitJahre != 0))
                        {
                            MessageBox.Show(this, Sprachtools.Translate("Ihre letzte Bonitätsanfrage ist älter als {0} {1}.\r\nBitte führen Sie eine erneute Bonitätsprüfung durch.", new object[] { kreditlimitJahre, (kreditlimitJahre == 1) ? Sprachtools.Translate("Jahr") : Sprachtools.Translate("Jahre") }), Sprachtools.Translate("Stop"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            break;
                        }
                        // Edit mode is entered before the period is closed and the next period
                        // activated. num counts only contracts that complete all three steps.
                        tag.QueryEditmode();
                        tag.PeriodeAbschließen(true);
                        tag.NächstePeriodeAktivieren();
                        num++;
                    }
                    catch (Exception exception)
                    {
                        ZephirEvents.Notification(exception.Message);
                    }
                    finally
                    {
                        tag.LeaveEditmode();
                    }
                }
                // The dialog is hidden and the count reported only if at least one document was
                // created.
                if (num != 0)
                {
                    base.Hide();
                    ZephirEvents.Notification(Sprachtools.Translate("{0} Beleg(e) erfolgreich erstellt!", new object[] { num }));
                }
            }
            finally
            {
                Vertrag.Caching = false;
            }
        }
    }
}
