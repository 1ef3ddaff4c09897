using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Betriebskalender.Kalender;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.PersonalEinrichtung
{
	/// <summary>
	/// Der Konstruktor der Personaleinrichtung (im ersten Stand fehlt er bei dieser Maske; die ältere Maske in
	/// 033_PersonalModul/src/PersonalModul/PersonalEinrichtungDialog.cs zeigt, was er tut): Rollen der Seiten,
	/// Mandantenverwaltung nur mit dem Recht dazu, die Einrichtung laden, Hinweis auf ein veraltetes Verfallsdatum,
	/// Bundesländer mit dem des Mandanten vorgewählt, Fokus- und Seitenereignisse, dann die Maske füllen.
	/// </summary>
	public partial class PersonalEinrichtungDialog
	{
		public PersonalEinrichtungDialog(User User)
			: base(User, CallaTia.LizenzTyp.PERSONAL_BASIS, "35")
		{
			InitializeComponent();
			beweglicheFeiertage = new List<BeweglicherFeiertag>();
			if (User == null || User.Current == null)
				return;

			RolleBeimStartFestlegen("35", "C1", "C2", "C3", "C4", "C5", null);
			InitZephirBaseClass(null, tcFormular, false);
			ChangedHandlerInstallieren(this);

			bool mandanten = User.Rechte.Permission(CallaTia.Access.Mandantenverwaltung);
			laMandantenverwaltung.Visible = !mandanten;
			buMandantenverwaltung.Visible = mandanten;

			personaleinrichtung = PersonalEinrichtung.GetPersonalEinrichtung();
			// The warning is only shown; the outdated date stays until a new one is saved.
			if (personaleinrichtung.dateVerfall != null && personaleinrichtung.dateVerfall < dbConn.GetDate())
				MessageBox.Show(Sprachtools.Translate("Das Datum wann die Restansprüche des Urlaubes verfallen ist veraltet.\nBitte geben Sie ein neues ein."),
					Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

			lvFeiertage.SetColumnTypes(ZephirColumnTypes.Text, ZephirColumnTypes.Datum, ZephirColumnTypes.Text);
			// Filling the list selects the client's state; its SelectedIndexChanged handler (set in the designer
			// part) loads the holidays of that state.
			cobBundesland.Laden("aBundName", "BundID", "Bundesland", "", false);
			cobBundesland.SelectedID = User.Mandant.DefaultBundID;

			tsKopieren.Visible = false;
			GotFocusHandlerInstallieren(grpUArt, new EventHandler(grpUArt_GotFocus));
			GotFocusHandlerInstallieren(grpFArt, new EventHandler(grpFArt_GotFocus));
			LostFocusHandlerInstallieren(grpUArt, new EventHandler(grpUArt_LostFocus));
			LostFocusHandlerInstallieren(grpFArt, new EventHandler(grpFArt_LostFocus));
			tpAbschluss.Enter += new EventHandler(tpAbschluss_Enter);
			tpUArt.Enter += new EventHandler(tpUArt_Enter);
			tpFeiertage.Enter += new EventHandler(tpFeiertage_Enter);
			tpFehlzeiten.Enter += new EventHandler(tpFehlzeiten_Enter);
			tpDatenbank.Enter += new EventHandler(tpDatenbank_Enter);

			Editiermodus(personaleinrichtung.IsNew);
			MaskenLaden();
			UpdateButtons();
			TabPagesAnzeigeAnpassen(tcFormular, "C1", "C2", "C3", "C4", "C5", null, tpAbschluss, tpUArt, tpFeiertage, tpFehlzeiten, tpDatenbank, null);
		}
	}
}
