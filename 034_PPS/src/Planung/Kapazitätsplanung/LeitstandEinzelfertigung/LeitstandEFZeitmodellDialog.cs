/*
 * A Windows Forms dialog for editing a named time model made of four day profiles (weekday,
 * Saturday, Sunday, holiday), each shown in its own panel. Init binds each panel to the matching
 * day of LefZeitmodell, hands it this dialog as Dlg, and shows the model's name. Select records
 * which panel the shared New/Edit/Delete buttons act on, and the button handlers forward to that
 * panel. When the dialog closes with OK, the model is deleted, renamed, saved again, and the name
 * change is passed to LEFzeitmodellGueltigkeit. Callers set LefZeitmodell, or leave it null for a
 * new model with an empty name, before calling Init.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WindowsControlLibrary.BaseControls;


namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public class LeitstandEFZeitmodellDialog : ZephirDialog, ILeitstandEFZeitmodellDialog
    {
        /// <summary>
        /// Read by Init; when still null there, Init replaces it with a new model whose name is
        /// empty.
        /// </summary>
        public LEFzeitmodell LefZeitmodell = null;
        /// <summary>
        /// The panel that the three buttons forward to; null disables all of them.
        /// </summary>
        private LeitstandEFZeitmodellPanel ucSelected = null;
        /// <summary>
        /// The name at Init time. OnClosing compares against it to detect a rename and passes it as
        /// the old name.
        /// </summary>
        public string initBezeichnung;

        private IContainer components = null;
        private LeitstandEFZeitmodellPanel ucWochentag;
        private LeitstandEFZeitmodellPanel ucSamstag;
        private LeitstandEFZeitmodellPanel ucSonntag;
        private LeitstandEFZeitmodellPanel ucFeiertag;
        private ZephirTextBox tbBezeichnung;
        private ZephirLabel lbBezeichnung;
        private ZephirButton buLöschen;
        private ImageList imageList;
        private ZephirButton buNeu;
        private ZephirButton buBearbeiten;


        #region Konstruktoren

        public LeitstandEFZeitmodellDialog()
        {
            InitializeComponent();
        }

        #endregion

        #region public Methoden

        public void Init()
        {
            if (this.LefZeitmodell == null)
            {
                this.LefZeitmodell = new LEFzeitmodell("");
            }
            ucWochentag.LefZeitmodellTag = this.LefZeitmodell.tagWochentag;
            ucSamstag.LefZeitmodellTag = this.LefZeitmodell.tagSamstag;
            ucSonntag.LefZeitmodellTag = this.LefZeitmodell.tagSonntag;
            ucFeiertag.LefZeitmodellTag = this.LefZeitmodell.tagFeiertag;
            ucWochentag.Dlg = this;
            ucSamstag.Dlg = this;
            ucSonntag.Dlg = this;
            ucFeiertag.Dlg = this;
            tbBezeichnung.Text = this.LefZeitmodell.Bezeichnung;
            this.initBezeichnung = this.LefZeitmodell.Bezeichnung;
            ucWochentag.SetAnzeigeZeitmodellTag();
            ucSamstag.SetAnzeigeZeitmodellTag();
            ucSonntag.SetAnzeigeZeitmodellTag();
            ucFeiertag.SetAnzeigeZeitmodellTag();
            this.ucSelected = ucWochentag;
            // Calling the Leave handler directly applies the empty-name lock at once, so a new
            // model starts with OK disabled and all panels protected.
            this.tbBezeichnung_Leave(null, null);
            if (HandBuchTyp != HandBuchTyp.Einzelfertigungsplanung)
            {
                HandBuchTyp = HandBuchTyp.Einzelfertigungsplanung;
            }
        }

        #endregion

        #region Private Methoden

        /// <summary>
        /// Runs when focus leaves the name field, not on each keystroke. A name that is empty after
        /// trimming disables OK and protects all four panels; any other name re-enables them.
        /// </summary>
        private void tbBezeichnung_Leave(object sender, EventArgs e)
        {
            if (tbBezeichnung.Text.Trim() == "")
            {
                OkButton.Enabled = false;
                ucWochentag.Protected = true;
                ucSamstag.Protected = true;
                ucSonntag.Protected = true;
                ucFeiertag.Protected = true;
                return;
            }
            else
            {
                OkButton.Enabled = true;
                ucWochentag.Protected = false;
                ucSamstag.Protected = false;
                ucSonntag.Protected = false;
                ucFeiertag.Protected = false;
            }
        }

        /// <summary>
        /// Only an OK result is processed; any other result closes without saving.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                string neueBezeichnung = tbBezeichnung.Text.Trim();
                if (neueBezeichnung == "")
                {
                    // Cancelling keeps the dialog open, so an empty name is never saved.
                    e.Cancel = true;
                    return;
                }
                else if (neueBezeichnung != "" && neueBezeichnung != this.initBezeichnung)
                {
                    //prüfen, ob ein Zeitmodell mit dem Namen schon existiert
                    if (LEFzeitmodell.BezeichnungVorhanden(neueBezeichnung))
                    {
                        // Asked only when the trimmed name differs from the initial one and is
                        // already in use; answering No keeps the dialog open.
                        if (MessageBox.Show(this, Sprachtools.Translate("Es besteht bereits ein Zeitmodell mit dieser Bezeichnung. Soll es überschrieben werden?"),
                        Sprachtools.Translate("Einzeltag überschreiben"),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                // The stored model is deleted before being saved under the new name, so a rename
                // replaces the old entry instead of adding a second one.
                LefZeitmodell.Delete(false);
                LefZeitmodell.Bezeichnung = neueBezeichnung;
                LefZeitmodell.Save();
                // Also runs when the name is unchanged, with equal old and new names.
                LEFzeitmodellGueltigkeit.ChangeModellBezeichnung(this.initBezeichnung, neueBezeichnung);
            }
        }

        /// <summary>
        /// Each button mirrors the matching flag of the selected panel.
        /// </summary>
        public void UpdateButtons()
        {
            if (this.ucSelected == null)
            {
                buNeu.Enabled = false;
                buBearbeiten.Enabled = false;
                buLöschen.Enabled = false;
                return;
            }
            buNeu.Enabled = this.ucSelected.NeuEnabled;
            buBearbeiten.Enabled = this.ucSelected.BearbeitenEnabled;
            buLöschen.Enabled = this.ucSelected.LöschenEnabled;
        }

        /// <summary>
        /// Sets the panel the buttons act on and refreshes them; passing null disables all three.
        /// </summary>
        public void Select(LeitstandEFZeitmodellPanel panel)
        {
            this.ucSelected = panel;
            this.UpdateButtons();
        }

        private void tbBezeichnung_MouseEnter(object sender, EventArgs e)
        {
            // Hovering over the name field clears the selection, which greys out the buttons.
            Select(null);
        }

        private void buNeu_Click(object sender, EventArgs e)
        {
            // Without a selected panel the click does nothing.
            if (ucSelected != null)
            {
                this.ucSelected.Neu();
            }
        }

        private void buBearbeiten_Click(object sender, EventArgs e)
        {
            if (ucSelected != null)
            {
                this.ucSelected.Bearbeiten();
            }
        }
        private void buLöschen_Click(object sender, EventArgs e)
        {
            if (ucSelected != null)
            {
                this.ucSelected.Löschen();
            }
        }

        #endregion

        #region Vom Component Designer generierter Code

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the weekday and Saturday panels in the top row and the Sunday and holiday
        /// panels below them. The New, Edit and Delete buttons take images 0, 1 and 2 from
        /// imageList.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LeitstandEFZeitmodellDialog));
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.lbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buLöschen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.buNeu = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buBearbeiten = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.ucFeiertag = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEFZeitmodellPanel();
            this.ucSonntag = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEFZeitmodellPanel();
            this.ucSamstag = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEFZeitmodellPanel();
            this.ucWochentag = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEFZeitmodellPanel();
            this.SuspendLayout();
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Location = new System.Drawing.Point(412, 12);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(232, 21);
            this.tbBezeichnung.TabIndex = 1005;
            this.tbBezeichnung.Leave += new System.EventHandler(this.tbBezeichnung_Leave);
            this.tbBezeichnung.MouseEnter += new System.EventHandler(this.tbBezeichnung_MouseEnter);
            // 
            // lbBezeichnung
            // 
            this.lbBezeichnung.AutoSize = true;
            this.lbBezeichnung.Location = new System.Drawing.Point(328, 14);
            this.lbBezeichnung.Name = "lbBezeichnung";
            this.lbBezeichnung.Size = new System.Drawing.Size(78, 15);
            this.lbBezeichnung.TabIndex = 1006;
            this.lbBezeichnung.Text = "Bezeichnung";
            this.lbBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buLöschen
            // 
            this.buLöschen.BackColor = System.Drawing.SystemColors.Control;
            this.buLöschen.Enabled = false;
            this.buLöschen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buLöschen.ImageIndex = 2;
            this.buLöschen.ImageList = this.imageList;
            this.buLöschen.Location = new System.Drawing.Point(164, 4);
            this.buLöschen.Name = "buLöschen";
            this.buLöschen.Size = new System.Drawing.Size(80, 40);
            this.buLöschen.TabIndex = 1240;
            this.buLöschen.Text = "Löschen";
            this.buLöschen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buLöschen.UseVisualStyleBackColor = false;
            this.buLöschen.Click += new System.EventHandler(this.buLöschen_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "neu.gif");
            this.imageList.Images.SetKeyName(1, "bea.gif");
            this.imageList.Images.SetKeyName(2, "loe.gif");
            // 
            // buNeu
            // 
            this.buNeu.BackColor = System.Drawing.SystemColors.Control;
            this.buNeu.Enabled = false;
            this.buNeu.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buNeu.ImageIndex = 0;
            this.buNeu.ImageList = this.imageList;
            this.buNeu.Location = new System.Drawing.Point(4, 4);
            this.buNeu.Name = "buNeu";
            this.buNeu.Size = new System.Drawing.Size(80, 40);
            this.buNeu.TabIndex = 1239;
            this.buNeu.Text = "Neu";
            this.buNeu.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buNeu.UseVisualStyleBackColor = false;
            this.buNeu.Click += new System.EventHandler(this.buNeu_Click);
            // 
            // buBearbeiten
            // 
            this.buBearbeiten.BackColor = System.Drawing.SystemColors.Control;
            this.buBearbeiten.Enabled = false;
            this.buBearbeiten.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buBearbeiten.ImageIndex = 1;
            this.buBearbeiten.ImageList = this.imageList;
            this.buBearbeiten.Location = new System.Drawing.Point(84, 4);
            this.buBearbeiten.Name = "buBearbeiten";
            this.buBearbeiten.Size = new System.Drawing.Size(80, 40);
            this.buBearbeiten.TabIndex = 1241;
            this.buBearbeiten.Text = "Bearbeiten";
            this.buBearbeiten.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buBearbeiten.UseVisualStyleBackColor = false;
            this.buBearbeiten.Click += new System.EventHandler(this.buBearbeiten_Click);
            // 
            // ucFeiertag
            // 
            this.ucFeiertag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucFeiertag.Caption = "Feiertag";
            this.ucFeiertag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucFeiertag.Location = new System.Drawing.Point(328, 256);
            this.ucFeiertag.Name = "ucFeiertag";
            this.ucFeiertag.Protected = false;
            this.ucFeiertag.Size = new System.Drawing.Size(320, 204);
            this.ucFeiertag.TabIndex = 1004;
            // 
            // ucSonntag
            // 
            this.ucSonntag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucSonntag.Caption = "Sonntag";
            this.ucSonntag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucSonntag.Location = new System.Drawing.Point(2, 256);
            this.ucSonntag.Name = "ucSonntag";
            this.ucSonntag.Protected = false;
            this.ucSonntag.Size = new System.Drawing.Size(320, 204);
            this.ucSonntag.TabIndex = 1003;
            // 
            // ucSamstag
            // 
            this.ucSamstag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucSamstag.Caption = "Samstag";
            this.ucSamstag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucSamstag.Location = new System.Drawing.Point(328, 48);
            this.ucSamstag.Name = "ucSamstag";
            this.ucSamstag.Protected = false;
            this.ucSamstag.Size = new System.Drawing.Size(320, 204);
            this.ucSamstag.TabIndex = 1002;
            // 
            // ucWochentag
            // 
            this.ucWochentag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucWochentag.Caption = "Wochentag";
            this.ucWochentag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucWochentag.Location = new System.Drawing.Point(2, 48);
            this.ucWochentag.Name = "ucWochentag";
            this.ucWochentag.Protected = false;
            this.ucWochentag.Size = new System.Drawing.Size(320, 204);
            this.ucWochentag.TabIndex = 1001;
            // 
            // LeitstandEFZeitmodellDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(651, 501);
            this.Controls.Add(this.buBearbeiten);
            this.Controls.Add(this.buLöschen);
            this.Controls.Add(this.buNeu);
            this.Controls.Add(this.lbBezeichnung);
            this.Controls.Add(this.tbBezeichnung);
            this.Controls.Add(this.ucFeiertag);
            this.Controls.Add(this.ucSonntag);
            this.Controls.Add(this.ucSamstag);
            this.Controls.Add(this.ucWochentag);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LeitstandEFZeitmodellDialog";
            this.Text = "Zeitmodell bearbeiten";
            this.Controls.SetChildIndex(this.ucWochentag, 0);
            this.Controls.SetChildIndex(this.ucSamstag, 0);
            this.Controls.SetChildIndex(this.ucSonntag, 0);
            this.Controls.SetChildIndex(this.ucFeiertag, 0);
            this.Controls.SetChildIndex(this.tbBezeichnung, 0);
            this.Controls.SetChildIndex(this.lbBezeichnung, 0);
            this.Controls.SetChildIndex(this.buNeu, 0);
            this.Controls.SetChildIndex(this.buLöschen, 0);
            this.Controls.SetChildIndex(this.buBearbeiten, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion



    }
}
