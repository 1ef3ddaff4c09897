namespace Benutzerimport.Log {
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DatabaseLibrary.Base;
    using DatabaseLibrary;
    using WindowsControlLibrary;
    using Fenvito;
    using WindowsControlLibrary.Globalization;
    using System.Collections.Generic;

    /// <summary>
    /// Summary description for LogDialog.
    /// </summary>
    public partial class LogDialog {

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LogDialog));
            gbArt = new GroupBox();
            lvArten = new ZephirListView();
            chArt = new ColumnHeader();
            chStart = new ColumnHeader();
            tpLog = new TabControl();
            tp_Log = new TabPage();
            gbUebersicht = new GroupBox();
            lbPfad = new ZephirTextBox();
            label5 = new Label();
            lvFehler = new ZephirListView();
            chStatus = new ColumnHeader();
            chWo = new ColumnHeader();
            chMeldung = new ColumnHeader();
            gbAllgemein = new GroupBox();
            tbFehl = new ZephirTextBox();
            tbDatei = new ZephirTextBox();
            tbTyp = new ZephirTextBox();
            tbStartzeit = new ZephirTextBox();
            tbMandant = new ZephirTextBox();
            label6 = new Label();
            label4 = new Label();
            label3 = new Label();
            label2 = new Label();
            label1 = new Label();
            chDatensatznummer = new ColumnHeader();
            chFeld = new ColumnHeader();
            chWert = new ColumnHeader();
            chFunktion = new ColumnHeader();
            gbArt.SuspendLayout();
            tpLog.SuspendLayout();
            tp_Log.SuspendLayout();
            gbUebersicht.SuspendLayout();
            gbAllgemein.SuspendLayout();
            SuspendLayout();
            // 
            // buAbbrechen
            // 
            buAbbrechen.Visible = false;
            // 
            // imageList
            // 
            imageList.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            imageList.Images.SetKeyName(0, "");
            imageList.Images.SetKeyName(1, "");
            imageList.Images.SetKeyName(2, "");
            imageList.Images.SetKeyName(3, "");
            imageList.Images.SetKeyName(4, "");
            imageList.Images.SetKeyName(5, "");
            imageList.Images.SetKeyName(6, "");
            imageList.Images.SetKeyName(7, "");
            imageList.Images.SetKeyName(8, "");
            imageList.Images.SetKeyName(9, "");
            imageList.Images.SetKeyName(10, "");
            imageList.Images.SetKeyName(11, "");
            imageList.Images.SetKeyName(12, "");
            imageList.Images.SetKeyName(13, "");
            imageList.Images.SetKeyName(14, "");
            imageList.Images.SetKeyName(15, "");
            imageList.Images.SetKeyName(16, "");
            imageList.Images.SetKeyName(17, "");
            imageList.Images.SetKeyName(18, "");
            imageList.Images.SetKeyName(19, "");
            imageList.Images.SetKeyName(20, "");
            // 
            // toolBar
            // 
            toolBar.Size = new Size(866, 50);
            // 
            // buErweitern
            // 
            buErweitern.Visible = false;
            // 
            // buOK
            // 
            buOK.Visible = false;
            // 
            // gbArt
            // 
            gbArt.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                                            | AnchorStyles.Left)));
            gbArt.Controls.Add(lvArten);
            gbArt.Location = new Point(0, 48);
            gbArt.Name = "gbArt";
            gbArt.Size = new Size(304, 351);
            gbArt.TabIndex = 46;
            gbArt.TabStop = false;
            gbArt.Text = "Art";
            // 
            // lvArten
            // 
            lvArten.AllowColumnReorder = true;
            lvArten.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                                              | AnchorStyles.Left)
                                             | AnchorStyles.Right)));
            lvArten.BackColor = SystemColors.Window;
            lvArten.Columns.AddRange(new ColumnHeader[] {
                                                            chArt,
                                                            chStart});
            lvArten.ForeColor = SystemColors.ControlText;
            lvArten.FullRowSelect = true;
            lvArten.GridLines = true;
            lvArten.HideSelection = false;
            lvArten.Location = new Point(8, 28);
            lvArten.Name = "lvArten";
            lvArten.Protected = false;
            lvArten.Size = new Size(288, 315);
            lvArten.TabIndex = 0;
            lvArten.UseCompatibleStateImageBehavior = false;
            lvArten.View = View.Details;
            lvArten.SelectedIndexChanged += lvArten_SelectedIndexChanged;
            // 
            // chArt
            // 
            chArt.Text = "Art";
            chArt.Width = 148;
            // 
            // chStart
            // 
            chStart.Text = "Startzeit";
            chStart.Width = 102;
            // 
            // tpLog
            // 
            tpLog.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                                             | AnchorStyles.Left)
                                            | AnchorStyles.Right)));
            tpLog.Controls.Add(tp_Log);
            tpLog.Location = new Point(312, 48);
            tpLog.Name = "tpLog";
            tpLog.SelectedIndex = 0;
            tpLog.Size = new Size(554, 351);
            tpLog.TabIndex = 47;
            // 
            // tp_Log
            // 
            tp_Log.Controls.Add(gbUebersicht);
            tp_Log.Controls.Add(gbAllgemein);
            tp_Log.Location = new Point(4, 24);
            tp_Log.Name = "tp_Log";
            tp_Log.Size = new Size(546, 323);
            tp_Log.TabIndex = 0;
            tp_Log.Text = "Log";
            // 
            // gbUebersicht
            // 
            gbUebersicht.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                                                    | AnchorStyles.Left)
                                                   | AnchorStyles.Right)));
            gbUebersicht.Controls.Add(lbPfad);
            gbUebersicht.Controls.Add(label5);
            gbUebersicht.Controls.Add(lvFehler);
            gbUebersicht.Location = new Point(8, 128);
            gbUebersicht.Name = "gbUebersicht";
            gbUebersicht.Size = new Size(530, 191);
            gbUebersicht.TabIndex = 1;
            gbUebersicht.TabStop = false;
            gbUebersicht.Text = "Übersicht";
            // 
            // lbPfad
            // 
            lbPfad.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                                            | AnchorStyles.Right)));
            lbPfad.BackColor = Color.Beige;
            lbPfad.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lbPfad.ForeColor = SystemColors.ControlText;
            lbPfad.Location = new Point(88, 16);
            lbPfad.Name = "lbPfad";
            lbPfad.Protected = true;
            lbPfad.ReadOnly = true;
            lbPfad.Size = new Size(432, 21);
            lbPfad.TabIndex = 9;
            lbPfad.TabStop = false;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(8, 24);
            label5.Name = "label5";
            label5.Size = new Size(44, 15);
            label5.TabIndex = 5;
            label5.Text = "Log in ";
            // 
            // lvFehler
            // 
            lvFehler.AllowColumnReorder = true;
            lvFehler.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                                               | AnchorStyles.Left)
                                              | AnchorStyles.Right)));
            lvFehler.BackColor = SystemColors.Window;
            lvFehler.Columns.AddRange(new ColumnHeader[] {
                                                             chStatus,
                                                             chWo,
                                                             chMeldung});
            lvFehler.ForeColor = SystemColors.ControlText;
            lvFehler.FullRowSelect = true;
            lvFehler.GridLines = true;
            lvFehler.HideSelection = false;
            lvFehler.Location = new Point(8, 48);
            lvFehler.Name = "lvFehler";
            lvFehler.Protected = false;
            lvFehler.Size = new Size(514, 135);
            lvFehler.TabIndex = 0;
            lvFehler.UseCompatibleStateImageBehavior = false;
            lvFehler.View = View.Details;
            // 
            // chStatus
            // 
            chStatus.Text = "Status";
            chStatus.Width = 100;
            // 
            // chWo
            // 
            chWo.Text = "Wo";
            chWo.Width = 200;
            // 
            // chMeldung
            // 
            chMeldung.Text = "Fehlermeldung";
            chMeldung.Width = 500;
            // 
            // gbAllgemein
            // 
            gbAllgemein.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                                                  | AnchorStyles.Right)));
            gbAllgemein.Controls.Add(tbFehl);
            gbAllgemein.Controls.Add(tbDatei);
            gbAllgemein.Controls.Add(tbTyp);
            gbAllgemein.Controls.Add(tbStartzeit);
            gbAllgemein.Controls.Add(tbMandant);
            gbAllgemein.Controls.Add(label6);
            gbAllgemein.Controls.Add(label4);
            gbAllgemein.Controls.Add(label3);
            gbAllgemein.Controls.Add(label2);
            gbAllgemein.Controls.Add(label1);
            gbAllgemein.Location = new Point(8, 8);
            gbAllgemein.Name = "gbAllgemein";
            gbAllgemein.Size = new Size(530, 118);
            gbAllgemein.TabIndex = 0;
            gbAllgemein.TabStop = false;
            gbAllgemein.Text = "Allgemein";
            // 
            // tbFehl
            // 
            tbFehl.BackColor = Color.Beige;
            tbFehl.ForeColor = SystemColors.ControlText;
            tbFehl.Location = new Point(368, 88);
            tbFehl.Name = "tbFehl";
            tbFehl.Protected = true;
            tbFehl.ReadOnly = true;
            tbFehl.Size = new Size(152, 21);
            tbFehl.TabIndex = 11;
            tbFehl.TabStop = false;
            // 
            // tbDatei
            // 
            tbDatei.BackColor = Color.Beige;
            tbDatei.ForeColor = SystemColors.ControlText;
            tbDatei.Location = new Point(368, 56);
            tbDatei.Name = "tbDatei";
            tbDatei.Protected = true;
            tbDatei.ReadOnly = true;
            tbDatei.Size = new Size(152, 21);
            tbDatei.TabIndex = 10;
            tbDatei.TabStop = false;
            // 
            // tbTyp
            // 
            tbTyp.BackColor = Color.Beige;
            tbTyp.ForeColor = SystemColors.ControlText;
            tbTyp.Location = new Point(88, 56);
            tbTyp.Name = "tbTyp";
            tbTyp.Protected = true;
            tbTyp.ReadOnly = true;
            tbTyp.Size = new Size(152, 21);
            tbTyp.TabIndex = 8;
            tbTyp.TabStop = false;
            // 
            // tbStartzeit
            // 
            tbStartzeit.BackColor = Color.Beige;
            tbStartzeit.ForeColor = SystemColors.ControlText;
            tbStartzeit.Location = new Point(368, 24);
            tbStartzeit.Name = "tbStartzeit";
            tbStartzeit.Protected = true;
            tbStartzeit.ReadOnly = true;
            tbStartzeit.Size = new Size(152, 21);
            tbStartzeit.TabIndex = 7;
            tbStartzeit.TabStop = false;
            // 
            // tbMandant
            // 
            tbMandant.BackColor = Color.Beige;
            tbMandant.ForeColor = SystemColors.ControlText;
            tbMandant.Location = new Point(88, 24);
            tbMandant.Name = "tbMandant";
            tbMandant.Protected = true;
            tbMandant.ReadOnly = true;
            tbMandant.Size = new Size(152, 21);
            tbMandant.TabIndex = 6;
            tbMandant.TabStop = false;
            // 
            // label6
            // 
            label6.Location = new Point(248, 56);
            label6.Name = "label6";
            label6.Size = new Size(112, 16);
            label6.TabIndex = 5;
            label6.Text = "Auslagerungsdatei";
            // 
            // label4
            // 
            label4.Location = new Point(248, 88);
            label4.Name = "label4";
            label4.Size = new Size(96, 16);
            label4.TabIndex = 4;
            label4.Text = "Fehler";
            // 
            // label3
            // 
            label3.Location = new Point(16, 56);
            label3.Name = "label3";
            label3.Size = new Size(28, 16);
            label3.TabIndex = 2;
            label3.Text = "Typ";
            // 
            // label2
            // 
            label2.Location = new Point(248, 24);
            label2.Name = "label2";
            label2.Size = new Size(56, 16);
            label2.TabIndex = 1;
            label2.Text = "Startzeit";
            // 
            // label1
            // 
            label1.Location = new Point(16, 24);
            label1.Name = "label1";
            label1.Size = new Size(56, 16);
            label1.TabIndex = 0;
            label1.Text = "Mandant";
            // 
            // chDatensatznummer
            // 
            chDatensatznummer.Text = "Datensatznummer";
            // 
            // chFeld
            // 
            chFeld.Text = "Feld";
            // 
            // chWert
            // 
            chWert.Text = "Wert";
            // 
            // chFunktion
            // 
            chFunktion.Text = "Funktion";
            // 
            // LogDialog
            // 
            AutoScaleBaseSize = new Size(6, 14);
            ClientSize = new Size(866, 404);
            Controls.Add(tpLog);
            Controls.Add(gbArt);
            MinimumSize = new Size(874, 431);
            Name = "LogDialog";
            Text = "Log";
            Controls.SetChildIndex(gbArt, 0);
            Controls.SetChildIndex(tpLog, 0);
            Controls.SetChildIndex(buErweitern, 0);
            Controls.SetChildIndex(buOK, 0);
            Controls.SetChildIndex(buAbbrechen, 0);
            Controls.SetChildIndex(toolBar, 0);
            gbArt.ResumeLayout(false);
            tpLog.ResumeLayout(false);
            tp_Log.ResumeLayout(false);
            gbUebersicht.ResumeLayout(false);
            gbUebersicht.PerformLayout();
            gbAllgemein.ResumeLayout(false);
            gbAllgemein.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion

    }
}
