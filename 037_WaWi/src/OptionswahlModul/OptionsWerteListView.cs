/*
 * Shows the values of one GlobaleOption in an editable list and lets the user add, edit and delete
 * them. Load fills the list with one row per GlobalerWert and stores that object in the row's Tag.
 * UpdateListViewItem rebuilds the row's columns from the Tag. The add, edit and delete events
 * either open an OptionsWertDialog or ask for confirmation, then update the row or call Delete on
 * the value object. Until Load is called, and again after Empty, globaleOption is null, so adding
 * and editing do nothing.
 */
#region Usings

using WindowsControlLibrary.BaseControls;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

#endregion

namespace OptionswahlModul
{
	[DesignerCategory("Form")]
	public class OptionsWerteListView : EditableListView, IEmptyableControl
	{
		#region Designer

		private IContainer components;
		private ColumnHeader chNummer;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chKürzel;
		private ColumnHeader chPL1;
		private ColumnHeader chPL2;
		private ColumnHeader chPL3;
		private ColumnHeader chPL4;
		private ColumnHeader chPL5;
		private ColumnHeader chPL6;
		private ImageList imageList;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsWerteListView));
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chKürzel = new System.Windows.Forms.ColumnHeader();
			this.chPL1 = new System.Windows.Forms.ColumnHeader();
			this.chPL2 = new System.Windows.Forms.ColumnHeader();
			this.chPL3 = new System.Windows.Forms.ColumnHeader();
			this.chPL4 = new System.Windows.Forms.ColumnHeader();
			this.chPL5 = new System.Windows.Forms.ColumnHeader();
			this.chPL6 = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nummer";
			this.chNummer.Width = 80;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 80;
			// 
			// chKürzel
			// 
			this.chKürzel.Text = "Kürzel";
			// 
			// chPL1
			// 
			this.chPL1.Text = "PL 1";
			this.chPL1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// chPL2
			// 
			this.chPL2.Text = "PL 2";
			this.chPL2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// chPL3
			// 
			this.chPL3.Text = "PL 3";
			this.chPL3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// chPL4
			// 
			this.chPL4.Text = "PL 4";
			this.chPL4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// chPL5
			// 
			this.chPL5.Text = "PL 5";
			this.chPL5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// chPL6
			// 
			this.chPL6.Text = "PL 6";
			this.chPL6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			// 
			// OptionsWerteListView
			// 
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chKürzel,
            this.chPL1,
            this.chPL2,
            this.chPL3,
            this.chPL4,
            this.chPL5,
            this.chPL6});
			this.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.OptionsWerteListView_ItemLöschen);
			this.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.OptionsWerteListView_ItemHinzufügen);
			this.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.OptionsWerteListView_ItemBearbeiten);
			this.ResumeLayout(false);

		}
		#endregion

		private GlobaleOption globaleOption;
		private bool bilderAnzeigen;

		public OptionsWerteListView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Empty runs before globaleOption is assigned because Empty resets that field to null.
		/// Image index 0 is the resource image kept by Empty, used for the placeholder row for new
		/// entries.
		/// </summary>
		public void Load(GlobaleOption globOp, bool bilderAnzeigen)
		{
			this.bilderAnzeigen = bilderAnzeigen;

			if (bilderAnzeigen == true)
			{
				SmallImageList = imageList;
				NeuItem.ImageIndex = 0;
			}
			else
			{
				NeuItem.ImageIndex = -1;
				SmallImageList = new ImageList(components);
				SmallImageList.ImageSize = new Size(1, 1);
				SmallImageList = null;
			}

			Empty();
			globaleOption = globOp;
			System.Collections.ArrayList itemList = new ArrayList();
			foreach (GlobalerWert globalerWert in globaleOption.OptionsWerte)
			{
				// The row gets one empty string per column so UpdateListViewItem can address every
				// SubItems slot by column index.
				System.Windows.Forms.ListViewItem newListViewItem = new System.Windows.Forms.ListViewItem(new string[Columns.Count]);
				newListViewItem.Tag = globalerWert;
				UpdateListViewItem(newListViewItem);
				itemList.Add(newListViewItem);
			}
			System.Windows.Forms.ListViewItem[] items = (ListViewItem[])itemList.ToArray(typeof(System.Windows.Forms.ListViewItem));
			BeginUpdate();
			Items.AddRange(items);
			EndUpdate();
		}

		/// <summary>
		/// Fills each cell from the GlobalerWert in the row's Tag, so the row must already carry
		/// its Tag. Preisliste needs at least six entries, one for each of columns PL 1 to PL 6.
		/// Each price is followed by " %" when IsProzent is set, otherwise " €". For example, a
		/// percent value whose formatted price is "5" shows as "5 %".
		/// </summary>
		private void UpdateListViewItem(System.Windows.Forms.ListViewItem lvi)
		{
			GlobalerWert globWert = (GlobalerWert)lvi.Tag;
			lvi.SubItems[chNummer.Index].Text = globWert.Nummer.Nummer;
			lvi.SubItems[chBezeichnung.Index].Text = globWert.Bezeichnung;
			lvi.SubItems[chKürzel.Index].Text = globWert.AddOn;
			String einheit = (globWert.IsProzent) ? " %" : " €";
			lvi.SubItems[chPL1.Index].Text = Sprachtools.Translate("{0}{1}", Fenvito.Format.NKSMinAnzeige(globWert.Preisliste[0]), einheit);
			lvi.SubItems[chPL2.Index].Text = Sprachtools.Translate("{0}{1}", Fenvito.Format.NKSMinAnzeige(globWert.Preisliste[1]), einheit);
			lvi.SubItems[chPL3.Index].Text = Sprachtools.Translate("{0}{1}", Fenvito.Format.NKSMinAnzeige(globWert.Preisliste[2]), einheit);
			lvi.SubItems[chPL4.Index].Text = Sprachtools.Translate("{0}{1}", Fenvito.Format.NKSMinAnzeige(globWert.Preisliste[3]), einheit);
			lvi.SubItems[chPL5.Index].Text = Sprachtools.Translate("{0}{1}", Fenvito.Format.NKSMinAnzeige(globWert.Preisliste[4]), einheit);
			lvi.SubItems[chPL6.Index].Text = Sprachtools.Translate("{0}{1}", Fenvito.Format.NKSMinAnzeige(globWert.Preisliste[5]), einheit);

			if (this.bilderAnzeigen)
			{
				// Each call appends another image, so the image list grows with every update until
				// Empty trims it back to the first image.
				lvi.ImageIndex = imageList.Images.Add(globWert.Image, globWert.TransparentColor);
			}
		}

		private void OptionsWerteListView_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (globaleOption == null)
			{
				return;
			}

			if (SelectedItems.Count == 0)
			{
				return;
			}

			// Only the first selected row is edited. The row is redrawn only when the dialog
			// returns OK.
			GlobalerWert globWert = (GlobalerWert)SelectedItems[0].Tag;
			OptionsWertDialog dlg = new OptionsWertDialog(globWert);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				UpdateListViewItem(SelectedItems[0]);
			}
		}

		private void OptionsWerteListView_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (globaleOption == null)
			{
				return;
			}

			// The value is created before the dialog opens, so a cancelled dialog must call Delete
			// on it, and no row is added.
			GlobalerWert globWert = new GlobalerWert(User.Current, globaleOption);
			OptionsWertDialog dlg = new OptionsWertDialog(globWert);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				System.Windows.Forms.ListViewItem newListViewItem = new System.Windows.Forms.ListViewItem(new string[Columns.Count]);
				newListViewItem.Tag = globWert;
				UpdateListViewItem(newListViewItem);

				Items.Add(newListViewItem);
			}
			else
			{
				// War nix, also wieder weg damit
				globWert.Delete();
			}
		}

		private void OptionsWerteListView_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (SelectedItems.Count == 0)
			{
				return;
			}

			System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Möchten Sie den Optionswert wirklich löschen?"), Sprachtools.Translate("Frage"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
			if (result == DialogResult.Yes)
			{
				// Only the first selected row is deleted, even when several rows are selected.
				GlobalerWert globWert = (GlobalerWert)SelectedItems[0].Tag;
				globWert.Delete();
				Items.Remove(SelectedItems[0]);
			}
		}

		#region IEmptyableControl Members

		public new void Empty()
		{
			base.Empty();
			// The first image is kept because the placeholder row refers to index 0. All per-row
			// images added after it are discarded.
			Image img = imageList.Images[0];
			imageList.Images.Clear();
			imageList.Images.Add(img);
			globaleOption = null;
		}

		#endregion
	}
}
