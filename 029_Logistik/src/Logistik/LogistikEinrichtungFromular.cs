/*
 * Form for editing the logistics defaults held in one LogistikEinrichtung object: standard carrier
 * and transport method, return method, packer, database path and the Direktversand flag.
 * MaskenLaden copies the object into the controls, and the picker and file-button handlers write
 * some choices straight back into it. Speichern copies all controls into the object and calls
 * Save. The carrier picker fills cbTransportArt with the carrier's methods, and cbRückgabe mirrors
 * that list whenever it changes. UpdateButtons enables the buttons from the object's Modified and
 * Editiermodus flags.
 */
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PersonalModul;
using Transportdienste;
using Logistik.Transportdienste;
using WindowsControlLibrary;
using CallaTia;

namespace Logistik {
	public class LogistikEinrichtungFromular : ZephirBaseForm {
        /// <summary>
        /// The record the whole form edits and Datensatz exposes. Laden replaces it with a fresh
        /// instance, so a reference to it goes stale after a reload.
        /// </summary>
        private LogistikEinrichtung logistikEinrichtung;
        private System.ComponentModel.IContainer components;
        private ZephirComboBox cbTransportArt;
        private Transportdienste.TransportdienstPicker tdPicker;
        private Label label2;
        private Label label1;
        private PersonalModul.PersonalPicker packerPicker;
        private System.Windows.Forms.Label label3;
        private WindowsControlLibrary.BaseControls.ZephirButton buSuche;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbPfad;
        private System.Windows.Forms.Label label4;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cbRückgabe;
        private System.Windows.Forms.Label label5;
        private ZephirCheckBox cbDirektversand;
        private Label label6;

        public LogistikEinrichtungFromular()
            :
            base(LizenzTyp.HandelOrganisation, "02") {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            InitZephirBaseClass();

            // New, delete and copy are taken off the toolbar, so the form only ever edits this one
            // settings object.
            toolBar.Buttons.Remove(buNeu);
            toolBar.Buttons.Remove(buLöschen);
            toolBar.Buttons.Remove(buKopieren);

            ChangedHandlerInstallieren(this);
            // The combo must be handed to the picker before Laden, because setting the picker's
            // Transportart in MaskenLaden fills the combo only when one is attached.
            tdPicker.ComboBox = cbTransportArt;
            Laden();
            // The form opens read-only, and Bearbeiten switches it to edit mode.
            Editiermodus(false);
            UpdateButtons();
        }

        private void Laden() {

            logistikEinrichtung = new LogistikEinrichtung();
            MaskenLaden();
        }

		#region Masken

        protected override void MaskenLaden() {
            // If either value is missing, carrier and method are not set in the picker.
            if (logistikEinrichtung.TransportArt != null && logistikEinrichtung.TransportDienst != null) {
                tdPicker.Transportdienst = logistikEinrichtung.TransportDienst;
                tdPicker.Transportart = logistikEinrichtung.TransportArt;
            }
            // The return list is filled from the method list (the combo raises ContentChanged only
            // for a user's choice), and the return method is selected from its items when one
            // matches, so saving keeps it.
            cbTransportArt_ContentChanged(this, EventArgs.Empty);
            cbRückgabe.Text = logistikEinrichtung.RückgabeArt == null ? "" : logistikEinrichtung.RückgabeArt.Bezeichnung;
            // Matching compares Bezeichnung, so if two methods share a name, the first one in the
            // list is selected.
            foreach (object item in cbRückgabe.Items) {
                if (item is Transportart && logistikEinrichtung.RückgabeArt != null
                    && ((Transportart)item).Bezeichnung == logistikEinrichtung.RückgabeArt.Bezeichnung) {
                    cbRückgabe.SelectedItem = item;
                    break;
                }
            }
            packerPicker.Mitarbeiter = logistikEinrichtung.Packer;
            tbPfad.Text = logistikEinrichtung.DatenbankPfad;
            // Without a stored setup, Direktversand stays on, as GetDirektversand counts it.
            cbDirektversand.Checked = logistikEinrichtung.Eingerichtet ? logistikEinrichtung.Direktversand : true;
		}
        #endregion

        #region Save & Reject
        protected override bool Speichern() {
            // A disabled save button means UpdateButtons saw no modification, so nothing is
            // written. Both carrier and method are required, and without them the method returns
            // false with no message.
            if (!buSpeichern.Enabled) return false;
            if (tdPicker.Transportart == null || tdPicker.Transportdienst == null) return false;
            
            logistikEinrichtung.TransportArt = tdPicker.Transportart;
            logistikEinrichtung.TransportDienst = tdPicker.Transportdienst;
            logistikEinrichtung.Packer = packerPicker.Mitarbeiter;
            logistikEinrichtung.DatenbankPfad = tbPfad.Text;
            // A return method counts only when an actual Transportart item is selected. Typed text
            // alone, or no selection, clears RückgabeArt.
            if (cbRückgabe.SelectedItem != null && cbRückgabe.SelectedItem is Transportdienste.Transportart) {
                logistikEinrichtung.RückgabeArt = (Transportart)cbRückgabe.SelectedItem;
            } else {
                logistikEinrichtung.RückgabeArt = null;
            }
            logistikEinrichtung.Direktversand = cbDirektversand.Checked;
            logistikEinrichtung.Save();
            // Datensatz is logistikEinrichtung itself, so a record still marked Modified after
            // Save is taken as a failed save, and the user is asked to check the fields.
            if (Datensatz.Modified) {
                MessageBox.Show(this, "Bitte überprüfen sie die Eingabefelder",
                    "Fehler beim Speichern", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            UpdateButtons();
            return true;
        }

        protected override void Verwerfen() {
            // Edit mode is left and changes are dropped before Laden builds a new object and
            // refills the mask.
            logistikEinrichtung.LeaveEditmode();
            logistikEinrichtung.Reject();
            Laden();
            BearbeitenVerlassen(true);
            UpdateButtons();
        }

        #endregion

        #region Bearbeiten
        protected override void Bearbeiten() {
            if (logistikEinrichtung.Editiermodus) return;
            try {
                // The mask is reloaded only when QueryEditmode returns true, but edit mode is
                // switched on either way. An ApplicationException skips edit mode and is shown as
                // a notification instead.
                if (logistikEinrichtung.QueryEditmode()) {
                    MaskenLaden();
                }
             
                Editiermodus(true);
                
            } catch (ApplicationException fehler) {
                ZephirEvents.Notification(fehler);
            }
        }
        #endregion

        #region HandelObjedt
        protected override DatabaseLibrary.Base.IDatensatz Datensatz {
            get { return logistikEinrichtung; }
        }
        #endregion

        #region UpdateButtons
    
        protected override void UpdateButtons() {
            // Save and reject are usable only while there are unsaved changes, and edit only while
            // the record is not already in edit mode.
            buSpeichern.Enabled = logistikEinrichtung.Modified;
            buVerwerfen.Enabled = logistikEinrichtung.Modified;
            buBearbeiten.Enabled = !logistikEinrichtung.Editiermodus;
        }

        #endregion

        private void tdPicker_AuswahlGeändert(object sender, EventArgs e) {
            logistikEinrichtung.TransportDienst = tdPicker.Transportdienst;
            logistikEinrichtung.TransportArt = tdPicker.Transportart;
            // When this is raised from the picker's Transportart setter, the combo has already
            // been rebuilt from the carrier's methods, so this selection can find the method among
            // its items.
            cbTransportArt.SelectedItem = tdPicker.Transportart;
        }

        private void packerPicker_AuswahlGeändert(object sender, EventArgs e) {
            logistikEinrichtung.Packer = packerPicker.Mitarbeiter;
        }

        private void buSuche_Click(object sender, System.EventArgs e) {
            // The path field is read-only, so this dialog is the way to change it. Cancelling
            // leaves both the field and the record unchanged.
            OpenFileDialog filechooser =  new OpenFileDialog();
            if (filechooser.ShowDialog() == DialogResult.OK) {
                tbPfad.Text = filechooser.FileName;
                logistikEinrichtung.DatenbankPfad = filechooser.FileName;
            }                                        
        }

        private void cbTransportArt_ContentChanged(object sender, EventArgs e) {
            // The return list is rebuilt from scratch each time, so it holds the same Transportart
            // objects as the method list, which lets Speichern take its selection as a
            // Transportart.
            cbRückgabe.Items.Clear();
            foreach (object item in cbTransportArt.Items) {
                cbRückgabe.Items.Add(item);
            }
        }
        #region Dispose

        protected override void Dispose(bool disposing) {
            // With disposing false, only base.Dispose runs, and the designer container is released
            // just on an explicit dispose.
            if (disposing)
                if (components != null) components.Dispose();
            
                base.Dispose(disposing);
        }
        #endregion

        #region Designer-Fragmentaufruf

        ///  <summary>
        ///  Erforderliche Methode für die Designerunterstützung. 
        ///  Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        ///  </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogistikEinrichtungFromular));
            this.cbTransportArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.packerPicker = new PersonalModul.PersonalPicker();
            this.label3 = new System.Windows.Forms.Label();
            this.buSuche = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.tbPfad = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tdPicker = new Transportdienste.TransportdienstPicker();
            this.cbRückgabe = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbDirektversand = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // buAbbrechen
            //
            this.buAbbrechen.Location = new System.Drawing.Point(80, 210);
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
            this.imageList.Images.SetKeyName(15, "Info2.gif");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "Historie.gif");
            this.imageList.Images.SetKeyName(19, "reload.gif");
            this.imageList.Images.SetKeyName(20, "lkw2.gif");
            //
            // toolBar
            //
            this.toolBar.Size = new System.Drawing.Size(467, 50);
            //
            // buErweitern
            //
            this.buErweitern.Location = new System.Drawing.Point(158, 210);
            //
            // buOK
            //
            this.buOK.Location = new System.Drawing.Point(2, 210);
            //
            // cbTransportArt
            //
            this.cbTransportArt.FormattingEnabled = true;
            this.cbTransportArt.Location = new System.Drawing.Point(165, 81);
            this.cbTransportArt.Name = "cbTransportArt";
            this.cbTransportArt.Size = new System.Drawing.Size(290, 23);
            this.cbTransportArt.TabIndex = 50;
            this.cbTransportArt.ContentChanged += new System.EventHandler(this.cbTransportArt_ContentChanged);
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(127, 15);
            this.label2.TabIndex = 48;
            this.label2.Text = "Standard Transportart";
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(147, 15);
            this.label1.TabIndex = 47;
            this.label1.Text = "Standard Transportdienst";
            //
            // packerPicker
            //
            this.packerPicker.BewerberAusblenden = false;
            this.packerPicker.Location = new System.Drawing.Point(165, 139);
            this.packerPicker.Mitarbeiter = null;
            this.packerPicker.Name = "packerPicker";
            this.packerPicker.Size = new System.Drawing.Size(290, 21);
            this.packerPicker.TabIndex = 57;
            this.packerPicker.AuswahlGeändert += new System.EventHandler(this.packerPicker_AuswahlGeändert);
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 141);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(98, 15);
            this.label3.TabIndex = 58;
            this.label3.Text = "Standard Packer";
            //
            // buSuche
            //
            this.buSuche.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buSuche.Image = ((System.Drawing.Image)(resources.GetObject("buSuche.Image")));
            this.buSuche.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buSuche.Location = new System.Drawing.Point(437, 166);
            this.buSuche.Name = "buSuche";
            this.buSuche.Size = new System.Drawing.Size(19, 21);
            this.buSuche.TabIndex = 60;
            this.buSuche.Click += new System.EventHandler(this.buSuche_Click);
            //
            // tbPfad
            //
            this.tbPfad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPfad.BackColor = System.Drawing.Color.Beige;
            this.tbPfad.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPfad.Location = new System.Drawing.Point(165, 166);
            this.tbPfad.MaxLength = 255;
            this.tbPfad.Name = "tbPfad";
            this.tbPfad.Protected = true;
            this.tbPfad.ReadOnly = true;
            this.tbPfad.Size = new System.Drawing.Size(272, 21);
            this.tbPfad.TabIndex = 59;
            this.tbPfad.TabStop = false;
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 170);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(91, 15);
            this.label4.TabIndex = 61;
            this.label4.Text = "Datenbankpfad";
            //
            // tdPicker
            //
            this.tdPicker.ComboBox = null;
            this.tdPicker.Location = new System.Drawing.Point(165, 55);
            this.tdPicker.Name = "tdPicker";
            this.tdPicker.Size = new System.Drawing.Size(290, 21);
            this.tdPicker.TabIndex = 49;
            this.tdPicker.AuswahlGeändert += new System.EventHandler(this.tdPicker_AuswahlGeändert);
            //
            // cbRückgabe
            //
            this.cbRückgabe.FormattingEnabled = true;
            this.cbRückgabe.Location = new System.Drawing.Point(165, 110);
            this.cbRückgabe.Name = "cbRückgabe";
            this.cbRückgabe.Size = new System.Drawing.Size(290, 23);
            this.cbRückgabe.TabIndex = 63;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 113);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(130, 15);
            this.label5.TabIndex = 62;
            this.label5.Text = "Standard Rückgabeart";
            // 
            // cbDirektversand
            // 
            this.cbDirektversand.Checked = true;
            this.cbDirektversand.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDirektversand.Location = new System.Drawing.Point(165, 193);
            this.cbDirektversand.Name = "cbDirektversand";
            this.cbDirektversand.Size = new System.Drawing.Size(17, 19);
            this.cbDirektversand.TabIndex = 64;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 194);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(83, 15);
            this.label6.TabIndex = 65;
            this.label6.Text = "Direktversand";
            // 
            // LogistikEinrichtungFromular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(467, 218);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cbDirektversand);
            this.Controls.Add(this.cbRückgabe);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buSuche);
            this.Controls.Add(this.tbPfad);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.packerPicker);
            this.Controls.Add(this.cbTransportArt);
            this.Controls.Add(this.tdPicker);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MinimumSize = new System.Drawing.Size(475, 245);
            this.Name = "LogistikEinrichtungFromular";
            this.Text = "Einrichtung Logistik";
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.tdPicker, 0);
            this.Controls.SetChildIndex(this.cbTransportArt, 0);
            this.Controls.SetChildIndex(this.packerPicker, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.tbPfad, 0);
            this.Controls.SetChildIndex(this.buSuche, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.cbRückgabe, 0);
            this.Controls.SetChildIndex(this.cbDirektversand, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
	}
}
