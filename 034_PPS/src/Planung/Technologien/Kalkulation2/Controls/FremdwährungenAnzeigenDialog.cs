/*
 * Shows a read-only list of currencies, each with the rate stored at calculation time and the
 * current rate, against the logged-in user's client currency. The constructor runs the designer
 * setup, assigns column types, extends the title and leaves only the OK button visible. It then
 * adds one row per currency passed in.
 */
namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WindowsControlLibrary;
    using WindowsControlLibrary.BaseControls.ListViewControl;
    using WindowsControlLibrary.Benutzerverwaltung;
    using Controls;
    using WindowsControlLibrary.Globalization;

    public class FremdwährungenAnzeigenDialog : FenvitoDialog
    {
        private IContainer components;
        private GroupBox groupBox;
        private FenvitoListView lv;
        private ColumnHeader chWährung;
        private ColumnHeader chKurs1;
        private ColumnHeader chKurs2;

        public FremdwährungenAnzeigenDialog(IList<WährungsModul.Währung> währungen)
        {
            this.InitializeComponent();

            // With no logged-in user the dialog keeps its designer defaults: no column types, the
            // plain title, both buttons and no rows, because the title needs the user's client
            // currency.
            if (User.Current == null)
            {
                return;
            }

            // The array is sized by the column count and filled through each header's Index, so
            // every type lands on its header's position whatever order the columns were added in.
            FenvitoColumnTypes[] columnTypes = new FenvitoColumnTypes[lv.Columns.Count];
            columnTypes[chWährung.Index] = FenvitoColumnTypes.String;
            columnTypes[chKurs1.Index] = FenvitoColumnTypes.Decimal4Positiv;
            columnTypes[chKurs2.Index] = FenvitoColumnTypes.Decimal4Positiv;
            lv.SetColumnTypes(columnTypes);

            this.Text = this.Text + " - " + Sprachtools.Translate("Kurse zu Mandantenwährung {0}", User.Current.Mandant.Währung.Bezeichnung);
            //OkButton entsprechend verschieben
            this.OkButton.Location = this.AbbrechenButton.Location;
            this.AbbrechenButton.Visible = false;

            foreach (WährungsModul.Währung w in währungen)
            {
                // Cells follow the header order: the name, then Tag under "Kurs bei Kalkulation",
                // then Kurs under "aktueller Kurs", each with four decimals in the current
                // culture.
                lv.Items.Add(new ListViewItem(new string[] { w.Bezeichnung, w.Tag.ToString("n4"), w.Kurs.ToString("n4") }));
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.lv = new WindowsControlLibrary.FenvitoListView();
            this.chWährung = new System.Windows.Forms.ColumnHeader();
            this.chKurs1 = new System.Windows.Forms.ColumnHeader();
            this.chKurs2 = new System.Windows.Forms.ColumnHeader();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.lv);
            this.groupBox.Location = new System.Drawing.Point(2, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(474, 244);
            this.groupBox.TabIndex = 1001;
            this.groupBox.TabStop = false;
            // 
            // lv
            // 
            this.lv.AllowColumnReorder = true;
            this.lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lv.BackColor = System.Drawing.SystemColors.Window;
            this.lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chWährung,
            this.chKurs1,
            this.chKurs2});
            this.lv.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lv.FullRowSelect = true;
            this.lv.GridLines = true;
            this.lv.HideSelection = false;
            this.lv.Location = new System.Drawing.Point(6, 12);
            this.lv.Name = "lv";
            this.lv.Protected = false;
            this.lv.Size = new System.Drawing.Size(462, 226);
            this.lv.TabIndex = 0;
            this.lv.UseCompatibleStateImageBehavior = false;
            this.lv.View = System.Windows.Forms.View.Details;
            // 
            // chWährung
            // 
            this.chWährung.Text = "Währung";
            this.chWährung.Width = 139;
            // 
            // chKurs1
            // 
            this.chKurs1.Text = "Kurs bei Kalkulation";
            this.chKurs1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKurs1.Width = 150;
            // 
            // chKurs2
            // 
            this.chKurs2.Text = "aktueller Kurs";
            this.chKurs2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKurs2.Width = 126;
            // 
            // FremdwährungenAnzeigenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(478, 286);
            this.Controls.Add(this.groupBox);
            this.Name = "FremdwährungenAnzeigenDialog";
            this.Text = "Fremdwährungen";
            this.Controls.SetChildIndex(this.groupBox, 0);
            this.groupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
