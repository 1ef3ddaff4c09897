/*
 * A small modal dialog in which the user picks which resource types to show: Arbeitskraft,
 * Maschine and Werkzeuge. The constructor checks the boxes from the caller's list. OK rebuilds the
 * Ressourcen list from the boxes and refuses to close while none is checked. The caller should
 * read Ressourcen only after the dialog returns DialogResult.OK.
 */
#region Using statements

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Globalization;

#endregion

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls
{
    /// <summary>
    /// Dialog zur Auswahl der anzuzeigenden Ressourcentypen.
    /// </summary>
    public class Ressourcenfilter : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbFilter;
        private System.Windows.Forms.CheckBox cbAK;
        private System.Windows.Forms.CheckBox cbMa;
        private System.Windows.Forms.Button buOK;
        private System.Windows.Forms.Button buAbort;
        private System.Windows.Forms.CheckBox cbWz;

        /// <summary>
        /// Returns the dialog's own list instance, so the caller sees exactly what the last OK
        /// click wrote into it. It stays empty until the first OK click.
        /// </summary>
        public System.Collections.ArrayList Ressourcen
        {
            get { return ressourcen; }
        }

        private System.Collections.ArrayList ressourcen = new System.Collections.ArrayList();

        public Ressourcenfilter(System.Collections.ArrayList res)
        {
            InitializeComponent();
            WindowsControlLibrary.Globalization.Sprachtools.ControlÜbersetzen(this);

            // The designer starts all three boxes checked, so they are cleared here. That way only
            // types found in res end up checked. If res holds no StrukturTyp entries, all three
            // boxes stay unchecked.
            cbAK.Checked = false;
            cbMa.Checked = false;
            cbWz.Checked = false;

            // Entries that are not a StrukturTyp are skipped.
            foreach (object o in res)
            {
                if (o is StrukturTyp)
                {
                    // ORing with the current state keeps a box checked once any entry has matched.
                    // For example, the list {Maschine, Arbeitskraft} checks cbMa on the first pass
                    // and cbAK on the second, while cbMa stays checked.
                    cbAK.Checked = ((StrukturTyp) o == StrukturTyp.Arbeitskraft) || cbAK.Checked;
                    cbMa.Checked = ((StrukturTyp) o == StrukturTyp.Maschine) || cbMa.Checked;
                    cbWz.Checked = ((StrukturTyp) o == StrukturTyp.Werkzeuge) || cbWz.Checked;
                }
            }
        }

        private void buOK_Click(object sender, System.EventArgs e)
        {
            // The list is rebuilt from scratch on each click, so repeated clicks never add
            // duplicates.
            ressourcen.Clear();

            if (cbAK.Checked)
            {
                ressourcen.Add(StrukturTyp.Arbeitskraft);
            }
            if (cbMa.Checked)
            {
                ressourcen.Add(StrukturTyp.Maschine);
            }
            if (cbWz.Checked)
            {
                ressourcen.Add(StrukturTyp.Werkzeuge);
            }

            // With no box checked, a notification appears and DialogResult is left unset, so the
            // modal dialog stays open for another choice.
            if (ressourcen.Count == 0)
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es muss ein Ressourcentyp ausgewählt werden!"));
                return;
            }

            DialogResult = DialogResult.OK;
        }

        private void buAbort_Click(object sender, System.EventArgs e)
        {
            // Abort leaves Ressourcen unchanged, so the caller must not use it in this case.
            DialogResult = DialogResult.Abort;
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. Der
        /// Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbFilter = new System.Windows.Forms.GroupBox();
            this.buAbort = new System.Windows.Forms.Button();
            this.buOK = new System.Windows.Forms.Button();
            this.cbWz = new System.Windows.Forms.CheckBox();
            this.cbMa = new System.Windows.Forms.CheckBox();
            this.cbAK = new System.Windows.Forms.CheckBox();
            this.gbFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbFilter
            // 
            this.gbFilter.Controls.Add(this.buAbort);
            this.gbFilter.Controls.Add(this.buOK);
            this.gbFilter.Controls.Add(this.cbWz);
            this.gbFilter.Controls.Add(this.cbMa);
            this.gbFilter.Controls.Add(this.cbAK);
            this.gbFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbFilter.Location = new System.Drawing.Point(0, 0);
            this.gbFilter.Name = "gbFilter";
            this.gbFilter.Size = new System.Drawing.Size(178, 135);
            this.gbFilter.TabIndex = 0;
            this.gbFilter.TabStop = false;
            this.gbFilter.Text = "Ressourcentypen";
            // 
            // buAbort
            // 
            this.buAbort.Location = new System.Drawing.Point(96, 104);
            this.buAbort.Name = "buAbort";
            this.buAbort.Size = new System.Drawing.Size(75, 23);
            this.buAbort.TabIndex = 7;
            this.buAbort.Text = "&Abbrechen";
            this.buAbort.Click += new System.EventHandler(this.buAbort_Click);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(16, 104);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(75, 23);
            this.buOK.TabIndex = 6;
            this.buOK.Text = "&OK";
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // cbWz
            // 
            this.cbWz.Checked = true;
            this.cbWz.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWz.Location = new System.Drawing.Point(48, 72);
            this.cbWz.Name = "cbWz";
            this.cbWz.Size = new System.Drawing.Size(88, 16);
            this.cbWz.TabIndex = 5;
            this.cbWz.Text = "Werkzeug";
            // 
            // cbMa
            // 
            this.cbMa.Checked = true;
            this.cbMa.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMa.Location = new System.Drawing.Point(48, 48);
            this.cbMa.Name = "cbMa";
            this.cbMa.Size = new System.Drawing.Size(80, 16);
            this.cbMa.TabIndex = 3;
            this.cbMa.Text = "Maschine";
            // 
            // cbAK
            // 
            this.cbAK.Checked = true;
            this.cbAK.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAK.Location = new System.Drawing.Point(48, 24);
            this.cbAK.Name = "cbAK";
            this.cbAK.Size = new System.Drawing.Size(96, 16);
            this.cbAK.TabIndex = 0;
            this.cbAK.Text = "Arbeitskraft";
            // 
            // Ressourcenfilter
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(178, 135);
            this.Controls.Add(this.gbFilter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Ressourcenfilter";
            this.Text = "Ressourcenfilter";
            this.gbFilter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
