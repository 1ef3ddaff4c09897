/*
 * Shows the packing plan assigned to an article in a follow-up processing step and saves the
 * user's choice back. Laden takes the assignment and fills the amount box and the plan picker.
 * Each change in the picker calls ucPackplan_AuswahlGeändert, which rebuilds the position list
 * through UpdateLVI. Save writes the picked plan ID and amount back to the same assignment. The OK
 * button is enabled only while a plan is selected.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WaWi;
using WaWi.Pakete;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using RenviRo.WaWi.Enumeration;

namespace ArtikelModul.Folgeverarbeitung {
	public partial class PackplanControl : FolgeverarbeitungsControl {


		/// <summary>
		/// Initialisierung des User-Controls
		/// </summary>
		public PackplanControl() {
			InitializeComponent();
			// With no current user the constructor returns early, so nks stays unset and tbMenge
			// keeps its designer format.
			if(User.Current == null) {
				return;
			}

			// Builds a standard .NET numeric format from the configured number of decimal places
			// (3 gives "n3"). It is shared by tbMenge and the list's amount column.
			nks = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;
			tbMenge.Format = nks;
		}


		#region Folgeverarbeitungscontrol Members

		/// <summary>
		/// Zuordnung für einen bestimmten Versandartentyp
		/// </summary>
		/// <param name="fvobj"></param>
		public override void Laden(FolgeverarbeitungsObjekt fvobj) {
			// An object of another type leaves any earlier ppz in place.
			if(fvobj is PackplanZuordnung) {
				ppz = (PackplanZuordnung)fvobj;
			}
			if(OkButton != null) {
				OkButton.Enabled = false;
			}
			if(ppz != null) {
				labelMenge.Text = ppz.Artikel.BasisArtikel.VKEinheit;
				// Any exception while setting the amount or loading the plan is caught here, and
				// OK then stays disabled.
				try {
					tbMenge.Value = ppz.Menge;
					if(ppz.PackplanID > 0) {
						ucPackplan.Packplan = new Packplan(ppz.PackplanID);
						if(OkButton != null) {
							OkButton.Enabled = true;
						}
					}
				} catch {
				}
			}
		}

		/// <summary>
		/// Speichert den ausgewählten Packplan
		/// </summary>
		public override void Save() {
			if(ppz != null) {
				// The existing assignment is deleted first and then saved again with the picked
				// plan ID and amount.
				ppz.Delete();
				ppz.PackplanID = ucPackplan.DatensatzID;
				ppz.Menge = tbMenge.Value;
				try {
					ppz.Save();
				} catch(Exception ex) {
					throw new ApplicationException(ex.Message, ex);
				}
			}
		}
		#endregion

		/// <summary>
		/// Ausgewählter Packpan hat sich geändert. Zeige die Positionen und die Verpackungsmenge
		/// der letzten Verpackung. (Gramm, Stück, ...)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ucPackplan_AuswahlGeändert(object sender, EventArgs e) {
			lvPositionen.Items.Clear();
			if(OkButton != null) {
				OkButton.Enabled = (ucPackplan.Packplan != null);
			}
			// This uses ppz, so Laden must have set it before the picker's selection changes.
			labelMenge.Text = ppz.Artikel.BasisArtikel.VKEinheit;
			if(ucPackplan.Packplan != null) {
				PackplanPosition oldPos = null;
				foreach(PackplanPosition pos in ucPackplan.Packplan.Positionen) {
					// The array gives one subitem per column, so UpdateLVI can index subitems by
					// each column's Index.
					ListViewItem lvi = new ListViewItem(new string[lvPositionen.Columns.Count]);
					UpdateLVI(lvi, pos);
					lvPositionen.Items.AddOptimiert(lvi);
					oldPos = pos;
				}
				lvPositionen.Items.ShowAddedListViewItems();
				// oldPos ends as the last position, and its article number is added to the unit,
				// as in "Stück pro <Artikelnummer>".
				if(oldPos != null && oldPos.Artikel != null) {
					labelMenge.Text += " pro " + oldPos.Artikel.Artikelnummer;
				}
			}
		}

		/// <summary>
		/// Bestücken einer Zeile mit den Daten der Packmittel
		/// </summary>
		/// <param name="lvi">zu aktualisierende Zeile</param>
		/// <param name="p">Packmittelposition</param>
		private void UpdateLVI(ListViewItem lvi, PackplanPosition p) {
			lvi.Tag = p;
			lvi.SubItems[chPosNum.Index].Text = p.Position.ToString();
			lvi.SubItems[chMenge.Index].Text = p.Menge.ToString(this.nks);
			if(p.Artikel != null) {
				lvi.SubItems[chPackmittel.Index].Text = p.Artikel.Artikelnummer;
				lvi.SubItems[chPackmittelBez.Index].Text = p.Artikel.Bezeichnung;
			}
			if(p.IstPackhilfsmittel) {
				lvi.SubItems[chTyp.Index].Text = Sprachtools.Translate("Packhilfsmittel");
			} else {
				string typ = "";
				VDA.EnumLabelkennung labelKz = p.GetEnumLabelkennung();
				// Label code 0 gives "G", M gives "M", and any other code gives "S". The
				// translated designation follows, as in "M / <Bezeichnung>".
				if(labelKz == 0) {
					typ = "G";
				} else if(labelKz == VDA.EnumLabelkennung.M) {
					typ = "M";
				} else {
					typ = "S";
				}
				lvi.SubItems[chTyp.Index].Text = typ + " / " + p.GetKennung(labelKz).Bezeichnung_Translate;
			}
		}
	}
}
