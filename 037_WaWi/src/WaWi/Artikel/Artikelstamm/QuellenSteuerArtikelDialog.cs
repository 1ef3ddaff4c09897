/*
 * Dialog for editing the withholding tax settings of one article. The constructor fills two key
 * pickers from the article's natural-person and legal-person profit keys, then loads the key
 * assignments stored for the article's ID into the list view. Adding or deleting a row in the list
 * writes the assignment through the static Steuerschlüssel methods straight away. The two picker
 * values are copied back to the article only after OnClosing has accepted an OK close and OnClosed
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Steuerschlüssel.Quellensteuerschlüssel;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Artikelstamm
{
	public class QuellenSteuerArtikelDialog : WindowsControlLibrary.Base.ZephirDialog
	{
		public BasisArtikel basisartikel;
		#region Attribute
		private User user;
		#endregion

		public QuellenSteuerArtikelDialog(BasisArtikel Artikel)
		{
			InitializeComponent();
			// Without a current user the dialog shows only its designer layout: no article is
			// bound, the pickers are not set up and the list stays empty.
			if (User.Current == null)
				return;
			basisartikel = Artikel;
			user = User.Current;
            ucQStGewinnNatPerson.User = user;
			ucQStGewinnNatPerson.QuellenSchlüsselart = SchlüsselArt.QuellensteuerGewinn;
			ucQStGewinnNatPerson.QuellenSteuerschlüssel = basisartikel.QStGewinnNatPerson;

			ucQStGewinnJurPerson.User = user;
			ucQStGewinnJurPerson.QuellenSchlüsselart = SchlüsselArt.QuellensteuerGewinn;
			ucQStGewinnJurPerson.QuellenSteuerschlüssel = basisartikel.QStGewinnJurPerson;

			Quellensteuerschlüsselladen();
		}

		private void InsertListViewItemQStSchlüssel(Steuerschlüssel QStSchlüssel)
		{

			// The string array is sized to the column count so that every SubItems index used by
			// UpdateListViewItemQStSchlüssel exists before it is written.
			ListViewItem lvi = new ListViewItem(new string[lvQStSchlüssel.Columns.Count]);
			lvi.Tag = QStSchlüssel;
			UpdateListViewItemQStSchlüssel(lvi, QStSchlüssel);
			this.lvQStSchlüssel.Items.Add(lvi);
			// The new row is selected and focused so the key the user just added is highlighted.
			lvi.Selected = true;
			lvi.Focused = true;
		}

		private void Quellensteuerschlüsselladen()
		{
			List<Steuerschlüssel> QStSchlüssel = Steuerschlüssel.QuellensteuerschlüsselLadenArtikel(basisartikel.ID);
			// Items are collected first and added with one AddRange call, then the list is sorted
			// once rather than after each key.
			List<ListViewItem> lviList = new List<ListViewItem>();
			foreach (Steuerschlüssel Schlüssel in QStSchlüssel)
			{
				ListViewItem lvi = new ListViewItem(new string[lvQStSchlüssel.Columns.Count]);
				lvi.Tag = Schlüssel;
				UpdateListViewItemQStSchlüssel(lvi, Schlüssel);
				lviList.Add(lvi);
			}
			this.lvQStSchlüssel.Items.AddRange(lviList.ToArray());
			this.lvQStSchlüssel.SortBy();
		}

		private void UpdateListViewItemQStSchlüssel(ListViewItem lvi, Steuerschlüssel qStschlüssel)
		{
			lvi.SubItems[this.chOrt.Index].Text = qStschlüssel.Ortsbezeichnung;
			// The rate is shown with two decimals, so 8.5 becomes "8.50" with the current
			// culture's decimal separator; the other numbers use their default formatting.
			lvi.SubItems[chSteuersatz.Index].Text = qStschlüssel.Steuersatz.ToString("n2");
			lvi.SubItems[chNummer.Index].Text = qStschlüssel.StSchlNr.ToString();
			lvi.SubItems[chBezeichnung.Index].Text = qStschlüssel.Bezeichnung;
			lvi.SubItems[chMinimum.Index].Text = qStschlüssel.MinBetrag.ToString();
			lvi.SubItems[chFaktor.Index].Text = qStschlüssel.MinBetragsFaktor.ToString();
			lvi.SubItems[chMaximum.Index].Text = qStschlüssel.MaxBetrag.ToString();
		}

		#region ItemEvents
		private void lvQStSchlüssel_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			Steuerschlüssel QSt = new Steuerschlüssel();
			// The picker dialog receives the article ID, and the assignment is saved as soon as it
			// returns OK with a key, so cancelling this dialog later does not undo it.
			using (QuellenSteuerschlüsselDialog dialog = new QuellenSteuerschlüsselDialog(basisartikel.ID))
			{
				if(dialog.ShowDialog(this) == DialogResult.OK)
				{
					QSt = dialog.QuellenSteuerschlüssel;
					// A dialog that returns OK without a key adds nothing.
					if (QSt != null)
					{
						Steuerschlüssel.ArtikelzuordnungSpeichern(QSt.ID, basisartikel.ID);
						InsertListViewItemQStSchlüssel(QSt);
					}
				}
			}
		}

		private void lvQStSchlüssel_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			// Only the first selected row is deleted, even when several are selected.
			if (lvQStSchlüssel.SelectedItems.Count == 0)
				return;

			if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass Sie die Zuordnung löschen wollen?"), Sprachtools.S_Achtung, MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				Steuerschlüssel QStSchlüssel = (Steuerschlüssel)lvQStSchlüssel.SelectedItems[0].Tag;
				Steuerschlüssel.ArtikelzuordnungLöschen(QStSchlüssel.ID, basisartikel.ID);
				// The row is found again by its tag, the same key object, and removed after the
				// stored assignment has been deleted.
				this.lvQStSchlüssel.FindByTag(QStSchlüssel).Remove();
			}
		}
		#endregion

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			// Only the two picker values wait for OK; list changes were already stored when they
			// were made.
			if (this.DialogResult == DialogResult.OK)
			{
				basisartikel.QStGewinnNatPerson = ucQStGewinnNatPerson.QuellenSteuerschlüssel;
				basisartikel.QStGewinnJurPerson = ucQStGewinnJurPerson.QuellenSteuerschlüssel;
			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// When OK fails validation the close is cancelled and base.OnClosing is skipped, so
			// the dialog stays open with its entries intact.
			if(this.DialogResult == DialogResult.OK)
				if(!ValidateAllControls(this))
				{
					e.Cancel = true;
					return;
				}
			base.OnClosing(e);
        }

        #region Windowscode
        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
			// Only managed components are released when disposing; the base class handles the
			// rest.
			if(disposing && ( components != null ))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbQStSchlüssel = new System.Windows.Forms.GroupBox();
            this.lvQStSchlüssel = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chOrt = new System.Windows.Forms.ColumnHeader();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chSteuersatz = new System.Windows.Forms.ColumnHeader();
            this.chMinimum = new System.Windows.Forms.ColumnHeader();
            this.chMaximum = new System.Windows.Forms.ColumnHeader();
            this.chFaktor = new System.Windows.Forms.ColumnHeader();
            this.ucQStGewinnJurPerson = new FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselPicker();
            this.ucQStGewinnNatPerson = new FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselPicker();
            this.lQStGewinnJurPerson = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lQStGewinnNatPerson = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buttonPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbQStSchlüssel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(642, 6);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(554, 6);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 376);
            this.buttonPanel.Size = new System.Drawing.Size(728, 38);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gbQStSchlüssel);
            this.groupBox1.Controls.Add(this.ucQStGewinnJurPerson);
            this.groupBox1.Controls.Add(this.ucQStGewinnNatPerson);
            this.groupBox1.Controls.Add(this.lQStGewinnJurPerson);
            this.groupBox1.Controls.Add(this.lQStGewinnNatPerson);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(728, 414);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // gbQStSchlüssel
            // 
            this.gbQStSchlüssel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gbQStSchlüssel.Controls.Add(this.lvQStSchlüssel);
            this.gbQStSchlüssel.Location = new System.Drawing.Point(0, 73);
            this.gbQStSchlüssel.Name = "gbQStSchlüssel";
            this.gbQStSchlüssel.Size = new System.Drawing.Size(722, 297);
            this.gbQStSchlüssel.TabIndex = 25;
            this.gbQStSchlüssel.TabStop = false;
            this.gbQStSchlüssel.Text = "QSt GwSt";
            // 
            // lvQStSchlüssel
            // 
            this.lvQStSchlüssel.AllowColumnReorder = true;
            this.lvQStSchlüssel.BackColor = System.Drawing.SystemColors.Window;
            this.lvQStSchlüssel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chOrt,
            this.chNummer,
            this.chBezeichnung,
            this.chSteuersatz,
            this.chMinimum,
            this.chMaximum,
            this.chFaktor});
            this.lvQStSchlüssel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvQStSchlüssel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvQStSchlüssel.FullRowSelect = true;
            this.lvQStSchlüssel.GridLines = true;
            this.lvQStSchlüssel.HideSelection = false;
            this.lvQStSchlüssel.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.IsEditSpalte;
            this.lvQStSchlüssel.Location = new System.Drawing.Point(3, 17);
            this.lvQStSchlüssel.Name = "lvQStSchlüssel";
            this.lvQStSchlüssel.Protected = false;
            this.lvQStSchlüssel.Size = new System.Drawing.Size(716, 277);
            this.lvQStSchlüssel.SpalteAnpassen = true;
            this.lvQStSchlüssel.SpaltenGeschützt = new int[0];
            this.lvQStSchlüssel.TabIndex = 1;
            this.lvQStSchlüssel.UseCompatibleStateImageBehavior = false;
            this.lvQStSchlüssel.View = System.Windows.Forms.View.Details;
            this.lvQStSchlüssel.ItemLöschen += lvQStSchlüssel_ItemLöschen;
            this.lvQStSchlüssel.ItemHinzufügen += lvQStSchlüssel_ItemHinzufügen;
            // 
            // chOrt
            // 
            this.chOrt.Text = "Ort";
            this.chOrt.Width = 90;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr.";
            this.chNummer.Width = 66;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 255;
            // 
            // chSteuersatz
            // 
            this.chSteuersatz.Text = "Satz in %";
            this.chSteuersatz.Width = 67;
            // 
            // chMinimum
            // 
            this.chMinimum.Text = "Minimum";
            this.chMinimum.Width = 94;
            // 
            // chMaximum
            // 
            this.chMaximum.Text = "Maximum";
            this.chMaximum.Width = 74;
            // 
            // chFaktor
            // 
            this.chFaktor.Text = "Faktor";
            // 
            // ucQStGewinnJurPerson
            // 
            this.ucQStGewinnJurPerson.Location = new System.Drawing.Point(227, 47);
            this.ucQStGewinnJurPerson.Name = "ucQStGewinnJurPerson";
            this.ucQStGewinnJurPerson.NullZulässig = false;
            this.ucQStGewinnJurPerson.Size = new System.Drawing.Size(360, 21);
            this.ucQStGewinnJurPerson.TabIndex = 24;
            // 
            // ucQStGewinnNatPerson
            // 
            this.ucQStGewinnNatPerson.Location = new System.Drawing.Point(227, 17);
            this.ucQStGewinnNatPerson.Name = "ucQStGewinnNatPerson";
            this.ucQStGewinnNatPerson.NullZulässig = false;
            this.ucQStGewinnNatPerson.Size = new System.Drawing.Size(360, 21);
            this.ucQStGewinnNatPerson.TabIndex = 23;
            // 
            // lQStGewinnJurPerson
            // 
            this.lQStGewinnJurPerson.Location = new System.Drawing.Point(6, 47);
            this.lQStGewinnJurPerson.Name = "lQStGewinnJurPerson";
            this.lQStGewinnJurPerson.Size = new System.Drawing.Size(186, 22);
            this.lQStGewinnJurPerson.TabIndex = 22;
            this.lQStGewinnJurPerson.Text = "Qst Gewinn juristische Person";
            this.lQStGewinnJurPerson.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lQStGewinnNatPerson
            // 
            this.lQStGewinnNatPerson.Location = new System.Drawing.Point(6, 17);
            this.lQStGewinnNatPerson.Name = "lQStGewinnNatPerson";
            this.lQStGewinnNatPerson.Size = new System.Drawing.Size(186, 22);
            this.lQStGewinnNatPerson.TabIndex = 21;
            this.lQStGewinnNatPerson.Text = "Qst Gewinn natürliche Person";
            this.lQStGewinnNatPerson.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // QuellenSteuerArtikelDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(728, 414);
            this.Controls.Add(this.groupBox1);
            this.Name = "QuellenSteuerArtikelDialog";
            this.Text = "Quellensteuereinrichtung Artikel";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.buttonPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.gbQStSchlüssel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.BaseControls.ZephirLabel lQStGewinnJurPerson;
        private WindowsControlLibrary.BaseControls.ZephirLabel lQStGewinnNatPerson;
        private FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselPicker ucQStGewinnJurPerson;
        private FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselPicker ucQStGewinnNatPerson;
        private System.Windows.Forms.GroupBox gbQStSchlüssel;
        private WindowsControlLibrary.SpecialControls.EditableListView lvQStSchlüssel;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chOrt;
        private System.Windows.Forms.ColumnHeader chMinimum;
        private System.Windows.Forms.ColumnHeader chMaximum;
        private System.Windows.Forms.ColumnHeader chSteuersatz;
        private System.Windows.Forms.ColumnHeader chFaktor;
        #endregion
    }
}
