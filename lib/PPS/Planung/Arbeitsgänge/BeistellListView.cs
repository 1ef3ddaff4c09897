using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Liste der Beistellungen eines Arbeitsgangs (Tabelle fremdleistungsbeistellungen) eines Typs:
	/// Laden übernimmt aus der Beistellungsliste des Arbeitsgangs die Einträge des Typs der Liste,
	/// Beistellungen liefert die Einträge der Liste, zuLöschendeLBS die entfernten gespeicherten. Der Lader
	/// (GetBeistellartikelZuArbeitsgang) liest jeden etyp außer 0 als Eigenbeistellung: eine Liste eines Typs
	/// außer LBS (0) nimmt darum alle Einträge außer denen des Typs 0. Neu wählt einen Artikel, Bearbeiten ändert
	/// Menge und "Menge fix", Löschen merkt gespeicherte Einträge in zuLöschendeLBS vor; jede Änderung meldet ItemChanged.
	/// </summary>
	public class BeistellListView : EditableListView
	{
		private readonly List<BeistellartikelObjekt> beistellungen = new List<BeistellartikelObjekt>();
		private readonly List<BeistellartikelObjekt> zuLöschende = new List<BeistellartikelObjekt>();
		private BeistellartikelObjektTyp typ = BeistellartikelObjektTyp.LBS;

		/// <summary>
		/// Eine Beistellung wurde hinzugefügt, geändert oder entfernt.
		/// </summary>
		public event ListViewEditEventHandler ItemChanged;

		public BeistellListView()
		{
			Columns.Add(Sprachtools.Translate("Artikelnummer"), 110);
			Columns.Add(Sprachtools.Translate("Bezeichnung"), 180);
			Columns.Add(Sprachtools.Translate("Menge"), 70, HorizontalAlignment.Right);
			Columns.Add(Sprachtools.Translate("Einheit"), 60);
			Columns.Add(Sprachtools.Translate("fix"), 40);
			ItemHinzufügen += new ListViewEditEventHandler(BeistellListView_ItemHinzufügen);
			ItemBearbeiten += new ListViewEditEventHandler(BeistellListView_ItemBearbeiten);
			ItemLöschen += new ListViewEditEventHandler(BeistellListView_ItemLöschen);
		}

		/// <summary>
		/// Der Typ der Beistellungen dieser Liste; neue Einträge bekommen ihn.
		/// </summary>
		public BeistellartikelObjektTyp Typ
		{
			get { return typ; }
			set { typ = value; }
		}

		public List<BeistellartikelObjekt> Beistellungen
		{
			get { return beistellungen; }
		}

		public List<BeistellartikelObjekt> zuLöschendeLBS
		{
			get { return zuLöschende; }
		}

		public void Laden(List<BeistellartikelObjekt> Liste)
		{
			beistellungen.Clear();
			zuLöschende.Clear();
			if (Liste != null)
				foreach (BeistellartikelObjekt objekt in Liste)
					if ((objekt.Typ == BeistellartikelObjektTyp.LBS) == (typ == BeistellartikelObjektTyp.LBS))
						beistellungen.Add(objekt);
			ZeilenAufbauen();
		}

		private void ZeilenAufbauen()
		{
			BeginUpdate();
			Items.Clear();
			foreach (BeistellartikelObjekt objekt in beistellungen)
			{
				ListViewItem zeile = new ListViewItem(objekt.Artikel != null ? objekt.Artikel.Artikelnummer : "");
				zeile.SubItems.Add(objekt.Bezeichnung);
				zeile.SubItems.Add(objekt.Menge.ToString("n2"));
				zeile.SubItems.Add(objekt.Einheit);
				zeile.SubItems.Add(objekt.MengeFix ? Sprachtools.Translate("ja") : "");
				zeile.Tag = objekt;
				Items.Add(zeile);
			}
			EndUpdate();
		}

		/// <summary>
		/// Neue Beistellung: Artikel aus der Artikelauswahl, Menge 1 je Durchführung. Beistellungen (LBS) gehen
		/// vom Standardlager an den LBS-Lagerplatz, die anderen (Halbzeug) vom LBS-Lagerplatz zurück.
		/// </summary>
		private void BeistellListView_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (Protected || OhneRecht())
				return;
			using (ArtikelFormular auswahl = new ArtikelFormular(true, "", "", false, false, 0))
			{
				if (auswahl.ShowDialog(FindForm()) != DialogResult.OK || auswahl.GewählteVariante == null)
					return;
				Artikel artikel = auswahl.GewählteVariante;
				BeistellartikelObjekt objekt = new BeistellartikelObjekt();
				objekt.Artikel = artikel;
				objekt.Bezeichnung = artikel.Bezeichnung;
				objekt.Einheit = artikel.VKeinheit.MatchCode;
				objekt.Menge = 1;
				objekt.Typ = typ;
				bool lbs = typ == BeistellartikelObjektTyp.LBS;
				objekt.Ausgangslagerplatz = lbs ? LagerManager.GetStandardLagerDefaultPlatz() : LagerManager.GetLBSLagerDefaultPlatz();
				objekt.Ziellagerplatz = lbs ? LagerManager.GetLBSLagerDefaultPlatz() : LagerManager.GetStandardLagerDefaultPlatz();
				beistellungen.Add(objekt);
			}
			ZeilenAufbauen();
			OnItemChanged(e);
		}

		/// <summary>
		/// Menge und "Menge fix" einer Beistellung ändern.
		/// </summary>
		private void BeistellListView_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			BeistellartikelObjekt objekt = e.Item == null ? null : e.Item.Tag as BeistellartikelObjekt;
			if (objekt == null || Protected || OhneRecht())
				return;
			using (Form dialog = new Form())
			{
				DecimalTextBox tbMenge = new DecimalTextBox();
				CheckBox cbFix = new CheckBox();
				Button buOK = new Button();
				Button buAbbrechen = new Button();
				dialog.Text = objekt.Bezeichnung;
				dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.ClientSize = new System.Drawing.Size(260, 96);
				tbMenge.Bounds = new System.Drawing.Rectangle(12, 12, 120, 21);
				tbMenge.Value = objekt.Menge;
				cbFix.Bounds = new System.Drawing.Rectangle(140, 12, 110, 21);
				cbFix.Text = Sprachtools.Translate("Menge fix");
				cbFix.Checked = objekt.MengeFix;
				buOK.Bounds = new System.Drawing.Rectangle(92, 60, 75, 24);
				buOK.Text = "OK";
				buOK.DialogResult = DialogResult.OK;
				buAbbrechen.Bounds = new System.Drawing.Rectangle(173, 60, 75, 24);
				buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
				buAbbrechen.DialogResult = DialogResult.Cancel;
				dialog.Controls.AddRange(new Control[] { tbMenge, cbFix, buOK, buAbbrechen });
				dialog.AcceptButton = buOK;
				dialog.CancelButton = buAbbrechen;
				if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
					return;
				objekt.Menge = tbMenge.Value;
				objekt.MengeFix = cbFix.Checked;
			}
			ZeilenAufbauen();
			OnItemChanged(e);
		}

		private void BeistellListView_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			BeistellartikelObjekt objekt = e.Item == null ? null : e.Item.Tag as BeistellartikelObjekt;
			if (objekt == null || OhneRecht())
				return;
			beistellungen.Remove(objekt);
			if (!objekt.IsNew)
				zuLöschende.Add(objekt);
			Items.Remove(e.Item);
			OnItemChanged(e);
		}

		/// <summary>
		/// Außerhalb des Editiermodus ihrer Maske ändert die Liste deren Datensatz nur mit dem Recht der Maske zum Bearbeiten.
		/// </summary>
		private bool OhneRecht()
		{
			ZephirBaseForm maske = FindForm() as ZephirBaseForm;
			return maske != null && !maske.IstImEditiermodus && !maske.PermSet.Edit;
		}

		protected virtual void OnItemChanged(ListViewEditEventArgs e)
		{
			if (ItemChanged != null)
				ItemChanged(this, e);
		}
	}
}
