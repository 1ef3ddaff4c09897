using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using DatabaseLibrary.Base;

using Inventur = WaWi.Artikel.Inventur.Inventur;
namespace InventurModul
{
	/// <summary>
	/// Start, Abbrechen, Speichern, Neu and the list row of the count, taken over from the WaWi copy of this form
	/// (WaWi.Artikel.Inventur.InventurFormular) onto this form's fields.
	/// </summary>
	public partial class InventurFormular
	{
		/// <summary>
		/// Start order: check the worker, check that a selection exists, confirm, then Starten.
		/// </summary>
		private void Start()
		{
			if (!DatensatzToolkit.IsValidID(GetBearbeiterFromPicker()))
			{
				ZephirEvents.Notification(Sprachtools.Translate("Sie müssen einen Bearbeiter eingeben, bevor die Inventur gestartet werden kann."));
				return;
			}
			if (!ZusammenfassungVorhanden())
			{
				ZephirEvents.Notification(Sprachtools.Translate("Selektieren Sie zuerst die Artikel zu dieser Inventur."), Sprachtools.S_Achtung);
				return;
			}
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die Inventur starten?\r\nDieser Vorgang kann einige Zeit dauern."), Sprachtools.S_Achtung, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
			{
				Starten();
			}
		}

		/// <summary>
		/// Takes the start time from the database, stores the settings and assignments, runs the selection; if the
		/// selection fails, the status stays Bearbeitung. Then the count is Laufend and gets one standard count list.
		/// </summary>
		private void Starten()
		{
			resetTabPages();
			DateTime now = dbConn.GetDateTime();
			aktInventur.start = now;
			tbStart.Text = String.Format("{0} {1}", now.ToShortDateString(), now.ToLongTimeString());
			if (aktInventur.Art == WaWi.Artikel.Inventur.Art.Normalinventur)
			{
				SollvorgabeWertbasisSpeichern();
			}
			SpeichernZuordnung();
			if (!Selection())
			{
				return;
			}
			aktInventur.Status = WaWi.Artikel.Inventur.StatusTyp.Laufend;
			if (!Speichern())
			{
				aktInventur.Status = WaWi.Artikel.Inventur.StatusTyp.Bearbeitung;
				return;
			}
			gestartet = true;
			start = false;
			buSpeichern.Enabled = false;
			UpdateButtons();
			Editiermodus(true);
			ZähllistenOption zno = new ZähllistenOption();
			zno.art = ZähllistenAuswahlArt.Anzahl;
			zno.anzahl = 1;
			Zählliste.CreateStandardStartZählliste(user, zno, aktInventur);
			tcFormular.SelectedTab = tabPageInventurListe;
		}

		/// <summary>
		/// Cancelling undoes the start of the current count so it can be restarted; nothing is closed or booked.
		/// </summary>
		private void Abbrechen()
		{
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Inventur wirklich abbrechen?"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				this.resetTabPages();
				switch (aktInventur.Art.ID)
				{
					case 0:
						aktInventurauswahl = new InventurAuswahl(aktInventur);
						aktInventur.Zuruecksetzen();
						aktInventurauswahl.LöschenFlags(aktInventur.InventurID);
						lvZusammenfassung.Protected = false;
						lvZähllisten.Items.Clear();
						break;
					case 3:
						aktLagerbuchungAuswahl = new WaWi.Artikel.Inventur.LagerbuchungAuswahl(aktInventur);
						aktLagerbuchungAuswahl.Delete();
						WaWi.Artikel.Inventur.LagerbuchungAuswahl.LöschenFlag(aktInventur.InventurID);
						lvZusammenfassungLagerbuchung.Protected = false;
						lvUmlagerungsListe.Items.Clear();
						break;
				}
				aktInventur.Zuruecksetzen();
				tbStart.Text = "";
				// A fixed placeholder start date marks the inventory as not started.
				aktInventur.start = new DateTime(2001, 1, 1);
				start = true;
				gestartet = false;
				UpdateButtons();
				UpdateListViewItem();
				Editiermodus(true);
			}
		}

		protected override bool Speichern()
		{
			if (aktInventur == null || !user.RolePermission(Rolle, RoleAccess.Write))
			{
				return false;
			}
			if (aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Bearbeitung && aktInventur.Art == WaWi.Artikel.Inventur.Art.Normalinventur)
			{
				SollvorgabeWertbasisSpeichern();
			}
			// Assignments are written before the header fields are copied.
			if (!SpeichernZuordnung())
			{
				return false;
			}
			aktInventur.BearbeiterID = GetBearbeiterFromPicker();
			aktInventur.Bezeichnung = tbBezeichnung.Text;
			aktInventur.Art = GenericEnumWrapper<WaWi.Artikel.Inventur.Art>.GetByID(cobArt.SelectedIndex);
			aktInventur.Info = tbInfo.Text;
			aktInventur.InventurNr = tbNummer.Value;
			aktInventur.LagerFürNichtZugeordneteArtikel = ucStandardlager.Lagerplatz;
			aktInventur.ChargennummerVerwaltung = cbChargennummern.Checked;
			aktInventur.SeriennummerVerwaltung = cbSeriennummern.Checked;
			aktInventur.ZeichnungsnummerVerwaltung = cbZeichnungsnummern.Checked;
			try
			{
				switch (aktInventur.Art.ID)
				{
					case 0:
						aktInventurauswahl = new InventurAuswahl(aktInventur);
						aktInventurauswahl.ISTWert = tbIstwert.Value;
						tbNummer.Protected = true;
						break;
					case 3:
						aktLagerbuchungAuswahl = new WaWi.Artikel.Inventur.LagerbuchungAuswahl(aktInventur);
						tbNummer.Protected = true;
						break;
				}
				aktInventur.Save();
				UpdateListViewItem();
				buSpeichern.Enabled = false;
				buVerwerfen.Enabled = false;
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			return true;
		}

		protected override void Neu()
		{
			if (!user.RolePermission(Rolle, RoleAccess.Neu))
			{
				return;
			}
			if (Speicherabfrage())
			{
				try
				{
					aktInventur = new Inventur(user)
					{
						Art = Inventur.LetzeInventurArt(user),
						Wertbasis = Inventur.LetzeNormalinventurWertbasis(user)
					};
					aktInventur.InventurBeiNullbestand = true;
					resetTabPages();
					ListViewItem lvi = new ListViewItem(new string[] { "", "", "", "" });
					insertingInventur = true;
					inventurSuchPanel.InventurListView.Items.Add(lvi);
					lvi.Selected = true;
					lvi.Focused = true;
					lvi.Tag = aktInventur.InventurID;
					insertingInventur = false;
					Editiermodus(true);
					ZusammenfassungListViewFüllen();
					tbStart.Text = "";
					tbAbschluss.Text = "";
					LeereMaskeLaden();
					start = true;
					buSpeichern.Enabled = true;
					buVerwerfen.Enabled = true;
					buStartAbschluss.Enabled = true;
					buZähllisten.Enabled = false;
					cobFehlmengenbasis.SelectedIndex = 0;
					cobVorgabe.SelectedIndex = -1;
					InitInventurArt();
					UpdateListViewItem();
				}
				catch (Exception n)
				{
					ZephirEvents.Notification(n);
				}
			}
		}

		/// <summary>Writes the count's number, kind, name, worker, status and dates into its row of the search list.</summary>
		private void UpdateListViewItem()
		{
			ListViewItem lvi = inventurSuchPanel.InventurListView.FindByTag(aktInventur.InventurID);
			if (lvi != null)
			{
				while (lvi.SubItems.Count < inventurSuchPanel.InventurListView.Columns.Count)
				{
					lvi.SubItems.Add("");
				}
				lvi.SubItems[1].Text = aktInventur.Art.ToString();
				lvi.SubItems[0].Text = aktInventur.InventurNr.ToString();
				lvi.SubItems[2].Text = aktInventur.Bezeichnung;
				lvi.SubItems[3].Text = Inventur.CheckIFUserID(aktInventur.BearbeiterID) == false ? User.Current.Datenbankverbindung.gettext("SELECT TRIM(CONCAT(p.aVName,' ',p.aName)) FROM personal p WHERE PersID= " + aktInventur.BearbeiterID) : User.Current.Datenbankverbindung.gettext("SELECT TRIM(CONCAT(u.aVName,' ',u.aName)) FROM user u WHERE UserID= " + aktInventur.BearbeiterID);
				if (aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Bearbeitung)
				{
					lvi.SubItems[4].Text = Sprachtools.Translate("in Bearbeitung");
				}
				else if (aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Fertig)
				{
					lvi.SubItems[4].Text = Sprachtools.Translate("Fertig");
				}
				else if (aktInventur.Status == WaWi.Artikel.Inventur.StatusTyp.Laufend)
				{
					lvi.SubItems[4].Text = Sprachtools.Translate("Laufend");
				}
				if (aktInventur.start.Date.Equals(DateTime.MinValue.Date) || aktInventur.start.Date.Equals(new DateTime(2001, 1, 1)))
				{
					lvi.SubItems[5].Text = "";
				}
				else
				{
					lvi.SubItems[5].Text = aktInventur.start.ToShortDateString();
				}
				if (aktInventur.abschluss.Date.Equals(DateTime.MinValue.Date))
				{
					lvi.SubItems[6].Text = "";
				}
				else
				{
					lvi.SubItems[6].Text = aktInventur.abschluss.ToShortDateString();
				}
			}
		}
	}
}
