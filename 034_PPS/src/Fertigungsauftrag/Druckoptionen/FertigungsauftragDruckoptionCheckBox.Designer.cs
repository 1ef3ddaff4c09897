using System;
using System.Collections;

namespace PPS.Fertigungsauftrag.Druckoptionen
{
    public partial class FertigungsauftragDruckoptionCheckBox : System.Windows.Forms.UserControl
    {
        private bool isLoading;
        public System.Windows.Forms.CheckBox ChangedEventWrapper;

        private System.ComponentModel.IContainer components = null;
        private WindowsControlLibrary.FenvitoCheckBox zcbAG;
        private WindowsControlLibrary.FenvitoCheckBox zcbAGLangtext;
        private WindowsControlLibrary.FenvitoCheckBox zcbAGKurztext;
        private WindowsControlLibrary.FenvitoCheckBox zcbAG_TA;
        private WindowsControlLibrary.FenvitoCheckBox zcbAG_TS;
        private System.Windows.Forms.GroupBox grpArbeitsgang;
        private WindowsControlLibrary.FenvitoCheckBox zcbFA_Langtext;
        private WindowsControlLibrary.FenvitoCheckBox zcbFA_techkurztext;
        private WindowsControlLibrary.FenvitoCheckBox zcbFA_Bemerkungen;
        private System.Windows.Forms.GroupBox grpBDEHistorie;
        private WindowsControlLibrary.FenvitoCheckBox zcbBDESoll;
        private WindowsControlLibrary.FenvitoCheckBox zcbBDE_Historie;
        private WindowsControlLibrary.FenvitoCheckBox zcbBDEIst;
        private WindowsControlLibrary.FenvitoCheckBox zcbBDENach;
        private WindowsControlLibrary.FenvitoCheckBox zcbBDEMehr;
        private WindowsControlLibrary.FenvitoCheckBox zcbAusschuss;
        private WindowsControlLibrary.FenvitoCheckBox zcbBDEDiff;
        private WindowsControlLibrary.FenvitoCheckBox zcbFA_Eingelagert;
        private WindowsControlLibrary.FenvitoCheckBox zcbAG_Gelöscht;
        private WindowsControlLibrary.FenvitoCheckBox zcbFLLohnschein;
        private WindowsControlLibrary.FenvitoCheckBox zcbFLPDLS;

        #region event code
        private void zcbAG_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbAG.Checked == false)
            {
                zcbAGLangtext.Checked = false;
                zcbAGKurztext.Checked = false;
                zcbAG_TA.Checked = false;
                zcbAG_TS.Checked = false;
            }
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }

        #region Arbeitsgang
        private void zcbAGLangtext_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbAGLangtext.Checked == true)
            {
                zcbAG.Checked = true;
            }
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }

        private void zcbAG_TA_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbAG_TA.Checked == true)
            {
                zcbAG.Checked = true;
            }
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }

        private void zcbAGKurztext_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbAGKurztext.Checked == true)
            {
                zcbAG.Checked = true;
            }
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }

        private void zcbAG_TS_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbAG_TS.Checked == true)
            {
                zcbAG.Checked = true;
            }
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }

        private void zcbAG_Gelöscht_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }

        #endregion

        #region BDE-Historie
        private void zcbBDE_Historie_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbBDE_Historie.Checked == false)
            {
                zcbBDESoll.Checked = false;
                zcbBDEIst.Checked = false;
                zcbBDEDiff.Checked = false;
                zcbAusschuss.Checked = false;
                zcbBDEMehr.Checked = false;
                zcbBDENach.Checked = false;
            }
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }

        private void zcbBDESoll_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbBDESoll.Checked == true)
            {
                zcbBDE_Historie.Checked = true;
            }
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }


        private void zcbBDEIst_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbBDEIst.Checked == true)
            {
                zcbBDE_Historie.Checked = true;
            }
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }


        private void zcbBDEDiff_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbBDEDiff.Checked == true)
            {
                zcbBDE_Historie.Checked = true;
            }
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }


        private void zcbAusschuss_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbAusschuss.Checked == true)
            {
                zcbBDE_Historie.Checked = true;
            }
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }


        private void zcbBDEMehr_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbBDEMehr.Checked == true)
            {
                zcbBDE_Historie.Checked = true;
            }
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }

        private void zcbBDENach_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbBDENach.Checked == true)
            {
                zcbBDE_Historie.Checked = true;
            }
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }
        #endregion

        private void zcbFA_Bemerkungen_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }

        private void zcbFLLohnschein_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }
        private void zcbFLPDLS_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }

        private void zcbFA_techkurztext_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }

        private void zcbFA_Eingelagert_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }

        private void zcbFA_Langtext_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!isLoading) { ChangedEventWrapper.Checked = true; }
        }

        #endregion

        #region FA-Flag
        private System.Collections.Specialized.BitVector32 Flag1 = new System.Collections.Specialized.BitVector32();

        public int GetFlagFA()
        {
            ChangedEventWrapper.Checked = false;
            return GetBytesFA();
        }

        private int GetBytesFA()
        {
            Flag1[0x0001] = zcbFA_Langtext.Checked;
            Flag1[0x0002] = zcbFA_Bemerkungen.Checked;
            Flag1[0x0004] = zcbFA_techkurztext.Checked;
            Flag1[0x0008] = zcbFA_Eingelagert.Checked;
            Flag1[0x0010] = zcbAG.Checked;
            Flag1[0x0020] = zcbAGLangtext.Checked;
            Flag1[0x0040] = zcbAGKurztext.Checked;
            Flag1[0x0080] = zcbAG_TA.Checked;
            Flag1[0x0100] = zcbAG_TS.Checked;
            Flag1[0x0200] = zcbBDE_Historie.Checked;
            Flag1[0x0400] = zcbBDESoll.Checked;
            Flag1[0x0800] = zcbBDEIst.Checked;
            Flag1[0x1000] = zcbBDEDiff.Checked;
            Flag1[0x2000] = zcbAusschuss.Checked;
            Flag1[0x4000] = zcbBDEMehr.Checked;
            Flag1[0x8000] = zcbBDENach.Checked;
            Flag1[0x010000] = zcbAG_Gelöscht.Checked;
            Flag1[0x020000] = zcbFLLohnschein.Checked;
            Flag1[0x040000] = zcbFLPDLS.Checked;

            string test = Flag1.Data.ToString();
            return Convert.ToInt32(test);
        }

        public void SetFlagFA(int Flag)
        {
            isLoading = true;
            SetBytesFA(Flag);
            ChangedEventWrapper.Checked = false;
            isLoading = false;
        }

        private void SetBytesFA(int n)
        {
            byte[] intBytes = BitConverter.GetBytes(n);
            BitArray b = new BitArray(intBytes);

            zcbFLPDLS.Checked = (b.Get(18) == true);
            zcbFLLohnschein.Checked = (b.Get(17) == true);
            zcbAG_Gelöscht.Checked = (b.Get(16) == true);
            zcbBDENach.Checked = (b.Get(15) == true);
            zcbBDEMehr.Checked = (b.Get(14) == true);
            zcbAusschuss.Checked = (b.Get(13) == true);
            zcbBDEDiff.Checked = (b.Get(12) == true);
            zcbBDEIst.Checked = (b.Get(11) == true);
            zcbBDESoll.Checked = (b.Get(10) == true);
            zcbBDE_Historie.Checked = (b.Get(9) == true);
            zcbAG_TS.Checked = (b.Get(8) == true);
            zcbAG_TA.Checked = (b.Get(7) == true);
            zcbAGKurztext.Checked = (b.Get(6) == true);
            zcbAGLangtext.Checked = (b.Get(5) == true);
            zcbAG.Checked = (b.Get(4) == true);
            zcbFA_Eingelagert.Checked = (b.Get(3) == true);
            zcbFA_techkurztext.Checked = (b.Get(2) == true);
            zcbFA_Bemerkungen.Checked = (b.Get(1) == true);
            zcbFA_Langtext.Checked = (b.Get(0) == true);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.zcbAG = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbAGLangtext = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbAGKurztext = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbAG_TA = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbAG_TS = new WindowsControlLibrary.FenvitoCheckBox();
            this.grpArbeitsgang = new System.Windows.Forms.GroupBox();
            this.zcbAG_Gelöscht = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbFLLohnschein = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbFA_Langtext = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbFA_Eingelagert = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbFA_techkurztext = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbFA_Bemerkungen = new WindowsControlLibrary.FenvitoCheckBox();
            this.grpBDEHistorie = new System.Windows.Forms.GroupBox();
            this.zcbBDENach = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbBDEMehr = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbAusschuss = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbBDEDiff = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbBDEIst = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbBDESoll = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbBDE_Historie = new WindowsControlLibrary.FenvitoCheckBox();
            this.zcbFLPDLS = new WindowsControlLibrary.FenvitoCheckBox();
            this.grpArbeitsgang.SuspendLayout();
            this.grpBDEHistorie.SuspendLayout();
            this.SuspendLayout();
            // 
            // zcbAG
            // 
            this.zcbAG.AutoSize = true;
            this.zcbAG.Location = new System.Drawing.Point(8, 16);
            this.zcbAG.Name = "zcbAG";
            this.zcbAG.Size = new System.Drawing.Size(82, 17);
            this.zcbAG.TabIndex = 0;
            this.zcbAG.Text = "Arbeitsgang";
            this.zcbAG.UseVisualStyleBackColor = true;
            this.zcbAG.CheckedChanged += new System.EventHandler(this.zcbAG_CheckedChanged);
            // 
            // zcbAGLangtext
            // 
            this.zcbAGLangtext.AutoSize = true;
            this.zcbAGLangtext.Location = new System.Drawing.Point(16, 35);
            this.zcbAGLangtext.Name = "zcbAGLangtext";
            this.zcbAGLangtext.Size = new System.Drawing.Size(67, 17);
            this.zcbAGLangtext.TabIndex = 1;
            this.zcbAGLangtext.Text = "Langtext";
            this.zcbAGLangtext.UseVisualStyleBackColor = true;
            this.zcbAGLangtext.CheckedChanged += new System.EventHandler(this.zcbAGLangtext_CheckedChanged);
            // 
            // zcbAGKurztext
            // 
            this.zcbAGKurztext.AutoSize = true;
            this.zcbAGKurztext.Location = new System.Drawing.Point(88, 35);
            this.zcbAGKurztext.Name = "zcbAGKurztext";
            this.zcbAGKurztext.Size = new System.Drawing.Size(64, 17);
            this.zcbAGKurztext.TabIndex = 2;
            this.zcbAGKurztext.Text = "Kurztext";
            this.zcbAGKurztext.UseVisualStyleBackColor = true;
            this.zcbAGKurztext.CheckedChanged += new System.EventHandler(this.zcbAGKurztext_CheckedChanged);
            // 
            // zcbAG_TA
            // 
            this.zcbAG_TA.AutoSize = true;
            this.zcbAG_TA.Location = new System.Drawing.Point(16, 54);
            this.zcbAG_TA.Name = "zcbAG_TA";
            this.zcbAG_TA.Size = new System.Drawing.Size(40, 17);
            this.zcbAG_TA.TabIndex = 3;
            this.zcbAG_TA.Text = "TA";
            this.zcbAG_TA.UseVisualStyleBackColor = true;
            this.zcbAG_TA.CheckedChanged += new System.EventHandler(this.zcbAG_TA_CheckedChanged);
            // 
            // zcbAG_TS
            // 
            this.zcbAG_TS.AutoSize = true;
            this.zcbAG_TS.Location = new System.Drawing.Point(88, 54);
            this.zcbAG_TS.Name = "zcbAG_TS";
            this.zcbAG_TS.Size = new System.Drawing.Size(40, 17);
            this.zcbAG_TS.TabIndex = 4;
            this.zcbAG_TS.Text = "TS";
            this.zcbAG_TS.UseVisualStyleBackColor = true;
            this.zcbAG_TS.CheckedChanged += new System.EventHandler(this.zcbAG_TS_CheckedChanged);
            // 
            // grpArbeitsgang
            // 
            this.grpArbeitsgang.Controls.Add(this.zcbAG);
            this.grpArbeitsgang.Controls.Add(this.zcbAG_TS);
            this.grpArbeitsgang.Controls.Add(this.zcbAGLangtext);
            this.grpArbeitsgang.Controls.Add(this.zcbAG_TA);
            this.grpArbeitsgang.Controls.Add(this.zcbAGKurztext);
            this.grpArbeitsgang.Location = new System.Drawing.Point(104, 4);
            this.grpArbeitsgang.Name = "grpArbeitsgang";
            this.grpArbeitsgang.Size = new System.Drawing.Size(160, 100);
            this.grpArbeitsgang.TabIndex = 7;
            this.grpArbeitsgang.TabStop = false;
            this.grpArbeitsgang.Text = "Arbeitsgang:";
            // 
            // zcbAG_Gelöscht
            // 
            this.zcbAG_Gelöscht.AutoSize = true;
            this.zcbAG_Gelöscht.Location = new System.Drawing.Point(8, 86);
            this.zcbAG_Gelöscht.Name = "zcbAG_Gelöscht";
            this.zcbAG_Gelöscht.Size = new System.Drawing.Size(92, 17);
            this.zcbAG_Gelöscht.TabIndex = 5;
            this.zcbAG_Gelöscht.Text = "Gelöschte AG";
            this.zcbAG_Gelöscht.UseVisualStyleBackColor = true;
            this.zcbAG_Gelöscht.CheckedChanged += new System.EventHandler(this.zcbAG_Gelöscht_CheckedChanged);
            // 
            // zcbFLLohnschein
            // 
            this.zcbFLLohnschein.AutoSize = true;
            this.zcbFLLohnschein.Location = new System.Drawing.Point(446, 10);
            this.zcbFLLohnschein.Name = "zcbFLLohnschein";
            this.zcbFLLohnschein.Size = new System.Drawing.Size(107, 17);
            this.zcbFLLohnschein.TabIndex = 6;
            this.zcbFLLohnschein.Text = "FL in Lohnschein";
            this.zcbFLLohnschein.UseVisualStyleBackColor = true;
            this.zcbFLLohnschein.CheckedChanged += new System.EventHandler(this.zcbFLLohnschein_CheckedChanged);
            // 
            // zcbFA_Langtext
            // 
            this.zcbFA_Langtext.AutoSize = true;
            this.zcbFA_Langtext.Location = new System.Drawing.Point(8, 29);
            this.zcbFA_Langtext.Name = "zcbFA_Langtext";
            this.zcbFA_Langtext.Size = new System.Drawing.Size(67, 17);
            this.zcbFA_Langtext.TabIndex = 7;
            this.zcbFA_Langtext.Text = "Langtext";
            this.zcbFA_Langtext.UseVisualStyleBackColor = true;
            this.zcbFA_Langtext.CheckedChanged += new System.EventHandler(this.zcbFA_Langtext_CheckedChanged);
            // 
            // zcbFA_Eingelagert
            // 
            this.zcbFA_Eingelagert.AutoSize = true;
            this.zcbFA_Eingelagert.Location = new System.Drawing.Point(8, 67);
            this.zcbFA_Eingelagert.Name = "zcbFA_Eingelagert";
            this.zcbFA_Eingelagert.Size = new System.Drawing.Size(79, 17);
            this.zcbFA_Eingelagert.TabIndex = 9;
            this.zcbFA_Eingelagert.Text = "Eingelagert";
            this.zcbFA_Eingelagert.UseVisualStyleBackColor = true;
            this.zcbFA_Eingelagert.CheckedChanged += new System.EventHandler(this.zcbFA_Eingelagert_CheckedChanged);
            // 
            // zcbFA_techkurztext
            // 
            this.zcbFA_techkurztext.AutoSize = true;
            this.zcbFA_techkurztext.Location = new System.Drawing.Point(8, 10);
            this.zcbFA_techkurztext.Name = "zcbFA_techkurztext";
            this.zcbFA_techkurztext.Size = new System.Drawing.Size(64, 17);
            this.zcbFA_techkurztext.TabIndex = 6;
            this.zcbFA_techkurztext.Text = "Kurztext";
            this.zcbFA_techkurztext.UseVisualStyleBackColor = true;
            this.zcbFA_techkurztext.CheckedChanged += new System.EventHandler(this.zcbFA_techkurztext_CheckedChanged);
            // 
            // zcbFA_Bemerkungen
            // 
            this.zcbFA_Bemerkungen.AutoSize = true;
            this.zcbFA_Bemerkungen.Location = new System.Drawing.Point(8, 48);
            this.zcbFA_Bemerkungen.Name = "zcbFA_Bemerkungen";
            this.zcbFA_Bemerkungen.Size = new System.Drawing.Size(92, 17);
            this.zcbFA_Bemerkungen.TabIndex = 8;
            this.zcbFA_Bemerkungen.Text = "Bemerkungen";
            this.zcbFA_Bemerkungen.UseVisualStyleBackColor = true;
            this.zcbFA_Bemerkungen.CheckedChanged += new System.EventHandler(this.zcbFA_Bemerkungen_CheckedChanged);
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
            this.grpBDEHistorie.Location = new System.Drawing.Point(268, 4);
            this.grpBDEHistorie.Name = "grpBDEHistorie";
            this.grpBDEHistorie.Size = new System.Drawing.Size(168, 100);
            this.grpBDEHistorie.TabIndex = 8;
            this.grpBDEHistorie.TabStop = false;
            this.grpBDEHistorie.Text = "BDE-Historie";
            // 
            // zcbBDENach
            // 
            this.zcbBDENach.AutoSize = true;
            this.zcbBDENach.Location = new System.Drawing.Point(88, 73);
            this.zcbBDENach.Name = "zcbBDENach";
            this.zcbBDENach.Size = new System.Drawing.Size(78, 17);
            this.zcbBDENach.TabIndex = 6;
            this.zcbBDENach.Text = "Nacharbeit";
            this.zcbBDENach.UseVisualStyleBackColor = true;
            this.zcbBDENach.CheckedChanged += new System.EventHandler(this.zcbBDENach_CheckedChanged);
            // 
            // zcbBDEMehr
            // 
            this.zcbBDEMehr.AutoSize = true;
            this.zcbBDEMehr.Location = new System.Drawing.Point(16, 73);
            this.zcbBDEMehr.Name = "zcbBDEMehr";
            this.zcbBDEMehr.Size = new System.Drawing.Size(76, 17);
            this.zcbBDEMehr.TabIndex = 5;
            this.zcbBDEMehr.Text = "Mehrarbeit";
            this.zcbBDEMehr.UseVisualStyleBackColor = true;
            this.zcbBDEMehr.CheckedChanged += new System.EventHandler(this.zcbBDEMehr_CheckedChanged);
            // 
            // zcbAusschuss
            // 
            this.zcbAusschuss.AutoSize = true;
            this.zcbAusschuss.Location = new System.Drawing.Point(88, 54);
            this.zcbAusschuss.Name = "zcbAusschuss";
            this.zcbAusschuss.Size = new System.Drawing.Size(77, 17);
            this.zcbAusschuss.TabIndex = 4;
            this.zcbAusschuss.Text = "Ausschuss";
            this.zcbAusschuss.UseVisualStyleBackColor = true;
            this.zcbAusschuss.CheckedChanged += new System.EventHandler(this.zcbAusschuss_CheckedChanged);
            // 
            // zcbBDEDiff
            // 
            this.zcbBDEDiff.AutoSize = true;
            this.zcbBDEDiff.Location = new System.Drawing.Point(16, 54);
            this.zcbBDEDiff.Name = "zcbBDEDiff";
            this.zcbBDEDiff.Size = new System.Drawing.Size(68, 17);
            this.zcbBDEDiff.TabIndex = 3;
            this.zcbBDEDiff.Text = "Differenz";
            this.zcbBDEDiff.UseVisualStyleBackColor = true;
            this.zcbBDEDiff.CheckedChanged += new System.EventHandler(this.zcbBDEDiff_CheckedChanged);
            // 
            // zcbBDEIst
            // 
            this.zcbBDEIst.AutoSize = true;
            this.zcbBDEIst.Location = new System.Drawing.Point(88, 35);
            this.zcbBDEIst.Name = "zcbBDEIst";
            this.zcbBDEIst.Size = new System.Drawing.Size(69, 17);
            this.zcbBDEIst.TabIndex = 2;
            this.zcbBDEIst.Text = "Istmenge";
            this.zcbBDEIst.UseVisualStyleBackColor = true;
            this.zcbBDEIst.CheckedChanged += new System.EventHandler(this.zcbBDEIst_CheckedChanged);
            // 
            // zcbBDESoll
            // 
            this.zcbBDESoll.AutoSize = true;
            this.zcbBDESoll.Location = new System.Drawing.Point(16, 35);
            this.zcbBDESoll.Name = "zcbBDESoll";
            this.zcbBDESoll.Size = new System.Drawing.Size(75, 17);
            this.zcbBDESoll.TabIndex = 1;
            this.zcbBDESoll.Text = "Sollmenge";
            this.zcbBDESoll.UseVisualStyleBackColor = true;
            this.zcbBDESoll.CheckedChanged += new System.EventHandler(this.zcbBDESoll_CheckedChanged);
            // 
            // zcbBDE_Historie
            // 
            this.zcbBDE_Historie.AutoSize = true;
            this.zcbBDE_Historie.Location = new System.Drawing.Point(8, 16);
            this.zcbBDE_Historie.Name = "zcbBDE_Historie";
            this.zcbBDE_Historie.Size = new System.Drawing.Size(86, 17);
            this.zcbBDE_Historie.TabIndex = 0;
            this.zcbBDE_Historie.Text = "BDE-Historie";
            this.zcbBDE_Historie.UseVisualStyleBackColor = true;
            this.zcbBDE_Historie.CheckedChanged += new System.EventHandler(this.zcbBDE_Historie_CheckedChanged);
            // 
            // zcbFLPDLS
            // 
            this.zcbFLPDLS.AutoSize = true;
            this.zcbFLPDLS.Location = new System.Drawing.Point(446, 29);
            this.zcbFLPDLS.Name = "zcbFLPDLS";
            this.zcbFLPDLS.Size = new System.Drawing.Size(128, 17);
            this.zcbFLPDLS.TabIndex = 10;
            this.zcbFLPDLS.Text = "FL in PDLS nach WB";
            this.zcbFLPDLS.UseVisualStyleBackColor = true;
            this.zcbFLPDLS.CheckedChanged += new System.EventHandler(this.zcbFLPDLS_CheckedChanged);
            // 
            // FertigungsauftragDruckoptionCheckBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.zcbFLPDLS);
            this.Controls.Add(this.zcbFLLohnschein);
            this.Controls.Add(this.zcbAG_Gelöscht);
            this.Controls.Add(this.zcbFA_techkurztext);
            this.Controls.Add(this.grpArbeitsgang);
            this.Controls.Add(this.grpBDEHistorie);
            this.Controls.Add(this.zcbFA_Langtext);
            this.Controls.Add(this.zcbFA_Bemerkungen);
            this.Controls.Add(this.zcbFA_Eingelagert);
            this.Name = "FertigungsauftragDruckoptionCheckBox";
            this.Size = new System.Drawing.Size(584, 111);
            this.grpArbeitsgang.ResumeLayout(false);
            this.grpArbeitsgang.PerformLayout();
            this.grpBDEHistorie.ResumeLayout(false);
            this.grpBDEHistorie.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
