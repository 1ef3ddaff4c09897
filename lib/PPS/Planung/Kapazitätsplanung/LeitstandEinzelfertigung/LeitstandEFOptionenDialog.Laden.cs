using System;
using System.Windows.Forms;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Konstruktor des Optionen-Dialogs: füllt die Reiter aus den Einstellungen (LeitstandEFNutzereinstellungen des Nutzers
	/// und des Betrachters ID 0, LeitstandEFGlobaleEinstellungen) und den Listen der Maschinen, Arbeitskräfte, Ablagen und
	/// Zeitmodelle; OnClosing (LeitstandEFOptionenDialog.Zeitmodelle.cs) schreibt sie bei OK zurück.
	/// </summary>
	public partial class LeitstandEFOptionenDialog
	{
		public LeitstandEFOptionenDialog()
		{
			isLoading = true;
			InitializeComponent();
			InitListViewSort();

			// Löschen/Kopieren eines Zeitmodells (auch über die Tasten in ProcessCmdKey)
			miZeitmodellKopieren = new MenuItem(Sprachtools.Translate("Kopieren"), miZeitmodellKopieren_Click);
			miZeitmodellLöschen = new MenuItem(Sprachtools.Translate("Löschen"), miZeitmodellLöschen_Click);
			lvZeitmodelle.ContextMenu = new ContextMenu(new MenuItem[] { miZeitmodellKopieren, miZeitmodellLöschen });

			// Die Stelle eines Eintrags ist der gespeicherte ScrollSpeed (0..4).
			cobScrollSpeed.Items.Add(Sprachtools.Translate("sehr langsam"));
			cobScrollSpeed.Items.Add(Sprachtools.Translate("langsam"));
			cobScrollSpeed.Items.Add(Sprachtools.Translate("mittel"));
			cobScrollSpeed.Items.Add(Sprachtools.Translate("schnell"));
			cobScrollSpeed.Items.Add(Sprachtools.Translate("sehr schnell"));

			userSettings = LeitstandEFNutzereinstellungen.GetNutzereinstellungen(User.Current.ID);
			readonlySettings = LeitstandEFNutzereinstellungen.GetNutzereinstellungen(0);

			cobScrollSpeed.SelectedIndex = Math.Min(4, Math.Max(0, userSettings.ScrollSpeed));
			cbMaschMonatKosten.Checked = userSettings.KostenAusRessourcen;
			cbMaschMonatZeiten.Checked = userSettings.ZeitenAusRessourcen;
			cbKollisionAufträge.Checked = userSettings.KollisionInFertigungsauftrag;
			cbKollisionAG.Checked = userSettings.KollisionInArbeitsgang;
			cbAllPosNum1.Checked = userSettings.PositionAnzeigen;
			cbAllBearbTyp1.Checked = userSettings.BearbeitungstypAnzeigen;
			cbAllArtikel1.Checked = userSettings.ArtikelBezeichnungAnzeigen;
			cbAllKommentar1.Checked = userSettings.KommentarInRessourcenÜbersicht;
			cbAllPfeil1.Checked = userSettings.PfeileAnzeigen;
			rbAllFarbeFA1.Checked = userSettings.FarbeNachFA;
			rbAllFarbeAG1.Checked = !userSettings.FarbeNachFA;

			cbAllPosNum2.Checked = readonlySettings.PositionAnzeigen;
			cbAllBearbTyp2.Checked = readonlySettings.BearbeitungstypAnzeigen;
			cbAllArtikel2.Checked = readonlySettings.ArtikelBezeichnungAnzeigen;
			cbAllKommentar2.Checked = readonlySettings.KommentarInRessourcenÜbersicht;
			cbAllPfeil2.Checked = readonlySettings.PfeileAnzeigen;
			cbAllAngebote.Checked = readonlySettings.AngeboteAnzeigen;
			rbAllFarbeFA2.Checked = readonlySettings.FarbeNachFA;
			rbAllFarbeAG2.Checked = !readonlySettings.FarbeNachFA;
			cbMTermineLieferdatum1.Checked = readonlySettings.MeldungTerminDeadline;
			cbMTermineVerspätet1.Checked = readonlySettings.MeldungTerminVerspätet;
			cbMInfo.Checked = readonlySettings.MeldungInformation;
			cbMWarnung.Checked = readonlySettings.MeldungWarnung;
			cbMKritisch.Checked = readonlySettings.MeldungKritisch;

			cbSchichtmodelle.Checked = LeitstandEFGlobaleEinstellungen.GetGlobaleEinstellungen().SchichtmodelleLaden;
			tbTimer.Value = LeitstandEFGlobaleEinstellungen.GetGlobaleEinstellungen().TimerInterval;

			// alle Maschinen und Arbeitskräfte, unabhängig von der Sichtbarkeit (Konfiguration)
			col = new LEFmaschineCollection();
			col.LadeEinträge();
			foreach (LEFmaschine lefm in col)
			{
				ListViewItem lvi = new ListViewItem(new string[lvMaschinen.Columns.Count]);
				SetLEFmaschine2Lvi(lefm, lvi);
				lvMaschinen.Items.Add(lvi);
			}
			LEFarbeitskraftCollection akCol = new LEFarbeitskraftCollection();
			akCol.LadeEinträge(true);
			foreach (LEFarbeitskraft lefa in akCol)
			{
				ListViewItem lvi = new ListViewItem(new string[lvArbeitskräfte.Columns.Count]);
				SetLEFarbeitskraft2Lvi(lefa, lvi);
				lvArbeitskräfte.Items.Add(lvi);
			}
			LadeAblagen();
			LadeZeitmodellSchemata();

			// Zeitraum der Zeitmodell-Liste: heute bis in LeitstandEF.MAXYEARS Jahren
			DateTime heute = User.Current.Datenbankverbindung.GetDate().Date;
			dtZeitmodellVon.ZephirValue = heute;
			dtZeitmodellBis.ZephirValue = heute.AddYears(LeitstandEF.MAXYEARS);
			dtZeitmodellVonValue = heute;
			dtZeitmodellBisValue = heute.AddYears(LeitstandEF.MAXYEARS);
			lvZeitmodelle_Protected();
			isLoading = false;
		}
	}
}
