namespace WaWi.Artikel.Dienste
{
    public partial class Artikel_Kopierdienst_Form
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Bereinigung der verwendeten Ressourcen.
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

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Artikel_Kopierdienst_Form));
            this.btnArtikelKopieren = new System.Windows.Forms.Button();
            this.btnDuplikate = new System.Windows.Forms.Button();
            this.lvArtikel = new global::WindowsControlLibrary.FenvitoListView();
            this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
            this.chArtikelnummer2 = new System.Windows.Forms.ColumnHeader();
            this.chBez1 = new System.Windows.Forms.ColumnHeader();
            this.chBeschr = new System.Windows.Forms.ColumnHeader();
            this.chAnzahl = new System.Windows.Forms.ColumnHeader();
            this.chKey = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbxArchiv = new System.Windows.Forms.ComboBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.rbSpaces = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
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
            // btnArtikelKopieren
            // 
            this.btnArtikelKopieren.Location = new System.Drawing.Point(12, 20);
            this.btnArtikelKopieren.Name = "btnArtikelKopieren";
            this.btnArtikelKopieren.Size = new System.Drawing.Size(183, 25);
            this.btnArtikelKopieren.TabIndex = 0;
            this.btnArtikelKopieren.Text = "Artikel kopieren / archivieren";
            this.btnArtikelKopieren.Click += new System.EventHandler(this.btnArtikelKopieren_Click);
            // 
            // btnDuplikate
            // 
            this.btnDuplikate.Location = new System.Drawing.Point(12, 20);
            this.btnDuplikate.Name = "btnDuplikate";
            this.btnDuplikate.Size = new System.Drawing.Size(183, 25);
            this.btnDuplikate.TabIndex = 1;
            this.btnDuplikate.Text = "Mögliche Duplikate finden";
            this.btnDuplikate.Click += new System.EventHandler(this.btnDuplikate_Click);
            // 
            // lvArtikel
            // 
            this.lvArtikel.AllowColumnReorder = true;
            this.lvArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvArtikel.BackColor = System.Drawing.SystemColors.Window;
            this.lvArtikel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtikelnummer,
            this.chArtikelnummer2,
            this.chBez1,
            this.chBeschr,
            this.chAnzahl,
            this.chKey});
            this.lvArtikel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvArtikel.FullRowSelect = true;
            this.lvArtikel.GridLines = true;
            this.lvArtikel.HideSelection = false;
            this.lvArtikel.Location = new System.Drawing.Point(209, 20);
            this.lvArtikel.Name = "lvArtikel";
            this.lvArtikel.Protected = false;
            this.lvArtikel.Size = new System.Drawing.Size(839, 544);
            this.lvArtikel.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvArtikel.SpalteAnpassen = true;
            this.lvArtikel.TabIndex = 2;
            this.lvArtikel.UseCompatibleStateImageBehavior = false;
            this.lvArtikel.View = System.Windows.Forms.View.Details;
            this.lvArtikel.ItemActivate += new System.EventHandler(this.lvArtikel_ItemActivate);
            // 
            // chArtikelnummer
            // 
            this.chArtikelnummer.Text = "Art. Nr. 1";
            this.chArtikelnummer.Width = 130;
            // 
            // chArtikelnummer2
            // 
            this.chArtikelnummer2.Text = "Art. Nr. 2";
            this.chArtikelnummer2.Width = 130;
            // 
            // chBez1
            // 
            this.chBez1.Text = "Bezeichnung 1";
            this.chBez1.Width = 200;
            // 
            // chBeschr
            // 
            this.chBeschr.Text = "Bezeichnung 2";
            this.chBeschr.Width = 200;
            // 
            // chAnzahl
            // 
            this.chAnzahl.Text = "Anzahl";
            this.chAnzahl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAnzahl.Width = 50;
            // 
            // chKey
            // 
            this.chKey.Text = "Schlüssel";
            this.chKey.Width = 130;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnArtikelKopieren);
            this.groupBox1.Location = new System.Drawing.Point(12, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1054, 55);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(206, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(399, 15);
            this.label2.TabIndex = 4;
            this.label2.Text = "Nicht archivierte Warenartikel werden kopiert und das Original archiviert.";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.lvArtikel);
            this.groupBox2.Controls.Add(this.btnDuplikate);
            this.groupBox2.Location = new System.Drawing.Point(12, 109);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1054, 570);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(168, 75);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(33, 24);
            this.label4.TabIndex = 6;
            this.label4.Text = "→";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.cbxArchiv);
            this.groupBox4.Controls.Add(this.comboBox1);
            this.groupBox4.Controls.Add(this.checkBox4);
            this.groupBox4.Controls.Add(this.checkBox3);
            this.groupBox4.Controls.Add(this.checkBox2);
            this.groupBox4.Controls.Add(this.checkBox1);
            this.groupBox4.Location = new System.Drawing.Point(12, 277);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(183, 214);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Datenfelder";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 161);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 15);
            this.label3.TabIndex = 6;
            this.label3.Text = "Artikelstatus";
            // 
            // cbxArchiv
            // 
            this.cbxArchiv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxArchiv.Location = new System.Drawing.Point(15, 179);
            this.cbxArchiv.Name = "cbxArchiv";
            this.cbxArchiv.Size = new System.Drawing.Size(157, 23);
            this.cbxArchiv.TabIndex = 5;
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Enabled = false;
            this.comboBox1.Location = new System.Drawing.Point(15, 120);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(157, 23);
            this.comboBox1.TabIndex = 4;
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(15, 95);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(104, 19);
            this.checkBox4.TabIndex = 3;
            this.checkBox4.Text = "Bezeichnung2";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(15, 70);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(104, 19);
            this.checkBox3.TabIndex = 2;
            this.checkBox3.Text = "Bezeichnung1";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(15, 45);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(85, 19);
            this.checkBox2.TabIndex = 1;
            this.checkBox2.Text = "Artikel-Nr.2";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(15, 20);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(85, 19);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "Artikel-Nr.1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBox1);
            this.groupBox3.Controls.Add(this.radioButton1);
            this.groupBox3.Controls.Add(this.rbSpaces);
            this.groupBox3.Location = new System.Drawing.Point(12, 124);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(183, 147);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Modus";
            // 
            // textBox1
            // 
            this.textBox1.Enabled = false;
            this.textBox1.Location = new System.Drawing.Point(15, 112);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(157, 21);
            this.textBox1.TabIndex = 2;
            this.textBox1.Text = "+-/";
            // 
            // radioButton1
            // 
            this.radioButton1.Enabled = false;
            this.radioButton1.Location = new System.Drawing.Point(15, 45);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(160, 66);
            this.radioButton1.TabIndex = 1;
            this.radioButton1.Tag = "2";
            this.radioButton1.Text = "Leerzeichen um Trennzeichen entfernen, Mehrfachleerzeichen reduzieren";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // rbSpaces
            // 
            this.rbSpaces.AutoSize = true;
            this.rbSpaces.Checked = true;
            this.rbSpaces.Location = new System.Drawing.Point(15, 20);
            this.rbSpaces.Name = "rbSpaces";
            this.rbSpaces.Size = new System.Drawing.Size(147, 19);
            this.rbSpaces.TabIndex = 0;
            this.rbSpaces.TabStop = true;
            this.rbSpaces.Tag = "1";
            this.rbSpaces.Text = "Leerzeichen entfernen";
            this.rbSpaces.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(9, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(186, 47);
            this.label1.TabIndex = 3;
            this.label1.Text = "Tipp: Per Doppelklick auf einen Artikel wird die Suche im Artikelfenster ausgelöst." +
    "";
            // 
            // Artikel_Kopierdienst_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1078, 691);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = global::WaWi.Properties.Resources.Logo_32_32;
            this.Name = "Artikel_Kopierdienst_Form";
            this.Text = "Hilfsdienste für Artikel";
            this.Shown += new System.EventHandler(this.Artikel_Kopierdienst_Form_Shown);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Datenfelder
        private System.Windows.Forms.Button btnArtikelKopieren;
        private System.Windows.Forms.Button btnDuplikate;
        private global::WindowsControlLibrary.FenvitoListView lvArtikel;
        private System.Windows.Forms.ColumnHeader chKey;
        private System.Windows.Forms.ColumnHeader chArtikelnummer;
        private System.Windows.Forms.ColumnHeader chAnzahl;
        private System.Windows.Forms.ColumnHeader chBez1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rbSpaces;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbxArchiv;
        private System.Windows.Forms.ColumnHeader chArtikelnummer2;
        private System.Windows.Forms.ColumnHeader chBeschr;
        private System.Windows.Forms.Label label4;
        #endregion //Datenfelder
    }
}
