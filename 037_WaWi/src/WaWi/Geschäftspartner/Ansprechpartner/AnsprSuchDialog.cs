/*
 * Modal dialog that lists a business partner's contacts in an embedded search panel and reports
 * the chosen contact's ID through AnsprID. The constructor hands the user's database connection,
 * the firm and the document type to the panel and fills the list. Selecting a row stores the ID
 * taken from the item's Tag, and activating a row or pressing Return closes the dialog with OK. An
 * optional button opens the firm's customer or supplier form and reloads the list afterwards, so
 * edits made there show up. That button stays hidden until GeschäftspartnerFormularButtonEnabled
 * is set to true.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms; 

using DatabaseLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace WaWi.Geschäftspartner.Ansprechpartner
{
	/// <summary>
	/// Dialog zur Auswahl eines Ansprechpartners
	/// </summary>
	public class AnsprSuchDialog : ZephirBaseDialog
	{
        private DB_Connection dbConn;
		
		private User user;
		/// <summary>
		/// ID of the currently selected contact; it is 0 while nothing is selected, and it is also
		/// what AnsprID returns when the dialog closes without a selection.
		/// </summary>
		private int ansprID;
		/// <summary>
		/// Document type kept so the list can be refilled with the same arguments after the partner
		/// form closes.
		/// </summary>
		private BelegArt bart;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buOK;
        private System.Windows.Forms.Button buAbbrechen;
        private AnsprSuchPanel ansprSuchPanel;
        private System.Windows.Forms.Button buGPform;

		/// <summary>
		/// Dialog mit Ansprechpartnerliste, Rückgabe der ID des Ansprechpartners, 0 bei Abbruch
		/// </summary>
		public AnsprSuchDialog(User user, Geschäftspartner firma, BelegArt beleg)
		{
			InitializeComponent();
			// Without a user the dialog stays empty: the panel is not filled, no list handlers are
			// attached and AnsprID remains 0.
			if (user == null)
				return;
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			ansprSuchPanel.dbConn = dbConn;
			ansprSuchPanel.Firma = firma;
			ansprSuchPanel.Ansplisten(firma, beleg);
			this.bart = beleg;
			ansprID = 0;                      

			// A selection change keeps ansprID in step with the list, and activating an item
			// (double-click or Enter on it) confirms the dialog.
			this.ansprSuchPanel.AnsprechpartnerListView.SelectedIndexChanged += new EventHandler(AnsprechpartnerListView_SelectedIndexChanged);
			this.ansprSuchPanel.AnsprechpartnerListView.ItemActivate += new EventHandler(AnsprechpartnerListView_ItemActivate);

			// Suppliers get a label naming either manufacturer or supplier; every other partner
			// type keeps the designer text "Kunden...".
			if (this.ansprSuchPanel.Firma.Typ == GeschäftspartnerTyp.Lieferant) 
			{
				if(this.ansprSuchPanel.Firma.LieferantenTyp == LieferantenTyp.Hersteller)
				{
					this.buGPform.Text = Sprachtools.Translate("Hersteller...");
				}
				else
				{
					this.buGPform.Text = Sprachtools.Translate("Lieferanten...");
				}
			}
		}

		/// <summary>
		/// Überschriebene Methode zur Behandlung von Tastatureingaben
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Return confirms with OK even when no row is selected, so AnsprID may then be 0.
			// Escape yields Abort rather than Cancel, which callers that test only for OK treat as
			// no choice. Returning true marks the key as handled; any other key is passed on
			// unhandled.
			switch(keyData)
			{
				case Keys.Return: DialogResult = DialogResult.OK; break; 
				case Keys.Escape: DialogResult = DialogResult.Abort; break;
				case Keys.F1: Hilfe(); break;
				default: return false;
			}
			return true;
		}

		/// <summary>
		/// Event-Methode für die Auswahl eines Ansprechpartners 
		/// </summary>
		private void AnsprechpartnerListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ansprSuchPanel.AnsprechpartnerListView.SelectedIndices.Count > 0)
			{
				// The cast requires each item's Tag to hold a boxed int contact ID; only the first
				// selected index is used.
				ansprID = (int)ansprSuchPanel.AnsprechpartnerListView.Items[ansprSuchPanel.AnsprechpartnerListView.SelectedIndices[0]].Tag;
				buOK.Enabled = true;
			}
			else
			{
				// Clearing the selection resets the ID but leaves the OK button enabled.
				ansprID = 0;
			}
		}

		/// <summary>
		/// Event-Methode: Doppelklick auf ein Item des ListView öffnet den Eintrag
		/// </summary>
		private void AnsprechpartnerListView_ItemActivate(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}
		


		/// <summary>
		/// Ansprechpartner ID holen
		/// </summary>
		public int AnsprID
		{
			get
			{
				return ansprID;
			}
		}

        /// <summary>
        /// The getter reports only Enabled, while the setter shows or hides the button and enables
        /// or disables it together.
        /// </summary>
        public bool GeschäftspartnerFormularButtonEnabled
        {
            get
            {
                return buGPform.Enabled;
            }
            set
            {
                buGPform.Visible = value;
                buGPform.Enabled = value;
            }
        }

        private void buGPform_Click(object sender, EventArgs e)
        {
            // Only customers and suppliers have a form to open; for any other partner type the
            // click has no effect.
            if (ansprSuchPanel.Firma != null)
            {
                if (ansprSuchPanel.Firma.Typ == GeschäftspartnerTyp.Kunde)
                {
                    try
                    {
                        ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Lade {0}", Sprachtools.Translate("Kunden")) + "...");

                        using (GeschäftspartnerFormular form = new KundenFormular(true, ansprSuchPanel.Firma.Nummer.ToString()))
                        {
                            form.ShowDialog(this);

                            // After the modal form closes, the firm's contact collection is reset
                            // and the list is rebuilt, so contacts added or changed in the form
                            // appear.
                            ansprSuchPanel.Firma.ResetAnsprechpartner();
                            ansprSuchPanel.Ansplisten(ansprSuchPanel.Firma, bart);
                        }
                    }
                    finally
                    {
                        // The progress bar is removed in finally, so it goes away even when
                        // opening the form throws.
                        ProgressDialogAsync.DisposeProgressbar();
                    }
                }
                else if (ansprSuchPanel.Firma.Typ == GeschäftspartnerTyp.Lieferant)
                {
                    try
                    {
                        ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Lade {0}", Sprachtools.Translate("Lieferanten")) + "...");

                        // Unlike the customer form, the supplier form also receives the firm's
                        // supplier subtype.
                        using (GeschäftspartnerFormular form = new LieferantenFormular(ansprSuchPanel.Firma.LieferantenTyp, true, ansprSuchPanel.Firma.Nummer.ToString()))
                        {
                            form.ShowDialog(this);

                            ansprSuchPanel.Firma.ResetAnsprechpartner();
                            ansprSuchPanel.Ansplisten(ansprSuchPanel.Firma, bart);
                        }
                    }
                    finally
                    {
                        ProgressDialogAsync.DisposeProgressbar();
                    }
                }
            }
        }

        #region Vom Windows Form Designer generierter Code

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only designer components are released here; base.Dispose takes care of the child
            // controls.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.ansprSuchPanel = new WaWi.Geschäftspartner.Ansprechpartner.AnsprSuchPanel();
            this.buGPform = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buOK
            // 
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(509, 353);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(105, 26);
            this.buOK.TabIndex = 0;
            this.buOK.Text = "OK";
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(634, 353);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(105, 26);
            this.buAbbrechen.TabIndex = 1;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // ansprSuchPanel
            // 
            this.ansprSuchPanel.Firma = null;
            this.ansprSuchPanel.Location = new System.Drawing.Point(0, 0);
            this.ansprSuchPanel.Name = "ansprSuchPanel";
            this.ansprSuchPanel.Size = new System.Drawing.Size(749, 345);
            this.ansprSuchPanel.TabIndex = 2;
            // 
            // buGPform
            // 
            this.buGPform.Enabled = false;
            this.buGPform.Location = new System.Drawing.Point(424, 14);
            this.buGPform.Name = "buGPform";
            this.buGPform.Size = new System.Drawing.Size(105, 24);
            this.buGPform.TabIndex = 3;
            this.buGPform.Text = "Kunden...";
            this.buGPform.Visible = false;
            this.buGPform.Click += new System.EventHandler(this.buGPform_Click);
            // 
            // AnsprSuchDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(751, 387);
            this.Controls.Add(this.buGPform);
            this.Controls.Add(this.ansprSuchPanel);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Name = "AnsprSuchDialog";
            this.Text = "Ansprechpartner";
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
  }
}
