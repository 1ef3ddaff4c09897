namespace ReWeModul.Kasse {
    partial class KundenDisplayForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KundenDisplayForm));
            this.lbSumme = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbWkz3 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ztbArtikel = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.lbWkz1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.dtbRabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.lbWkzAP = new System.Windows.Forms.Label();
            this.dtbSteuerAP = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.lbSteuerAP = new System.Windows.Forms.Label();
            this.dtbGesamtpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.lbWkz2 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.dtbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.dtbEinzelpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lbWkz4 = new System.Windows.Forms.Label();
            this.dtbSteuer = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.lbSteuer = new System.Windows.Forms.Label();
            this.dtbSumme = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.itbAnzPositionen = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ztbZahlart = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.dtbZahlbetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.lbWkz5 = new System.Windows.Forms.Label();
            this.lbWkz7 = new System.Windows.Forms.Label();
            this.dtbWechselgeld = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.dtbGegeben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.lbWkz6 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.pnlSpacer1 = new System.Windows.Forms.Panel();
            this.pnlSpacer2 = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbSumme
            // 
            this.lbSumme.Location = new System.Drawing.Point(11, 110);
            this.lbSumme.Name = "lbSumme";
            this.lbSumme.Size = new System.Drawing.Size(214, 32);
            this.lbSumme.TabIndex = 0;
            this.lbSumme.Text = "Summe [Brutto]";
            this.lbSumme.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(11, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(214, 32);
            this.label2.TabIndex = 1;
            this.label2.Text = "Positionen";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbWkz3
            // 
            this.lbWkz3.Location = new System.Drawing.Point(429, 110);
            this.lbWkz3.Name = "lbWkz3";
            this.lbWkz3.Size = new System.Drawing.Size(60, 32);
            this.lbWkz3.TabIndex = 4;
            this.lbWkz3.Text = "€";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(11, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 32);
            this.label3.TabIndex = 5;
            this.label3.Text = "Artikel";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ztbArtikel
            // 
            this.ztbArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ztbArtikel.BackColor = System.Drawing.Color.Beige;
            this.ztbArtikel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ztbArtikel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ztbArtikel.Location = new System.Drawing.Point(122, 53);
            this.ztbArtikel.Name = "ztbArtikel";
            this.ztbArtikel.Protected = true;
            this.ztbArtikel.ReadOnly = true;
            this.ztbArtikel.Size = new System.Drawing.Size(829, 40);
            this.ztbArtikel.TabIndex = 6;
            this.ztbArtikel.TabStop = false;
            // 
            // lbWkz1
            // 
            this.lbWkz1.Location = new System.Drawing.Point(429, 113);
            this.lbWkz1.Name = "lbWkz1";
            this.lbWkz1.Size = new System.Drawing.Size(60, 32);
            this.lbWkz1.TabIndex = 9;
            this.lbWkz1.Text = "€";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(11, 113);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(214, 32);
            this.label5.TabIndex = 7;
            this.label5.Text = "Einzelpreis";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.dtbRabatt);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.lbWkzAP);
            this.groupBox1.Controls.Add(this.dtbSteuerAP);
            this.groupBox1.Controls.Add(this.lbSteuerAP);
            this.groupBox1.Controls.Add(this.dtbGesamtpreis);
            this.groupBox1.Controls.Add(this.lbWkz2);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.dtbMenge);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.dtbEinzelpreis);
            this.groupBox1.Controls.Add(this.lbWkz1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.ztbArtikel);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(984, 290);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Aktuelle Position";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(429, 171);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(40, 32);
            this.label10.TabIndex = 22;
            this.label10.Text = "%";
            // 
            // dtbRabatt
            // 
            this.dtbRabatt.BackColor = System.Drawing.Color.Beige;
            this.dtbRabatt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dtbRabatt.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dtbRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbRabatt.Location = new System.Drawing.Point(227, 169);
            this.dtbRabatt.MaxValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            65536});
            this.dtbRabatt.MinValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            -2147418112});
            this.dtbRabatt.Name = "dtbRabatt";
            this.dtbRabatt.Protected = true;
            this.dtbRabatt.ReadOnly = true;
            this.dtbRabatt.Size = new System.Drawing.Size(196, 40);
            this.dtbRabatt.TabIndex = 21;
            this.dtbRabatt.TabStop = false;
            this.dtbRabatt.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(11, 171);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(214, 32);
            this.label7.TabIndex = 20;
            this.label7.Text = "Rabatt";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbWkzAP
            // 
            this.lbWkzAP.Location = new System.Drawing.Point(921, 229);
            this.lbWkzAP.Name = "lbWkzAP";
            this.lbWkzAP.Size = new System.Drawing.Size(60, 32);
            this.lbWkzAP.TabIndex = 18;
            this.lbWkzAP.Text = "€";
            // 
            // dtbSteuerAP
            // 
            this.dtbSteuerAP.BackColor = System.Drawing.Color.Beige;
            this.dtbSteuerAP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dtbSteuerAP.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dtbSteuerAP.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbSteuerAP.Location = new System.Drawing.Point(720, 227);
            this.dtbSteuerAP.MaxValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            65536});
            this.dtbSteuerAP.MinValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            -2147418112});
            this.dtbSteuerAP.Name = "dtbSteuerAP";
            this.dtbSteuerAP.Protected = true;
            this.dtbSteuerAP.ReadOnly = true;
            this.dtbSteuerAP.Size = new System.Drawing.Size(196, 40);
            this.dtbSteuerAP.TabIndex = 17;
            this.dtbSteuerAP.TabStop = false;
            this.dtbSteuerAP.Value = new decimal(new int[] {
            1410065407,
            2,
            0,
            131072});
            // 
            // lbSteuerAP
            // 
            this.lbSteuerAP.Location = new System.Drawing.Point(488, 229);
            this.lbSteuerAP.Name = "lbSteuerAP";
            this.lbSteuerAP.Size = new System.Drawing.Size(226, 32);
            this.lbSteuerAP.TabIndex = 16;
            this.lbSteuerAP.Text = "inkl. Steuer";
            this.lbSteuerAP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dtbGesamtpreis
            // 
            this.dtbGesamtpreis.BackColor = System.Drawing.Color.Beige;
            this.dtbGesamtpreis.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dtbGesamtpreis.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dtbGesamtpreis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbGesamtpreis.Location = new System.Drawing.Point(227, 227);
            this.dtbGesamtpreis.MaxValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            65536});
            this.dtbGesamtpreis.MinValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            -2147418112});
            this.dtbGesamtpreis.Name = "dtbGesamtpreis";
            this.dtbGesamtpreis.Protected = true;
            this.dtbGesamtpreis.ReadOnly = true;
            this.dtbGesamtpreis.Size = new System.Drawing.Size(196, 40);
            this.dtbGesamtpreis.TabIndex = 14;
            this.dtbGesamtpreis.TabStop = false;
            this.dtbGesamtpreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // lbWkz2
            // 
            this.lbWkz2.Location = new System.Drawing.Point(429, 229);
            this.lbWkz2.Name = "lbWkz2";
            this.lbWkz2.Size = new System.Drawing.Size(60, 32);
            this.lbWkz2.TabIndex = 15;
            this.lbWkz2.Text = "€";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(11, 229);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(214, 32);
            this.label8.TabIndex = 13;
            this.label8.Text = "Gesamtpreis";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbMenge
            // 
            this.dtbMenge.BackColor = System.Drawing.Color.Beige;
            this.dtbMenge.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dtbMenge.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dtbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbMenge.Location = new System.Drawing.Point(720, 111);
            this.dtbMenge.MaxValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            65536});
            this.dtbMenge.MinValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            -2147418112});
            this.dtbMenge.Name = "dtbMenge";
            this.dtbMenge.Protected = true;
            this.dtbMenge.ReadOnly = true;
            this.dtbMenge.Size = new System.Drawing.Size(196, 40);
            this.dtbMenge.TabIndex = 12;
            this.dtbMenge.TabStop = false;
            this.dtbMenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(488, 113);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(226, 32);
            this.label6.TabIndex = 10;
            this.label6.Text = "Menge";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dtbEinzelpreis
            // 
            this.dtbEinzelpreis.BackColor = System.Drawing.Color.Beige;
            this.dtbEinzelpreis.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dtbEinzelpreis.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dtbEinzelpreis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbEinzelpreis.Location = new System.Drawing.Point(227, 111);
            this.dtbEinzelpreis.MaxValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            65536});
            this.dtbEinzelpreis.MinValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            -2147418112});
            this.dtbEinzelpreis.Name = "dtbEinzelpreis";
            this.dtbEinzelpreis.Protected = true;
            this.dtbEinzelpreis.ReadOnly = true;
            this.dtbEinzelpreis.Size = new System.Drawing.Size(196, 40);
            this.dtbEinzelpreis.TabIndex = 8;
            this.dtbEinzelpreis.TabStop = false;
            this.dtbEinzelpreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox2.Controls.Add(this.lbWkz4);
            this.groupBox2.Controls.Add(this.dtbSteuer);
            this.groupBox2.Controls.Add(this.lbSteuer);
            this.groupBox2.Controls.Add(this.dtbSumme);
            this.groupBox2.Controls.Add(this.lbWkz3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.itbAnzPositionen);
            this.groupBox2.Controls.Add(this.lbSumme);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(8, 308);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(984, 170);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Beleg";
            // 
            // lbWkz4
            // 
            this.lbWkz4.Location = new System.Drawing.Point(921, 110);
            this.lbWkz4.Name = "lbWkz4";
            this.lbWkz4.Size = new System.Drawing.Size(60, 32);
            this.lbWkz4.TabIndex = 7;
            this.lbWkz4.Text = "€";
            // 
            // dtbSteuer
            // 
            this.dtbSteuer.BackColor = System.Drawing.Color.Beige;
            this.dtbSteuer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dtbSteuer.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dtbSteuer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbSteuer.Location = new System.Drawing.Point(720, 108);
            this.dtbSteuer.MaxValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            65536});
            this.dtbSteuer.MinValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            -2147418112});
            this.dtbSteuer.Name = "dtbSteuer";
            this.dtbSteuer.Protected = true;
            this.dtbSteuer.ReadOnly = true;
            this.dtbSteuer.Size = new System.Drawing.Size(196, 40);
            this.dtbSteuer.TabIndex = 6;
            this.dtbSteuer.TabStop = false;
            this.dtbSteuer.Value = new decimal(new int[] {
            1410065407,
            2,
            0,
            131072});
            // 
            // lbSteuer
            // 
            this.lbSteuer.Location = new System.Drawing.Point(495, 110);
            this.lbSteuer.Name = "lbSteuer";
            this.lbSteuer.Size = new System.Drawing.Size(226, 32);
            this.lbSteuer.TabIndex = 5;
            this.lbSteuer.Text = "inkl. Steuer";
            this.lbSteuer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dtbSumme
            // 
            this.dtbSumme.BackColor = System.Drawing.Color.Beige;
            this.dtbSumme.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dtbSumme.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dtbSumme.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbSumme.Location = new System.Drawing.Point(227, 108);
            this.dtbSumme.MaxValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            65536});
            this.dtbSumme.MinValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            -2147418112});
            this.dtbSumme.Name = "dtbSumme";
            this.dtbSumme.Protected = true;
            this.dtbSumme.ReadOnly = true;
            this.dtbSumme.Size = new System.Drawing.Size(196, 40);
            this.dtbSumme.TabIndex = 2;
            this.dtbSumme.TabStop = false;
            this.dtbSumme.Value = new decimal(new int[] {
            1410065407,
            2,
            0,
            131072});
            // 
            // itbAnzPositionen
            // 
            this.itbAnzPositionen.BackColor = System.Drawing.Color.Beige;
            this.itbAnzPositionen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.itbAnzPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.itbAnzPositionen.Location = new System.Drawing.Point(227, 50);
            this.itbAnzPositionen.Name = "itbAnzPositionen";
            this.itbAnzPositionen.Protected = true;
            this.itbAnzPositionen.ReadOnly = true;
            this.itbAnzPositionen.Size = new System.Drawing.Size(196, 40);
            this.itbAnzPositionen.TabIndex = 3;
            this.itbAnzPositionen.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.ztbZahlart);
            this.groupBox3.Controls.Add(this.dtbZahlbetrag);
            this.groupBox3.Controls.Add(this.lbWkz5);
            this.groupBox3.Controls.Add(this.lbWkz7);
            this.groupBox3.Controls.Add(this.dtbWechselgeld);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.dtbGegeben);
            this.groupBox3.Controls.Add(this.lbWkz6);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(8, 488);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(984, 226);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Zahlung";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(488, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(226, 32);
            this.label1.TabIndex = 10;
            this.label1.Text = "Zahlart";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ztbZahlart
            // 
            this.ztbZahlart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ztbZahlart.BackColor = System.Drawing.Color.Beige;
            this.ztbZahlart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ztbZahlart.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ztbZahlart.Location = new System.Drawing.Point(720, 50);
            this.ztbZahlart.Name = "ztbZahlart";
            this.ztbZahlart.Protected = true;
            this.ztbZahlart.ProtectedSperre = true;
            this.ztbZahlart.ReadOnly = true;
            this.ztbZahlart.Size = new System.Drawing.Size(196, 40);
            this.ztbZahlart.TabIndex = 11;
            this.ztbZahlart.TabStop = false;
            this.ztbZahlart.Text = "Barzahlung";
            this.ztbZahlart.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // dtbZahlbetrag
            // 
            this.dtbZahlbetrag.BackColor = System.Drawing.Color.Beige;
            this.dtbZahlbetrag.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dtbZahlbetrag.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dtbZahlbetrag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbZahlbetrag.Location = new System.Drawing.Point(227, 50);
            this.dtbZahlbetrag.MaxValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            65536});
            this.dtbZahlbetrag.MinValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            -2147418112});
            this.dtbZahlbetrag.Name = "dtbZahlbetrag";
            this.dtbZahlbetrag.Protected = true;
            this.dtbZahlbetrag.ReadOnly = true;
            this.dtbZahlbetrag.Size = new System.Drawing.Size(196, 40);
            this.dtbZahlbetrag.TabIndex = 9;
            this.dtbZahlbetrag.TabStop = false;
            this.dtbZahlbetrag.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // lbWkz5
            // 
            this.lbWkz5.Location = new System.Drawing.Point(429, 52);
            this.lbWkz5.Name = "lbWkz5";
            this.lbWkz5.Size = new System.Drawing.Size(60, 32);
            this.lbWkz5.TabIndex = 8;
            this.lbWkz5.Text = "€";
            // 
            // lbWkz7
            // 
            this.lbWkz7.Location = new System.Drawing.Point(429, 168);
            this.lbWkz7.Name = "lbWkz7";
            this.lbWkz7.Size = new System.Drawing.Size(60, 32);
            this.lbWkz7.TabIndex = 7;
            this.lbWkz7.Text = "€";
            // 
            // dtbWechselgeld
            // 
            this.dtbWechselgeld.BackColor = System.Drawing.Color.Beige;
            this.dtbWechselgeld.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dtbWechselgeld.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dtbWechselgeld.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbWechselgeld.Location = new System.Drawing.Point(227, 166);
            this.dtbWechselgeld.MaxValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            65536});
            this.dtbWechselgeld.MinValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            -2147418112});
            this.dtbWechselgeld.Name = "dtbWechselgeld";
            this.dtbWechselgeld.Protected = true;
            this.dtbWechselgeld.ReadOnly = true;
            this.dtbWechselgeld.Size = new System.Drawing.Size(196, 40);
            this.dtbWechselgeld.TabIndex = 6;
            this.dtbWechselgeld.TabStop = false;
            this.dtbWechselgeld.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(11, 168);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(214, 32);
            this.label9.TabIndex = 5;
            this.label9.Text = "Wechselgeld";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbGegeben
            // 
            this.dtbGegeben.BackColor = System.Drawing.Color.Beige;
            this.dtbGegeben.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dtbGegeben.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dtbGegeben.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbGegeben.Location = new System.Drawing.Point(227, 108);
            this.dtbGegeben.MaxValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            65536});
            this.dtbGegeben.MinValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            -2147418112});
            this.dtbGegeben.Name = "dtbGegeben";
            this.dtbGegeben.Protected = true;
            this.dtbGegeben.ReadOnly = true;
            this.dtbGegeben.Size = new System.Drawing.Size(196, 40);
            this.dtbGegeben.TabIndex = 2;
            this.dtbGegeben.TabStop = false;
            this.dtbGegeben.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // lbWkz6
            // 
            this.lbWkz6.Location = new System.Drawing.Point(429, 110);
            this.lbWkz6.Name = "lbWkz6";
            this.lbWkz6.Size = new System.Drawing.Size(60, 32);
            this.lbWkz6.TabIndex = 4;
            this.lbWkz6.Text = "€";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(11, 52);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(214, 32);
            this.label12.TabIndex = 1;
            this.label12.Text = "Zahlbetrag";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(11, 110);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(214, 32);
            this.label13.TabIndex = 0;
            this.label13.Text = "gegeben";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlSpacer1
            // 
            this.pnlSpacer1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSpacer1.Location = new System.Drawing.Point(8, 298);
            this.pnlSpacer1.Name = "pnlSpacer1";
            this.pnlSpacer1.Size = new System.Drawing.Size(984, 10);
            this.pnlSpacer1.TabIndex = 15;
            // 
            // pnlSpacer2
            // 
            this.pnlSpacer2.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSpacer2.Location = new System.Drawing.Point(8, 478);
            this.pnlSpacer2.Name = "pnlSpacer2";
            this.pnlSpacer2.Size = new System.Drawing.Size(984, 10);
            this.pnlSpacer2.TabIndex = 16;
            // 
            // KundenDisplayForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 32F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.ClientSize = new System.Drawing.Size(1000, 722);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.pnlSpacer2);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.pnlSpacer1);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1016, 760);
            this.Name = "KundenDisplayForm";
            this.Padding = new System.Windows.Forms.Padding(8);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Kundenanzeige";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lbSumme;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbWkz3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbWkz1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lbWkz2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lbWkz4;
        private System.Windows.Forms.Label lbSteuer;
        public WindowsControlLibrary.BaseControls.ZephirTextBox ztbArtikel;
        public WindowsControlLibrary.SpecialControls.IntegerTextBox itbAnzPositionen;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbMenge;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbEinzelpreis;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbGesamtpreis;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbSteuer;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbSumme;
        public System.Windows.Forms.GroupBox groupBox3;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbZahlbetrag;
        private System.Windows.Forms.Label lbWkz5;
        private System.Windows.Forms.Label lbWkz7;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbWechselgeld;
        private System.Windows.Forms.Label label9;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbGegeben;
        private System.Windows.Forms.Label lbWkz6;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label1;
        public WindowsControlLibrary.BaseControls.ZephirTextBox ztbZahlart;
        private System.Windows.Forms.Label lbWkzAP;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbSteuerAP;
        private System.Windows.Forms.Label lbSteuerAP;
        public System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label10;
        public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbRabatt;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel pnlSpacer1;
        private System.Windows.Forms.Panel pnlSpacer2;





    }
}
