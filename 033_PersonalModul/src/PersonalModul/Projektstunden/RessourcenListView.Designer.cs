namespace PersonalModul.Projektstunden
{
    partial class RessourcenListView
    {
        /// <summary>
        /// Die erforderliche Designervariable.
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
            lvRessourcen = new WindowsControlLibrary.SpecialControls.EditableListView();
            chMAName = new System.Windows.Forms.ColumnHeader();
            chMAVName = new System.Windows.Forms.ColumnHeader();
            chMASoll = new System.Windows.Forms.ColumnHeader();
            chMAIst = new System.Windows.Forms.ColumnHeader();
            chMASaldo = new System.Windows.Forms.ColumnHeader();
            lvProjektstunden = new WindowsControlLibrary.SpecialControls.EditableListView();
            chNachname = new System.Windows.Forms.ColumnHeader();
            chVorname = new System.Windows.Forms.ColumnHeader();
            chStunden = new System.Windows.Forms.ColumnHeader();
            chDatum = new System.Windows.Forms.ColumnHeader();
            chBemerkungen = new System.Windows.Forms.ColumnHeader();
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            groupBox3 = new System.Windows.Forms.GroupBox();
            splRessourcenUndStunden = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            chBerechnet = new System.Windows.Forms.ColumnHeader();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox3.SuspendLayout();
            SuspendLayout();
            // 
            // lvRessourcen
            // 
            lvRessourcen.AllowColumnReorder = true;
            lvRessourcen.BackColor = System.Drawing.SystemColors.Window;
            lvRessourcen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { chMAName, chMAVName, chMASoll, chMAIst, chMASaldo });
            lvRessourcen.Dock = System.Windows.Forms.DockStyle.Fill;
            lvRessourcen.ForeColor = System.Drawing.SystemColors.ControlText;
            lvRessourcen.FullRowSelect = true;
            lvRessourcen.GridLines = true;
            lvRessourcen.HideSelection = false;
            lvRessourcen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            lvRessourcen.Location = new System.Drawing.Point(3, 17);
            lvRessourcen.Name = "lvRessourcen";
            lvRessourcen.Protected = false;
            lvRessourcen.Size = new System.Drawing.Size(522, 252);
            lvRessourcen.SpalteAnpassen = true;
            lvRessourcen.SpaltenGeschützt = new int[]
    {
    0,
    0,
    0,
    0,
    0
    };
            lvRessourcen.TabIndex = 1;
            lvRessourcen.UseCompatibleStateImageBehavior = false;
            lvRessourcen.View = System.Windows.Forms.View.Details;
            lvRessourcen.ItemLöschen += lvRessourcen_ItemLöschen;
            lvRessourcen.ItemBearbeiten += lvRessourcen_ItemBearbeiten;
            lvRessourcen.ItemHinzufügen += lvRessourcen_ItemHinzufügen;
            lvRessourcen.SelectedIndexChanged += lvRessourcen_SelectedIndexChanged;
            lvRessourcen.MouseClick += lvRessourcen_gewaehlt;
            // 
            // chMAName
            // 
            chMAName.Text = "Nachname";
            chMAName.Width = 130;
            // 
            // chMAVName
            // 
            chMAVName.Text = "Vorname";
            chMAVName.Width = 128;
            // 
            // chMASoll
            // 
            chMASoll.Text = "Soll";
            chMASoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            chMASoll.Width = 80;
            // 
            // chMAIst
            // 
            chMAIst.Text = "Ist";
            chMAIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            chMAIst.Width = 91;
            // 
            // chMASaldo
            // 
            chMASaldo.Text = "Saldo";
            chMASaldo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            chMASaldo.Width = 86;
            // 
            // lvProjektstunden
            // 
            lvProjektstunden.AllowColumnReorder = true;
            lvProjektstunden.BackColor = System.Drawing.SystemColors.Window;
            lvProjektstunden.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { chNachname, chVorname, chStunden, chDatum, chBemerkungen, chBerechnet });
            lvProjektstunden.Dock = System.Windows.Forms.DockStyle.Fill;
            lvProjektstunden.ForeColor = System.Drawing.SystemColors.ControlText;
            lvProjektstunden.FullRowSelect = true;
            lvProjektstunden.GridLines = true;
            lvProjektstunden.HideSelection = false;
            lvProjektstunden.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            lvProjektstunden.Location = new System.Drawing.Point(3, 17);
            lvProjektstunden.Name = "lvProjektstunden";
            lvProjektstunden.Protected = false;
            lvProjektstunden.Size = new System.Drawing.Size(516, 288);
            lvProjektstunden.SpalteAnpassen = true;
            lvProjektstunden.SpaltenGeschützt = new int[]
    {
    0,
    0,
    0,
    0,
    0,
    0
    };
            lvProjektstunden.TabIndex = 3;
            lvProjektstunden.UseCompatibleStateImageBehavior = false;
            lvProjektstunden.View = System.Windows.Forms.View.Details;
            lvProjektstunden.ItemLöschen += lvProjektstunden_ItemLöschen;
            lvProjektstunden.ItemBearbeiten += lvProjektstunden_ItemBearbeiten;
            lvProjektstunden.ItemHinzufügen += lvProjektstunden_ItemHinzufügen;
            lvProjektstunden.SelectedIndexChanged += lvProjektstunden_SelectedIndexChanged;
            lvProjektstunden.MouseClick += lvProjektstunden_gewaehlt;
            // 
            // chNachname
            // 
            chNachname.Text = "Nachname";
            chNachname.Width = 93;
            // 
            // chVorname
            // 
            chVorname.Text = "Vorname";
            chVorname.Width = 79;
            // 
            // chStunden
            // 
            chStunden.Text = "Stunden";
            chStunden.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            chStunden.Width = 91;
            // 
            // chDatum
            // 
            chDatum.Text = "Datum";
            chDatum.Width = 0;
            // 
            // chBemerkungen
            // 
            chBemerkungen.Text = "Bemerkungen";
            chBemerkungen.Width = 112;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(lvRessourcen);
            groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            groupBox1.Location = new System.Drawing.Point(0, 0);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(528, 272);
            groupBox1.TabIndex = 6;
            groupBox1.TabStop = false;
            groupBox1.Text = "Ressourcen";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(groupBox3);
            groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox2.Location = new System.Drawing.Point(0, 272);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(528, 328);
            groupBox2.TabIndex = 7;
            groupBox2.TabStop = false;
            groupBox2.Text = "Stunden";
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(lvProjektstunden);
            groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox3.Location = new System.Drawing.Point(3, 17);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(522, 308);
            groupBox3.TabIndex = 4;
            groupBox3.TabStop = false;
            groupBox3.Text = "Zeiterfassung";
            // 
            // splRessourcenUndStunden
            // 
            splRessourcenUndStunden.Dock = System.Windows.Forms.DockStyle.Top;
            splRessourcenUndStunden.Location = new System.Drawing.Point(0, 272);
            splRessourcenUndStunden.MinExtra = 50;
            splRessourcenUndStunden.MinSize = 50;
            splRessourcenUndStunden.Name = "splRessourcenUndStunden";
            splRessourcenUndStunden.Size = new System.Drawing.Size(528, 15);
            splRessourcenUndStunden.TabIndex = 8;
            splRessourcenUndStunden.TabStop = false;
            // 
            // chBerechnet
            // 
            chBerechnet.Text = "Berechnet";
            // 
            // RessourcenListView
            // 
            Controls.Add(splRessourcenUndStunden);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            Name = "RessourcenListView";
            Size = new System.Drawing.Size(528, 600);
            groupBox1.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private WindowsControlLibrary.SpecialControls.EditableListView lvRessourcen;
        private System.Windows.Forms.ColumnHeader chMAName;
        private System.Windows.Forms.ColumnHeader chMAVName;
        private System.Windows.Forms.ColumnHeader chMASoll;
        private System.Windows.Forms.ColumnHeader chMAIst;
        private System.Windows.Forms.ColumnHeader chMASaldo;
        private WindowsControlLibrary.SpecialControls.EditableListView lvProjektstunden;
        private System.Windows.Forms.ColumnHeader chStunden;
        private System.Windows.Forms.ColumnHeader chDatum;
        private System.Windows.Forms.ColumnHeader chBemerkungen;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private WindowsControlLibrary.BaseControls.ZephirSplitter splRessourcenUndStunden;
        private System.Windows.Forms.ColumnHeader chVorname;
        private System.Windows.Forms.ColumnHeader chNachname;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ColumnHeader chBerechnet;
    }
}
