/*
 * Shows the production orders already created for the technology of a given production proposal,
 * and on OK merges that proposal into the selected row. The constructor stores the proposal and
 * the setup, then MaskenLaden fills the list view with one row per order, with each row's Tag
 * holding its FeAuftragAnzeige. OnClosing checks the selection and asks for confirmation. It then
 * either adds quantities and assignments to a row tagged with a proposal, or turns the proposal
 * into an order change for an existing Fertigungsauftrag. The caller reads the outcome from
 * BerichtigteProduktionsvorschlag after the dialog closes.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Fertigungsaufträge.ProduktionbedarfListen
{
    /// <summary>
    /// Summary description for BelegAuftragZuordnungDLG.
    /// </summary>
    public class BelegAuftragZuordnungDLG : WindowsControlLibrary.Base.ZephirDialog
    {
        private System.Windows.Forms.GroupBox gbAufträge;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvAufträge;
        private System.Windows.Forms.ColumnHeader chTyp;
        private System.Windows.Forms.ColumnHeader chAuftragNummer;
        private System.Windows.Forms.ColumnHeader chKunde;
        private System.Windows.Forms.ColumnHeader chMenge;
        private System.Windows.Forms.ColumnHeader chZusatzMenge;
        private System.Windows.Forms.ColumnHeader chWunschende;
        private System.Windows.Forms.ColumnHeader chWawiBeleg;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The proposal passed in, which is merged into the selected entry; it stays null when no
        /// user is logged in.
        /// </summary>
        private Produktionsvorschlag pv;
		/// <summary>
		/// Result of the merge; it stays null when the dialog is cancelled or the selected Tag is
		/// neither a proposal nor an order display.
		/// </summary>
		private Produktionsvorschlag sourcePv;
        private ZephirEinrichtung aktEinrichtung;

		/// <summary>
		/// Holds either the selected proposal with pv's quantities added, or pv itself switched to
		/// an order change.
		/// </summary>
		public Produktionsvorschlag BerichtigteProduktionsvorschlag
		{
			get { return this.sourcePv;}
		}

        public BelegAuftragZuordnungDLG(Produktionsvorschlag pv)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Without a current user nothing is loaded and the list stays empty.
            if (User.Current == null) return;

            this.pv = pv;
            // Read once; its MengenAngabenNKS_PPS value sets the decimal places used when
            // formatting quantities.
            aktEinrichtung = ZephirEinrichtung.GetEinrichtung();
            this.MaskenLaden();
        }

        private void MaskenLaden()
        {
            if (this.pv != null)
            {
                ListViewItem item;
                System.Collections.ArrayList faAnzeigeCollection = 
                    Fertigungsauftrag.GetErstellteFertigungsaufträge(this.pv.ProduzierteTechnologie.ID);

                foreach (FeAuftragAnzeige fa in faAnzeigeCollection)
                {
                    if (fa != null)
                    {
                        // Sizing the array to the column count gives one empty subitem per column,
                        // so each cell can be set through its header's Index; with seven columns
                        // there are seven subitems.
                        item = new ListViewItem(new string[this.lvAufträge.Columns.Count]);
                        item.SubItems[this.chAuftragNummer.Index].Text = fa.AuftragNr;
                        item.SubItems[this.chTyp.Index].Text = fa.Art.Bezeichnung;

                        // Format is "N" plus the decimal places, so 2 gives "N2". Only type, order
                        // number and the two quantities are filled; the other columns stay blank.
                        if (fa.Sollmenge != null)
                            item.SubItems[this.chMenge.Index].Text = fa.Sollmenge.ToString("N" + this.aktEinrichtung.MengenAngabenNKS_PPS.ToString());
                        if (fa.ZusatzMenge != null)
                            item.SubItems[this.chZusatzMenge.Index].Text = fa.ZusatzMenge.ToString("N" + this.aktEinrichtung.MengenAngabenNKS_PPS.ToString());

                        // OnClosing checks the type of this Tag to choose how the proposal is
                        // merged.
                        item.Tag = fa;

                        this.lvAufträge.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Behandelt Schließen des Dialogs.
        /// </summary>
        /// <param name="e">Ereignisobjekt.</param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
			// Cancel and any other result close the dialog without checks or changes.
			if (DialogResult != DialogResult.OK)
			{
				base.OnClosing (e);
				return;
			}

            // Several rows may be selected, but only the first selected row is used below.
            if (this.lvAufträge.SelectedItems.Count == 0 && this.DialogResult == DialogResult.OK)
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie müssen mindestens einen Vorschlag auswählen\nzu welchem der aktuelle Vorschlag hinzugefügt werden soll!"));
                e.Cancel = true;
                return;
            }

            // Answering No cancels closing, so the dialog stays open.
            if (MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Die gewählte Menge von {0} wird dem gewählten Auftrag angefügt. Wollen Sie fortfahren?",pv.ProduzierendeMenge.ToString()),
                WindowsControlLibrary.Globalization.Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (this.lvAufträge.SelectedItems[0] != null)
                {
                    if (this.lvAufträge.SelectedItems[0].Tag is Produktionsvorschlag)
                    {
                        this.sourcePv = (Produktionsvorschlag)this.lvAufträge.SelectedItems[0].Tag;

						// Kennzeichen auf einen extendierten Vorschlag setzen
						this.sourcePv.ExtendsVorschlag = true;

						// Mengen addieren
                        this.sourcePv.ZusatzMenge += this.pv.ZusatzMenge;
                        // Both the additional and the main quantity of pv are added to the
                        // selected proposal.
                        this.sourcePv.ProduzierendeMenge += this.pv.ProduzierendeMenge;
                        
                        // Lieferfrist auf die kürzere OLT umsetzen
                        if (this.sourcePv.Lieferfrist == null)
                        {
                            this.sourcePv.Lieferfrist = this.pv.Lieferfrist;
                        }
                        else
                        {
                            // Only the date parts are compared, and the earlier deadline is kept.
                            if (this.pv.Lieferfrist != null && this.sourcePv.Lieferfrist.Date > this.pv.Lieferfrist.Date)
                                this.sourcePv.Lieferfrist = this.pv.Lieferfrist;
                        }

						// Belegzuordnung umsortieren
						foreach (BelegZuordnung bz in this.pv.BelegZuordnungCollection)
						{
							// The collection's Add skips entries it already contains, so repeated
							// assignments are not doubled.
							this.sourcePv.BelegZuordnungCollection.Add(bz);
						}
                    }
                    else if (this.lvAufträge.SelectedItems[0].Tag is FeAuftragAnzeige)
                    {
                        Fertigungsauftrag tmpFA = new Fertigungsauftrag((this.lvAufträge.SelectedItems[0].Tag as FeAuftragAnzeige).AuftragID);
                        foreach (BelegZuordnung bz in this.pv.BelegZuordnungCollection)
                        {
                            // Flagged new, unlike the assignments GetBelegzuordnungenByFeAUID
                            // reads, which get IsNew false.
                            bz.IsNew = true;
                            tmpFA.BelegZuordnungCollection.Add(bz);
                        }

                        // The order's target quantity grows by pv's quantity, for example 100 plus
                        // 20 gives 120. The main position is then set to the same total before
                        // MengenVerrechnen is called with POSITIONEN_UND_UA_SPEICHERN.
                        tmpFA.Sollmenge += this.pv.ProduzierendeMenge;
                        tmpFA.HauptPosition.SollMenge = tmpFA.Sollmenge;
						tmpFA.MengenVerrechnen(tmpFA.HauptPosition,Fertigungsauftrag.POSITIONEN_UND_UA_SPEICHERN);

                        // The changed order is attached to pv, pv is marked as an order change and
                        // returned as the result.
                        this.pv.ÄnderungsAuftrag = tmpFA;
                        this.pv.PVArt = ProduktionvorschlagArt.Auftragsänderung;
                        this.sourcePv = pv;
                    }
                }
			}
			else
			{
				e.Cancel = true;
				return;
			}
            base.OnClosing(e);
        }
        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Disposes the designer's component container before the base dialog's own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode kann nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelegAuftragZuordnungDLG));
            this.gbAufträge = new System.Windows.Forms.GroupBox();
            this.lvAufträge = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chAuftragNummer = new System.Windows.Forms.ColumnHeader();
            this.chWawiBeleg = new System.Windows.Forms.ColumnHeader();
            this.chKunde = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chZusatzMenge = new System.Windows.Forms.ColumnHeader();
            this.chWunschende = new System.Windows.Forms.ColumnHeader();
            this.gbAufträge.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbAufträge
            // 
            this.gbAufträge.Controls.Add(this.lvAufträge);
            this.gbAufträge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAufträge.Location = new System.Drawing.Point(0, 0);
            this.gbAufträge.Name = "gbAufträge";
            this.gbAufträge.Size = new System.Drawing.Size(714, 327);
            this.gbAufträge.TabIndex = 1;
            this.gbAufträge.TabStop = false;
            this.gbAufträge.Text = "Aufträge";
            // 
            // lvAufträge
            // 
            this.lvAufträge.AllowColumnReorder = true;
            this.lvAufträge.BackColor = System.Drawing.SystemColors.Window;
            this.lvAufträge.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTyp,
            this.chAuftragNummer,
            this.chWawiBeleg,
            this.chKunde,
            this.chMenge,
            this.chZusatzMenge,
            this.chWunschende});
            this.lvAufträge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAufträge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAufträge.FullRowSelect = true;
            this.lvAufträge.GridLines = true;
            this.lvAufträge.HideSelection = false;
            this.lvAufträge.Location = new System.Drawing.Point(3, 17);
            this.lvAufträge.MultiSelect = true;
            this.lvAufträge.Name = "lvAufträge";
            this.lvAufträge.Protected = false;
            this.lvAufträge.Size = new System.Drawing.Size(708, 307);
            this.lvAufträge.TabIndex = 0;
            this.lvAufträge.UseCompatibleStateImageBehavior = false;
            this.lvAufträge.View = System.Windows.Forms.View.Details;
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 100;
            // 
            // chAuftragNummer
            // 
            this.chAuftragNummer.Text = "Fert.-Auftragnr.";
            this.chAuftragNummer.Width = 120;
            // 
            // chWawiBeleg
            // 
            this.chWawiBeleg.Text = "Belegnummer";
            this.chWawiBeleg.Width = 100;
            // 
            // chKunde
            // 
            this.chKunde.Text = "Kunde";
            this.chKunde.Width = 100;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMenge.Width = 80;
            // 
            // chZusatzMenge
            // 
            this.chZusatzMenge.Text = "Zusatzmenge";
            this.chZusatzMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chZusatzMenge.Width = 90;
            // 
            // chWunschende
            // 
            this.chWunschende.Text = "Ende";
            this.chWunschende.Width = 100;
            // 
            // BelegAuftragZuordnungDLG
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(714, 367);
            this.Controls.Add(this.gbAufträge);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BelegAuftragZuordnungDLG";
            this.Text = "Auftragzuordnung";
            this.Controls.SetChildIndex(this.gbAufträge, 0);
            this.gbAufträge.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
