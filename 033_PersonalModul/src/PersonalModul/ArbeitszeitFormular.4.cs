#define CacheDataFromDB
using System;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using System.Resources;
using WindowsControlLibrary;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using Betriebskalendar = Betriebskalender.Betriebskalendar.Betriebskalendar;
using WindowsControlLibrary.SpecialControls;


namespace PersonalModul
{
	public partial class ArbeitszeitFormular : ZephirBaseForm
	{
		#region Urlaub

		private void tbRestVJ_Validated(object sender, System.EventArgs e)
		{
			personal.RestVJ = tbRestVJ.Value;
			UpdateUrlaubskonto();
		}

		private void tbZusatzurlaub_Validated(object sender, System.EventArgs e)
		{
			personal.Zusatzurlaub = tbZusatzurlaub.Value;
			UpdateUrlaubskonto();
		}

		private void cbGebucht_CheckedChanged(object sender, System.EventArgs e)
		{
			if (personal == null) return;
			try
			{
				Betriebskalendar.CacheDataFromDB_Feiertage = true;
				Betriebskalendar.CacheDataFromDB_GetBetriebskalender = true;
				Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung = true;

				UrlaubLaden(cbGebucht.Checked);


			}
			finally
			{
				Betriebskalendar.CacheDataFromDB_Feiertage = false;
				Betriebskalendar.CacheDataFromDB_GetBetriebskalender = false;
				Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung = false;
			}
		}

		private void UrlaubGroupBox_GotFocus(object sender, System.EventArgs e)
		{
			if (personal == null && leiharbeiter == null) return;
			ucSuchPanel.PersonalGroupBox.Activated = false;
			UrlaubGroupBox.Activated = true;
			KrankmeldGroupBox.Activated = false;
			FehlzeitenGroupBox.Activated = false;
			AnwesenheitenGroupBox.Activated = false;
			UpdateButtons();
		}


		private void UrlaubGroupBox_LostFocus(object sender, System.EventArgs e)
		{
			if (personal == null && leiharbeiter == null) return;
			ucSuchPanel.PersonalGroupBox.Activated = true;
			UrlaubGroupBox.Activated = false;
			KrankmeldGroupBox.Activated = false;
			FehlzeitenGroupBox.Activated = false;
			AnwesenheitenGroupBox.Activated = false;
			UpdateButtons();
		}

		public void UrlaubListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}

		private void lvUrlaub_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			UrlaubBearbeiten();
		}

		private void lvUrlaub_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			UrlaubNeu();
		}

		private void lvUrlaub_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			UrlaubLöschen();
		}

		#endregion



		#region Fehlzeit

		private void FehlzeitLaden(bool gebucht)
		{
#if CacheDataFromDB
			bool feiertageCach = Betriebskalendar.CacheDataFromDB_Feiertage;
			bool betriebskalenderCach = Betriebskalendar.CacheDataFromDB_GetBetriebskalender;
			bool getArrArbTagObjAusfuellungCach = Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung;
#endif

			try
			{
#if CacheDataFromDB
				Betriebskalendar.CacheDataFromDB_Feiertage = true;
				Betriebskalendar.CacheDataFromDB_GetBetriebskalender = true;
				Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung = true;
#endif


				lvFehlzeiten.Empty();

				Fehlzeiten fzz = new Fehlzeiten(personal, gebucht);
				foreach (Fehlzeit fz in fzz.Fehlzeitenliste)
				{
					ListViewItem lvi = new ListViewItem(new string[lvFehlzeiten.Columns.Count]);
					lvi.Tag = fz;
					lvFehlzeiten.Items.Add(lvi);
					UpdateFehlzeitItem(lvi);
				}

				lvFehlzeiten.SortBy(chFehlzeitVon, true);
			}
			finally
			{
#if CacheDataFromDB
				Betriebskalendar.CacheDataFromDB_Feiertage = feiertageCach;
				Betriebskalendar.CacheDataFromDB_GetBetriebskalender = betriebskalenderCach;
				Betriebskalendar.CacheDataFromDB_GetArrArbTagObjAusfuellung = getArrArbTagObjAusfuellungCach;
#endif
			}
		}

		private void FehlzeitNeu()
		{
			if (!ValidateAllControls(this)) return;

			if (jabVerweigert)
			{
				MessageBox.Show(Sprachtools.Translate("Sie müssen erst einen Jahresabschluss für diesen Mitarbeiter durchführen\num Fehlzeiten fürs neue Jahr anlegen zu können."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			try
			{
				if (personal.QueryEditmode()) MaskenLaden();
				if (!editiermodus)
				{
					Editiermodus(true);
					SetProtected();
					bearbeiten = true;
					MaskenLaden();
					geladen = true;
				}

				Fehlzeit fz = new Fehlzeit(personal);
				FehlzeitDialog fzd = new FehlzeitDialog(fz, personal);
				if (fzd.ShowDialog() == DialogResult.OK)
				{
					bool warGebucht = cbGebuchtFehlzeit.Checked;
					cbGebuchtFehlzeit.Checked = false;


					if (fzd.split) FehlzeitLaden(cbGebuchtFehlzeit.Checked);
					else if (!warGebucht)
					{
						ListViewItem lvi = new ListViewItem(new string[lvFehlzeiten.Columns.Count]);
						lvi.Tag = fz;
						lvFehlzeiten.Items.Insert(1, lvi);
						lvi.Selected = true;
						lvi.Focused = true;
						UpdateFehlzeitItem(lvi);
					}
					AnwesenheitenLaden();
					zeitkontogeladen = false;
				}
				else fz.Delete();
			}
			catch (ApplicationException e)
			{
				ZephirEvents.Notification(e, Sprachtools.Translate("Neue Fehlzeit"));
			}
		}



		private void FehlzeitBearbeiten()
		{
			if (lvFehlzeiten.SelectedItems.Count == 0) return;
			if (lvFehlzeiten.SelectedItems[0].Tag == null) return;


			Fehlzeit fz = (Fehlzeit)lvFehlzeiten.SelectedItems[0].Tag;
			FehlzeitDialog fzd = new FehlzeitDialog(fz, personal);
			if (fzd.ShowDialog() == DialogResult.OK)
			{
				if (fzd.split) FehlzeitLaden(cbGebuchtFehlzeit.Checked);
				else
					if (!cbGebuchtFehlzeit.Checked) UpdateFehlzeitItem(lvFehlzeiten.SelectedItems[0]);
				AnwesenheitenLaden();
				zeitkontogeladen = false;
			}
		}


		private void FehlzeitLöschen()
		{
			if (lvFehlzeiten.SelectedItems.Count == 0) return;
			if (lvFehlzeiten.SelectedItems[0].Tag == null) return;

			try
			{
				Fehlzeit fz = (Fehlzeit)(lvFehlzeiten.SelectedItems[0].Tag);
				if (fz.Gebucht)
				{
					if (isAdmin && personal != null && personal.ID == fz.PersID)
					{
						DateTime von = fz.DateVon.Date;
						if (von.Year == personal.AktAbschlussJahr)
						{
							if (MessageBox.Show(
								Sprachtools.Translate("Sind Sie sicher dass Sie diese gebuchte Fehlzeit löschen wollen?"),
								Sprachtools.Translate("Löschen"),
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Warning,
								MessageBoxDefaultButton.Button2
								) == DialogResult.No) return;
						}
						else
							throw new ApplicationException(
								Sprachtools.Translate("Gebuchte Fehlzeiten können hier nicht gelöscht werden.")
								);
					}
					else
						throw new ApplicationException(
							Sprachtools.Translate("Gebuchte Fehlzeiten können hier nicht gelöscht werden.")
							);
				}
				else
				{
					if (MessageBox.Show(
						Sprachtools.Translate("Sind Sie sicher dass Sie diese Fehlzeit löschen wollen?"),
						Sprachtools.Translate("Löschen"),
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button2
						) == DialogResult.No) return;
				}
				fz.Delete();

				if (fz.Gebucht)
				{
					PersonalModul.Arbeitszeiterfassung.Zeitkonto.AktualisiereAbschlüsse(fz.VonGesamt, fz.BisGesamt, personal);
				}
				lvFehlzeiten.DeleteItem(fz);
				AnwesenheitenLaden();
				zeitkontogeladen = false;
			}
			catch (ApplicationException e)
			{
				ZephirEvents.Notification(e, Sprachtools.Translate("Löschen"));
			}
		}

		private void UpdateFehlzeitItem(ListViewItem lvi)
		{
			if (lvi != null)
			{
				Fehlzeit fz = (Fehlzeit)lvi.Tag;
				lvi.SubItems[chFehlzeitVon.Index].Text = fz.DateVon == null ? "" : fz.DateVon.Date.ToShortDateString();
				if (fz.DateBis == null) lvi.SubItems[chFehlzeitBis.Index].Text = fz.DateVon == null ? "" : fz.DateVon.Date.ToShortDateString();
				else lvi.SubItems[chFehlzeitBis.Index].Text = fz.DateBis == null ? "" : fz.DateBis.Date.ToShortDateString();
				lvi.SubItems[chStundenVon.Index].Text = fz.UhrzeitVon == null ? "" : fz.UhrzeitVon.Date.ToShortTimeString();
				lvi.SubItems[chStundenBis.Index].Text = fz.UhrzeitBis == null ? "" : fz.UhrzeitBis.Date.ToShortTimeString();
				lvi.SubItems[chFehlzeitart.Index].Text = fz.Fehlzeitart;
				lvi.SubItems[chBemerkung.Index].Text = fz.Bemerkungen;
			}
		}



		private void lvFehlzeiten_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}

		private void lvFehlzeiten_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			FehlzeitBearbeiten();
		}

		private void lvFehlzeiten_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			FehlzeitNeu();
		}

		private void lvFehlzeiten_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			FehlzeitLöschen();
		}

		private void FehlzeitenGroupBox_GotFocus(object sender, System.EventArgs e)
		{
			if (personal == null && leiharbeiter == null) return;
			ucSuchPanel.PersonalGroupBox.Activated = false;
			UrlaubGroupBox.Activated = false;
			KrankmeldGroupBox.Activated = false;
			FehlzeitenGroupBox.Activated = true;
			AnwesenheitenGroupBox.Activated = false;
			UpdateButtons();
		}

		private void FehlzeitenGroupBox_LostFocus(object sender, System.EventArgs e)
		{
			if (personal == null && leiharbeiter == null) return;
			ucSuchPanel.PersonalGroupBox.Activated = true;
			UrlaubGroupBox.Activated = false;
			KrankmeldGroupBox.Activated = false;
			FehlzeitenGroupBox.Activated = false;
			AnwesenheitenGroupBox.Activated = false;
			UpdateButtons();
		}

		private void cbGebuchtFehlzeit_CheckedChanged(object sender, System.EventArgs e)
		{
			if (personal == null) return;
			FehlzeitLaden(cbGebuchtFehlzeit.Checked);
		}

		#endregion
	}
}
