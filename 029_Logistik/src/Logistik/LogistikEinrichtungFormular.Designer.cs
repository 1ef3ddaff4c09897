namespace Logistik
{
    partial class LogistikEinrichtungFormular
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogistikEinrichtungFormular));
            this.cbTransportArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.packerPicker = new PersonalModul.PersonalPicker();
            this.label3 = new System.Windows.Forms.Label();
            this.tbDatenbankPfad = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbRückgabe = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbDirektversand = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tcLogistikeinrichtung = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tpAllgemein = new System.Windows.Forms.TabPage();
            this.buSucheDatenbankpfad = new WindowsControlLibrary.SpecialControls.ZephirSuchButton();
            this.tdPicker = new Logistik.Transportdienste.TransportdienstPicker();
            this.tpVDA = new System.Windows.Forms.TabPage();
            this.buSucheLieferabrufAechivPfad = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.laLieferavrufArchivPfad = new System.Windows.Forms.Label();
            this.tbLieferabrufArchivPfad = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.fbDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.tcLogistikeinrichtung.SuspendLayout();
            this.tpAllgemein.SuspendLayout();
            this.tpVDA.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(595, 8);
            // 
            // imageList
            // 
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
            this.buErweitern.Location = new System.Drawing.Point(679, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(517, 8);
            // 
            // cbTransportArt
            // 
            this.cbTransportArt.FormattingEnabled = true;
            this.cbTransportArt.Location = new System.Drawing.Point(159, 33);
            this.cbTransportArt.Name = "cbTransportArt";
            this.cbTransportArt.SelectedID = 0;
            this.cbTransportArt.Size = new System.Drawing.Size(290, 23);
            this.cbTransportArt.TabIndex = 50;
            this.cbTransportArt.ContentChanged += new System.EventHandler(this.cbTransportArt_ContentChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(127, 15);
            this.label2.TabIndex = 48;
            this.label2.Text = "Standard Transportart";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(147, 15);
            this.label1.TabIndex = 47;
            this.label1.Text = "Standard Transportdienst";
            // 
            // packerPicker
            // 
            this.packerPicker.BewerberAusblenden = false;
            this.packerPicker.Location = new System.Drawing.Point(159, 91);
            this.packerPicker.Mitarbeiter = null;
            this.packerPicker.Name = "packerPicker";
            this.packerPicker.Size = new System.Drawing.Size(290, 21);
            this.packerPicker.TabIndex = 57;
            this.packerPicker.AuswahlGeändert += new System.EventHandler(this.packerPicker_AuswahlGeändert);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 94);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(98, 15);
            this.label3.TabIndex = 58;
            this.label3.Text = "Standard Packer";
            // 
            // tbDatenbankPfad
            // 
            this.tbDatenbankPfad.BackColor = System.Drawing.Color.Beige;
            this.tbDatenbankPfad.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbDatenbankPfad.Location = new System.Drawing.Point(159, 118);
            this.tbDatenbankPfad.MaxLength = 255;
            this.tbDatenbankPfad.Name = "tbDatenbankPfad";
            this.tbDatenbankPfad.Protected = true;
            this.tbDatenbankPfad.ReadOnly = true;
            this.tbDatenbankPfad.Size = new System.Drawing.Size(507, 21);
            this.tbDatenbankPfad.TabIndex = 59;
            this.tbDatenbankPfad.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 121);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(91, 15);
            this.label4.TabIndex = 61;
            this.label4.Text = "Datenbankpfad";
            // 
            // cbRückgabe
            // 
            this.cbRückgabe.FormattingEnabled = true;
            this.cbRückgabe.Location = new System.Drawing.Point(159, 62);
            this.cbRückgabe.Name = "cbRückgabe";
            this.cbRückgabe.SelectedID = 0;
            this.cbRückgabe.Size = new System.Drawing.Size(290, 23);
            this.cbRückgabe.TabIndex = 63;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 65);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(130, 15);
            this.label5.TabIndex = 62;
            this.label5.Text = "Standard Rückgabeart";
            // 
            // cbDirektversand
            // 
            this.cbDirektversand.Checked = true;
            this.cbDirektversand.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDirektversand.Location = new System.Drawing.Point(159, 145);
            this.cbDirektversand.Name = "cbDirektversand";
            this.cbDirektversand.Size = new System.Drawing.Size(17, 19);
            this.cbDirektversand.TabIndex = 64;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 146);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(83, 15);
            this.label6.TabIndex = 65;
            this.label6.Text = "Direktversand";
            // 
            // tcLogistikeinrichtung
            // 
            this.tcLogistikeinrichtung.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcLogistikeinrichtung.ControlGuid = new System.Guid("c4746ece-898b-4ac3-9783-d844fbe8d6d1");
            this.tcLogistikeinrichtung.Controls.Add(this.tpAllgemein);
            this.tcLogistikeinrichtung.Controls.Add(this.tpVDA);
            this.tcLogistikeinrichtung.Location = new System.Drawing.Point(12, 48);
            this.tcLogistikeinrichtung.Name = "tcLogistikeinrichtung";
            this.tcLogistikeinrichtung.SelectedIndex = 0;
            this.tcLogistikeinrichtung.Size = new System.Drawing.Size(699, 199);
            this.tcLogistikeinrichtung.TabIndex = 66;
            // 
            // tpAllgemein
            // 
            this.tpAllgemein.Controls.Add(this.buSucheDatenbankpfad);
            this.tpAllgemein.Controls.Add(this.label1);
            this.tpAllgemein.Controls.Add(this.label6);
            this.tpAllgemein.Controls.Add(this.tdPicker);
            this.tpAllgemein.Controls.Add(this.cbDirektversand);
            this.tpAllgemein.Controls.Add(this.cbTransportArt);
            this.tpAllgemein.Controls.Add(this.label4);
            this.tpAllgemein.Controls.Add(this.label5);
            this.tpAllgemein.Controls.Add(this.cbRückgabe);
            this.tpAllgemein.Controls.Add(this.tbDatenbankPfad);
            this.tpAllgemein.Controls.Add(this.label2);
            this.tpAllgemein.Controls.Add(this.label3);
            this.tpAllgemein.Controls.Add(this.packerPicker);
            this.tpAllgemein.Location = new System.Drawing.Point(4, 24);
            this.tpAllgemein.Name = "tpAllgemein";
            this.tpAllgemein.Padding = new System.Windows.Forms.Padding(3);
            this.tpAllgemein.Size = new System.Drawing.Size(691, 171);
            this.tpAllgemein.TabIndex = 0;
            this.tpAllgemein.Text = "Allgemein";
            // 
            // buSucheDatenbankpfad
            // 
            this.buSucheDatenbankpfad.Location = new System.Drawing.Point(666, 118);
            this.buSucheDatenbankpfad.Name = "buSucheDatenbankpfad";
            this.buSucheDatenbankpfad.Size = new System.Drawing.Size(19, 21);
            this.buSucheDatenbankpfad.TabIndex = 66;
            this.buSucheDatenbankpfad.UseVisualStyleBackColor = true;
            this.buSucheDatenbankpfad.Click += new System.EventHandler(this.buSucheDatenbankPfad_Click);
            // 
            // tdPicker
            // 
            this.tdPicker.ComboBox = null;
            this.tdPicker.Location = new System.Drawing.Point(159, 6);
            this.tdPicker.Name = "tdPicker";
            this.tdPicker.Size = new System.Drawing.Size(290, 21);
            this.tdPicker.TabIndex = 49;
            this.tdPicker.AuswahlGeändert += new System.EventHandler(this.tdPicker_AuswahlGeändert);
            // 
            // tpVDA
            // 
            this.tpVDA.Controls.Add(this.buSucheLieferabrufAechivPfad);
            this.tpVDA.Controls.Add(this.laLieferavrufArchivPfad);
            this.tpVDA.Controls.Add(this.tbLieferabrufArchivPfad);
            this.tpVDA.Location = new System.Drawing.Point(4, 24);
            this.tpVDA.Name = "tpVDA";
            this.tpVDA.Padding = new System.Windows.Forms.Padding(3);
            this.tpVDA.Size = new System.Drawing.Size(691, 171);
            this.tpVDA.TabIndex = 1;
            this.tpVDA.Text = "VDA";
            // 
            // buSucheLieferabrufAechivPfad
            // 
            this.buSucheLieferabrufAechivPfad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buSucheLieferabrufAechivPfad.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buSucheLieferabrufAechivPfad.Location = new System.Drawing.Point(656, 37);
            this.buSucheLieferabrufAechivPfad.Name = "buSucheLieferabrufAechivPfad";
            this.buSucheLieferabrufAechivPfad.Size = new System.Drawing.Size(22, 21);
            this.buSucheLieferabrufAechivPfad.TabIndex = 63;
            this.buSucheLieferabrufAechivPfad.Click += new System.EventHandler(this.buSucheLieferabrufArchivPfad_Click);
            // 
            // laLieferavrufArchivPfad
            // 
            this.laLieferavrufArchivPfad.Location = new System.Drawing.Point(6, 9);
            this.laLieferavrufArchivPfad.Name = "laLieferavrufArchivPfad";
            this.laLieferavrufArchivPfad.Size = new System.Drawing.Size(504, 16);
            this.laLieferavrufArchivPfad.TabIndex = 64;
            this.laLieferavrufArchivPfad.Text = "Archivpfad für Lieferabrufe";
            this.laLieferavrufArchivPfad.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbLieferabrufArchivPfad
            // 
            this.tbLieferabrufArchivPfad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLieferabrufArchivPfad.BackColor = System.Drawing.Color.Beige;
            this.tbLieferabrufArchivPfad.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbLieferabrufArchivPfad.Location = new System.Drawing.Point(9, 37);
            this.tbLieferabrufArchivPfad.MaxLength = 255;
            this.tbLieferabrufArchivPfad.Name = "tbLieferabrufArchivPfad";
            this.tbLieferabrufArchivPfad.Protected = true;
            this.tbLieferabrufArchivPfad.ReadOnly = true;
            this.tbLieferabrufArchivPfad.Size = new System.Drawing.Size(637, 21);
            this.tbLieferabrufArchivPfad.TabIndex = 62;
            this.tbLieferabrufArchivPfad.TabStop = false;
            // 
            // LogistikEinrichtungFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(722, 259);
            this.Controls.Add(this.tcLogistikeinrichtung);
            this.MinimumSize = new System.Drawing.Size(738, 297);
            this.Name = "LogistikEinrichtungFormular";
            this.Text = "Einrichtung Logistik";
            this.Controls.SetChildIndex(this.tcLogistikeinrichtung, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.tcLogistikeinrichtung.ResumeLayout(false);
            this.tpAllgemein.ResumeLayout(false);
            this.tpAllgemein.PerformLayout();
            this.tpVDA.ResumeLayout(false);
            this.tpVDA.PerformLayout();
            this.ResumeLayout(false);
        }

        private WindowsControlLibrary.BaseControls.ZephirComboBox cbTransportArt;
        private Logistik.Transportdienste.TransportdienstPicker tdPicker;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private PersonalModul.PersonalPicker packerPicker;
        private System.Windows.Forms.Label label3;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbDatenbankPfad;
        private System.Windows.Forms.Label label4;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cbRückgabe;
        private System.Windows.Forms.Label label5;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbDirektversand;
        private System.Windows.Forms.Label label6;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcLogistikeinrichtung;
        private System.Windows.Forms.TabPage tpAllgemein;
        private System.Windows.Forms.TabPage tpVDA;
        private WindowsControlLibrary.BaseControls.ZephirButton buSucheLieferabrufAechivPfad;
        private System.Windows.Forms.Label laLieferavrufArchivPfad;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbLieferabrufArchivPfad;
        private System.Windows.Forms.FolderBrowserDialog fbDialog;
        private WindowsControlLibrary.SpecialControls.ZephirSuchButton buSucheDatenbankpfad;
    }
}
