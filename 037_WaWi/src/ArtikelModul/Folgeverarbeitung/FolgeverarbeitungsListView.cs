/*
 * Shows an article's follow-up processing objects in an editable list, one row per object, with
 * each row's Tag holding the object itself. Laden stores the article and refills the rows. The
 * add, edit and delete events of the base list view are wired to handlers that open
 * FolgeverarbeitungsDialog or ask for confirmation, then act on the object. Each row's text comes
 * from UpdateFolgeArtikelItem, which fills type and description and, depending on the concrete
 * subtype, the article-number column.
 */
using System;
using WindowsControlLibrary.Misc;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Folgeverarbeitung
{
	/// <summary>
	/// Zusammenfassung für FolgeverarbeitungsListView.
	/// </summary>
	[System.ComponentModel.DesignerCategory("Form")]
	public class FolgeverarbeitungsListView : EditableListView
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chArtikelnummer;

		/// <summary>
		/// Article last passed to Laden, and new entries are created for it. Laden must run before
		/// the add handler is used.
		/// </summary>
		private Artikel artikel;

		#region Dispose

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

		#endregion

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ";
			this.chTyp.Width = 100;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 200;
			// 
			// chArtikelnummer
			// 
			this.chArtikelnummer.Text = "Artikelnummer";
			// 
			// FolgeverarbeitungsListView
			// 
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																			  this.chTyp, this.chArtikelnummer,
																			  this.chBezeichnung
																		  });
			this.ItemLöschen += new ListViewEditEventHandler(FolgeverarbeitungsListView_ItemLöschen);
			this.ItemHinzufügen += new ListViewEditEventHandler(FolgeverarbeitungsListView_ItemHinzufügen);
			this.ItemBearbeiten += new ListViewEditEventHandler(FolgeverarbeitungsListView_ItemBearbeiten);
			this.ResumeLayout(false);

		}

		#endregion

		public FolgeverarbeitungsListView()
		{
			//
			// Erforderlich für die Windows Form-Designer-Unterstützung
			//
			InitializeComponent();
		}

		public void Laden(Artikel artikel)
		{
			this.artikel = artikel;

			// The list is emptied before refilling, and BeginUpdate/EndUpdate hold back redrawing
			// while the rows are added.
			this.Empty();
			this.BeginUpdate();
			foreach(FolgeverarbeitungsObjekt staffelpreis in artikel.FolgeverarbeitungsObjekte)
			{
				FolgeArtikelItemEinfügen(staffelpreis);
			}
			// Applies the sort column stored for the current user's database connection once all
			// rows exist.
			this.Load_CustomSortColumn(User.Current.Datenbankverbindung, true);
			this.EndUpdate();
		}

		private void FolgeverarbeitungsListView_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			FolgeverarbeitungsObjekt staff = (FolgeverarbeitungsObjekt)e.Item.Tag;
			FolgeverarbeitungsDialog sp = new FolgeverarbeitungsDialog(staff);
			// Only on OK is the row refreshed from the edited object and the object saved.
			if( sp.ShowDialog() == DialogResult.OK )
			{
				UpdateFolgeArtikelItem(e.Item);
				sp.FolgeverarbeitungsObjekt.Save();
			}
		}

		private void FolgeverarbeitungsListView_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			FolgeverarbeitungsDialog sp = new FolgeverarbeitungsDialog(artikel);
			// Only on OK is a row added, built from the object the dialog returns.
			if( sp.ShowDialog() == DialogResult.OK)
			{
				FolgeArtikelItemEinfügen(sp.FolgeverarbeitungsObjekt);
			}
			
		}

		private void FolgeverarbeitungsListView_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			FolgeverarbeitungsObjekt staffel = (FolgeverarbeitungsObjekt)e.Item.Tag;
			// The prompt names the object's type, and the deletion runs only if the user confirms
			// with OK.
			if(MessageBox.Show(Sprachtools.Translate("Wollen Sie diesen {0} wirklich löschen?", staffel.FolgeverarbeitungsTyp), Sprachtools.Translate("Achtung"), MessageBoxButtons.OKCancel) == DialogResult.OK )
			{
				try
				{
					// The row is removed only after the database delete returns. A
					// ZephirIllegalOperationException leaves the row in place and is passed to the
					// notification handler.
					staffel.Delete();
					DeleteItem(e.Item);
				}
				catch(DatabaseLibrary.Base.ZephirIllegalOperationException ex)
				{
					ZephirEvents.Notification(ex);
				}
			}
		}

		#region ListViewItems

		private void FolgeArtikelItemEinfügen(FolgeverarbeitungsObjekt staffelpreis)
		{
			// A string array sized to the column count creates one empty subitem per column, so
			// every index used in UpdateFolgeArtikelItem exists.
			ListViewItem lvi = new ListViewItem(new string[this.Columns.Count]);
			lvi.Tag = staffelpreis;
			UpdateFolgeArtikelItem (lvi );
			Items.Add(lvi);
		}

		private void UpdateFolgeArtikelItem( ListViewItem lvi )
		{
			FolgeverarbeitungsObjekt ft = (FolgeverarbeitungsObjekt)lvi.Tag;
			
			// Subitems are addressed through each header's Index, so the column order in AddRange
			// (type, article number, description) can change without touching this code.
			lvi.SubItems[chTyp.Index].Text = ft.FolgeverarbeitungsTyp.ToString();
			lvi.SubItems[chBezeichnung.Index].Text = ft.Beschreibung;
			
			// The article-number column is filled only for these three subtypes. For any other
			// type it keeps its previous text, which is empty for a new row.
			RohstoffAufpreis rap = ft as RohstoffAufpreis;
			if( rap != null )
			{
				lvi.SubItems[chArtikelnummer.Index].Text = rap.Rohstoffpreis.Bezeichnung;
			}
			
			Alternativartikel alt = ft as Alternativartikel;
			if( alt != null )
			{
				lvi.SubItems[chArtikelnummer.Index].Text = alt.FolgeArtikel.Artikelnummer;
			}

			Folgeartikel fa = ft as Folgeartikel;
			if( fa != null )
			{
				lvi.SubItems[chArtikelnummer.Index].Text = fa.FolgeArtikel.Artikelnummer;
			}
		}
		#endregion

	}
}
