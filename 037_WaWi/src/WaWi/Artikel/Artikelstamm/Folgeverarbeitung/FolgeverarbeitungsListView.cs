/*
 * Shows an article's follow-up processing objects and its Gebindeträger in an editable list, and
 * answers the base list's add, edit and delete events. Laden fills the rows; each row's Tag holds
 * its object, and UpdateFolgeArtikelItem writes the columns from that object according to its
 * concrete type. The add and delete handlers use the article stored by Laden, so Laden must run
 * before any edit event. When loaded for Gebindeträger display, the handlers are detached and the
 * list is set to Protected.
 */
using System.ComponentModel;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Base;
using DatabaseLibrary;
using WaWi.Artikel.Gebindeverwaltung;

namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung {
	/// <summary>
	/// ListView zum Anzeigen von FolgeverarbeitungsObjekten.
	/// </summary>
	[DesignerCategory("Form")]
	public partial class FolgeverarbeitungsListView : WindowsControlLibrary.SpecialControls.EditableListView {
		/// <summary>
		/// Set by Laden; the add dialog and the Gebindedefinition lookup in the delete handler
		/// depend on it.
		/// </summary>
		private Artikel artikel;
		private bool gebindeträgeranzeigen;

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public FolgeverarbeitungsListView() {
			// Initialisieren der Komponenten
			InitializeComponent();
		}

		/// <summary>
		/// Laden des angegebenen Artikels.
		/// </summary>
		/// <param name="artikel">Artikel</param>
		public void Laden(Artikel artikel, bool Gebindeträgeranzeige) {
			this.artikel = artikel;
			this.gebindeträgeranzeigen = Gebindeträgeranzeige;
			this.Empty();

			base.BeginUpdate();

			// In Gebindeträger mode only the Gebindeträger rows are listed.
			if (!this.gebindeträgeranzeigen) {
				foreach (FolgeverarbeitungsObjekt o in artikel.FolgeverarbeitungsObjekte) {
					this.FolgeArtikelItemEinfügen(o);
				}
			}

			foreach (Gebindeträger g in artikel.Gebindeträger) {
				this.FolgeArtikelItemEinfügen(g);
			}

			// Runs after all rows exist, so the stored sort column applies to the full list.
			Load_CustomSortColumn(User.Current.Datenbankverbindung, true);

			base.EndUpdate();

			if (gebindeträgeranzeigen) {
				// These handlers were attached in InitializeComponent; removing them stops the
				// dialogs and deletion for this list.
				base.ItemLöschen -= FolgeverarbeitungsListView_ItemLöschen;
				base.ItemHinzufügen -= FolgeverarbeitungsListView_ItemHinzufügen;
				base.ItemBearbeiten -= FolgeverarbeitungsListView_ItemBearbeiten;

				this.Protected = true;
			}
		}

		private void FolgeverarbeitungsListView_ItemBearbeiten(object sender, ListViewEditEventArgs e) {
			using (FolgeverarbeitungsDialog dialog = new FolgeverarbeitungsDialog((FolgeverarbeitungsObjekt)e.Item.Tag)) {
				if (dialog.ShowDialog(this.FindForm()) == DialogResult.OK) {
					// The row is refreshed from e.Item.Tag before the dialog's object is saved.
					this.UpdateFolgeArtikelItem(e.Item);
					dialog.FolgeverarbeitungsObjekt.Save();
				}
			}
		}

		private void FolgeverarbeitungsListView_ItemHinzufügen(object sender, ListViewEditEventArgs e) {
			using (FolgeverarbeitungsDialog dialog = new FolgeverarbeitungsDialog(artikel)) {
				if (dialog.ShowDialog(this.FindForm()) == DialogResult.OK) {
					this.FolgeArtikelItemEinfügen(dialog.FolgeverarbeitungsObjekt);
				}
			}
		}

		private void FolgeverarbeitungsListView_ItemLöschen(object sender, ListViewEditEventArgs e) {
			FolgeverarbeitungsObjekt obj = (FolgeverarbeitungsObjekt)e.Item.Tag;

			DialogResult result = MessageBox.Show(this.FindForm(), Sprachtools.Translate("Wollen Sie diesen {0} wirklich löschen?", obj.FolgeverarbeitungsTyp), Sprachtools.S_Achtung, MessageBoxButtons.OKCancel);

			if (result == DialogResult.OK) {
				try {
					// Definition deletion, object deletion and row removal share one transaction;
					// any exception rolls back and is rethrown, and only
					// ZephirIllegalOperationException is caught and reported.
					User.Current.Datenbankverbindung.BeginTransaction();
					try {

						if (obj is Gebindeträger) //Falls Gebindeträger, dann Gebindedefinition löschen.
						{
							Gebindeträger gebträger = (Gebindeträger)obj;

							// Only the first matching Gebindedefinition is deleted; with none
							// found, this step is skipped.
							List<Gebindedefinition> gbefs = Gebindedefinition.GetGebindeDefinitionenArtikelGebindeTräger(this.artikel.ID, gebträger.ID);
							Gebindedefinition gbef = (gbefs.Count > 0) ? gbefs[0] : null;

							if (gbef != null) {
								gbef.Löschen();
							}

							artikel.Gebindeträger = null;
						}

						obj.Delete();
						// The row is removed only after Delete returned without throwing, and
						// before the commit.
						this.DeleteItem(e.Item);
						User.Current.Datenbankverbindung.Commit();
					} catch {
						User.Current.Datenbankverbindung.Rollback();
						throw;
					}
				} catch (ZephirIllegalOperationException zex) {
					ZephirEvents.Notification(zex);
				}
			}
		}

		/// <summary>
		/// Fügt ein FolgeArtikel FolgeverarbeitungsObjekt ein.
		/// </summary>
		/// <param name="staffelpreis">FolgeArtikel-FolgeverarbeitungsObjekt.</param>
		private void FolgeArtikelItemEinfügen(FolgeverarbeitungsObjekt staffelpreis) {
			// Erstellen eines neuen ListView Items
			ListViewItem lvi = new ListViewItem(new string[this.Columns.Count]);

			// Tag must be set before the update, which reads the object from it; the item was
			// created with one empty text per column so every SubItems index exists.
			lvi.Tag = staffelpreis;
			this.UpdateFolgeArtikelItem(lvi);

			// Hinzufügen
			this.Items.Add(lvi);
		}

		/// <summary>
		/// Updates FolgeverarbeitungsObjekt items.
		/// </summary>
		/// <param name="lvi">Item zu updaten.</param>
		private void UpdateFolgeArtikelItem(ListViewItem lvi) {
			FolgeverarbeitungsObjekt folgeverarbeitungsObjekt = (FolgeverarbeitungsObjekt)lvi.Tag;

			// Columns are addressed by header Index, which follows the AddRange order (Typ 0,
			// Artikelnummer 1, Bezeichnung 2), not the order the fields are declared.
			lvi.SubItems[chTyp.Index].Text = folgeverarbeitungsObjekt.FolgeverarbeitungsTyp.ToString();
			lvi.SubItems[chBezeichnung.Index].Text = folgeverarbeitungsObjekt.Beschreibung;

			// The type checks are independent; columns a type does not set keep their current
			// text, empty for a new row.
			if (folgeverarbeitungsObjekt is RohstoffZuschlag) {
				RohstoffZuschlag rzs = folgeverarbeitungsObjekt as RohstoffZuschlag;
				lvi.SubItems[chArtikelnummer.Index].Text = rzs.Rohstoffpreis.Bezeichnung;
			}

			if (folgeverarbeitungsObjekt is Alternativartikel) {
				Alternativartikel alternativartikel = folgeverarbeitungsObjekt as Alternativartikel;
				lvi.SubItems[chArtikelnummer.Index].Text = alternativartikel.FolgeArtikel.Artikelnummer;
			}

			if (folgeverarbeitungsObjekt is Folgeartikel) {
				Folgeartikel folgeArtikel = folgeverarbeitungsObjekt as Folgeartikel;
				lvi.SubItems[chArtikelnummer.Index].Text = folgeArtikel.FolgeArtikel.Artikelnummer;
				lvi.SubItems[chEinzelPreis.Index].Text = Format.NKSMinAnzeige(folgeArtikel.Einzelpreis);
				// Gesamtpreis is Menge times Einzelpreis, e.g. 3 × 2.50 gives 7.50, formatted by
				// NKSMinAnzeige.
				lvi.SubItems[chGesamtPreis.Index].Text = Format.NKSMinAnzeige(folgeArtikel.Menge * folgeArtikel.Einzelpreis);
			}

			if (folgeverarbeitungsObjekt is Gebindeträger) {
				Gebindeträger gebindeträger = folgeverarbeitungsObjekt as Gebindeträger;
				lvi.SubItems[chArtikelnummer.Index].Text = gebindeträger.GebindeträgerArtikel.Artikelnummer;
				lvi.SubItems[chEinzelPreis.Index].Text = (Format.NKSMinAnzeige(gebindeträger.Einzelpreis));
				lvi.SubItems[chGesamtPreis.Index].Text = Format.NKSMinAnzeige(gebindeträger.Menge * gebindeträger.Einzelpreis);
			}
		}
	} // End of Class
}
