/*
 * Shows a list of QuellenSteuerschlüsselKategorie records, lets the user edit or delete the
 * selected one, and hands the row selected at closing to the caller. Each constructor calls Init,
 * sets either a Steuerschlüssel or an Ort, then calls ListLadenQSt. ListLadenQSt uses whichever of
 * the two is set to pick the query, and loads all categories when neither is. Every row keeps its
 * category object in Tag. The edit, delete and closing handlers read the category back from Tag
 * instead of querying again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using Stammdaten.Orte;

namespace FiBuModul.Steuerschlüssel.Quellensteuerschlüssel
{
	public class QuellenSteuerKategorienDialog : ZephirDialog
	{
		private DB_Connection dbConn;
		/// <summary>
		/// Set only by the Steuerschlüssel constructor; when non-null it takes priority over aktOrt
		/// in ListLadenQSt.
		/// </summary>
		private Steuerschlüssel aktQuellenSteuerschlüssel;
		private Ort aktOrt;
		/// <summary>
		/// Filled from the first selected row while the form closes; stays null when no row is
		/// selected.
		/// </summary>
		public QuellenSteuerschlüsselKategorie AktKategorie;
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.SpecialControls.EditableListView lvQStKategorie;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chOrt;
		private ColumnHeader chDienstleistung;
		private ColumnHeader chNummer;
		private ColumnHeader chSteuersatz;
		private ColumnHeader chQStNummer;
		private ColumnHeader chIntervall;

		public QuellenSteuerKategorienDialog(Ort Ort)
		{
			Init();
			// Must be set before ListLadenQSt, because the loader picks its query from which field
			// is non-null.
			this.aktOrt = Ort;
			ListLadenQSt();
		}


		public QuellenSteuerKategorienDialog(Steuerschlüssel QStSchlüssel)
		{
			Init();
			this.aktQuellenSteuerschlüssel = QStSchlüssel;
			ListLadenQSt();
		}

		private void Init()
		{
			dbConn = User.Current.Datenbankverbindung;
			// Creates lvQStKategorie and its column headers, so it has to run before any list
			// loading in the constructors.
			InitializeComponent();

			if (User.Current != null)
			{
				Benutzereinstellungspeichern = true;
				buAbbrechen.Visible = true;
			}
		}


		/// <summary>
		/// Clears the list, then adds one row per loaded category. The three branches differ only
		/// in the loader they call: by key ID with its Ortsbezeichnung, by place, or all
		/// categories.
		/// </summary>
		private void ListLadenQSt()
		{

			if (aktQuellenSteuerschlüssel != null)
			{
				lvQStKategorie.Empty();
				List<QuellenSteuerschlüsselKategorie> qstskategorien = QuellenSteuerschlüsselKategorie.QuellenkategorienLadenQStSchlüssel(aktQuellenSteuerschlüssel.ID, true, aktQuellenSteuerschlüssel.Ortsbezeichnung);

				List<ListViewItem> col = new List<ListViewItem>();
				foreach (QuellenSteuerschlüsselKategorie qstskategorie in qstskategorien)
				{
					// Sizing the string array to the column count creates one sub-item per column,
					// so every chX.Index used in UpdateListViewItemQStKategorie is a valid index.
					ListViewItem lvi = new ListViewItem(new string[lvQStKategorie.Columns.Count]);
					// The row keeps the category object so the handlers can act on it directly.
					lvi.Tag = qstskategorie;

					UpdateListViewItemQStKategorie(lvi, qstskategorie);

					col.Add(lvi);
				}
				// Adds all rows in one call after building them, then sorts once.
				lvQStKategorie.Items.AddRange(col.ToArray());
				lvQStKategorie.SortBy();
			}
			else if (aktOrt != null)
			{
				lvQStKategorie.Empty();
				List<QuellenSteuerschlüsselKategorie> qstskategorien = QuellenSteuerschlüsselKategorie.QuellenkategorienLadenOrt(aktOrt);

				List<ListViewItem> col = new List<ListViewItem>();
				foreach (QuellenSteuerschlüsselKategorie qstskategorie in qstskategorien)
				{
					ListViewItem lvi = new ListViewItem(new string[lvQStKategorie.Columns.Count]);
					lvi.Tag = qstskategorie;

					UpdateListViewItemQStKategorie(lvi, qstskategorie);

					col.Add(lvi);
				}
				lvQStKategorie.Items.AddRange(col.ToArray());
				lvQStKategorie.SortBy();
			}
			else
			{
				lvQStKategorie.Empty();

				List<QuellenSteuerschlüsselKategorie> qstskategorien = QuellenSteuerschlüsselKategorie.QuellenkategorienLaden();
				{
					List<ListViewItem> col = new List<ListViewItem>();
					foreach (QuellenSteuerschlüsselKategorie qstskategorie in qstskategorien)
					{
						ListViewItem lvi = new ListViewItem(new string[lvQStKategorie.Columns.Count]);
						lvi.Tag = qstskategorie;

						UpdateListViewItemQStKategorie(lvi, qstskategorie);

						col.Add(lvi);
					}
					lvQStKategorie.Items.AddRange(col.ToArray());
					lvQStKategorie.SortBy();
				}
			}
		}

		/// <summary>
		/// Writes each column of the row from the category's properties, locating cells by the
		/// header's Index rather than by column order.
		/// </summary>
		private void UpdateListViewItemQStKategorie(ListViewItem lvi, QuellenSteuerschlüsselKategorie Kategorie)
		{

			// Bezeichnung may hold rich text, which is converted to plain text for the cell.
			lvi.SubItems[chBezeichnung.Index].Text = Converter.IsRichText(Kategorie.Bezeichnung) ? Converter.ConvertRtfToText(Kategorie.Bezeichnung) : Kategorie.Bezeichnung;
			lvi.SubItems[chDienstleistung.Index].Text = Kategorie.Dienstleistung ? Sprachtools.S_Ja : Sprachtools.S_Nein;
			lvi.SubItems[chOrt.Index].Text = Kategorie.Ortsbezeichnung;
			// The QSt number is shown only when it passes the ID check; otherwise the cell keeps
			// its current text.
			if (DatensatzToolkit.IsValidID(Kategorie.QStNummer))
			{
				lvi.SubItems[chQStNummer.Index].Text = Kategorie.QStNummer.ToString();
			}
			// Appends a percent sign, so a rate of 8 is shown as "8 %".
			lvi.SubItems[chSteuersatz.Index].Text = Kategorie.Steuersatz.ToString() + " %";
			lvi.SubItems[chNummer.Index].Text = Kategorie.Nummer;
			lvi.SubItems[chIntervall.Index].Text = Kategorie.QStintervall.Bezeichnung;
		}

		/// <summary>
		/// Opens the edit dialog for the first selected row. Only if the user confirms with OK and
		/// the dialog reports a change is the row refreshed and the category saved.
		/// </summary>
		private void lvQStKategorie_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (lvQStKategorie.SelectedItems.Count != 0)
			{
				QuellenSteuerschlüsselKategorie Kategorie = (QuellenSteuerschlüsselKategorie)lvQStKategorie.SelectedItems[0].Tag;
				using (QuellenSteuerKategorienEditDialog dialog = new QuellenSteuerKategorienEditDialog(Kategorie, true))
				{
					if (dialog.ShowDialog(this) == DialogResult.OK && dialog.Veränderung)
					{
						UpdateListViewItemQStKategorie(lvQStKategorie.SelectedItems[0], Kategorie);
						Kategorie.Speichern();
					}
				}

			}
		}

		/// <summary>
		/// After confirmation, deletes the category first and removes its row only if Löschen does
		/// not throw. A failure leaves the row in place and shows the exception message.
		/// </summary>
		private void lvQStKategorie_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (lvQStKategorie.SelectedItems.Count != 0)
			{
				if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass Sie die Quellensteuerkategorie löschen wollen?"), Sprachtools.S_Achtung, MessageBoxButtons.OKCancel) == DialogResult.OK)
				{
					QuellenSteuerschlüsselKategorie Kategorie = (QuellenSteuerschlüsselKategorie)lvQStKategorie.SelectedItems[0].Tag;
					try
					{
						Kategorie.Löschen();
						lvQStKategorie.FindByTag(Kategorie).Remove();
					}
					catch (Exception exception)
					{
						MessageBox.Show(this, exception.Message, Sprachtools.Translate("Löschen fehlgeschlagen"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
			}
		}



		private void QuellenSteuerKategorienDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing with OK is cancelled when any control fails validation; other results close
			// without validation.
			if (DialogResult == DialogResult.OK && !ValidateAllControls(this))
			{
				e.Cancel = true;
			}
			else
			{
				if (lvQStKategorie.SelectedItems.Count > 0)
				{
					// Recorded for any result that closes the form, including cancel.
					AktKategorie = (QuellenSteuerschlüsselKategorie)lvQStKategorie.SelectedItems[0].Tag;
				}

				base.OnClosing(e);
			}
		}


		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on explicit disposal.
			if (disposing && components != null)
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
            this.lvQStKategorie = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chOrt = new System.Windows.Forms.ColumnHeader();
            this.chDienstleistung = new System.Windows.Forms.ColumnHeader();
            this.chQStNummer = new System.Windows.Forms.ColumnHeader();
            this.chSteuersatz = new System.Windows.Forms.ColumnHeader();
            this.chIntervall = new System.Windows.Forms.ColumnHeader();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buAbbrechen.Location = new System.Drawing.Point(604, 6);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buOK.Location = new System.Drawing.Point(516, 6);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 364);
            this.buttonPanel.Size = new System.Drawing.Size(718, 40);
            // 
            // lvQStKategorie
            // 
            this.lvQStKategorie.AllowColumnReorder = true;
            this.lvQStKategorie.AllowNew = false;
            this.lvQStKategorie.BackColor = System.Drawing.SystemColors.Window;
            this.lvQStKategorie.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chOrt,
            this.chDienstleistung,
            this.chQStNummer,
            this.chSteuersatz,
            this.chIntervall});
            this.lvQStKategorie.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvQStKategorie.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvQStKategorie.FullRowSelect = true;
            this.lvQStKategorie.GridLines = true;
            this.lvQStKategorie.HideSelection = false;
            this.lvQStKategorie.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvQStKategorie.Location = new System.Drawing.Point(0, 0);
            this.lvQStKategorie.Name = "lvQStKategorie";
            this.lvQStKategorie.Protected = false;
            this.lvQStKategorie.Size = new System.Drawing.Size(718, 364);
            this.lvQStKategorie.SpalteAnpassen = true;
            this.lvQStKategorie.SpaltenGeschützt = new int[0];
            this.lvQStKategorie.TabIndex = 501;
            this.lvQStKategorie.UseCompatibleStateImageBehavior = false;
            this.lvQStKategorie.View = System.Windows.Forms.View.Details;
            this.lvQStKategorie.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvQStKategorie_ItemLöschen);
            this.lvQStKategorie.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvQStKategorie_ItemBearbeiten);
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr.";
            this.chNummer.Width = 138;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 177;
            // 
            // chOrt
            // 
            this.chOrt.Text = "Ort";
            this.chOrt.Width = 158;
            // 
            // chDienstleistung
            // 
            this.chDienstleistung.Text = "Dienstleistung";
            // 
            // chQStNummer
            // 
            this.chQStNummer.Text = "QSt. Nr.";
            // 
            // chSteuersatz
            // 
            this.chSteuersatz.Text = "Steuersatz";
            // 
            // chIntervall
            // 
            this.chIntervall.Text = "Intervall";
            // 
            // QuellenSteuerKategorienDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(718, 404);
            this.Controls.Add(this.lvQStKategorie);
            this.Name = "QuellenSteuerKategorienDialog";
            this.Text = "Quellensteuerkategorien";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.QuellenSteuerKategorienDialog_FormClosing);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.lvQStKategorie, 0);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        #endregion
    }
}
