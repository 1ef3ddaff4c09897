/*
 * Saves the personal or leiharbeiter record shown in the working-time form and keeps its tabs in
 * step. Speichern first writes the leave days and then the carry-over values, and afterwards
 * recomputes the leave account and the sick-day figures. The per-tab methods lock input controls
 * when the current user lacks write permission for aktRolle. UpdateButtons sets the toolbar from
 * the modified flags, edit mode, the selected tab and the selected list row. The Update…Item
 * methods copy the object held in a ListViewItem's Tag into that row's sub-items by column index,
 * and UrlaubLaden and UrlaubBearbeiten rebuild or edit the leave list.
 */
using DatabaseLibrary;
using FiBuModul;
using FormularModul;
using PersonalModul.Leiharbeiter;
using PersonalModul.Projektstunden;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.Arbeitszeiterfassung;

/// <summary>
/// Ansicht Personal.
/// </summary>
public partial class ArbeitszeitFormular : ZephirBaseForm2
{
	#region Überschriebene Methoden

	/// <summary>
	/// Speichert das anzuzeigende Personal.
	/// </summary>
	/// <returns>true wenn erfolgreich</returns>
	protected override bool Speichern()
	{
		// Returns false without writing anything when nothing is marked modified, since
		// UpdateButtons enables tsSpeichern only in that case, or when any control on the tab
		// control fails validation.
		if (!tsSpeichern.Enabled) return false;
		if (!ValidateAllControls(tcFormular)) return false;
		// Urlaubsstage
		if (personal != null)
		{
			// The leave days are saved on the personal record first, on their own, so they are
			// stored even when the Vortrag tab is not part of the form.
			personal.AnzUtage = tbUrlaubstage.Value;
			personal.Zusatzurlaub = tbZusatzurlaub.Value;
			personal.Save();
		}
		// Vortrag
		if (tcFormular.Contains(tpVortrag))
		{
			if (personal != null)
			{
				// A new Vortragsdaten is created only when no carry-over rows exist yet; otherwise
				// the vortragsdaten instance already held by the form receives the values.
				if (Vortragsdaten.Vortrag(personal).Count == 0) vortragsdaten = new Vortragsdaten(personal);
				vortragsdaten.urlausbvortrag = tbUrlaubsvotrag.Value;
				vortragsdaten.stundenvortrag = tbStundenvortrag.Value;
				// The sick-day carry-over is written straight into the personal table by PersID,
				// outside the Vortragsdaten object that vortragsdaten.Save stores.
				personal.dbConn.UpdateValues("personal", "PersID=" + personal.PersID, new Parameter("krankVortrag", tbKrankentageVortrag.Value));
				vortragsdaten.Save();
			}
			else if (leiharbeiter != null)
			{
				// Same pattern for a leiharbeiter, which has no sick-day carry-over field to
				// write.
				if (Vortragsdaten.Vortrag(leiharbeiter).Count == 0) vortragsdaten = new Vortragsdaten(leiharbeiter);
				vortragsdaten.stundenvortrag = tbStundenvortrag.Value;
				vortragsdaten.urlausbvortrag = tbUrlaubsvotrag.Value;
				vortragsdaten.Save();
			}

			// Runs after the saves because UpdateUrlaubskonto reads Vortragsdaten.VortragUrlaub
			// and UpdateKrankenStatistik reads personal.KranktageVortrag, so the shown totals then
			// include the new carry-over values.
			if (personal != null)
			{
				UpdateUrlaubskonto();
				UpdateKrankenStatistik();
			}
		}

		return true;
	}


	/// <summary>
	/// Expects two-digit hours, one separator character and two-digit minutes, so "08:30" gives
	/// hour 8, minute 30 on day 1 of month 1 of year 1. Shorter text makes Substring throw, and
	/// non-digits make int.Parse throw.
	/// </summary>
	private DateTime StringToTime(string Datumsstring)
	{
		// An empty string yields DateTime.MinValue and is not parsed.
		if (Datumsstring.Length == 0)
		{
			return DateTime.MinValue;
		}

		int h = int.Parse(Datumsstring.Substring(0, 2));
		int m = int.Parse(Datumsstring.Substring(3, 2));
		return new DateTime(1, 1, 1, h, m, 0);
	}

	#endregion

	#region Sonstiges

	/// <summary>
	/// Prüft ob der entsprechende Reiter nur lesbar sein soll.
	/// </summary>
	private void tpAnwesenheitenSchreibgeschützt()
	{
		// Each of these tab methods first adjusts the buttons for the primary search list; the
		// Protected flags below are only ever set to true here, never back to false.
		ButtonsAnpassen(ucSuchPanel.lvPrimary, tsBearbeiten);
		if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
		{
			tbStatus.Protected = true;
			tbBis.Protected = true;
			raAktDatum.Protected = true;
			raAuswahlDatum.Protected = true;
			ucDateAnzeige.Protected = true;
			raLfdMonat.Protected = true;
			raFolgemonat.Protected = true;
			raAuswahlMonat.Protected = true;
			cobMonat.Protected = true;
			raLfdJahr.Protected = true;
			raFolgejahr.Protected = true;
			raAuswahlJahr.Protected = true;
			cobJahr.Protected = true;
			lvAnwesenheiten.Protected = true;
		}
	}

	/// <summary>
	/// Prüft ob der entsprechende Reiter nur lesbar sein soll.
	/// </summary>
	private void tpFehlzeitenSchreibgeschützt()
	{
		ButtonsAnpassen(ucSuchPanel.lvPrimary, tsBearbeiten);
		if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
		{
			tbKrankAkt.Protected = true;
			tbKrankFolgejahr.Protected = true;
			tbKrankVJ.Protected = true;
			tbKrankGes.Protected = true;
			cbGebuchtKrank.Protected = true;
			lvKrankmeldung.Protected = true;
			cbGebuchtFehlzeit.Protected = true;
			lvFehlzeiten.Protected = true;
		}
	}

	/// <summary>
	/// Prüft ob der entsprechende Reiter nur lesbar sein soll.
	/// </summary>
	private void tpProjektstundenSchreibgeschützt()
	{
		ButtonsAnpassen(ucSuchPanel.lvPrimary, tsBearbeiten);
		// Unlike the other tabs, this one is locked through SetEdit(true) on the resources
		// control, and UpdateButtons makes its own SetEdit call from edit mode, Bearbeiten and
		// role B3.
		if (!User.Current.RolePermission(aktRolle, RoleAccess.Write)) ucMitarbeiterRessourcen.SetEdit(true);
	}

	/// <summary>
	/// Prüft ob der entsprechende Reiter nur lesbar sein soll.
	/// </summary>
	private void tpUrlaubSchreibgeschützt()
	{
		ButtonsAnpassen(ucSuchPanel.lvPrimary, tsBearbeiten);
		if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
		{
			tbUrlaubstage.Protected = true;
			tbZusatzurlaub.Protected = true;
			tbRestVJ.Protected = true;
			tbVerfallen.Protected = true;
			tbGesamt.Protected = true;
			tbGenommen.Protected = true;
			tbGenVJ.Protected = true;
			tbResttage.Protected = true;
			tbUrlaubFolgejahr.Protected = true;
			tbBeanspruchtFolgejahr.Protected = true;
			tbRestFolgejahr.Protected = true;
			cbGebucht.Protected = true;
			lvUrlaub.Protected = true;
		}
	}

	/// <summary>
	/// Prüft ob der entsprechende Reiter nur lesbar sein soll.
	/// </summary>
	private void tpVortragSchreibgeschützt()
	{
		ButtonsAnpassen(ucSuchPanel.lvPrimary, tsBearbeiten);
		if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
		{
			tbUrlaubsvotrag.Protected = true;
			tbStundenvortrag.Protected = true;
			tbKrankentageVortrag.Protected = true;
		}
	}

	/// <summary>
	/// Prüft ob der entsprechende Reiter nur lesbar sein soll.
	/// </summary>
	private void tpZeitkontoSchreibgeschützt()
	{
		ButtonsAnpassen(ucSuchPanel.lvPrimary, tsBearbeiten);
		if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
		{
			tbSoll.Protected = true;
			tbIst.Protected = true;
			tbFehl.Protected = true;

			tbSollFM.Protected = true;
			tbIstFM.Protected = true;
			tbFehlFM.Protected = true;

			tbSollJahr.Protected = true;
			tbIstJahr.Protected = true;
			tbFehlJahr.Protected = true;

			tbDiff.Protected = true;
			tbDiffFM.Protected = true;
			tbDiffJahr.Protected = true;

			tbÜberstdVortrag.Protected = true;
			tbÜberstdGenommen.Protected = true;
			tbÜberstdDiff.Protected = true;

			tbStundenSaldoVortrag.Protected = true;
			tbStundeSaldoLfdMon.Protected = true;
			tbStundenSaldoFolgeMon.Protected = true;
			tbSSaldoDif.Protected = true;
			cobÜbersichtJahr.Protected = true;
			cobÜbersichtMonat.Protected = true;
			tbÜbersichtSollstunden.Protected = true;
			tbÜbsersichtIststunden.Protected = true;
			tbÜbsersichtFehlstunden.Protected = true;
			tbÜbersichtDiffernzstunden.Protected = true;
			tbÜbersichtüberstunden.Protected = true;
		}
	}

	/// <summary>
	/// Fügt in der Anwesenheitenliste der ListViewItem das Datum und die Uhrzeit ein.
	/// </summary>
	/// <param name="Lvi"></param>
	/// <param name="Datum"></param>
	private void UpdateAnwesenheitsItem(ListViewItem Lvi, DateTime Datum)
	{
		// inserting is true only while the sub-items are rewritten and is reset at the end.
		inserting = true;

		// The type test is exact, so only a Tag of exactly Abwesenheit or Anwesenheit fills the
		// row; any other Tag leaves the row unchanged.
		if (Lvi != null && Lvi.Tag.GetType() == typeof(Abwesenheit))
		{
			Abwesenheit abw = (Abwesenheit)Lvi.Tag;

			// A MinValue date blanks the month and date cells; the month is not padded, so month 3
			// shows as "3/" followed by the year.
			Lvi.SubItems[chMonat.Index].Text = Datum != DateTime.MinValue ? Datum.Month + "/" + Datum.Year : "";
			Lvi.SubItems[chDatum.Index].Text = Datum != DateTime.MinValue ? Datum.ToShortDateString() : "";
			// Absence times are shown via TimeSpan.ToString, such as "08:30:00", while attendance
			// times below use the short time format.
			Lvi.SubItems[chUhrzeitVon.Index].Text = abw.UhrzeitVon == null ? "" : abw.UhrzeitVon.Date.TimeOfDay.ToString();
			Lvi.SubItems[chUhrzeitBis.Index].Text = abw.UhrzeitBis == null ? "" : abw.UhrzeitBis.Date.TimeOfDay.ToString();
			Lvi.SubItems[chStatus.Index].Text = abw.status.Bezeichnung;
			Lvi.SubItems[chBemerkung.Index].Text = abw.Bemerkungen;
		}
		else if (Lvi != null && Lvi.Tag.GetType() == typeof(Anwesenheit))
		{
			Anwesenheit anw = (Anwesenheit)Lvi.Tag;

			Lvi.SubItems[chMonat.Index].Text = Datum != DateTime.MinValue ? Datum.Month + "/" + Datum.Year : "";
			Lvi.SubItems[chDatum.Index].Text = Datum != DateTime.MinValue ? Datum.ToShortDateString() : "";
			// A time of exactly midnight is treated as not set and shows an empty cell.
			Lvi.SubItems[chUhrzeitVon.Index].Text = anw.UhrzeitVon.TimeOfDay == TimeSpan.Zero ? "" : anw.UhrzeitVon.ToShortTimeString();
			Lvi.SubItems[chUhrzeitBis.Index].Text = anw.UhrzeitBis.TimeOfDay == TimeSpan.Zero ? "" : anw.UhrzeitBis.ToShortTimeString();
			if (anw.AußerHaus)
			{
				Lvi.SubItems[chStatus.Index].Text = Sprachtools.Translate("außer Haus");
			}
			else
			{
				Lvi.SubItems[chStatus.Index].Text = "";
			}
			Lvi.SubItems[chBemerkung.Index].Text = anw.Bemerkungen;
		}

		inserting = false;
	}

	/// <summary>
	/// Aktualisiert die EditButtons
	/// </summary>
	protected override void UpdateButtons()
	{
		bool modified = false;

		// Speichern- und Verwerfenbutton in Formtitel
		if (this.personal != null)
		{
			// Speichern and Verwerfen follow whether the shown record is modified or new; the
			// personal record is checked before the leiharbeiter.
			modified = this.personal.Modified || this.personal.IsNew;
		}
		else if (this.leiharbeiter != null)
		{
			modified = this.leiharbeiter.Modified || this.leiharbeiter.IsNew;
		}

		tsKopieren.Enabled = false;
		tsNeu.Enabled = false;
		tsBearbeiten.Enabled = (!editiermodus) && ((leiharbeiter != null && leiharbeiter.NochAktiv) || (personal != null && personal.NochAktiv));
		tsLöschen.Enabled = false;
		tsSpeichern.Enabled = modified;
		tsVerwerfen.Enabled = modified;
		//Buttons je nach Reiter auf dem das Formular ist anpassen
		if (personal != null)
		{
			tsBearbeiten.Enabled = !editiermodus;
			// On the Urlaub tab in edit mode, deleting and editing need a selected row that
			// carries a Urlaub object in its Tag.
			if (editiermodus && lvUrlaub.SelectedItems.Count > 0 && tcFormular.SelectedTab == tpUrlaub)
			{
				tsLöschen.Enabled = lvUrlaub.SelectedItems[0].Tag != null;
				tsBearbeiten.Enabled = lvUrlaub.SelectedItems[0].Tag != null;
			}
			if (editiermodus && tcFormular.SelectedTab == tpFehlzeiten)
			{
				// A selected sick note takes precedence over a selected absence when both lists
				// have a selection.
				if (lvKrankmeldung.SelectedItems.Count > 0)
				{
					tsLöschen.Enabled = lvKrankmeldung.SelectedItems[0].Tag != null;
					tsBearbeiten.Enabled = lvKrankmeldung.SelectedItems[0].Tag != null;
				}
				else if (lvFehlzeiten.SelectedItems.Count > 0)
				{
					tsLöschen.Enabled = lvFehlzeiten.SelectedItems[0].Tag != null;
					tsBearbeiten.Enabled = lvFehlzeiten.SelectedItems[0].Tag != null;
				}
			}
			if (editiermodus && lvAnwesenheiten.SelectedItems.Count > 0 && tcFormular.SelectedTab == tpAnwesenheiten)
			{
				// For personal, only attendance rows can be deleted or edited; rows tagged as
				// Abwesenheit leave both buttons off.
				tsLöschen.Enabled = (lvAnwesenheiten.SelectedItems[0].Tag != null && lvAnwesenheiten.SelectedItems[0].Tag.GetType() == typeof(Anwesenheit));
				tsBearbeiten.Enabled = (lvAnwesenheiten.SelectedItems[0].Tag != null && lvAnwesenheiten.SelectedItems[0].Tag.GetType() == typeof(Anwesenheit));
			}
		}
		// This is not an else branch, so when both records are set, the leiharbeiter rules are
		// applied last and win.
		if (leiharbeiter != null)
		{
			tsBearbeiten.Enabled = !editiermodus;
			if (editiermodus && lvAnwesenheiten.SelectedItems.Count > 0 && tcFormular.SelectedTab == tpAnwesenheiten)
			{
				// Here deletion needs only a non-null Tag, while editing still requires an
				// Anwesenheit.
				tsLöschen.Enabled = lvAnwesenheiten.SelectedItems[0].Tag != null;
				tsBearbeiten.Enabled = (lvAnwesenheiten.SelectedItems[0].Tag != null && lvAnwesenheiten.SelectedItems[0].Tag.GetType() == typeof(Anwesenheit));

			}
		}
		PrepareButtons(false);

		// In edit mode Bearbeiten is left disabled after PrepareButtons, and the SetEdit call that
		// follows reads this final state, so it has to stay last.
		if (editiermodus) this.tsBearbeiten.Enabled = false;
		// The Projektstunden lists store at once: outside the edit mode only where Bearbeiten is on (and the role B3 may write,
		// as tpProjektstundenSchreibgeschützt asks).
		ucMitarbeiterRessourcen.SetEdit(!editiermodus && !tsBearbeiten.Enabled || !User.Current.RolePermission("B3", RoleAccess.Write));
	}

	/// <summary>
	/// Füllt die Daten der Fehlzeit in das ListViewItem Lvi
	/// </summary>
	/// <param name="Lvi"></param>
	private void UpdateFehlzeitItem(ListViewItem Lvi)
	{
		if (Lvi != null)
		{
			// The Tag must be a Fehlzeit; any other object makes the cast throw.
			Fehlzeit fz = (Fehlzeit)Lvi.Tag;

			Lvi.SubItems[chFehlzeitVon.Index].Text = fz.DateVon == null ? "" : fz.DateVon.Date.ToShortDateString();
			// An absence without an end date shows its start date in the end column, as a single
			// day.
			if (fz.DateBis == null)
			{
				Lvi.SubItems[chFehlzeitBis.Index].Text = fz.DateVon == null ? "" : fz.DateVon.Date.ToShortDateString();
			}
			else
			{
				Lvi.SubItems[chFehlzeitBis.Index].Text = fz.DateBis == null ? "" : fz.DateBis.Date.ToShortDateString();
			}
			Lvi.SubItems[chStundenVon.Index].Text = fz.UhrzeitVon == null ? "" : fz.UhrzeitVon.Date.ToShortTimeString();
			Lvi.SubItems[chStundenBis.Index].Text = fz.UhrzeitBis == null ? "" : fz.UhrzeitBis.Date.ToShortTimeString();
			Lvi.SubItems[chFehlzeitart.Index].Text = fz.FArt.Name;
			Lvi.SubItems[chBemerkung.Index].Text = fz.Bemerkungen;
		}
	}

	/// <summary>
	/// aktualisiert die Statistik bezüglich Krankentagen
	/// </summary>
	public void UpdateKrankenStatistik()
	{
		// Requires personal to be set, because its KranktageVortrag is read below.
		KrankListe list = new KrankListe(personal);

		// TageAkt is called twice: element 0 fills tbKrankAkt and element 1 fills
		// tbKrankFolgejahr.
		tbKrankAkt.Value = list.TageAkt()[0];
		tbKrankFolgejahr.Value = list.TageAkt()[1];
		// The previous-year value includes the stored carry-over, and the total adds all three
		// boxes, so 3 + 1 + 2 gives 6.
		tbKrankVJ.Value = list.TageVJ() + personal.KranktageVortrag;
		tbKrankGes.Value = tbKrankAkt.Value + tbKrankVJ.Value + tbKrankFolgejahr.Value;

	}

	/// <summary>
	/// Füllt die Daten der Krankmeldung in ein ListViewItem
	/// </summary>
	/// <param name="Lvi"></param>
	public void UpdateKrankmeldItem(ListViewItem Lvi)
	{
		if (Lvi != null)
		{
			Krankmeldung km = (Krankmeldung)Lvi.Tag;

			Lvi.SubItems[chKrankVon.Index].Text = km.KrankVon == null ? "" : km.KrankVon.Date.ToShortDateString();
			Lvi.SubItems[chKrankBis.Index].Text = km.KrankBis == null ? "" : km.KrankBis.Date.ToShortDateString();
			Lvi.SubItems[chKrankMeldArt.Index].Text = km.Krankmeldungsart;
			Lvi.SubItems[chKrankBemerkungen.Index].Text = km.Bemerkungen;
		}
	}

	/// <summary>
	/// Aktualisiert den Personalstatus
	/// </summary>
	public void UpdateStatus()
	{
		DateTime gültigAb = DateTime.MinValue;
		DateTime gültigBis = DateTime.MaxValue;
		PersonalStatus status;
		// Any form without a personal record takes the leiharbeiter path, where the four "until"
		// controls are hidden up front; note that the out arguments are passed here as gültigBis
		// first, then gültigAb.
		if ((personal == null) || (leiharbeiter != null))
		{
			tbBis.Visible = false;
			label7.Visible = false;
			laGrund.Visible = false;
			laStatus.Visible = false;
			status = PersonalModul.Leiharbeiter.Leiharbeiter.GetStatus(leiharbeiter.LeihArbID, out gültigBis, out gültigAb);
		}
		else
		{
			// The status returned for the personal record is turned into a PersonalStatus by its
			// ID before the comparisons below.
			status = PersonalStatus.GetByID(Personal.GetStatus(personal.PersID, out gültigAb, out gültigBis).ID);
		}

		tbStatus.Text = status.ToString();

		// Only Krank, Urlaub and Fehlzeit show the coloured label and the end date; any other
		// status hides them and returns.
		if (status != PersonalStatus.Krank && status != PersonalStatus.Urlaub && status != PersonalStatus.Fehlzeit)
		{
			tbBis.Visible = false;
			label7.Visible = false;
			laGrund.Visible = false;
			laStatus.Visible = false;
			return;
		}

		tbBis.Visible = true;
		label7.Visible = true;
		laGrund.Visible = true;
		laStatus.Visible = true;
		laStatus.Text = status.ToString();

		if (status == PersonalStatus.Urlaub)
		{
			laStatus.BackColor = Color.PaleGreen;
		}
		else if (status == PersonalStatus.Krank)
		{
			laStatus.BackColor = Color.LightSalmon;
		}
		else if (status == PersonalStatus.Fehlzeit)
		{
			laStatus.BackColor = Color.Lavender;
		}
		else
		{
			laStatus.Visible = false;
		}

		// The "until" box is filled from gültigBis.
		tbBis.Text = gültigBis.ToShortDateString();
	}

	/// <summary>
	/// Füllt das ListviewItem Lvi mit den Daten des Urlaubs.
	/// </summary>
	/// <param name="Lvi">ListViewItem, das gefüllt werden soll</param>
	public void UpdateUrlaubItem(ListViewItem Lvi)
	{
		if (Lvi != null)
		{
			// The Tag must be a Urlaub; the Vertretung column stays empty when no substitute is
			// set.
			Urlaub url = (Urlaub)Lvi.Tag;

			Lvi.SubItems[chKürzel.Index].Text = url.Kürzel;
			Lvi.SubItems[chUrlaubsjahr.Index].Text = url.Urlaubsjahr.ToString();
			Lvi.SubItems[chVon1.Index].Text = url.DateVon == null ? "" :
				url.DateVon.Date.ToShortDateString();
			Lvi.SubItems[chBis1.Index].Text = url.DateBis == null ? "" :
				url.DateBis.Date.ToShortDateString();
			Lvi.SubItems[chbeantragteTage.Index].Text = url.Beantragt;
			Lvi.SubItems[chUrlaubsvertretung.Index].Text = url.Vertretung == null ? "" : url.Vertretung.VollName;
			Lvi.SubItems[chBemerkungen1.Index].Text = url.Bemerkungen;
		}
	}


	/// <summary>
	/// Aktualisiert das Urlaubskonto anhand des aktuellen Buchungsmonats.
	/// </summary>
	public void UpdateUrlaubskonto()
	{
		// Builds the list with month 0 when nurJahr is set and with the month of dtBuchungsmonat
		// otherwise, and always passes false as the last argument, unlike UrlaubLaden, which
		// passes cbGebucht.Checked.
		UpdateUrlaubskonto(
			new Urlaubsliste(personal, nurJahr ? 0 : dtBuchungsmonat.Month, dtBuchungsmonat.Year, false));
	}

	/// <summary>
	/// Aktualisiert das Urlaubskonto anhand der übergebenen Urlaubsliste
	/// </summary>
	/// <param name="Urlaubsliste"></param>
	public void UpdateUrlaubskonto(Urlaubsliste Urlaubsliste)
	{
		// Genommen is read by index: 0 fills tbGenommen, 1 fills the previous-year column and 2
		// fills the following-year column.
		decimal[] genommen = Urlaubsliste.Genommen;

		tbGenommen.Value = genommen[0];
		tbRestVJ.Value = personal.RestVJ + Vortragsdaten.VortragUrlaub(personal);
		tbGenVJ.Value = genommen[1];

		// A negative previous-year value is moved into the current figure: with 10 and -2,
		// tbGenommen becomes 8 and tbGenVJ becomes 0.
		if (tbGenVJ.Value < 0)
		{
			tbGenommen.Value += tbGenVJ.Value;
			tbGenVJ.Value = 0;
		}

		tbVerfallen.Value = Math.Min(0, personal.verfallenerUrl);
		tbGesamt.Value = Urlaubsliste.Gesamt;
		tbResttage.Value = Urlaubsliste.Resttage;
		// Zero or negative remaining days get the warning colour from WarnFarbe.
		tbResttage.ForeColor = WarnFarbe(Urlaubsliste.Resttage <= 0);

		tbUrlaubFolgejahr.Value = personal.AnzUtage;
		tbBeanspruchtFolgejahr.Value = genommen[2];
		// With 30 leave days and 5 already claimed, 25 remain; 30 claimed gives 0 and turns on the
		// warning colour.
		tbRestFolgejahr.Value = personal.AnzUtage - genommen[2];
		tbRestFolgejahr.ForeColor = WarnFarbe(tbRestFolgejahr.Value <= 0);
	}

	/// <summary>
	/// Ruft Dialog für das Bearbeiten von beantragten Urlaub auf.
	/// </summary>
	private void UrlaubBearbeiten()
	{
		// Does nothing without a selected row that carries a Urlaub in its Tag.
		if (lvUrlaub.SelectedItems.Count == 0 || lvUrlaub.SelectedItems[0].Tag == null) return;

		// While verfallenVerweigert is set, the dialog is not opened; the user is told to let the
		// remaining days lapse and RestansprüchePrüfen runs instead.
		if (verfallenVerweigert)
		{
			MessageBox.Show(this, Sprachtools.Translate(
				"Sie müssen erst die Resttage verfallen lassen um einen Urlaub bearbeiten zu können."),
				Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
			RestansprüchePrüfen();
			return;
		}

		using (Urlaubsdialog frm = new Urlaubsdialog((Urlaub)lvUrlaub.SelectedItems[0].Tag, personal))
		{
			if (frm.ShowDialog(this) == DialogResult.OK)
			{
				// When the dialog reports Split, the whole list is reloaded; otherwise only the
				// selected row is refreshed from its edited object.
				if (frm.Split)
				{
					UrlaubLaden();
				}
				else
				{
					UpdateUrlaubItem(lvUrlaub.SelectedItems[0]);
				}
				// After any accepted change the leave account and the attendance list are rebuilt,
				// and zeitkontogeladen is reset to false.
				UpdateUrlaubskonto();
				AnwesenheitenLaden();
				zeitkontogeladen = false;
			}
		}
	}

	/// <summary>
	/// Läd den beantragten Urlaub
	/// </summary>
	private void UrlaubLaden()
	{
		// Everything is cleared and reset to zero and the default text colour before the null
		// check, so without a personal record the tab shows an empty list and zeros.
		lvUrlaub.Empty();

		tbUrlaubstage.Value = 0;
		tbZusatzurlaub.Value = 0;
		tbGenommen.Value = 0;
		tbRestVJ.Value = 0;
		tbGenVJ.Value = 0;
		tbVerfallen.Value = 0;
		tbGesamt.Value = 0;
		tbResttage.Value = 0;
		tbResttage.ForeColor = SystemColors.ControlText;

		tbUrlaubFolgejahr.Value = 0;
		tbBeanspruchtFolgejahr.Value = 0;
		tbRestFolgejahr.Value = 0;
		tbRestFolgejahr.ForeColor = SystemColors.ControlText;

		if (personal == null) return;

		// BuchungsmonatAusgeben is called before dtBuchungsmonat is read for the list below.
		BuchungsmonatAusgeben(personal, null);

		// The rows come from a list filtered by month, year and the Gebucht checkbox, while the
		// account figures come from the separate gesamt list, so the filter does not change the
		// totals.
		Urlaubsliste UrlaubAnz = new(
			personal, nurJahr ? 0 : dtBuchungsmonat.Month, dtBuchungsmonat.Year, cbGebucht.Checked);

		Urlaubsliste gesamt = new(personal, false);

		foreach (Urlaub url in UrlaubAnz.UListe)
		{
			// One empty string per column creates every sub-item, so the indexed writes in
			// UpdateUrlaubItem find their cells.
			ListViewItem mydListItem = new ListViewItem(new string[lvUrlaub.Columns.Count]);
			mydListItem.Tag = url;
			lvUrlaub.Items.Add(mydListItem);

			UpdateUrlaubItem(mydListItem);
		}

		// Takes a snapshot of the modified flag: if the loading steps between mark personal as
		// modified, the flag is cleared and the buttons are refreshed, so loading alone leaves
		// Speichern and Verwerfen off.
		bool modif = personal.Modified;
		UpdateUrlaubskonto(gesamt);
		tbUrlaubstage.Value = personal.AnzUtage;
		tbZusatzurlaub.Value = personal.Zusatzurlaub;
		lvUrlaub.SortBy(chVon1, true);
		if (!modif && personal.Modified)
		{
			personal.SetNichtModified();
			UpdateButtons();
		}
	}
	#endregion

}
