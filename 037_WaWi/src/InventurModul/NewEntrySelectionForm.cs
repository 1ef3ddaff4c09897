/*
 * Lets the user add a new position to an inventory count list by picking an article, a storage
 * area and place, and either a remnant or a regular stock entry with optional serial and batch
 * numbers. The second constructor reads a parameter list into the controls; while it runs, the
 * Loading flag stops AddArtikel and the article picker handler from overwriting the storage
 * preset. Each storage choice, whether from the picker, the serial search or a preset, is checked
 * against the inventory's selection presets by CheckIfInventurIncludesLager, and a failure is
 * shown through errorProvider1. On "Weiter" the dialog either takes a remnant from
 * ReststückEditDialog or saves a new InventurVariante. It then closes with OK, and for a regular
 * entry the result is handed back in Tag as a ZähllistenPositionsTag.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using Stammdaten;
using LagerModul;
using PersonalModul;
using ArtikelModul;
using ProjektModul;
using WindowsControlLibrary;
using CallaTia;
using WindowsControlLibrary.Benutzerverwaltung;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace InventurModul
{
    /// <summary>
    /// Summary description for NewEntrySelectionForm.
    /// </summary>
    public class NewEntrySelectionForm : WindowsControlLibrary.Base.ZephirBaseDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox gbArt;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton cbRest;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton cbArtikel;
        private ArtikelModul.ArtikelPicker apArtikel;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSN;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbCN;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buAbbrechen;
        private System.Windows.Forms.Button buWeiter;
        /// <summary>
        /// Set true by AddArtikel once a non-null article is applied; while false, apArtikel_Leave
        /// pulls focus back to the article picker.
        /// </summary>
        private bool artikelgewählt;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label label4;
        private LagerModul.LagerPicker lpLager;
        private WindowsControlLibrary.SpecialControls.ZephirSuchButton zephirSuchButton1;
        protected WindowsControlLibrary.BaseControls.ZephirComboBox cobLagerplatz;
        private Label label5;
        private Panel panel2;
        private Panel panel1;
        private GroupBox groupBox1;
        /// <summary>
        /// Re-entrancy guard for the two radio-button handlers, so unchecking the other button from
        /// one handler does not cascade back through the other.
        /// </summary>
        private bool CheckChange;
        /// <summary>
        /// Inventory the new position belongs to; passed to every InventurVariante built in
        /// buWeiter_Click.
        /// </summary>
        private Inventur aktInventur;
        private Int32 inventurID;
        private Int32 zähllistenID;
        /// <summary>
        /// Raw value of the "Tag" parameter; only a ZähllistenPositionsTag is used, to preset the
        /// storage area.
        /// </summary>
        private object tag;
        /// <summary>
        /// Set by the cancel button so that lpLager_Validating does not block closing when the
        /// chosen storage is invalid.
        /// </summary>
        private bool IsClosing;
        /// <summary>
        /// Remnant returned by ReststückEditDialog when the remnant kind is confirmed.
        /// </summary>
        ArtikelModul.Reststückverwaltung.Reststück Rst;
        /// <summary>
        /// Connection used by CheckIfInventurIncludesLager; it stays null if no user is logged in
        /// when the form is built.
        /// </summary>
        DatabaseLibrary.DB_Connection dbConn;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Windows-Formular-Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gbArt = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbRest = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbArtikel = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.tbSN = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbCN = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.buWeiter = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.zephirSuchButton1 = new WindowsControlLibrary.SpecialControls.ZephirSuchButton();
            this.lpLager = new LagerModul.LagerPicker();
            this.apArtikel = new ArtikelModul.ArtikelPicker();
            this.cobLagerplatz = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbArt.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbArt
            // 
            this.gbArt.Controls.Add(this.panel2);
            this.gbArt.Controls.Add(this.panel1);
            this.gbArt.Location = new System.Drawing.Point(332, 76);
            this.gbArt.Name = "gbArt";
            this.gbArt.Size = new System.Drawing.Size(101, 73);
            this.gbArt.TabIndex = 4;
            this.gbArt.TabStop = false;
            this.gbArt.Text = "Positionsart";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cbRest);
            this.panel2.Location = new System.Drawing.Point(8, 40);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(88, 28);
            this.panel2.TabIndex = 3;
            // 
            // cbRest
            // 
            this.cbRest.AutoSize = true;
            this.cbRest.Location = new System.Drawing.Point(4, 4);
            this.cbRest.Name = "cbRest";
            this.cbRest.Size = new System.Drawing.Size(80, 19);
            this.cbRest.TabIndex = 1;
            this.cbRest.Text = "Reststück";
            this.cbRest.UseVisualStyleBackColor = true;
            this.cbRest.CheckedChanged += new System.EventHandler(this.cbRest_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cbArtikel);
            this.panel1.Location = new System.Drawing.Point(8, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(88, 24);
            this.panel1.TabIndex = 2;
            // 
            // cbArtikel
            // 
            this.cbArtikel.AutoSize = true;
            this.cbArtikel.Location = new System.Drawing.Point(4, 4);
            this.cbArtikel.Name = "cbArtikel";
            this.cbArtikel.Size = new System.Drawing.Size(58, 19);
            this.cbArtikel.TabIndex = 0;
            this.cbArtikel.Text = "Artikel";
            this.cbArtikel.UseVisualStyleBackColor = true;
            this.cbArtikel.CheckedChanged += new System.EventHandler(this.cbArtikel_CheckedChanged);
            // 
            // tbSN
            // 
            this.tbSN.Location = new System.Drawing.Point(112, 100);
            this.tbSN.Name = "tbSN";
            this.tbSN.Size = new System.Drawing.Size(192, 21);
            this.tbSN.TabIndex = 2;
            // 
            // tbCN
            // 
            this.tbCN.Location = new System.Drawing.Point(112, 128);
            this.tbCN.Name = "tbCN";
            this.tbCN.Size = new System.Drawing.Size(210, 21);
            this.tbCN.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 100);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 21);
            this.label1.TabIndex = 4;
            this.label1.Text = "Seriennummer";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 128);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(102, 21);
            this.label2.TabIndex = 5;
            this.label2.Text = "Chargennummer";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 21);
            this.label3.TabIndex = 6;
            this.label3.Text = "Artikel";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(360, 164);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(80, 23);
            this.buAbbrechen.TabIndex = 6;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.UseVisualStyleBackColor = true;
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // buWeiter
            // 
            this.buWeiter.Location = new System.Drawing.Point(272, 164);
            this.buWeiter.Name = "buWeiter";
            this.buWeiter.Size = new System.Drawing.Size(80, 23);
            this.buWeiter.TabIndex = 5;
            this.buWeiter.Text = "Weiter";
            this.buWeiter.UseVisualStyleBackColor = true;
            this.buWeiter.Click += new System.EventHandler(this.buWeiter_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(92, 21);
            this.label4.TabIndex = 7;
            this.label4.Text = "Lager";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirSuchButton1
            // 
            this.zephirSuchButton1.Location = new System.Drawing.Point(304, 100);
            this.zephirSuchButton1.Name = "zephirSuchButton1";
            this.zephirSuchButton1.Size = new System.Drawing.Size(19, 21);
            this.zephirSuchButton1.TabIndex = 9;
            this.zephirSuchButton1.UseVisualStyleBackColor = true;
            this.zephirSuchButton1.Click += new System.EventHandler(this.zephirSuchButton1_Click);
            // 
            // lpLager
            // 
            this.lpLager.LagerAuswahlAusInventur = false;
            this.lpLager.Location = new System.Drawing.Point(112, 44);
            this.lpLager.Name = "lpLager";
            this.lpLager.Size = new System.Drawing.Size(320, 21);
            this.lpLager.TabIndex = 8;
            this.lpLager.ContentChanged += new System.EventHandler(this.lpLager_ContentChanged);
            this.lpLager.Validating += new System.ComponentModel.CancelEventHandler(this.lpLager_Validating);
            // 
            // apArtikel
            // 
            this.apArtikel.Artikel = null;
            this.apArtikel.ArtikelNummer = "";
            this.apArtikel.ArtikelValidieren = true;
            this.apArtikel.Location = new System.Drawing.Point(112, 16);
            this.apArtikel.Name = "apArtikel";
            this.apArtikel.Size = new System.Drawing.Size(320, 21);
            this.apArtikel.TabIndex = 1;
            this.apArtikel.AuswahlGeändert += new System.EventHandler(this.apArtikel_AuswahlGeändert);
            this.apArtikel.Leave += new System.EventHandler(this.apArtikel_Leave);
            // 
            // cobLagerplatz
            // 
            this.cobLagerplatz.BackColor = System.Drawing.SystemColors.Window;
            this.cobLagerplatz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobLagerplatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobLagerplatz.Location = new System.Drawing.Point(112, 72);
            this.cobLagerplatz.Name = "cobLagerplatz";
            this.cobLagerplatz.Size = new System.Drawing.Size(210, 23);
            this.cobLagerplatz.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 72);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(87, 23);
            this.label5.TabIndex = 11;
            this.label5.Text = "Lagerplatz";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.apArtikel);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.gbArt);
            this.groupBox1.Controls.Add(this.cobLagerplatz);
            this.groupBox1.Controls.Add(this.tbSN);
            this.groupBox1.Controls.Add(this.zephirSuchButton1);
            this.groupBox1.Controls.Add(this.tbCN);
            this.groupBox1.Controls.Add(this.lpLager);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(2, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(440, 156);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            // 
            // NewEntrySelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 192);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buWeiter);
            this.Controls.Add(this.buAbbrechen);
            this.Name = "NewEntrySelectionForm";
            this.Text = "Neue Position anlegen";
            this.gbArt.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// True until ReadParamArray finishes, so presets applied while parameters are read are not
        /// replaced by article-driven storage defaults or picker events.
        /// </summary>
        bool Loading = true;
        public NewEntrySelectionForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Overrides the designer value of false, so the storage picker works in inventory
            // selection mode.
            lpLager.LagerAuswahlAusInventur = true;
            if (User.Current != null)
                dbConn = User.Current.Datenbankverbindung;
        }

        /// <summary>
        /// Builds the dialog for a given inventory and count list and applies the caller's
        /// parameters; the parameterless constructor runs first.
        /// </summary>
        public NewEntrySelectionForm(ArrayList al, Inventur Inventur, int ZähllistenID)
            : this()
        {
            // Kind, serial and batch inputs stay locked until AddArtikel unlocks them to match the
            // article's settings.
            cbArtikel.Protected = true;
            cbRest.Protected = true;
            tbCN.Protected = true;
            tbSN.Protected = true;

            aktInventur = Inventur;
            inventurID = Inventur.InventurID;
            zähllistenID = ZähllistenID;

            // Reloads the storage setup before ReadParamArray reads Standardlager from it.
            LagerModul.LagerEinrichtung.GetEinrichtung().Reload();
            lpLager.LagerplatzCombo = cobLagerplatz;

            ReadParamArray(al);

            // None keeps the dialog from returning a result before the user confirms.
            DialogResult = DialogResult.None;
            apArtikel.Focus();
        }

        /// <summary>
        /// Matches each parameter by name and value type; entries with an unknown name or a wrong
        /// type are ignored, and they are applied in list order.
        /// </summary>
        private void ReadParamArray(ArrayList al)
        {
            foreach (DatabaseLibrary.Parameter p in al)
            {
                // The passed value is a base-article ID; the first variant row found is loaded and
                // applied. If there is none, the method returns and the later parameters are not
                // read.
                if (p.odbcparm.ParameterName == "Artikel" && p.odbcparm.Value is int)
                {
                    //Es ist ein Artikel übermittelt worden -> Artikel holen und zuordnen
                    using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT VariantenID FROM Varianten WHERE BasisartikelID =" + p.odbcparm.Value.ToString(), new DatabaseLibrary.Parameter[0]))
                    if (dr.Read())
                    {
                        Artikel artikel = Artikel.Load(dr.GetNullsafeInt("VariantenID"));
                        AddArtikel(artikel, this);
                    }
                    else
                        return;
                }
                else if (p.odbcparm.ParameterName == "Rest" && p.odbcparm.Value is int)
                {
                    //Es ist ein Rest übermittelt worden -> Reststück wählen
                    if ((int)p.odbcparm.Value == 1)
                        cbRest.Checked = true;
                    else
                        cbArtikel.Checked = true;
                }
                else if (p.odbcparm.ParameterName == "SN" && p.odbcparm.Value is String)
                {
                    //Es ist eine SN übermittelt worden -> SN eintragen
                    tbSN.Text = (string)p.odbcparm.Value;
                }
                else if (p.odbcparm.ParameterName == "CN" && p.odbcparm.Value is String)
                {
                    //Es ist eine CN übermittelt worden -> CN eintragen
                    tbCN.Text = (string)p.odbcparm.Value;
                }
                else if (p.odbcparm.ParameterName == "Tag" && p.odbcparm.Value != null)
                {
                    // The ID of the default storage's area is the fallback whenever the tag gives
                    // no usable area.
                    int Hauptlager = LagerModul.LagerEinrichtung.GetEinrichtung().Standardlager.LagerBereich.ID;
                    tag = p.odbcparm.Value;
                    // Area choice: a tag area above zero that is not an auxiliary storage is taken
                    // as is. An auxiliary area, a zero area or a non-tag value falls back to the
                    // default area, but only when the inventory includes it. For example, area 7
                    // with eTyp 0 gives 7, while eTyp 2 gives the default area.
                    if (tag != null && tag is ZähllistenPositionsTag)
                    {
                        ZähllistenPositionsTag inpt = (tag as ZähllistenPositionsTag);
                        if (inpt.LagerbereichID > 0)
                        {
                            if (!CheckIfLagerIsHilfslager(inpt.LagerbereichID))
                            {
                                lpLager.DatensatzID = inpt.LagerbereichID;
                            }
                            else if (CheckIfInventurIncludesLager(Hauptlager))
                            {
                                lpLager.DatensatzID = Hauptlager;
                            }
                        }
                        else if (CheckIfInventurIncludesLager(Hauptlager))
                        {
                            lpLager.DatensatzID = Hauptlager;
                        }
                    }
                    else if (CheckIfInventurIncludesLager(Hauptlager))
                    {
                        lpLager.DatensatzID = Hauptlager;
                    }
                }

            }
            Loading = false;
        }

        /// <summary>
        /// Applies an article to the form. Sender tells whether the call came from this form
        /// (ReadParamArray), in which case the picker is set too, or from the picker itself, in
        /// which case it is not set again.
        /// </summary>
        private void AddArtikel(Artikel artikel, object Sender)
        {
            // Regular article is the default kind; a later "Rest" parameter can still switch to
            // remnant.
            cbArtikel.Checked = true;
            if (artikel != null)
            {
                // Serial and batch boxes become editable only for articles managed with
                // LagerPlusVerkauf; for any other setting they stay locked.
                tbSN.Protected = !(artikel.BasisArtikel.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf);
                tbCN.Protected = !(artikel.BasisArtikel.ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf);
                // Without remnant management both kind buttons are locked, so the kind stays at
                // article.
                cbRest.Protected = !artikel.Reststückverwaltung;
                cbArtikel.Protected = !artikel.Reststückverwaltung;

                if (Sender == this)
                    apArtikel.DatensatzID = artikel.VariantenID;
                artikelgewählt = true;
                int HauptlagerID = LagerModul.LagerEinrichtung.GetEinrichtung().Standardlager.LagerBereich.ID;
                // After loading, the article's default storage area is preferred when the
                // inventory includes it, and the default storage area is used otherwise. While
                // Loading, nothing is set, so a storage preset taken from the tag parameter is
                // kept.
                if ((apArtikel.Artikel.DefaultLager != null) && apArtikel.Artikel.DefaultLager != null && apArtikel.Artikel.DefaultLager.LagerBereich != null && apArtikel.Artikel.DefaultLager.LagerBereich.ID > 0 && !Loading)
                {
                    if (CheckIfInventurIncludesLager(apArtikel.Artikel.DefaultLager.LagerBereich.ID))
                    {
                        lpLager.DatensatzID = apArtikel.Artikel.DefaultLager.LagerBereich.ID;
                    }
                    else if (CheckIfInventurIncludesLager(HauptlagerID))
                    {
                        lpLager.DatensatzID = HauptlagerID;
                    }
                }
                else if (CheckIfInventurIncludesLager(HauptlagerID) && !Loading)
                {
                    lpLager.DatensatzID = HauptlagerID;
                }

            }
            else
            {
                // A null article locks all kind and number inputs again.
                tbCN.Protected = true;
                tbSN.Protected = true;
                cbRest.Protected = true;
                cbArtikel.Protected = true;

                artikelgewählt = false;
            }

            apArtikel.Focus();
        }

        /// <summary>
        /// Returns true when any variant of the base article has an InventurVariante row in this
        /// inventory. All variant IDs are read and the reader closed before the per-variant queries
        /// run. Any exception is traced and gives false.
        /// </summary>
        private bool CheckIfInventurIncludesArtikel(int artikelid)
        {
            try
            {
                IList VarIDs = new ArrayList();
                using (DataReaderEx drV = User.Current.Datenbankverbindung.getResultReaderEx("SELECT VariantenID FROM Varianten WHERE BasisartikelID=" + artikelid, new DatabaseLibrary.Parameter[0]))
                    while (drV.Read())
                        VarIDs.Add(drV.GetNullsafeInt("VariantenID"));
                foreach (Int32 VarID in VarIDs)
                {
                    using (DataReaderEx dbVQ = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM InventurVariante WHERE InventurID =" + inventurID + " AND VariantenID=" + int.Parse(VarID.ToString()), new DatabaseLibrary.Parameter[0]))
                    if (dbVQ.Read())
                        return true;
                }
                return false;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e);
                return false;
            }
        }

        /// <summary>
        /// Each selection preset of the inventory yields true when the area's LagerOrtID lies
        /// between LagerVonID and LagerBisID, or when the preset is 0 to 0. Sorting descending with
        /// LIMIT 1 returns true if any preset matches: for presets 10–20 and 30–40 and LagerOrtID
        /// 35, the rows false and true give true. No rows or an exception give false.
        /// </summary>
        private bool CheckIfInventurIncludesLager(int LagerBereichID)
        {
            try
            {
                using (DataReaderEx reader = dbConn.getResultReaderEx("SELECT DISTINCT (b.LagerOrtID BETWEEN LagerVonID AND LagerBisID)OR (LagerVonID=LagerBisID AND LagerVonID=0) FROM zuordnungselektionsvorgabe, lagerbereich b WHERE InventurID=" + inventurID + " AND b.LagerbereichID=" + LagerBereichID + " ORDER BY 1 DESC LIMIT 1", new DatabaseLibrary.Parameter[0]))
                {
                    if (reader.Read())
                    {
                        return reader.GetBoolean(0);
                    }
                    else
                    { return false; }
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e);
                return false;
            }
        }

        /// <summary>
        /// eTyp 0 counts as a regular storage and any other value as an auxiliary one. A failed
        /// query or parse returns true, so ReadParamArray then falls back to the default storage.
        /// </summary>
        private bool CheckIfLagerIsHilfslager(int LagerBereich)
        {
            try
            {
                int Val = int.Parse(User.Current.Datenbankverbindung.gettext("SELECT eTyp FROM LagerBereich WHERE LagerBereichID=" + LagerBereich, new DatabaseLibrary.Parameter[0]));
                if (Val == 0)
                    return false;
                else
                    return true;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e);
                return true;
            }
        }

        private static string SqlText(string text)
        {
            return text == null ? "" : text.Replace("\\", "\\\\").Replace("'", "''");
        }

        private void AddReststückToZählliste()
        {
            try
            {
                User.Current.Datenbankverbindung.nonquery("INSERT INTO Reststuecke " +
                               "(VariantenID,InventurID,fpMenge,fpMengePPS,fpMengeWE,fpMengePPSWE,LagerPlatzID,aReststuecknummer,LagerObjektID,aBeschreibung,aBezeichnung,fpLaenge,fpLaengeWE,fpBreite,fpBreiteWE,fpHoehe,fpHoeheWE,bArchiv) " +
                               "VALUES (" + Rst.VariantenID + "," + inventurID + "," + DbTools.ValueToDBValue(Rst.Menge.Wert, System.Data.Odbc.OdbcType.Decimal) + "," + DbTools.ValueToDBValue(Rst.MengePPS.Wert, System.Data.Odbc.OdbcType.Decimal) + "," + Rst.Menge.AktEinheit.ID + "," + Rst.MengePPS.AktEinheit.ID + "," + Rst.LagerPlatzID + ",'" + SqlText(Rst.Reststücknummer) + "'," + Rst.LagerEinzelobjektID + ",'" + SqlText(Rst.Beschreibung) + "','" + SqlText(Rst.Bezeichnung) + "'," + DbTools.ValueToDBValue(Rst.Länge.Wert, System.Data.Odbc.OdbcType.Decimal) + "," + Rst.Länge.AktEinheit.ID + "," + DbTools.ValueToDBValue(Rst.Breite.Wert, System.Data.Odbc.OdbcType.Decimal) + "," + Rst.Breite.AktEinheit.ID + "," + DbTools.ValueToDBValue(Rst.Höhe.Wert, System.Data.Odbc.OdbcType.Decimal) + "," + Rst.Höhe.AktEinheit.ID + "," + DbTools.ValueToDBValue(Rst.Archiv, System.Data.Odbc.OdbcType.TinyInt) + ")", new DatabaseLibrary.Parameter[0]);
                DialogResult = DialogResult.OK;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e);
                DialogResult = DialogResult.None;
            }
        }
        /// <summary>
        /// Reports an area outside the inventory on the storage picker and focuses it. Otherwise it
        /// clears the provider when the picker shows an error; Clear removes the errors on every
        /// control, not only the picker.
        /// </summary>
        private bool AddLager(int id)
        {
            bool returnvalue = true;
            if (!CheckIfInventurIncludesLager(id))
            {
                errorProvider1.SetIconAlignment(lpLager, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
                errorProvider1.SetError(lpLager, "Dieses Lager ist nicht in dieser Inventur enthalten!");
                lpLager.Focus();
                returnvalue = false;
            }
            else if (errorProvider1.GetError(lpLager) != "")
            {
                errorProvider1.Clear();
                returnvalue = true;
            }

            return returnvalue;
        }

        /// <summary>
        /// Keeps focus in the article picker until an article has been applied.
        /// </summary>
        private void apArtikel_Leave(object sender, System.EventArgs e)
        {
            if (!artikelgewählt)
                apArtikel.Focus();
        }

        private void buWeiter_Click(object sender, EventArgs e)
        {
            // A pending storage error blocks confirmation; it is only cleared by choosing an
            // included storage.
            if (errorProvider1.GetError(lpLager) != "")
                return;

            // Both a storage area and a loaded article are required before a kind is considered.
            if (lpLager.DatensatzID > 0 && apArtikel.Artikel != null)
            {
                if (cbRest.Checked)
                {
                    //Neuer Reststückdialog
                    ArtikelModul.Reststückverwaltung.ReststückEditDialog dialog = new ArtikelModul.Reststückverwaltung.ReststückEditDialog((LizenzTyp)16515181, "CA", apArtikel.Artikel.VariantenID, tbSN.Text, tbCN.Text, aktInventur == null ? 0 : aktInventur.ID);
                    // The dialog gets the variant, the typed serial and batch numbers, and the
                    // inventory ID (0 when there is none). Only an OK result whose Tag is a
                    // Reststück closes this form.
                    if (dialog.ShowDialog() == DialogResult.OK && dialog.Tag != null && dialog.Tag is ArtikelModul.Reststückverwaltung.Reststück)
                    {
                        Rst = (ArtikelModul.Reststückverwaltung.Reststück)dialog.Tag;
                        DialogResult = DialogResult.OK;
                        this.Close();
                    }
                }
                else if (cbArtikel.Checked)
                {
                    // Set only when a new storage object is created below; it decides whether
                    // serial or batch data is written back after saving.
                    LagerEinzelobjekt neu = null;
                    InventurVariante iV = new InventurVariante(User.Current);
                    // Serial-managed articles always get a new storage object, since each serial
                    // is its own object.
                    if (apArtikel.Artikel.BasisArtikel.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf)
                    {
                        neu = new LagerEinzelobjekt(apArtikel.Artikel, lpLager.Lagerplatz, 0, 0);
                        iV = new InventurVariante(aktInventur, neu);
                    }
                    else if (apArtikel.Artikel.BasisArtikel.SerienNrVerw == SerienNrVerw.Keine && apArtikel.Artikel.BasisArtikel.ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf)
                    {
                        // For batch-only articles, the first stock object at the chosen place is
                        // reused; the typed batch is the filter, or no batch filter when the box
                        // is locked. A new object is created only if none is found.
                        LEOList objl = LagerEinzelobjekt.Suchen(apArtikel.Artikel, null, tbCN.Protected ? null : tbCN.Text, null, null, lpLager.Lagerplatz, null, null, null, -1, LEOTyp.Bestand);
                        if (objl.Count > 0)
                        {
                            iV = new InventurVariante(aktInventur, objl[0]);
                        }
                        else
                        {
                            neu = new LagerEinzelobjekt(apArtikel.Artikel, lpLager.Lagerplatz, 0, 0);
                            iV = new InventurVariante(aktInventur, neu);
                        }
                    }
                    else if (LagerEinzelobjekt.Suchen(apArtikel.Artikel, null, null, null, null, lpLager.Lagerplatz, null, null, null, -1, LEOTyp.Bestand).Count > 0)
                    {
                        iV = new InventurVariante(aktInventur, LagerEinzelobjekt.Suchen(apArtikel.Artikel, null, null, null, null, lpLager.Lagerplatz, null, null, null, -1, LEOTyp.Bestand)[0]);
                    }
                    else
                    {
                        neu = new LagerEinzelobjekt(apArtikel.Artikel, lpLager.Lagerplatz, 0, 0);
                        iV = new InventurVariante(aktInventur, neu);
                    }

                    // An empty serial or batch number on a managed article is replaced by the
                    // inventory's placeholder text, so the position always carries one.
                    string LeerObjektBezeichnung = Inventur.LeerObjektBezeichnung;
                    iV.aktInventur = aktInventur;
                    iV.ChargennrVerw = !tbCN.Protected;
                    iV.Chargennummer = (iV.ChargennrVerw && tbCN.Text == "") ? LeerObjektBezeichnung : tbCN.Text;
                    iV.SeriennrVerw = !tbSN.Protected;
                    iV.Seriennummer = (iV.SeriennrVerw && tbSN.Text == "") ? LeerObjektBezeichnung : tbSN.Text;
                    iV.VKEinheit = apArtikel.Artikel.BasisArtikel.VKEinheit;
                    iV.ZähllisteID = zähllistenID;
                    // A newly added position is counted as one unit against a target of zero.
                    iV.SollMenge = 0;
                    iV.IstMenge = 1;
                    iV.Save(false);
                    // A freshly created object gets the entered serial or batch number and is
                    // saved only when at least one of the two is managed.
                    if (neu != null)
                    {
                        if (iV.SeriennrVerw)
                            neu.Serial = iV.Seriennummer;
                        if (iV.ChargennrVerw)
                            neu.Charge = iV.Chargennummer;

                        if ((iV.SeriennrVerw || iV.ChargennrVerw))
                            neu.Save();
                    }


                    // The caller reads the created position from the form's Tag after OK.
                    ZähllistenPositionsTag NeuerTag = new ZähllistenPositionsTag(iV);
                    Tag = NeuerTag;

                    DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    errorProvider1.SetIconAlignment(gbArt, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
                    errorProvider1.SetError(gbArt, "Sie müssen die Art der neuen Position wählen.");
                    // None keeps the dialog open so the user can pick the position kind.
                    DialogResult = DialogResult.None;
                }
            }
            else
            {
                // The dialog stays open; the user must choose a storage first.
                errorProvider1.SetIconAlignment(lpLager, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
                errorProvider1.SetError(lpLager, "Sie müssen ein Lager wählen.");
            }
        }

        void buAbbrechen_Click(object sender, EventArgs e)
        {
            // Flag set before Close, so the storage Validating handler does not cancel the close.
            IsClosing = true;
            DialogResult = DialogResult.None;
            Close();
        }

        /// <summary>
        /// Checks a new storage choice against the inventory inside a ZephirEvents caching bracket,
        /// which the finally block always closes. Errors are only traced.
        /// </summary>
        private void lpLager_ContentChanged(object sender, EventArgs e)
        {
            ZephirEvents.BeginCacheEvents();
            try
            {
                bool store;
                store = AddLager(lpLager.DatensatzID);
                if (store && errorProvider1.GetError(lpLager) != "")
                {
                    errorProvider1.Clear();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
            }
            finally
            {
                ZephirEvents.EndCacheEvents(this, false);
            }
        }

        private void lpLager_Validating(object sender, CancelEventArgs e)
        {
            // Keeps focus on the storage picker while its area is outside the inventory, except
            // during cancel.
            if (!IsClosing)
                e.Cancel = !AddLager(lpLager.DatensatzID);
        }

        /// <summary>
        /// Clears the missing-kind error and unchecks the remnant button when article is chosen;
        /// CheckChange stops the unchecking from re-entering through cbRest_CheckedChanged.
        /// </summary>
        private void cbArtikel_CheckedChanged(object sender, EventArgs e)
        {
            if (errorProvider1.GetError(gbArt) != "")
                errorProvider1.Clear();

            if (!CheckChange)
            {
                CheckChange = true;
                if (cbArtikel.Checked)
                {
                    cbRest.Checked = false;
                }
                CheckChange = false;
            }
        }

        /// <summary>
        /// Mirrors cbArtikel_CheckedChanged: choosing remnant unchecks article under the same
        /// CheckChange guard.
        /// </summary>
        private void cbRest_CheckedChanged(object sender, EventArgs e)
        {
            if (errorProvider1.GetError(gbArt) != "")
                errorProvider1.Clear();

            if (!CheckChange)
            {
                CheckChange = true;
                if (cbRest.Checked)
                {
                    cbArtikel.Checked = false;
                }
                CheckChange = false;
            }
        }

        /// <summary>
        /// Opens the serial search, pre-filtered by article, serial and batch when an article is
        /// chosen. A result is accepted only if the storage area of its place belongs to the
        /// inventory; then area, serial and batch are copied into the form.
        /// </summary>
        private void zephirSuchButton1_Click(object sender, EventArgs e)
        {
            LagerModul.SerialSuchFormular suchform;
            if (apArtikel.DatensatzID != 0)
            {
                Artikel suchartikel = Artikel.Load(apArtikel.DatensatzID);
                suchform = new LagerModul.SerialSuchFormular(User.Current, true);
                suchform.LagerSuche(suchartikel, tbSN.Text, tbCN.Text);
            }
            else
            {
                suchform = new LagerModul.SerialSuchFormular(User.Current, true);
            }


            using (suchform)
            if (suchform.ShowDialog() == DialogResult.OK)
            {
                if (suchform.SuchergebnisObjekt != null)
                {
                    LagerEinzelobjekt SuchLEO = new LagerEinzelobjekt(suchform.SuchergebnisObjekt.LagerObjektID);
                    // The found object only knows its storage place, so its area is looked up from
                    // the lagerplatz table.
                    int LagerbereichID = int.Parse(User.Current.Datenbankverbindung.gettext("SELECT LagerBereichID FROM lagerplatz WHERE LagerPlatzID=" + SuchLEO.LagerplatzID + " LIMIT 1", new DatabaseLibrary.Parameter[0]));
                    if (AddLager(LagerbereichID))
                    {
                        lpLager.DatensatzID = LagerbereichID;
                        tbSN.Text = suchform.SuchergebnisObjekt.Serial;
                        tbCN.Text = suchform.SuchergebnisObjekt.Charge;
                    }
                }
            }



        }

        /// <summary>
        /// Reacts to a picker change after loading. An article included in the inventory is applied
        /// with the picker as sender and the number boxes are reset; otherwise, or on an exception,
        /// the message is shown on the picker.
        /// </summary>
        private void apArtikel_AuswahlGeändert(object sender, EventArgs e)
        {
            if (!Loading)
            {
                try
                {
                    if (Artikel.Load(apArtikel.ArtikelNummer) != null)
                    {
                        if (CheckIfInventurIncludesArtikel(Artikel.Load(apArtikel.ArtikelNummer).BasisArtikel.ID))
                        {
                            errorProvider1.Clear();
                            // Reset before AddArtikel, which sets it again for a non-null article.
                            artikelgewählt = false;
                            AddArtikel(apArtikel.Artikel, apArtikel);
                            tbSN.Clear();
                            tbCN.Clear();
                        }
                        else
                        {
                            errorProvider1.SetIconAlignment(apArtikel, ErrorIconAlignment.MiddleLeft);
                            errorProvider1.SetError(apArtikel, "Der Artikel ist nicht in dieser Inventur enthalten.");
                        }
                    }
                }
                catch (Exception Exc)
                {
                    errorProvider1.SetIconAlignment(apArtikel, ErrorIconAlignment.MiddleLeft);
                    errorProvider1.SetError(apArtikel, Exc.Message);
                }
            }
        }
    }
}
