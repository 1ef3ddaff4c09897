namespace ArtikelModul
{
    partial class ProduktionsartikelDelegierenDialog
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

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvHistorie = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chNutzer = new System.Windows.Forms.ColumnHeader();
            this.chZuweisung = new System.Windows.Forms.ColumnHeader();
            this.chBestand = new System.Windows.Forms.ColumnHeader();
            this.chBedarf = new System.Windows.Forms.ColumnHeader();
            this.chLagerInfo = new System.Windows.Forms.ColumnHeader();
            this.chBestellt = new System.Windows.Forms.ColumnHeader();
            this.chInProduktion = new System.Windows.Forms.ColumnHeader();
            this.chVerfügt = new System.Windows.Forms.ColumnHeader();
            this.chReserviert = new System.Windows.Forms.ColumnHeader();
            this.chEinheit = new System.Windows.Forms.ColumnHeader();
            this.tbGrund2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbGrund1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.rbEinkauf = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbProduktion = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbStandard = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.gpDelegieren = new System.Windows.Forms.GroupBox();
            this.laGrund1 = new System.Windows.Forms.Label();
            this.laStandard = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.laNutzer = new System.Windows.Forms.Label();
            this.tbNutzer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbMinimum = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.gpHistorie = new System.Windows.Forms.GroupBox();
            this.laGrund2 = new System.Windows.Forms.Label();
            this.gpLager = new System.Windows.Forms.GroupBox();
            this.cobEinheit = new System.Windows.Forms.ComboBox();
            this.laEinheit = new System.Windows.Forms.Label();
            this.tbEinheit = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laVerfügt2 = new System.Windows.Forms.Label();
            this.laVerfügt1 = new System.Windows.Forms.Label();
            this.laReserviert = new System.Windows.Forms.Label();
            this.inProduktion = new System.Windows.Forms.Label();
            this.laBestand = new System.Windows.Forms.Label();
            this.laBestellt2 = new System.Windows.Forms.Label();
            this.laBestellt1 = new System.Windows.Forms.Label();
            this.laMaximum = new System.Windows.Forms.Label();
            this.laNorm = new System.Windows.Forms.Label();
            this.laMinimum = new System.Windows.Forms.Label();
            this.tbVerfügtAbruf = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbBestelltAbruf = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbVerfügt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbReserviert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbInProduktion = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbBestand = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbBestellt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbMaximum = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbNorm = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.buOK = new System.Windows.Forms.Button();
            this.buCancel = new System.Windows.Forms.Button();
            this.laÄndern = new System.Windows.Forms.Label();
            this.gpDelegieren.SuspendLayout();
            this.gpHistorie.SuspendLayout();
            this.gpLager.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvHistorie
            // 
            this.lvHistorie.AllowColumnReorder = true;
            this.lvHistorie.BackColor = System.Drawing.SystemColors.Window;
            this.lvHistorie.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDatum,
            this.chNutzer,
            this.chZuweisung,
            this.chBestand,
            this.chBedarf,
            this.chLagerInfo,
            this.chBestellt,
            this.chInProduktion,
            this.chVerfügt,
            this.chReserviert,
            this.chEinheit});
            this.lvHistorie.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvHistorie.FullRowSelect = true;
            this.lvHistorie.GridLines = true;
            this.lvHistorie.HideSelection = false;
            this.lvHistorie.Location = new System.Drawing.Point(8, 16);
            this.lvHistorie.Name = "lvHistorie";
            this.lvHistorie.Protected = false;
            this.lvHistorie.Size = new System.Drawing.Size(500, 144);
            this.lvHistorie.TabIndex = 5;
            this.lvHistorie.UseCompatibleStateImageBehavior = false;
            this.lvHistorie.View = System.Windows.Forms.View.Details;
            // 
            // chDatum
            // 
            this.chDatum.Text = "Änderungsdatum";
            // 
            // chNutzer
            // 
            this.chNutzer.Text = "durch Benutzer";
            // 
            // chZuweisung
            // 
            this.chZuweisung.Text = "Zuweisung an";
            // 
            // chBestand
            // 
            this.chBestand.DisplayIndex = 4;
            this.chBestand.Text = "Bestand";
            this.chBestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chBedarf
            // 
            this.chBedarf.DisplayIndex = 3;
            this.chBedarf.Text = "Bedarf (Null/Min/Norm)";
            this.chBedarf.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chLagerInfo
            // 
            this.chLagerInfo.Text = "Lagerinfo (Min/Norm/Max)";
            this.chLagerInfo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chBestellt
            // 
            this.chBestellt.Text = "bestellt";
            this.chBestellt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chInProduktion
            // 
            this.chInProduktion.DisplayIndex = 8;
            this.chInProduktion.Text = "In Produktion";
            this.chInProduktion.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chVerfügt
            // 
            this.chVerfügt.DisplayIndex = 7;
            this.chVerfügt.Text = "verfügt";
            this.chVerfügt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chReserviert
            // 
            this.chReserviert.Text = "reserviert";
            this.chReserviert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chEinheit
            // 
            this.chEinheit.Text = "Einheit";
            this.chEinheit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbGrund2
            // 
            this.tbGrund2.AcceptsReturn = true;
            this.tbGrund2.AcceptsTab = true;
            this.tbGrund2.BackColor = System.Drawing.Color.Beige;
            this.tbGrund2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbGrund2.Location = new System.Drawing.Point(516, 36);
            this.tbGrund2.MaxLength = 4000;
            this.tbGrund2.Multiline = true;
            this.tbGrund2.Name = "tbGrund2";
            this.tbGrund2.Protected = true;
            this.tbGrund2.ReadOnly = true;
            this.tbGrund2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbGrund2.Size = new System.Drawing.Size(306, 124);
            this.tbGrund2.TabForwardHandling = false;
            this.tbGrund2.TabIndex = 1002;
            this.tbGrund2.TabStop = false;
            // 
            // tbGrund1
            // 
            this.tbGrund1.AcceptsReturn = true;
            this.tbGrund1.AcceptsTab = true;
            this.tbGrund1.BackColor = System.Drawing.Color.Beige;
            this.tbGrund1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbGrund1.Location = new System.Drawing.Point(152, 40);
            this.tbGrund1.MaxLength = 4000;
            this.tbGrund1.Multiline = true;
            this.tbGrund1.Name = "tbGrund1";
            this.tbGrund1.Protected = true;
            this.tbGrund1.ReadOnly = true;
            this.tbGrund1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbGrund1.Size = new System.Drawing.Size(306, 141);
            this.tbGrund1.TabForwardHandling = false;
            this.tbGrund1.TabIndex = 4;
            this.tbGrund1.TabStop = false;
            // 
            // rbEinkauf
            // 
            this.rbEinkauf.AutoSize = true;
            this.rbEinkauf.Location = new System.Drawing.Point(8, 22);
            this.rbEinkauf.Name = "rbEinkauf";
            this.rbEinkauf.Size = new System.Drawing.Size(66, 19);
            this.rbEinkauf.TabIndex = 1;
            this.rbEinkauf.TabStop = true;
            this.rbEinkauf.Text = "Einkauf";
            this.rbEinkauf.UseVisualStyleBackColor = true;
            // 
            // rbProduktion
            // 
            this.rbProduktion.AutoSize = true;
            this.rbProduktion.Location = new System.Drawing.Point(8, 46);
            this.rbProduktion.Name = "rbProduktion";
            this.rbProduktion.Size = new System.Drawing.Size(114, 19);
            this.rbProduktion.TabIndex = 2;
            this.rbProduktion.TabStop = true;
            this.rbProduktion.Text = "Produktionsliste";
            this.rbProduktion.UseVisualStyleBackColor = true;
            // 
            // rbStandard
            // 
            this.rbStandard.AutoSize = true;
            this.rbStandard.Location = new System.Drawing.Point(8, 70);
            this.rbStandard.Name = "rbStandard";
            this.rbStandard.Size = new System.Drawing.Size(75, 19);
            this.rbStandard.TabIndex = 3;
            this.rbStandard.TabStop = true;
            this.rbStandard.Text = "Standard";
            this.rbStandard.UseVisualStyleBackColor = true;
            // 
            // gpDelegieren
            // 
            this.gpDelegieren.Controls.Add(this.laGrund1);
            this.gpDelegieren.Controls.Add(this.laStandard);
            this.gpDelegieren.Controls.Add(this.label1);
            this.gpDelegieren.Controls.Add(this.laNutzer);
            this.gpDelegieren.Controls.Add(this.tbNutzer);
            this.gpDelegieren.Controls.Add(this.rbStandard);
            this.gpDelegieren.Controls.Add(this.tbGrund1);
            this.gpDelegieren.Controls.Add(this.rbProduktion);
            this.gpDelegieren.Controls.Add(this.rbEinkauf);
            this.gpDelegieren.Location = new System.Drawing.Point(364, 0);
            this.gpDelegieren.Name = "gpDelegieren";
            this.gpDelegieren.Size = new System.Drawing.Size(466, 192);
            this.gpDelegieren.TabIndex = 1007;
            this.gpDelegieren.TabStop = false;
            this.gpDelegieren.Text = "Zuständigkeit";
            // 
            // laGrund1
            // 
            this.laGrund1.AutoSize = true;
            this.laGrund1.Location = new System.Drawing.Point(150, 22);
            this.laGrund1.Name = "laGrund1";
            this.laGrund1.Size = new System.Drawing.Size(102, 15);
            this.laGrund1.TabIndex = 1011;
            this.laGrund1.Text = "Änderungsgrund:";
            // 
            // laStandard
            // 
            this.laStandard.AutoSize = true;
            this.laStandard.Location = new System.Drawing.Point(24, 108);
            this.laStandard.Name = "laStandard";
            this.laStandard.Size = new System.Drawing.Size(0, 15);
            this.laStandard.TabIndex = 1010;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(121, 15);
            this.label1.TabIndex = 1009;
            this.label1.Text = "aus PPS-Einrichtung";
            // 
            // laNutzer
            // 
            this.laNutzer.AutoSize = true;
            this.laNutzer.Location = new System.Drawing.Point(6, 142);
            this.laNutzer.Name = "laNutzer";
            this.laNutzer.Size = new System.Drawing.Size(135, 15);
            this.laNutzer.TabIndex = 1008;
            this.laNutzer.Text = "Änderung durch Nutzer:";
            // 
            // tbNutzer
            // 
            this.tbNutzer.BackColor = System.Drawing.Color.Beige;
            this.tbNutzer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNutzer.Location = new System.Drawing.Point(8, 160);
            this.tbNutzer.Name = "tbNutzer";
            this.tbNutzer.Protected = true;
            this.tbNutzer.ReadOnly = true;
            this.tbNutzer.Size = new System.Drawing.Size(136, 21);
            this.tbNutzer.TabIndex = 1007;
            this.tbNutzer.TabStop = false;
            // 
            // tbMinimum
            // 
            this.tbMinimum.BackColor = System.Drawing.Color.Beige;
            this.tbMinimum.Font = new System.Drawing.Font("Arial", 9F);
            this.tbMinimum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMinimum.Location = new System.Drawing.Point(80, 24);
            this.tbMinimum.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbMinimum.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbMinimum.Name = "tbMinimum";
            this.tbMinimum.Protected = true;
            this.tbMinimum.ReadOnly = true;
            this.tbMinimum.Size = new System.Drawing.Size(80, 21);
            this.tbMinimum.TabIndex = 53;
            this.tbMinimum.TabStop = false;
            this.tbMinimum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // gpHistorie
            // 
            this.gpHistorie.Controls.Add(this.laGrund2);
            this.gpHistorie.Controls.Add(this.lvHistorie);
            this.gpHistorie.Controls.Add(this.tbGrund2);
            this.gpHistorie.Location = new System.Drawing.Point(0, 192);
            this.gpHistorie.Name = "gpHistorie";
            this.gpHistorie.Size = new System.Drawing.Size(830, 168);
            this.gpHistorie.TabIndex = 1008;
            this.gpHistorie.TabStop = false;
            this.gpHistorie.Text = "Historie";
            // 
            // laGrund2
            // 
            this.laGrund2.AutoSize = true;
            this.laGrund2.Location = new System.Drawing.Point(514, 14);
            this.laGrund2.Name = "laGrund2";
            this.laGrund2.Size = new System.Drawing.Size(102, 15);
            this.laGrund2.TabIndex = 1012;
            this.laGrund2.Text = "Änderungsgrund:";
            // 
            // gpLager
            // 
            this.gpLager.Controls.Add(this.cobEinheit);
            this.gpLager.Controls.Add(this.laEinheit);
            this.gpLager.Controls.Add(this.tbEinheit);
            this.gpLager.Controls.Add(this.laVerfügt2);
            this.gpLager.Controls.Add(this.laVerfügt1);
            this.gpLager.Controls.Add(this.laReserviert);
            this.gpLager.Controls.Add(this.inProduktion);
            this.gpLager.Controls.Add(this.laBestand);
            this.gpLager.Controls.Add(this.laBestellt2);
            this.gpLager.Controls.Add(this.laBestellt1);
            this.gpLager.Controls.Add(this.laMaximum);
            this.gpLager.Controls.Add(this.laNorm);
            this.gpLager.Controls.Add(this.laMinimum);
            this.gpLager.Controls.Add(this.tbVerfügtAbruf);
            this.gpLager.Controls.Add(this.tbBestelltAbruf);
            this.gpLager.Controls.Add(this.tbVerfügt);
            this.gpLager.Controls.Add(this.tbReserviert);
            this.gpLager.Controls.Add(this.tbInProduktion);
            this.gpLager.Controls.Add(this.tbBestand);
            this.gpLager.Controls.Add(this.tbBestellt);
            this.gpLager.Controls.Add(this.tbMaximum);
            this.gpLager.Controls.Add(this.tbNorm);
            this.gpLager.Controls.Add(this.tbMinimum);
            this.gpLager.Location = new System.Drawing.Point(0, 0);
            this.gpLager.Name = "gpLager";
            this.gpLager.Size = new System.Drawing.Size(360, 192);
            this.gpLager.TabIndex = 1009;
            this.gpLager.TabStop = false;
            this.gpLager.Text = "Lagerinformationen";
            // 
            // cobEinheit
            // 
            this.cobEinheit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobEinheit.FormattingEnabled = true;
            this.cobEinheit.Items.AddRange(new object[] {
            "PPS-Einheit",
            "Verkaufseinheit"});
            this.cobEinheit.Location = new System.Drawing.Point(80, 159);
            this.cobEinheit.Name = "cobEinheit";
            this.cobEinheit.Size = new System.Drawing.Size(184, 23);
            this.cobEinheit.TabIndex = 8;
            // 
            // laEinheit
            // 
            this.laEinheit.AutoSize = true;
            this.laEinheit.Location = new System.Drawing.Point(8, 163);
            this.laEinheit.Name = "laEinheit";
            this.laEinheit.Size = new System.Drawing.Size(45, 15);
            this.laEinheit.TabIndex = 74;
            this.laEinheit.Text = "Einheit";
            // 
            // tbEinheit
            // 
            this.tbEinheit.BackColor = System.Drawing.Color.Beige;
            this.tbEinheit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEinheit.Location = new System.Drawing.Point(272, 160);
            this.tbEinheit.Name = "tbEinheit";
            this.tbEinheit.Protected = true;
            this.tbEinheit.ReadOnly = true;
            this.tbEinheit.Size = new System.Drawing.Size(80, 21);
            this.tbEinheit.TabIndex = 73;
            this.tbEinheit.TabStop = false;
            this.tbEinheit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // laVerfügt2
            // 
            this.laVerfügt2.AutoSize = true;
            this.laVerfügt2.Location = new System.Drawing.Point(168, 131);
            this.laVerfügt2.Name = "laVerfügt2";
            this.laVerfügt2.Size = new System.Drawing.Size(96, 15);
            this.laVerfügt2.TabIndex = 72;
            this.laVerfügt2.Text = "davon Abrufauftr.";
            // 
            // laVerfügt1
            // 
            this.laVerfügt1.AutoSize = true;
            this.laVerfügt1.Location = new System.Drawing.Point(168, 107);
            this.laVerfügt1.Name = "laVerfügt1";
            this.laVerfügt1.Size = new System.Drawing.Size(43, 15);
            this.laVerfügt1.TabIndex = 71;
            this.laVerfügt1.Text = "verfügt";
            // 
            // laReserviert
            // 
            this.laReserviert.AutoSize = true;
            this.laReserviert.Location = new System.Drawing.Point(168, 75);
            this.laReserviert.Name = "laReserviert";
            this.laReserviert.Size = new System.Drawing.Size(58, 15);
            this.laReserviert.TabIndex = 70;
            this.laReserviert.Text = "reserviert";
            // 
            // inProduktion
            // 
            this.inProduktion.AutoSize = true;
            this.inProduktion.Location = new System.Drawing.Point(168, 51);
            this.inProduktion.Name = "inProduktion";
            this.inProduktion.Size = new System.Drawing.Size(101, 15);
            this.inProduktion.TabIndex = 69;
            this.inProduktion.Text = "in Prod. (inkl. ZM)";
            // 
            // laBestand
            // 
            this.laBestand.AutoSize = true;
            this.laBestand.Location = new System.Drawing.Point(168, 27);
            this.laBestand.Name = "laBestand";
            this.laBestand.Size = new System.Drawing.Size(53, 15);
            this.laBestand.TabIndex = 68;
            this.laBestand.Text = "Bestand";
            // 
            // laBestellt2
            // 
            this.laBestellt2.AutoSize = true;
            this.laBestellt2.Location = new System.Drawing.Point(8, 131);
            this.laBestellt2.Name = "laBestellt2";
            this.laBestellt2.Size = new System.Drawing.Size(70, 15);
            this.laBestellt2.TabIndex = 67;
            this.laBestellt2.Text = "davon Abruf";
            // 
            // laBestellt1
            // 
            this.laBestellt1.AutoSize = true;
            this.laBestellt1.Location = new System.Drawing.Point(8, 107);
            this.laBestellt1.Name = "laBestellt1";
            this.laBestellt1.Size = new System.Drawing.Size(47, 15);
            this.laBestellt1.TabIndex = 66;
            this.laBestellt1.Text = "bestellt";
            // 
            // laMaximum
            // 
            this.laMaximum.AutoSize = true;
            this.laMaximum.Location = new System.Drawing.Point(8, 75);
            this.laMaximum.Name = "laMaximum";
            this.laMaximum.Size = new System.Drawing.Size(60, 15);
            this.laMaximum.TabIndex = 65;
            this.laMaximum.Text = "Maximum";
            // 
            // laNorm
            // 
            this.laNorm.AutoSize = true;
            this.laNorm.Location = new System.Drawing.Point(8, 51);
            this.laNorm.Name = "laNorm";
            this.laNorm.Size = new System.Drawing.Size(38, 15);
            this.laNorm.TabIndex = 64;
            this.laNorm.Text = "Norm";
            // 
            // laMinimum
            // 
            this.laMinimum.AutoSize = true;
            this.laMinimum.Location = new System.Drawing.Point(8, 27);
            this.laMinimum.Name = "laMinimum";
            this.laMinimum.Size = new System.Drawing.Size(58, 15);
            this.laMinimum.TabIndex = 63;
            this.laMinimum.Text = "Minimum";
            // 
            // tbVerfügtAbruf
            // 
            this.tbVerfügtAbruf.BackColor = System.Drawing.Color.Beige;
            this.tbVerfügtAbruf.Font = new System.Drawing.Font("Arial", 9F);
            this.tbVerfügtAbruf.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVerfügtAbruf.Location = new System.Drawing.Point(272, 128);
            this.tbVerfügtAbruf.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbVerfügtAbruf.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbVerfügtAbruf.Name = "tbVerfügtAbruf";
            this.tbVerfügtAbruf.Protected = true;
            this.tbVerfügtAbruf.ReadOnly = true;
            this.tbVerfügtAbruf.Size = new System.Drawing.Size(80, 21);
            this.tbVerfügtAbruf.TabIndex = 62;
            this.tbVerfügtAbruf.TabStop = false;
            this.tbVerfügtAbruf.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbBestelltAbruf
            // 
            this.tbBestelltAbruf.BackColor = System.Drawing.Color.Beige;
            this.tbBestelltAbruf.Font = new System.Drawing.Font("Arial", 9F);
            this.tbBestelltAbruf.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBestelltAbruf.Location = new System.Drawing.Point(80, 128);
            this.tbBestelltAbruf.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbBestelltAbruf.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbBestelltAbruf.Name = "tbBestelltAbruf";
            this.tbBestelltAbruf.Protected = true;
            this.tbBestelltAbruf.ReadOnly = true;
            this.tbBestelltAbruf.Size = new System.Drawing.Size(80, 21);
            this.tbBestelltAbruf.TabIndex = 61;
            this.tbBestelltAbruf.TabStop = false;
            this.tbBestelltAbruf.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbVerfügt
            // 
            this.tbVerfügt.BackColor = System.Drawing.Color.Beige;
            this.tbVerfügt.Font = new System.Drawing.Font("Arial", 9F);
            this.tbVerfügt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVerfügt.Location = new System.Drawing.Point(272, 104);
            this.tbVerfügt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbVerfügt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbVerfügt.Name = "tbVerfügt";
            this.tbVerfügt.Protected = true;
            this.tbVerfügt.ReadOnly = true;
            this.tbVerfügt.Size = new System.Drawing.Size(80, 21);
            this.tbVerfügt.TabIndex = 60;
            this.tbVerfügt.TabStop = false;
            this.tbVerfügt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbReserviert
            // 
            this.tbReserviert.BackColor = System.Drawing.Color.Beige;
            this.tbReserviert.Font = new System.Drawing.Font("Arial", 9F);
            this.tbReserviert.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbReserviert.Location = new System.Drawing.Point(272, 72);
            this.tbReserviert.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbReserviert.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbReserviert.Name = "tbReserviert";
            this.tbReserviert.Protected = true;
            this.tbReserviert.ReadOnly = true;
            this.tbReserviert.Size = new System.Drawing.Size(80, 21);
            this.tbReserviert.TabIndex = 59;
            this.tbReserviert.TabStop = false;
            this.tbReserviert.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbInProduktion
            // 
            this.tbInProduktion.BackColor = System.Drawing.Color.Beige;
            this.tbInProduktion.Font = new System.Drawing.Font("Arial", 9F);
            this.tbInProduktion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbInProduktion.Location = new System.Drawing.Point(272, 48);
            this.tbInProduktion.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbInProduktion.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbInProduktion.Name = "tbInProduktion";
            this.tbInProduktion.Protected = true;
            this.tbInProduktion.ReadOnly = true;
            this.tbInProduktion.Size = new System.Drawing.Size(80, 21);
            this.tbInProduktion.TabIndex = 58;
            this.tbInProduktion.TabStop = false;
            this.tbInProduktion.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbBestand
            // 
            this.tbBestand.BackColor = System.Drawing.Color.Beige;
            this.tbBestand.Font = new System.Drawing.Font("Arial", 9F);
            this.tbBestand.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBestand.Location = new System.Drawing.Point(272, 24);
            this.tbBestand.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbBestand.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbBestand.Name = "tbBestand";
            this.tbBestand.Protected = true;
            this.tbBestand.ReadOnly = true;
            this.tbBestand.Size = new System.Drawing.Size(80, 21);
            this.tbBestand.TabIndex = 57;
            this.tbBestand.TabStop = false;
            this.tbBestand.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbBestellt
            // 
            this.tbBestellt.BackColor = System.Drawing.Color.Beige;
            this.tbBestellt.Font = new System.Drawing.Font("Arial", 9F);
            this.tbBestellt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBestellt.Location = new System.Drawing.Point(80, 104);
            this.tbBestellt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbBestellt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbBestellt.Name = "tbBestellt";
            this.tbBestellt.Protected = true;
            this.tbBestellt.ReadOnly = true;
            this.tbBestellt.Size = new System.Drawing.Size(80, 21);
            this.tbBestellt.TabIndex = 56;
            this.tbBestellt.TabStop = false;
            this.tbBestellt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbMaximum
            // 
            this.tbMaximum.BackColor = System.Drawing.Color.Beige;
            this.tbMaximum.Font = new System.Drawing.Font("Arial", 9F);
            this.tbMaximum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMaximum.Location = new System.Drawing.Point(80, 72);
            this.tbMaximum.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbMaximum.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbMaximum.Name = "tbMaximum";
            this.tbMaximum.Protected = true;
            this.tbMaximum.ReadOnly = true;
            this.tbMaximum.Size = new System.Drawing.Size(80, 21);
            this.tbMaximum.TabIndex = 55;
            this.tbMaximum.TabStop = false;
            this.tbMaximum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbNorm
            // 
            this.tbNorm.BackColor = System.Drawing.Color.Beige;
            this.tbNorm.Font = new System.Drawing.Font("Arial", 9F);
            this.tbNorm.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNorm.Location = new System.Drawing.Point(80, 48);
            this.tbNorm.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbNorm.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbNorm.Name = "tbNorm";
            this.tbNorm.Protected = true;
            this.tbNorm.ReadOnly = true;
            this.tbNorm.Size = new System.Drawing.Size(80, 21);
            this.tbNorm.TabIndex = 54;
            this.tbNorm.TabStop = false;
            this.tbNorm.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(516, 368);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(202, 23);
            this.buOK.TabIndex = 6;
            this.buOK.Text = "Änderungen speichern";
            this.buOK.UseVisualStyleBackColor = true;
            // 
            // buCancel
            // 
            this.buCancel.Location = new System.Drawing.Point(726, 368);
            this.buCancel.Name = "buCancel";
            this.buCancel.Size = new System.Drawing.Size(99, 23);
            this.buCancel.TabIndex = 7;
            this.buCancel.Text = "Abbrechen";
            this.buCancel.UseVisualStyleBackColor = true;
            // 
            // laÄndern
            // 
            this.laÄndern.AutoSize = true;
            this.laÄndern.Location = new System.Drawing.Point(0, 372);
            this.laÄndern.Name = "laÄndern";
            this.laÄndern.Size = new System.Drawing.Size(468, 15);
            this.laÄndern.TabIndex = 1012;
            this.laÄndern.Text = "Geben Sie einen Änderungsgrund an, um die Zuständigkeit für den Artikel zu ändern" +
    ".";
            // 
            // ProduktionsartikelDelegierenDialog
            // 
            this.ClientSize = new System.Drawing.Size(830, 400);
            this.Controls.Add(this.laÄndern);
            this.Controls.Add(this.buCancel);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.gpLager);
            this.Controls.Add(this.gpDelegieren);
            this.Controls.Add(this.gpHistorie);
            this.Name = "ProduktionsartikelDelegierenDialog";
            this.gpDelegieren.ResumeLayout(false);
            this.gpDelegieren.PerformLayout();
            this.gpHistorie.ResumeLayout(false);
            this.gpHistorie.PerformLayout();
            this.gpLager.ResumeLayout(false);
            this.gpLager.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMinimum;
        private System.Windows.Forms.GroupBox gpLager;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbVerfügt;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbReserviert;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbInProduktion;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBestand;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBestellt;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMaximum;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbNorm;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbVerfügtAbruf;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBestelltAbruf;
        private System.Windows.Forms.Label laVerfügt2;
        private System.Windows.Forms.Label laVerfügt1;
        private System.Windows.Forms.Label laReserviert;
        private System.Windows.Forms.Label inProduktion;
        private System.Windows.Forms.Label laBestand;
        private System.Windows.Forms.Label laBestellt2;
        private System.Windows.Forms.Label laBestellt1;
        private System.Windows.Forms.Label laMaximum;
        private System.Windows.Forms.Label laNorm;
        private System.Windows.Forms.Label laMinimum;
        private System.Windows.Forms.ComboBox cobEinheit;
        private System.Windows.Forms.Label laEinheit;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbEinheit;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbNutzer;
        private System.Windows.Forms.Label laGrund1;
        private System.Windows.Forms.Label laStandard;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label laNutzer;
        private System.Windows.Forms.ColumnHeader chDatum;
        private System.Windows.Forms.ColumnHeader chNutzer;
        private System.Windows.Forms.ColumnHeader chZuweisung;
        private System.Windows.Forms.ColumnHeader chBedarf;
        private System.Windows.Forms.ColumnHeader chBestand;
        private System.Windows.Forms.ColumnHeader chLagerInfo;
        private System.Windows.Forms.ColumnHeader chBestellt;
        private System.Windows.Forms.ColumnHeader chInProduktion;
        private System.Windows.Forms.ColumnHeader chVerfügt;
        private System.Windows.Forms.ColumnHeader chReserviert;
        private System.Windows.Forms.Label laGrund2;
        private System.Windows.Forms.Button buOK;
        private System.Windows.Forms.Button buCancel;
        private System.Windows.Forms.Label laÄndern;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbGrund1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbGrund2;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbEinkauf;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbProduktion;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbStandard;
        private System.Windows.Forms.GroupBox gpDelegieren;
        private System.Windows.Forms.GroupBox gpHistorie;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvHistorie;
        private System.Windows.Forms.ColumnHeader chEinheit;
    }
}
