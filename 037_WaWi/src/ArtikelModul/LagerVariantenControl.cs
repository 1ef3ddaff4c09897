/*
 * Lists the storage assignments of one article in an editable list view, each row's Tag holding
 * its LagerVariante. LagerVariantenLaden must run first: it stores the article that new
 * assignments are created for, adds one row per assignment and fills the cells through
 * UpdateLagerVariantenItem. The add, edit and delete handlers open dialogs, persist through
 * RahmendatenSpeichern or Delete, refresh rows and raise ContentChanged so the host can react.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using Fenvito;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul
{
	public class LagerVariantenControl : WindowsControlLibrary.Base.ZephirUserControl, IContentchangeableControl, IProtectableControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;
		private WindowsControlLibrary.SpecialControls.EditableListView lvLagerverwaltung;
		private System.Windows.Forms.ColumnHeader chLagerort;
		private System.Windows.Forms.ColumnHeader chMinBestand;
		private System.Windows.Forms.ColumnHeader chNormBestand;
		private System.Windows.Forms.ColumnHeader chMaxBestand;
		private System.Windows.Forms.ColumnHeader chBestand;
		private System.Windows.Forms.ColumnHeader chBestellt;
		private ColumnHeader chInProduktion;
		private ColumnHeader chVerfügt;
		private System.Windows.Forms.ColumnHeader chReserviert;
		/// <summary>
		/// Disposing components also disposes imageList1, which the designer creates inside that
		/// container.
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
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LagerVariantenControl));
			this.components = new System.ComponentModel.Container();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.lvLagerverwaltung = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chLagerort = new System.Windows.Forms.ColumnHeader();
			this.chMinBestand = new System.Windows.Forms.ColumnHeader();
			this.chNormBestand = new System.Windows.Forms.ColumnHeader();
			this.chMaxBestand = new System.Windows.Forms.ColumnHeader();
			this.chBestand = new System.Windows.Forms.ColumnHeader();
			this.chBestellt = new System.Windows.Forms.ColumnHeader();
			this.chInProduktion = new System.Windows.Forms.ColumnHeader();
			this.chInProduktionEing = new System.Windows.Forms.ColumnHeader();
			this.chVerfügt = new System.Windows.Forms.ColumnHeader();
			this.chReserviert = new System.Windows.Forms.ColumnHeader();
			this.chRetureEK = new System.Windows.Forms.ColumnHeader();
			this.chRetureVK = new System.Windows.Forms.ColumnHeader();
			this.chBemerkung = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "Standard Mini.gif");
			this.imageList1.Images.SetKeyName(1, "Gesperrt Mini.gif");
			// 
			// lvLagerverwaltung
			// 
			this.lvLagerverwaltung.AllowColumnReorder = true;
			this.lvLagerverwaltung.BackColor = System.Drawing.SystemColors.Window;
			this.lvLagerverwaltung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLagerort,
            this.chMinBestand,
            this.chNormBestand,
            this.chMaxBestand,
            this.chBestand,
            this.chBestellt,
            this.chInProduktion,
            this.chInProduktionEing,
            this.chVerfügt,
            this.chReserviert,
            this.chRetureEK,
            this.chRetureVK,
            this.chBemerkung});
			this.lvLagerverwaltung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvLagerverwaltung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvLagerverwaltung.FullRowSelect = true;
			this.lvLagerverwaltung.GridLines = true;
			this.lvLagerverwaltung.HideSelection = false;
			this.lvLagerverwaltung.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
			this.lvLagerverwaltung.Location = new System.Drawing.Point(0, 0);
			this.lvLagerverwaltung.Name = "lvLagerverwaltung";
			this.lvLagerverwaltung.Protected = false;
			this.lvLagerverwaltung.Size = new System.Drawing.Size(696, 232);
			this.lvLagerverwaltung.SmallImageList = this.imageList1;
			this.lvLagerverwaltung.TabIndex = 1;
			this.lvLagerverwaltung.UseCompatibleStateImageBehavior = false;
			this.lvLagerverwaltung.View = System.Windows.Forms.View.Details;
			this.lvLagerverwaltung.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvLagerverwaltung_ItemLöschen);
			this.lvLagerverwaltung.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvLagerverwaltung_ItemHinzufügen);
			this.lvLagerverwaltung.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvLagerverwaltung_ItemBearbeiten);
			// 
			// chLagerort
			// 
			this.chLagerort.Text = "Lager";
			this.chLagerort.Width = 100;
			// 
			// chMinBestand
			// 
			this.chMinBestand.Text = "Min";
			this.chMinBestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chNormBestand
			// 
			this.chNormBestand.Text = "Norm";
			this.chNormBestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chMaxBestand
			// 
			this.chMaxBestand.Text = "Max";
			this.chMaxBestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chBestand
			// 
			this.chBestand.Text = "Bestand";
			this.chBestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chBestellt
			// 
			this.chBestellt.Text = "Bestellt";
			this.chBestellt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chInProduktion
			// 
			this.chInProduktion.Text = "In Produktion";
			this.chInProduktion.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chInProduktion.Width = 85;
			// 
			// chInProduktionEing
			// 
			this.chInProduktionEing.Text = "In Prod. (nur eingest.)";
			this.chInProduktionEing.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chInProduktionEing.Width = 85;
			// 
			// chVerfügt
			// 
			this.chVerfügt.Text = "Verfügt";
			this.chVerfügt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chVerfügt.Width = 52;
			// 
			// chReserviert
			// 
			this.chReserviert.Text = "Reserviert";
			this.chReserviert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chReserviert.Width = 69;
			// 
			// chRetureEK
			// 
			this.chRetureEK.Text = "Reture EK";
			this.chRetureEK.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chRetureVK
			// 
			this.chRetureVK.Text = "Reture VK";
			this.chRetureVK.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chBemerkung
			// 
			this.chBemerkung.Text = "Bemerkung";
			this.chBemerkung.Width = 160;
			// 
			// LagerVariantenControl
			// 
			this.Controls.Add(this.lvLagerverwaltung);
			this.Name = "LagerVariantenControl";
			this.Size = new System.Drawing.Size(696, 232);
			this.ResumeLayout(false);

		}
		#region IContentchangeableControl Members
		public event EventHandler ContentChanged;
		/// <summary>
		/// Raised after a completed add, edit or delete, including a cancelled add and a delete
		/// that failed with a notification.
		/// </summary>
		private void OnContentChanged()
		{
			if (ContentChanged != null)
				ContentChanged(this, EventArgs.Empty);
		}
		#endregion

		#region Eigenschaften
		private bool isProtected;
		/// <summary>
		/// Forwards the flag to the list view, so one setter locks both this control and its
		/// editing.
		/// </summary>
		public bool Protected
		{
			get { return isProtected; }
			set
			{
				isProtected = value;
				lvLagerverwaltung.Protected = value;
			}
		}

		public WindowsControlLibrary.SpecialControls.EditableListView LagerVerwaltung
		{
			get
			{
				return lvLagerverwaltung;
			}
		}
		#endregion
		private Artikel variante;
		private ZephirEinrichtung einr;
		private bool showProduktionsInfo;
		/// <summary>
		/// Reloads the row's entry by article and ID to edit current values; if that reload throws,
		/// the old Tag object is edited instead.
		/// </summary>
		private void lvLagerverwaltung_ItemBearbeiten(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			LagerVariante lv = (LagerVariante)e.Item.Tag;
			try
			{
				lv = new LagerVariante(lv.Artikel, lv.ID);
				e.Item.Tag = lv;
			}
			catch { }
			// Only this dialog gets the sales unit; the add dialog is built without it.
			using (LagerVariantenDlg d = new LagerVariantenDlg(lv, vkpEinheit))
			{
				if (d.ShowDialog() == DialogResult.OK)
				{
					// Infos holen in Liste aktualisiern

					foreach (ListViewItem lvi in lvLagerverwaltung.Items)
					{
						if (lvi.Tag != null)
						{
							UpdateLagerVariantenItem(lvi);
						}
					}

					// Framework data is saved only after the dialog returns OK; on cancel nothing
					// is written and no event is raised.
					lv.RahmendatenSpeichern();
					OnContentChanged();
				}
			}
		}





		/// <summary>
		/// Uses the variante field, so LagerVariantenLaden must have run before a row can be added.
		/// </summary>
		private void lvLagerverwaltung_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			// Lagerauswahl öffnen.
			using (LagerFormular lf = new LagerFormular(true))
			
			if (lf.ShowDialog() == DialogResult.OK && lf.GewählterLagerBereich != null)
			{
				LagerBereich bereich = lf.GewählterLagerBereich;

				// Auxiliary storage areas are refused, except those of type Kundenbeistelllager.
				if (LagerBereich.IstHilfslager(bereich) && bereich.LagerTyp != LagerTyp.Kundenbeistelllager)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Diese Hilfslager dürfen nicht verwendet werden!"));
					return;
				}

				// tragen das gewählte Lager ein.
				// Hierfür erzeugen wir zunächst einen neuen Lagereintrag
				LagerVariante lvarie = new LagerVariante(variante, lf.GewählterLagerPlatz);

				// wenn Lager bereits enthalten dann Fehlermeldung

				if (!lvarie.IsNew)
				{
					// An entry that is not new means this place is already assigned to the
					// article, so nothing is saved and ContentChanged is not raised.
					ZephirEvents.Notification(Sprachtools.Translate("Dieses Lager wurde diesem Artikel bereits zugeordnet."));
					return;
				}
				// dann erst kommt der Dialog
				using (LagerVariantenDlg d = new LagerVariantenDlg(lvarie))

				if (d.ShowDialog() == DialogResult.OK)
				{
					// wenn der Dialog mit O.K. beendet wird, dann wird der Eintrag ergänzt.
					LagerVarianteItemEinfügen(lvarie, false);
					// ausserdem wird der Tabellenstand gesichert
					lvarie.RahmendatenSpeichern();
				}
				else
				{
					// bei Abbruch wird der Eintrag sofort wieder gelöscht
					lvarie.Delete();
				}
				// Raised after both OK and cancel, because the cancel branch deleted the entry
				// created above.
				OnContentChanged();
			}
		}

		/// <summary>
		/// Rows without a Tag are left in place; a ZephirIllegalOperationException becomes a
		/// notification and keeps the row.
		/// </summary>
		private void lvLagerverwaltung_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			if (MessageBox.Show(Sprachtools.Translate("Wollen Sie die Lagerführung dieses Artikels für das angegebene Lager wirklich löschen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				try
				{
					if (e.Item.Tag != null)
					{
						LagerVariante lv = (LagerVariante)e.Item.Tag;
						// Delete runs before the row is removed, so a failed delete leaves the row
						// visible.
						lv.Delete();
						lvLagerverwaltung.Items.Remove(e.Item);
					}
				}
				catch (DatabaseLibrary.Base.ZephirIllegalOperationException ex)
				{
					ZephirEvents.Notification(ex);
				}
				OnContentChanged();
			}
		}

		/// <summary>
		/// Handed to the edit dialog; empty until VKPEinheit is set.
		/// </summary>
		private string vkpEinheit = "";
		/// <summary>The storage control sets it back before it loads another article's assignments.</summary>
		public bool isLoaded;
		/// <summary>
		/// One value type per column, indexed by column position, given to the list view in the
		/// constructor.
		/// </summary>
		private ZephirColumnTypes[] types;

		public LagerVariantenControl()
		{			
			InitializeComponent();
			einr = ZephirEinrichtung.GetEinrichtung();
			// The array is sized by the column count, 13 here, so each column Index is a valid
			// slot.
			types = new ZephirColumnTypes[lvLagerverwaltung.Columns.Count];
			types[this.chBemerkung.Index] = ZephirColumnTypes.String;
			types[this.chBestand.Index] = ZephirColumnTypes.Decimal;
			types[this.chBestellt.Index] = ZephirColumnTypes.Decimal;
			types[this.chInProduktion.Index] = ZephirColumnTypes.Decimal;
			types[this.chInProduktionEing.Index] = ZephirColumnTypes.Decimal;
			types[this.chLagerort.Index] = ZephirColumnTypes.String;
			types[this.chMaxBestand.Index] = ZephirColumnTypes.Decimal;
			types[this.chMinBestand.Index] = ZephirColumnTypes.Decimal;
			types[this.chNormBestand.Index] = ZephirColumnTypes.Decimal;
			types[this.chReserviert.Index] = ZephirColumnTypes.Decimal;
			types[this.chRetureEK.Index] = ZephirColumnTypes.Decimal;
			types[this.chRetureVK.Index] = ZephirColumnTypes.Decimal;
			types[this.chVerfügt.Index] = ZephirColumnTypes.Decimal;
			this.lvLagerverwaltung.SetColumnTypes(types);
		}

		/// <summary>
		/// Rows are added in optimised form first, then shown, and only then have their cells
		/// filled; BeginUpdate and EndUpdate bracket all of it.
		/// </summary>
		public void LagerVariantenLaden(Artikel variante)
		{
			this.variante = variante;
			lvLagerverwaltung.Empty();
			lvLagerverwaltung.BeginUpdate();
			foreach (LagerVariante lv in variante.LagerVarianten)
			{
				LagerVarianteItemEinfügen(lv, true);
			}

			lvLagerverwaltung.Items.ShowAddedListViewItems();
			foreach (ListViewItem lvi in lvLagerverwaltung.Items)
			{
				if (lvi.Tag != null)
				{			
					UpdateLagerVariantenItem(lvi);			
				}
			}
			// If no saved sort column can be loaded over the current user's database connection,
			// the default sort applies.
			if (! lvLagerverwaltung.Load_CustomSortColumn(Benutzerverwaltung.User.Current.Datenbankverbindung, true))        
				lvLagerverwaltung.SortBy();
			lvLagerverwaltung.EndUpdate();
		}

		/// <summary>
		/// With optimiert true, showing the row and filling its cells is left to the caller, as
		/// LagerVariantenLaden does; otherwise the row is added and all rows refreshed at once.
		/// </summary>
		private void LagerVarianteItemEinfügen(LagerVariante lagerVariante, bool optimiert)
		{
			// One empty string per column makes sure every SubItems index used by
			// UpdateLagerVariantenItem exists.
			ListViewItem lviArt = new ListViewItem(new string[lvLagerverwaltung.Columns.Count]);
			lviArt.Tag = lagerVariante;
			if (optimiert)
			{
				lvLagerverwaltung.Items.AddOptimiert(lviArt);
			}
			else
			{
				lvLagerverwaltung.Items.Add(lviArt);
				foreach (ListViewItem lvi in lvLagerverwaltung.Items)
				{
					if (lvi.Tag != null)
					{
						UpdateLagerVariantenItem(lvi);
					}
				}
			}
		}

		/// <summary>
		/// Writes every column from the LagerVariante in the row's Tag, with quantities formatted
		/// by Format.NKSMinAnzeige.
		/// </summary>
		private void UpdateLagerVariantenItem(ListViewItem lvi)
		{
			LagerVariante lva = (LagerVariante)lvi.Tag;
			lvi.SubItems[chLagerort.Index].Text = lva.LagerPlatz.FullName;
			lvi.SubItems[chMinBestand.Index].Text = Format.NKSMinAnzeige(lva.Min);
			lvi.SubItems[chMaxBestand.Index].Text = Format.NKSMinAnzeige(lva.Max);
			lvi.SubItems[chNormBestand.Index].Text = Format.NKSMinAnzeige(lva.Norm);
			lvi.SubItems[chBestellt.Index].Text = Format.NKSMinAnzeige(lva.Bestellt);
			lvi.SubItems[chBestand.Index].Text = Format.NKSMinAnzeige(lva.Bestand);
			lvi.SubItems[chVerfügt.Index].Text = Format.NKSMinAnzeige(lva.Verfügt);
			// ColumnHeader.Index is -1 while the header is not in the list view's columns, so
			// production cells are written only when those columns are present.
			if (chInProduktion.Index != -1)
				lvi.SubItems[chInProduktion.Index].Text = Format.NKSMinAnzeige(lva.InProduktionReal_LoadOnDemand);
			if (chInProduktionEing.Index != -1)
				lvi.SubItems[chInProduktionEing.Index].Text = Format.NKSMinAnzeige(lva.InProduktionRealNurEingesteuert_LoadOnDemand);
			lvi.SubItems[chReserviert.Index].Text = Format.NKSMinAnzeige(lva.Reserviert);
			lvi.SubItems[chRetureEK.Index].Text = Format.NKSMinAnzeige(lva.Rückgabe);
			lvi.SubItems[chRetureVK.Index].Text = Format.NKSMinAnzeige(lva.Rücknahme);
			lvi.SubItems[chBemerkung.Index].Text = lva.Bemerkung;
			// Locked wins over default: an entry that is both Gesperrt and IsDefault gets image 1,
			// one that is neither gets no image.
			if (lva.Gesperrt)
				lvi.ImageIndex = 1;
			else if (lva.IsDefault)
				lvi.ImageIndex = 0;
			else
				lvi.ImageIndex = -1;
		}



		/// <summary>
		/// Shows or hides both production columns together; without a current user the setter
		/// returns early and the flag keeps its old value.
		/// </summary>
		public bool ShowProduktionsInfo
		{
			get { return showProduktionsInfo; }
			set
			{
				if (Benutzerverwaltung.User.Current == null)
					return;
				showProduktionsInfo = value;
				if (value)
				{
					lvLagerverwaltung.ShowColumn(chInProduktion);
					lvLagerverwaltung.ShowColumn(chInProduktionEing);
				}
				else
				{
					lvLagerverwaltung.HideColumn(chInProduktion);
					lvLagerverwaltung.HideColumn(chInProduktionEing);
				}
			}
		}

		private System.Windows.Forms.ColumnHeader chRetureEK;
		private System.Windows.Forms.ColumnHeader chRetureVK;
		private System.Windows.Forms.ColumnHeader chBemerkung;
		private ColumnHeader chInProduktionEing;

		/// <summary>
		/// Read when a row is edited, not when one is added.
		/// </summary>
		public string VKPEinheit
		{
			get { return vkpEinheit; }
			set { vkpEinheit = value; }
		}
	}
}
