/*
 * Shows a BasisArtikel's article options as a two-level tree. Each option is a gray top-level
 * item, and its values are child items listing number, short code and six price-list surcharges.
 * Load builds the top-level items through NewTLVI, which fills the children via UpdateTLVI, and
 * each item's Tag holds the ArtikelOption2 or ArtikelOptionsWert2 it shows. The edit, add and
 * delete events open ArtikelOptionDialog or call the domain objects' Delete methods and then
 * adjust the tree. Load must run before adding or editing, because the dialogs receive the stored
 * basisartikel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;

namespace WaWi.Artikel.Optionen
{
    /// <summary>
	/// TreeListView zur Anzeige von ArtikelOptionen. Bietet die Möglichkeit zum Editieren von Artikeloptionen
    /// Setzt ein Object vom Typ BasisArtikel voraus
	/// </summary>
	[DesignerCategory("Form")]
	public class EditableOptionsTreeListView : EditableTreeListView
	{
		#region Membervariablen

		/// <summary>
		/// Set by Load and passed to every ArtikelOptionDialog opened from this control.
		/// </summary>
		private BasisArtikel basisartikel;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chKürzel;
		private System.Windows.Forms.ColumnHeader chPL1;
		private System.Windows.Forms.ColumnHeader chPL2;
		private System.Windows.Forms.ColumnHeader chPL3;
		private System.Windows.Forms.ColumnHeader chPL4;
		private System.Windows.Forms.ColumnHeader chPL5;
		private System.Windows.Forms.ColumnHeader chPL6;
		private System.Windows.Forms.ColumnHeader chObjekt;
		private System.Windows.Forms.ImageList imageList1;

		#endregion //Membervariablen

		#region Konstruktoren
		public EditableOptionsTreeListView()
		{
			this.InitializeComponent();
			// Without a logged-in user, as in the designer, construction stops after the designer
			// setup and user stays unset.
			if (User.Current == null) return;
			user = User.Current;
			this.NeuItem.ImageIndex = 0;
		}


		/// <summary>
		/// Die Funktion lädt die Artikeloptionen des übergebenen Basisartikels in die ListView. 
		/// </summary>
		/// <exception cref="ArgumentNullException">Wenn kein Basisartikel angegeben wird.</exception>
		public void Load(BasisArtikel BA)
		{
			if (BA == null) throw new ArgumentNullException(Sprachtools.Translate("ba"), Sprachtools.Translate("Es muss ein Basisartikel angegeben werden."));
			this.basisartikel = BA;
			// Existing items are cleared first, so repeated calls replace the tree; a base article
			// without options leaves it empty.
			this.Empty();
			if (BA.Optionen.Count == 0)
				return;

			// Items are collected first and added in one AddRange between BeginUpdate and
			// EndUpdate, so the control redraws once.
			TreeListViewItemCollection oC = new TreeListViewItemCollection();
			foreach (ArtikelOption2 o in BA.Optionen.Values)
			{
				oC.Add(NewTLVI(o));
			}
			this.BeginUpdate();
			this.Items.AddRange(oC);
			this.EndUpdate();
		}
		/// <summary>
		/// Die Funktion gibt ein neue TreeListViewItem für den Toplevel der TreeView zurück
		/// </summary>
		private TreeListViewItem NewTLVI(ArtikelOption2 AO)
		{	
			// One empty string per column lets every SubItems index, such as chObjekt.Index, be
			// assigned directly.
			TreeListViewItem Tlvi = new TreeListViewItem(new string[this.Columns.Count],false);
			Tlvi.SubItems[chObjekt.Index].Text = AO.Bezeichnung;			
			Tlvi.Tag = AO;
			// Image 1 marks options; image 0 is the new-item row set in the constructor.
			Tlvi.ImageIndex = 1;
			Tlvi.BackColor =  Color.LightGray;
			UpdateTLVI(Tlvi);
			return Tlvi;
		}
		private void UpdateTLVI(TreeListViewItem Tlvi)
		{
			bool einzelpreisenksvk = ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK;
			// Children are rebuilt from the option's current value list on each call, so calling
			// this after a dialog shows added, changed or removed values.
			Tlvi.Items.Clear();
			ArtikelOption2 ao = (ArtikelOption2) Tlvi.Tag;
			Tlvi.SubItems[chObjekt.Index].Text = ao.Bezeichnung;
			
			if (ao.OptionsWerte.Count == 0)
				return;
		
			foreach (ArtikelOptionsWert2 aow in ao.OptionsWerte)
			{
				TreeListViewItem Ctlvi = new TreeListViewItem(new string[this.Columns.Count],false);
				Ctlvi.Tag=aow;
				Ctlvi.SubItems[chObjekt.Index].Text = aow.Bezeichnung;
                Ctlvi.SubItems[chNummer.Index].Text = aow.Nummer;
                Ctlvi.SubItems[chKürzel.Index].Text = aow.AddOn;
                // The unit suffix is " %" for percent surcharges; otherwise it is the client's
                // currency code, or its short name when the code is empty.
                string einheit = aow.IsProzent ? " %" : " " + (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);
                // Each price column shows the matching Preisliste slot, from chPL1 with index 0 up
                // to chPL6 with index 5.
                Ctlvi.SubItems[chPL1.Index].Text = Sprachtools.Translate("{0}{1}", Format.NKSMinAnzeige(aow.Preisliste[0]), einheit);
                Ctlvi.SubItems[chPL2.Index].Text = Sprachtools.Translate("{0}{1}", Format.NKSMinAnzeige(aow.Preisliste[1]), einheit);
                Ctlvi.SubItems[chPL3.Index].Text = Sprachtools.Translate("{0}{1}", Format.NKSMinAnzeige(aow.Preisliste[2]), einheit);
                Ctlvi.SubItems[chPL4.Index].Text = Sprachtools.Translate("{0}{1}", Format.NKSMinAnzeige(aow.Preisliste[3]), einheit);
                Ctlvi.SubItems[chPL5.Index].Text = Sprachtools.Translate("{0}{1}", Format.NKSMinAnzeige(aow.Preisliste[4]), einheit);
                Ctlvi.SubItems[chPL6.Index].Text = Sprachtools.Translate("{0}{1}", Format.NKSMinAnzeige(aow.Preisliste[5]), einheit);
				Tlvi.Items.Add(Ctlvi);
			}
		}	
		#endregion //Konstruktoren
		#region Eventhandler

		private void EditableOptionsTreeListView_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{	
			TreeListViewItem toplevel;
			// Editing either an option or one of its values opens the dialog for the option, so a
			// child item is resolved to its parent.
			if (e.Item.Tag is ArtikelOption2) 
				toplevel= (TreeListViewItem)e.Item;
			else
				toplevel = ((TreeListViewItem)e.Item).Parent;
			try
			{
				ArtikelOption2 tmpAO = (ArtikelOption2) toplevel.Tag;
				using (WaWi.Artikel.Optionen.ArtikelOptionDialog nD = new ArtikelOptionDialog(User.Current, basisartikel, tmpAO))
				{
					nD.ShowDialog(this);
					// The option's children are rebuilt after the dialog closes, whatever its
					// result.
					UpdateTLVI(toplevel);
				}
			}
			catch(Exception exep)
			{
				// Any failure, including a bad cast or a dialog error, is reported through
				// ZephirEvents instead of reaching the event source.
				ZephirEvents.Notification(exep);
			}
		}

		private void EditableOptionsTreeListView_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			try
			{
				using (ArtikelOptionDialog aD = new ArtikelOptionDialog(User.Current,basisartikel))
				{
					if ( aD.ShowDialog(this)==DialogResult.OK)
	                {
						// Only a confirmed dialog adds a top-level item, built from the option the
						// dialog returns.
						Items.Add(NewTLVI(aD.ArtikelOption));
					}
				}
			}
			catch(Exception exep)
			{
				ZephirEvents.Notification(exep);
			}
		}

		private void EditableOptionsTreeListView_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			// Option deletion needs confirmation, and the item and its children leave the tree
			// only after Delete succeeds. A ZephirConstraintException shows a message instead.
			if (e.Item.Tag is ArtikelOption2)
			{
                if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Artikeloption mit den dazugehörigen Werten wirklich löschen?"), Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					try
					{
						((ArtikelOption2)e.Item.Tag).Delete();
						TreeListViewItem ti = ((TreeListViewItem)e.Item);
						ti.Items.Clear();
						ti.Remove();
					}
					catch (ZephirConstraintException)
					{
						MessageBox.Show(this, Sprachtools.Translate("Die Artikeloption oder eine ihrer Werte kann nicht gelöscht werden da sie noch verwendet wird."), Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Error);;
					}
				}
			}
			if (e.Item.Tag is ArtikelOptionsWert2)
			{
                if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diesen Artikeloptionswert wirklich löschen?"), Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					ArtikelOptionsWert2 aor = (ArtikelOptionsWert2)e.Item.Tag;
					try
					{
						aor.Delete();
						e.Item.Remove();
					}
					catch (InvalidOperationException exep)
					{
						// Delete throws InvalidOperationException when this is the option's last
						// value. The user is then offered deletion of the whole option, and on
						// success its top-level item is removed.
						try
						{
                            if (MessageBox.Show(this, Sprachtools.Translate("{0}\n\n Möchten Sie die Artikeloption des Artikelwertes löschen?",exep.Message),
                                Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
							{
								aor.Option.Delete();
								TreeListViewItem ti = ((TreeListViewItem)e.Item).Parent; 
								ti.Items.Clear();
								ti.Remove();
							}
						}
						catch (ZephirConstraintException)
						{
							MessageBox.Show(this, Sprachtools.Translate("Die Artikeloption oder eine ihrer Werte kann nicht gelöscht werden da sie noch verwendet wird."), Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Error);;
						}
					}
					catch (ZephirConstraintException)
					{
						// A value still referenced by variants only produces a message and stays
						// in the tree.
						MessageBox.Show(this, Sprachtools.Translate("Die Artikeloption oder eine ihrer Werte kann nicht gelöscht werden da sie noch verwendet wird."), Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Error);;
					}
				}
			}
		}
		#endregion //Eventhandler

		#region ueberschriebene Methoden
		/// <summary>
		/// Disposes the designer components before the base control.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion //ueberschriebene Methoden

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditableOptionsTreeListView));
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chKürzel = new System.Windows.Forms.ColumnHeader();
            this.chPL1 = new System.Windows.Forms.ColumnHeader();
            this.chPL2 = new System.Windows.Forms.ColumnHeader();
            this.chPL3 = new System.Windows.Forms.ColumnHeader();
            this.chPL4 = new System.Windows.Forms.ColumnHeader();
            this.chPL5 = new System.Windows.Forms.ColumnHeader();
            this.chPL6 = new System.Windows.Forms.ColumnHeader();
            this.chObjekt = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr";
            this.chNummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chNummer.Width = 30;
            // 
            // chKürzel
            // 
            this.chKürzel.Text = "Kürzel";
            this.chKürzel.Width = 50;
            // 
            // chPL1
            // 
            this.chPL1.Text = "PL 1";
            // 
            // chPL2
            // 
            this.chPL2.Text = "PL 2";
            // 
            // chPL3
            // 
            this.chPL3.Text = "PL 3";
            // 
            // chPL4
            // 
            this.chPL4.Text = "PL 4";
            // 
            // chPL5
            // 
            this.chPL5.Text = "PL 5";
            // 
            // chPL6
            // 
            this.chPL6.Text = "PL 6";
            // 
            // chObjekt
            // 
            this.chObjekt.Text = "Option/Wert";
            this.chObjekt.Width = 180;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // EditableOptionsTreeListView
            // 
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chObjekt,
            this.chNummer,
            this.chKürzel,
            this.chPL1,
            this.chPL2,
            this.chPL3,
            this.chPL4,
            this.chPL5,
            this.chPL6});
            this.NeuItemActivated = true;
            this.UseXPHighlightStyle = false;
            this.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.EditableOptionsTreeListView_ItemLöschen);
            this.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.EditableOptionsTreeListView_ItemHinzufügen);
            this.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.EditableOptionsTreeListView_ItemBearbeiten);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
