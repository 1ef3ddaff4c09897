/*
 * Dialog listing every Einheitenumrechnung whose ID LadeIDList returns, where rows can be added,
 * edited, deleted and chosen. Each ListViewItem carries its object in Tag. UpdateListViewItem
 * fills the columns from that object, so loading, adding and editing all render rows the same way.
 * Edits and new records are saved right after their dialog returns OK. OK stays enabled only while
 * a real row is selected, and that row's object is exposed through Einheitum.
 */
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WaWi.Artikel;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;


namespace WaWi.Artikel.Artikelstamm
{
	/// <summary>
	/// Formular Einheitenumrechnungsliste
	/// Liste für Einheitenumrechnung Objekte
	/// Zur Ansicht, Bearbeitung und Auswahl von Einheitenumrechnung Objekten
	/// </summary>
	public class VorschlagForm : WindowsControlLibrary.Base.ZephirDialog
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Die zugrunde liegende Datenbankverbindung
		/// </summary>
		private DB_Connection dbConn;
		private WindowsControlLibrary.Benutzerverwaltung.User user;
		private WindowsControlLibrary.SpecialControls.EditableListView lvEinheiten;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chEKPreisPro;
		private System.Windows.Forms.ColumnHeader chEinheitEK;
		private System.Windows.Forms.ColumnHeader chVKPreisPro;
		private System.Windows.Forms.ColumnHeader chEinheitVK;
		private System.Windows.Forms.ColumnHeader chFaktor;
	
		/// <summary>
		/// Set only in lvEinheiten_SelectedIndexChanged, while OK is enabled. It stays null until a
		/// valid row is selected and is not cleared when the selection later becomes invalid.
		/// </summary>
		public Einheitenumrechnung Einheitum;

		/// <summary>
		/// Konstruktor der Klasse
		/// </summary>
		public VorschlagForm(User User)
		{
			this.user = User;
			// The connection is taken before InitializeComponent, and the early return below
			// leaves the list empty and the OK state unset.
			this.dbConn = this.user.Datenbankverbindung;

			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			//Vom Hintergrundprozess aufgerufen?
			if (User.Current == null)
				return;

			//Liste neu einlesen
			this.ListLaden();

			//Button OK anhand Grundzustand update
			lvEinheiten_SelectedIndexChanged(this, EventArgs.Empty);

		}

		/// <summary>
		/// Bereinigt alle verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form-Designeranalyse generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Codeinhalt der Methode darf nicht mit dem Code-Editor modifiziert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvEinheiten = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chEKPreisPro = new System.Windows.Forms.ColumnHeader();
			this.chEinheitEK = new System.Windows.Forms.ColumnHeader();
			this.chVKPreisPro = new System.Windows.Forms.ColumnHeader();
			this.chEinheitVK = new System.Windows.Forms.ColumnHeader();
			this.chFaktor = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvEinheiten
			// 
			this.lvEinheiten.AllowColumnReorder = true;
			this.lvEinheiten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lvEinheiten.BackColor = System.Drawing.SystemColors.Window;
			this.lvEinheiten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.chBezeichnung,
																						  this.chEKPreisPro,
																						  this.chEinheitEK,
																						  this.chVKPreisPro,
																						  this.chEinheitVK,
																						  this.chFaktor});
			this.lvEinheiten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvEinheiten.FullRowSelect = true;
			this.lvEinheiten.GridLines = true;
			this.lvEinheiten.HideSelection = false;
			this.lvEinheiten.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.ItemBearbeitenEvent;
			this.lvEinheiten.Location = new System.Drawing.Point(0, 8);
			this.lvEinheiten.MultiSelect = true;
			this.lvEinheiten.Name = "lvEinheiten";
			this.lvEinheiten.Protected = false;
			this.lvEinheiten.Size = new System.Drawing.Size(664, 248);
			this.lvEinheiten.TabIndex = 4;
			this.lvEinheiten.UseCompatibleStateImageBehavior = false;
			this.lvEinheiten.View = System.Windows.Forms.View.Details;
			this.lvEinheiten.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvEinheiten_ItemLöschen);
			this.lvEinheiten.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvEinheiten_ItemHinzufügen);
			this.lvEinheiten.SelectedIndexChanged += new System.EventHandler(this.lvEinheiten_SelectedIndexChanged);
			this.lvEinheiten.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvEinheiten_ItemBearbeiten);
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 169;
			// 
			// chEKPreisPro
			// 
			this.chEKPreisPro.Text = "EK-Preis pro";
			this.chEKPreisPro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chEKPreisPro.Width = 82;
			// 
			// chEinheitEK
			// 
			this.chEinheitEK.Text = "Einheit EK";
			this.chEinheitEK.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chEinheitEK.Width = 69;
			// 
			// chVKPreisPro
			// 
			this.chVKPreisPro.Text = "VK-Preis pro";
			this.chVKPreisPro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chVKPreisPro.Width = 81;
			// 
			// chEinheitVK
			// 
			this.chEinheitVK.Text = "Einheit VK";
			this.chEinheitVK.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chEinheitVK.Width = 69;
			// 
			// chFaktor
			// 
			this.chFaktor.Text = "Faktor EK-Einheit zu VK-Einheit";
			this.chFaktor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chFaktor.Width = 188;
			// 
			// VorschlagForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(662, 298);
			this.Controls.Add(this.lvEinheiten);
			this.Name = "VorschlagForm";
			this.Text = "Einheitendefinitionen";
			this.Controls.SetChildIndex(this.lvEinheiten, 0);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Baut ein neues Listviewitem das die Einheitendefinitionen definiert.
		/// </summary>
		/// <param name="Umrechnung">Einheitenumrechnung-Objekt</param>
		private ListViewItem InsertListViewItem(Einheitenumrechnung Umrechnung)
		{

			// One empty string per column creates a subitem for each column, so UpdateListViewItem
			// can index by the column's Index.
			ListViewItem theItem = new ListViewItem(new string[lvEinheiten.Columns.Count]);
			theItem.Tag = Umrechnung;

			UpdateListViewItem(theItem);

			lvEinheiten.Items.Add(theItem);

			return theItem;

		}
		/// <summary>
		/// Lädt und aktualisiert die Liste
		/// </summary>
		private void ListLaden()
		{
			// Clearing first keeps repeated loads from duplicating rows.
			lvEinheiten.Empty();

			foreach (int theID in Einheitenumrechnung.LadeIDList(user))
			{
				//Einheitenumrechnung neu aufbauen.
				Einheitenumrechnung thevs = new Einheitenumrechnung(user, theID);

				//ListViewEintrag erstellen.
				ListViewItem lvi = new ListViewItem(new string[lvEinheiten.Columns.Count]);
				lvi.Tag = thevs;

				//Spalten updaten
				UpdateListViewItem(lvi);
				//Neuen Eintrag der Liste hinzufügen
				lvEinheiten.Items.Add(lvi);

			}
		}
		/// <summary>
		/// Aktualisiert die ListViewItem-Objekte
		/// </summary>
		/// <param name="Lvi">Das zu aktualisierende Objekt</param>
		private void UpdateListViewItem(ListViewItem Lvi)
		{
			// Tag must hold an Einheitenumrechnung, or this cast throws.
			Einheitenumrechnung theObj = (Einheitenumrechnung) Lvi.Tag;
			Lvi.SubItems[chBezeichnung.Index].Text = theObj.Bez;
			Lvi.SubItems[chEKPreisPro.Index].Text = theObj.MengeEK.ToString();
			Lvi.SubItems[chEinheitEK.Index].Text = theObj.EinheitEK.Bezeichnung;
			Lvi.SubItems[chVKPreisPro.Index].Text = theObj.MengeVK.ToString();
			Lvi.SubItems[chEinheitVK.Index].Text = theObj.EinheitVK.Bezeichnung;
			Lvi.SubItems[chFaktor.Index].Text = theObj.FaktorEkZuLagerZurAnzeige.ToString();
		}
		/// <summary>
		/// Works on the first selected row even though MultiSelect is on. The dialog edits the
		/// object in place, so the row is refreshed from it before saving.
		/// </summary>
		private void lvEinheiten_ItemBearbeiten(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			if (lvEinheiten.SelectedItems.Count == 0)
				return;

			Einheitenumrechnung Umrechnung = (Einheitenumrechnung) this.lvEinheiten.SelectedItems[0].Tag;

			using (EinheitenUmrechnungDlg dlg = new EinheitenUmrechnungDlg(Umrechnung))
			{

				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					UpdateListViewItem(lvEinheiten.SelectedItems[0]);
					Umrechnung.Save();
				}
			}
		}

		private void lvEinheiten_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			// The new object exists before the dialog opens. Cancelling calls Delete on it, while
			// OK adds a row and then saves it.
			Einheitenumrechnung umrechnung = new Einheitenumrechnung(User.Current);

			using (EinheitenUmrechnungDlg dlg = new EinheitenUmrechnungDlg(umrechnung))
			{

				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					this.InsertListViewItem(umrechnung);
					umrechnung.Save();
				}
				else
					umrechnung.Delete();
			}
		}

		/// <summary>
		/// Deletes only the first selected row, after confirmation, then removes the row found by
		/// its Tag.
		/// </summary>
		private void lvEinheiten_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			if (lvEinheiten.SelectedItems.Count == 0)
				return;

			if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass Sie dieses Einheitenumrechnung löschen wollen?"), Sprachtools.S_Achtung, MessageBoxButtons.OKCancel) != DialogResult.OK)
				return;

			Einheitenumrechnung umrechnung = (Einheitenumrechnung) this.lvEinheiten.SelectedItems[0].Tag;
			umrechnung.Delete();
			lvEinheiten.FindByTag(umrechnung).Remove();
		}


		private void lvEinheiten_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The count check short-circuits, so SelectedItems[0] is read only when something is
			// selected. Selecting the list's NeuItem also keeps OK disabled.
			OkButton.Enabled = this.lvEinheiten.SelectedIndices.Count != 0 && this.lvEinheiten.SelectedItems[0] != lvEinheiten.NeuItem;
			if (OkButton.Enabled)
				this.Einheitum = (Einheitenumrechnung) lvEinheiten.SelectedItems[0].Tag;

		}
	}
}
