namespace PPS.Fertigungsaufträge.Druckoptionen
{
    partial class FertigungsauftragDruckoptionCheckBox
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpArbeitsgang = new System.Windows.Forms.GroupBox();
            this.grpBDEHistorie = new System.Windows.Forms.GroupBox();
            this.gbFremdLeistung = new System.Windows.Forms.GroupBox();
            this.gbDrucktFA = new System.Windows.Forms.GroupBox();
            this.gbDruckKunden = new System.Windows.Forms.GroupBox();
            this.zcbFA_KundenLieferadresse = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbFA_techkurztext = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbFA_Langtext = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbAG_Gelöscht = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbFA_Bemerkungen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbFA_Eingelagert = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbFLPDLS = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbFLLohnschein = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbAG = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbAG_TS = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbAGLangtext = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbAG_TA = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbAGKurztext = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbBDENach = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbBDEMehr = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbAusschuss = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbBDEDiff = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbBDEIst = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbBDESoll = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zcbBDE_Historie = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.grpArbeitsgang.SuspendLayout();
            this.grpBDEHistorie.SuspendLayout();
            this.gbFremdLeistung.SuspendLayout();
            this.gbDrucktFA.SuspendLayout();
            this.gbDruckKunden.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpArbeitsgang
            // 
            this.grpArbeitsgang.Controls.Add(this.zcbAG);
            this.grpArbeitsgang.Controls.Add(this.zcbAG_TS);
            this.grpArbeitsgang.Controls.Add(this.zcbAGLangtext);
            this.grpArbeitsgang.Controls.Add(this.zcbAG_TA);
            this.grpArbeitsgang.Controls.Add(this.zcbAGKurztext);
            this.grpArbeitsgang.Location = new System.Drawing.Point(1, 75);
            this.grpArbeitsgang.Name = "grpArbeitsgang";
            this.grpArbeitsgang.Size = new System.Drawing.Size(567, 70);
            this.grpArbeitsgang.TabIndex = 7;
            this.grpArbeitsgang.TabStop = false;
            this.grpArbeitsgang.Text = "Arbeitsgang:";
            // 
            // grpBDEHistorie
            // 
            this.grpBDEHistorie.Controls.Add(this.zcbBDENach);
            this.grpBDEHistorie.Controls.Add(this.zcbBDEMehr);
            this.grpBDEHistorie.Controls.Add(this.zcbAusschuss);
            this.grpBDEHistorie.Controls.Add(this.zcbBDEDiff);
            this.grpBDEHistorie.Controls.Add(this.zcbBDEIst);
            this.grpBDEHistorie.Controls.Add(this.zcbBDESoll);
            this.grpBDEHistorie.Controls.Add(this.zcbBDE_Historie);
            this.grpBDEHistorie.Location = new System.Drawing.Point(1, 148);
            this.grpBDEHistorie.Name = "grpBDEHistorie";
            this.grpBDEHistorie.Size = new System.Drawing.Size(567, 70);
            this.grpBDEHistorie.TabIndex = 8;
            this.grpBDEHistorie.TabStop = false;
            this.grpBDEHistorie.Text = "BDE-Historie";
            // 
            // gbFremdLeistung
            // 
            this.gbFremdLeistung.Controls.Add(this.zcbFLPDLS);
            this.gbFremdLeistung.Controls.Add(this.zcbFLLohnschein);
            this.gbFremdLeistung.Location = new System.Drawing.Point(1, 220);
            this.gbFremdLeistung.Name = "gbFremdLeistung";
            this.gbFremdLeistung.Size = new System.Drawing.Size(567, 45);
            this.gbFremdLeistung.TabIndex = 11;
            this.gbFremdLeistung.TabStop = false;
            this.gbFremdLeistung.Text = "Fremdleistung";
            // 
            // gbDrucktFA
            // 
            this.gbDrucktFA.Controls.Add(this.gbDruckKunden);
            this.gbDrucktFA.Controls.Add(this.zcbFA_techkurztext);
            this.gbDrucktFA.Controls.Add(this.zcbFA_Langtext);
            this.gbDrucktFA.Controls.Add(this.zcbAG_Gelöscht);
            this.gbDrucktFA.Controls.Add(this.zcbFA_Bemerkungen);
            this.gbDrucktFA.Controls.Add(this.zcbFA_Eingelagert);
            this.gbDrucktFA.Location = new System.Drawing.Point(1, 2);
            this.gbDrucktFA.Name = "gbDrucktFA";
            this.gbDrucktFA.Size = new System.Drawing.Size(567, 70);
            this.gbDrucktFA.TabIndex = 12;
            this.gbDrucktFA.TabStop = false;
            this.gbDrucktFA.Text = "Fertigungsauftrag";
            // 
            // gbDruckKunden
            // 
            this.gbDruckKunden.Controls.Add(this.zcbFA_KundenLieferadresse);
            this.gbDruckKunden.Location = new System.Drawing.Point(413, 19);
            this.gbDruckKunden.Name = "gbDruckKunden";
            this.gbDruckKunden.Size = new System.Drawing.Size(149, 42);
            this.gbDruckKunden.TabIndex = 11;
            this.gbDruckKunden.TabStop = false;
            this.gbDruckKunden.Text = "Kunden";
            // 
            // zcbFA_KundenLieferadresse
            // 
            this.zcbFA_KundenLieferadresse.AutoSize = true;
            this.zcbFA_KundenLieferadresse.Location = new System.Drawing.Point(11, 17);
            this.zcbFA_KundenLieferadresse.Name = "zcbFA_KundenLieferadresse";
            this.zcbFA_KundenLieferadresse.Size = new System.Drawing.Size(103, 19);
            this.zcbFA_KundenLieferadresse.TabIndex = 10;
            this.zcbFA_KundenLieferadresse.Text = "Lieferadresse";
            this.zcbFA_KundenLieferadresse.UseVisualStyleBackColor = true;
            this.zcbFA_KundenLieferadresse.CheckedChanged += new System.EventHandler(this.zcbFA_KundenLieferadresse_CheckedChanged);
            // 
            // zcbFA_techkurztext
            // 
            this.zcbFA_techkurztext.Location = new System.Drawing.Point(175, 18);
            this.zcbFA_techkurztext.Name = "zcbFA_techkurztext";
            this.zcbFA_techkurztext.Size = new System.Drawing.Size(105, 19);
            this.zcbFA_techkurztext.TabIndex = 6;
            this.zcbFA_techkurztext.Text = "Kurztext";
            this.zcbFA_techkurztext.UseVisualStyleBackColor = true;
            this.zcbFA_techkurztext.CheckedChanged += new System.EventHandler(this.zcbFA_techkurztext_CheckedChanged);
            // 
            // zcbFA_Langtext
            // 
            this.zcbFA_Langtext.Location = new System.Drawing.Point(175, 42);
            this.zcbFA_Langtext.Name = "zcbFA_Langtext";
            this.zcbFA_Langtext.Size = new System.Drawing.Size(105, 19);
            this.zcbFA_Langtext.TabIndex = 7;
            this.zcbFA_Langtext.Text = "Langtext";
            this.zcbFA_Langtext.UseVisualStyleBackColor = true;
            this.zcbFA_Langtext.CheckedChanged += new System.EventHandler(this.zcbFA_Langtext_CheckedChanged);
            // 
            // zcbAG_Gelöscht
            // 
            this.zcbAG_Gelöscht.Location = new System.Drawing.Point(10, 42);
            this.zcbAG_Gelöscht.Name = "zcbAG_Gelöscht";
            this.zcbAG_Gelöscht.Size = new System.Drawing.Size(105, 19);
            this.zcbAG_Gelöscht.TabIndex = 5;
            this.zcbAG_Gelöscht.Text = "Gelöschte AG";
            this.zcbAG_Gelöscht.UseVisualStyleBackColor = true;
            this.zcbAG_Gelöscht.CheckedChanged += new System.EventHandler(this.zcbAG_Gelöscht_CheckedChanged);
            // 
            // zcbFA_Bemerkungen
            // 
            this.zcbFA_Bemerkungen.Location = new System.Drawing.Point(288, 18);
            this.zcbFA_Bemerkungen.Name = "zcbFA_Bemerkungen";
            this.zcbFA_Bemerkungen.Size = new System.Drawing.Size(105, 19);
            this.zcbFA_Bemerkungen.TabIndex = 8;
            this.zcbFA_Bemerkungen.Text = "Bemerkungen";
            this.zcbFA_Bemerkungen.UseVisualStyleBackColor = true;
            this.zcbFA_Bemerkungen.CheckedChanged += new System.EventHandler(this.zcbFA_Bemerkungen_CheckedChanged);
            // 
            // zcbFA_Eingelagert
            // 
            this.zcbFA_Eingelagert.Location = new System.Drawing.Point(10, 18);
            this.zcbFA_Eingelagert.Name = "zcbFA_Eingelagert";
            this.zcbFA_Eingelagert.Size = new System.Drawing.Size(105, 19);
            this.zcbFA_Eingelagert.TabIndex = 9;
            this.zcbFA_Eingelagert.Text = "Eingelagert";
            this.zcbFA_Eingelagert.UseVisualStyleBackColor = true;
            this.zcbFA_Eingelagert.CheckedChanged += new System.EventHandler(this.zcbFA_Eingelagert_CheckedChanged);
            // 
            // zcbFLPDLS
            // 
            this.zcbFLPDLS.Location = new System.Drawing.Point(175, 18);
            this.zcbFLPDLS.Name = "zcbFLPDLS";
            this.zcbFLPDLS.Size = new System.Drawing.Size(148, 19);
            this.zcbFLPDLS.TabIndex = 12;
            this.zcbFLPDLS.Text = "FL in PDLS nach WB";
            this.zcbFLPDLS.UseVisualStyleBackColor = true;
            // 
            // zcbFLLohnschein
            // 
            this.zcbFLLohnschein.Location = new System.Drawing.Point(10, 20);
            this.zcbFLLohnschein.Name = "zcbFLLohnschein";
            this.zcbFLLohnschein.Size = new System.Drawing.Size(157, 18);
            this.zcbFLLohnschein.TabIndex = 11;
            this.zcbFLLohnschein.Text = "FL in Lohnschein";
            this.zcbFLLohnschein.UseVisualStyleBackColor = true;
            // 
            // zcbAG
            // 
            this.zcbAG.Location = new System.Drawing.Point(10, 18);
            this.zcbAG.Name = "zcbAG";
            this.zcbAG.Size = new System.Drawing.Size(148, 19);
            this.zcbAG.TabIndex = 0;
            this.zcbAG.Text = "Arbeitsgang";
            this.zcbAG.UseVisualStyleBackColor = true;
            this.zcbAG.CheckedChanged += new System.EventHandler(this.zcbAG_CheckedChanged);
            // 
            // zcbAG_TS
            // 
            this.zcbAG_TS.Location = new System.Drawing.Point(288, 42);
            this.zcbAG_TS.Name = "zcbAG_TS";
            this.zcbAG_TS.Size = new System.Drawing.Size(76, 19);
            this.zcbAG_TS.TabIndex = 4;
            this.zcbAG_TS.Text = "TP";
            this.zcbAG_TS.UseVisualStyleBackColor = true;
            this.zcbAG_TS.CheckedChanged += new System.EventHandler(this.zcbAG_TS_CheckedChanged);
            // 
            // zcbAGLangtext
            // 
            this.zcbAGLangtext.Location = new System.Drawing.Point(175, 42);
            this.zcbAGLangtext.Name = "zcbAGLangtext";
            this.zcbAGLangtext.Size = new System.Drawing.Size(78, 19);
            this.zcbAGLangtext.TabIndex = 1;
            this.zcbAGLangtext.Text = "Langtext";
            this.zcbAGLangtext.UseVisualStyleBackColor = true;
            this.zcbAGLangtext.CheckedChanged += new System.EventHandler(this.zcbAGLangtext_CheckedChanged);
            // 
            // zcbAG_TA
            // 
            this.zcbAG_TA.Location = new System.Drawing.Point(288, 18);
            this.zcbAG_TA.Name = "zcbAG_TA";
            this.zcbAG_TA.Size = new System.Drawing.Size(66, 19);
            this.zcbAG_TA.TabIndex = 3;
            this.zcbAG_TA.Text = "TS";
            this.zcbAG_TA.UseVisualStyleBackColor = true;
            this.zcbAG_TA.CheckedChanged += new System.EventHandler(this.zcbAG_TA_CheckedChanged);
            // 
            // zcbAGKurztext
            // 
            this.zcbAGKurztext.Location = new System.Drawing.Point(175, 18);
            this.zcbAGKurztext.Name = "zcbAGKurztext";
            this.zcbAGKurztext.Size = new System.Drawing.Size(76, 19);
            this.zcbAGKurztext.TabIndex = 2;
            this.zcbAGKurztext.Text = "Kurztext";
            this.zcbAGKurztext.UseVisualStyleBackColor = true;
            this.zcbAGKurztext.CheckedChanged += new System.EventHandler(this.zcbAGKurztext_CheckedChanged);
            // 
            // zcbBDENach
            // 
            this.zcbBDENach.Location = new System.Drawing.Point(288, 18);
            this.zcbBDENach.Name = "zcbBDENach";
            this.zcbBDENach.Size = new System.Drawing.Size(98, 19);
            this.zcbBDENach.TabIndex = 6;
            this.zcbBDENach.Text = "Nacharbeit";
            this.zcbBDENach.UseVisualStyleBackColor = true;
            this.zcbBDENach.CheckedChanged += new System.EventHandler(this.zcbBDENach_CheckedChanged);
            // 
            // zcbBDEMehr
            // 
            this.zcbBDEMehr.Location = new System.Drawing.Point(288, 42);
            this.zcbBDEMehr.Name = "zcbBDEMehr";
            this.zcbBDEMehr.Size = new System.Drawing.Size(98, 19);
            this.zcbBDEMehr.TabIndex = 5;
            this.zcbBDEMehr.Text = "Mehrarbeit";
            this.zcbBDEMehr.UseVisualStyleBackColor = true;
            this.zcbBDEMehr.CheckedChanged += new System.EventHandler(this.zcbBDEMehr_CheckedChanged);
            // 
            // zcbAusschuss
            // 
            this.zcbAusschuss.Location = new System.Drawing.Point(412, 42);
            this.zcbAusschuss.Name = "zcbAusschuss";
            this.zcbAusschuss.Size = new System.Drawing.Size(94, 19);
            this.zcbAusschuss.TabIndex = 4;
            this.zcbAusschuss.Text = "Ausschuss";
            this.zcbAusschuss.UseVisualStyleBackColor = true;
            this.zcbAusschuss.CheckedChanged += new System.EventHandler(this.zcbAusschuss_CheckedChanged);
            // 
            // zcbBDEDiff
            // 
            this.zcbBDEDiff.Location = new System.Drawing.Point(412, 18);
            this.zcbBDEDiff.Name = "zcbBDEDiff";
            this.zcbBDEDiff.Size = new System.Drawing.Size(94, 19);
            this.zcbBDEDiff.TabIndex = 3;
            this.zcbBDEDiff.Text = "Differenz";
            this.zcbBDEDiff.UseVisualStyleBackColor = true;
            this.zcbBDEDiff.CheckedChanged += new System.EventHandler(this.zcbBDEDiff_CheckedChanged);
            // 
            // zcbBDEIst
            // 
            this.zcbBDEIst.Location = new System.Drawing.Point(175, 42);
            this.zcbBDEIst.Name = "zcbBDEIst";
            this.zcbBDEIst.Size = new System.Drawing.Size(101, 19);
            this.zcbBDEIst.TabIndex = 2;
            this.zcbBDEIst.Text = "Istmenge";
            this.zcbBDEIst.UseVisualStyleBackColor = true;
            this.zcbBDEIst.CheckedChanged += new System.EventHandler(this.zcbBDEIst_CheckedChanged);
            // 
            // zcbBDESoll
            // 
            this.zcbBDESoll.Location = new System.Drawing.Point(175, 18);
            this.zcbBDESoll.Name = "zcbBDESoll";
            this.zcbBDESoll.Size = new System.Drawing.Size(123, 19);
            this.zcbBDESoll.TabIndex = 1;
            this.zcbBDESoll.Text = "Sollmenge";
            this.zcbBDESoll.UseVisualStyleBackColor = true;
            this.zcbBDESoll.CheckedChanged += new System.EventHandler(this.zcbBDESoll_CheckedChanged);
            // 
            // zcbBDE_Historie
            // 
            this.zcbBDE_Historie.Location = new System.Drawing.Point(10, 18);
            this.zcbBDE_Historie.Name = "zcbBDE_Historie";
            this.zcbBDE_Historie.Size = new System.Drawing.Size(98, 19);
            this.zcbBDE_Historie.TabIndex = 0;
            this.zcbBDE_Historie.Text = "BDE-Historie";
            this.zcbBDE_Historie.UseVisualStyleBackColor = true;
            this.zcbBDE_Historie.CheckedChanged += new System.EventHandler(this.zcbBDE_Historie_CheckedChanged);
            // 
            // FertigungsauftragDruckoptionCheckBox
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbDrucktFA);
            this.Controls.Add(this.gbFremdLeistung);
            this.Controls.Add(this.grpArbeitsgang);
            this.Controls.Add(this.grpBDEHistorie);
            this.Name = "FertigungsauftragDruckoptionCheckBox";
            this.Size = new System.Drawing.Size(570, 270);
            this.grpArbeitsgang.ResumeLayout(false);
            this.grpBDEHistorie.ResumeLayout(false);
            this.gbFremdLeistung.ResumeLayout(false);
            this.gbDrucktFA.ResumeLayout(false);
            this.gbDruckKunden.ResumeLayout(false);
            this.gbDruckKunden.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.GroupBox grpArbeitsgang;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbAG;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbAGLangtext;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbAGKurztext;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbAG_TS;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbAG_TA;
        private System.Windows.Forms.GroupBox grpBDEHistorie;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbBDE_Historie;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbBDESoll;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbBDEIst;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbBDENach;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbBDEMehr;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbBDEDiff;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbAusschuss;
        private System.Windows.Forms.GroupBox gbFremdLeistung;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbFLPDLS;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbFLLohnschein;
        private System.Windows.Forms.GroupBox gbDrucktFA;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbFA_Eingelagert;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbFA_Langtext;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbFA_techkurztext;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbFA_Bemerkungen;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbFA_KundenLieferadresse;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox zcbAG_Gelöscht;
        private System.Windows.Forms.GroupBox gbDruckKunden;
    }
}
