/*
 * Lets the user choose a delivery address by customer or staff number and exposes the chosen
 * Anschrift and recipient name. A combo box picks the source ("Kunde", "Personal" or "Kontakt").
 * Suchen opens the matching lookup form and copies the selected record into the fields. Assigning
 * Anschrift works the other way: it finds which table owns that address and fills in the number
 * and source. Validation calls Suchen, so the lookup also runs when the picker is left.
 */
using WindowsControlLibrary.Base;
using System.Collections.Generic;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using Warenwirtschaft;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using KundenModul;
using PersonalModul;
using BelegeModul;



namespace WaWi.Pakete
{
    public class AdressPicker : BasePicker
    {
        #region Variablen
        /// <summary>
        /// Address last chosen by Suchen or assigned through the Anschrift property; Suchen
        /// overwrites it directly without the null check the setter makes.
        /// </summary>
        private Anschrift anschrift;
        /// <summary>
        /// Recipient name shown to callers through Empfänger: the customer's FirmBez1 or the
        /// employee's Name, set only by a successful Suchen.
        /// </summary>
        private string empfänger;
        /// <summary>
        /// Source selector whose text decides which lookup Suchen opens; compared against the
        /// literal strings "Kunde", "Personal" and "Kontakt".
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirComboBox cbKriterium;
        /// <summary>
        /// Captured once at construction; the Anschrift setter reads its database connection.
        /// </summary>
        private Benutzerverwaltung.User user;
        #endregion
        #region Initialisierung
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region Methodem
        public AdressPicker()
        {
            InitializeComponent();
            // The base picker's controls are removed and only the number box, search button and
            // selector are added back, so tbCode and tbBezeichnung no longer appear in this
            // control.
            this.SuspendLayout();
            this.Controls.Remove(this.tbNummer);
            this.Controls.Remove(this.buSuchen);            
            this.Controls.Remove(this.tbCode);
            this.Controls.Remove(this.tbBezeichnung);
            this.Controls.Remove(this.cbKriterium);
            // The selector and button dock to the right and the number box fills whatever width is
            // left.
            this.cbKriterium.Dock = DockStyle.Right;
            this.buSuchen.Dock = DockStyle.Right;
            this.tbNummer.Dock = DockStyle.Fill;
            this.Controls.Add(tbNummer);
            this.Controls.Add(buSuchen);
            this.Controls.Add(cbKriterium);
            this.ResumeLayout(false);
            this.PerformLayout();
            tbBezeichnung.Visible = false;
            // If no user is logged in, the field stays null and the Anschrift setter cannot run
            // its queries.
            if (Benutzerverwaltung.User.Current != null)
            {
                this.user = Benutzerverwaltung.User.Current;
            }
            // Passed to the base picker; this control does not accept an empty value.
            this.AllowEmpty = false;
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Locks or unlocks the source selector together with the base controls.
        /// </summary>
        public override bool Protected
        {
            get { return base.Protected; }
            set
            {
                this.cbKriterium.Protected = value;
                base.Protected = value;
            }
        }

        /// <summary>
        /// Setting an address looks up its owner: first in Kunden, then in personal. The first
        /// match fills the number box and selects the source. If neither table matches, only the
        /// stored address changes. Empfänger is not updated here, and no selection event is raised.
        /// </summary>
        public Anschrift Anschrift
        {
            get { return anschrift; }
            set
            {
                // Null is ignored, so the previous address stays in place.
                if (value == null)
                    return;
                anschrift = value;
                string sql =
                    @"select 
                        k.Nummer from Kunden k where
                        k.AnschriftID =" + value.AnschriftID;

                // A null result means no customer uses this AnschriftID, and the code falls
                // through to the staff lookup.
                string s = user.Datenbankverbindung.gettext(sql);
                if (s != null)
                {
                    tbNummer.Text = s;
                    cbKriterium.Text = "Kunde";
                    return;
                }
                else
                {
                    sql =
                   @"select 
                        p.Nummer from personal p where
                        p.AnschriftID =" + value.AnschriftID;

                    s = user.Datenbankverbindung.gettext(sql);
                    if (s != null)
                    {
                        tbNummer.Text = s;
                        cbKriterium.Text = "Personal";
                        return;
                    }
                }
            }
        }
        #endregion

        #region öffentliche Methodem
        /// <summary>
        /// Opens the lookup form for the chosen source, with the current number as its starting
        /// value. On OK it stores the address, name and number and raises the selection event. It
        /// returns true only in that case. "Kontakt", a cancelled dialog or any other selector text
        /// returns false.
        /// </summary>
        protected override bool Suchen()
        {
            if (cbKriterium.Text == "Kontakt")
                return false;

            if (cbKriterium.Text == "Kunde")
            {
                // The form is disposed when the block ends, whichever branch returns.
                using (KundenFormular kf = new KundenFormular(Benutzerverwaltung.User.Current, true, tbNummer.Text))
                if (kf.ShowDialog() == DialogResult.OK)
                {
                    this.anschrift = kf.AusgewählterKunde.Anschrift;
                    this.empfänger = kf.AusgewählterKunde.FirmBez1;
                    // The number box is overwritten with the number of the record actually chosen,
                    // which may differ from what was typed.
                    this.tbNummer.Text = kf.AusgewählterKunde.Nummer.ToString();
                    this.OnAuswahlGeändert();

                    return true;
                }
                else
                    return false;
            }
            if (cbKriterium.Text == "Personal")
            {
                using (PersonalFormular pf = new PersonalFormular(User, true, tbNummer.Text))
                if (pf.ShowDialog() == DialogResult.OK)
                {
                    this.anschrift = pf.Mitarbeiter.Anschrift;
                    this.empfänger = pf.Mitarbeiter.Name;
                    this.tbNummer.Text = pf.Mitarbeiter.Nummer.ToString();
                    this.OnAuswahlGeändert();

                    return true;
                }
                else
                    return false;
            }
            return false;
        }
        #endregion

        #region private Methodem
        /// <summary>
        /// Leaving the picker runs the full lookup, so validation can open a dialog.
        /// </summary>
        protected override void PickerValidating()
        {
            this.Suchen();
        }
        #endregion
        #endregion

        #region Ereignisse
        /// <summary>
        /// Plain accessor for the recipient name; setting it leaves the address and number
        /// unchanged.
        /// </summary>
        public string Empfänger
        {
            get { return this.empfänger; }
            set { this.empfänger = value; }
        }
        #endregion

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode muss nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbKriterium = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
            // 
            // cbKriterium
            // 
            this.cbKriterium.BackColor = System.Drawing.Color.Beige;
            this.cbKriterium.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbKriterium.FormattingEnabled = true;
            this.cbKriterium.Items.AddRange(new object[] {
            "Kunde",
            "Personal",
            "Kontakt"});
            this.cbKriterium.Location = new System.Drawing.Point(105, 11);
            this.cbKriterium.Name = "cbKriterium";
            this.cbKriterium.Protected = true;
            this.cbKriterium.Size = new System.Drawing.Size(121, 23);
            this.cbKriterium.TabIndex = 3;
            this.cbKriterium.TabStop = false;
            // 
            // AdressPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbKriterium);
            this.Name = "AdressPicker";
            this.Controls.SetChildIndex(this.cbKriterium, 0);
            this.Controls.SetChildIndex(this.tbNummer, 0);
            this.Controls.SetChildIndex(this.buSuchen, 0);
            this.Controls.SetChildIndex(this.tbBezeichnung, 0);
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
