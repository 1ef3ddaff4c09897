using System;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.Ausstattung
{
	/// <summary>
	/// Der Konstruktor der Ausstattungsmaske (im ersten Stand fehlt er bei dieser Maske; die ältere Maske in
	/// 033_PersonalModul/src/AusstattungsModul/AusstattungsFormular.Designer.cs zeigt, was er tut): Rollen der Seiten,
	/// Auswahl Personal/Fremdpersonal, Ereignisse der Listen und Gruppen, dann die erste Suche.
	/// </summary>
	public partial class AusstattungsFormular
	{
		public AusstattungsFormular(User User)
			: base(User, CallaTia.LizenzTyp.Standard, "34")
		{
			InitializeComponent();

			if (User == null || User.Current == null)
				return;

			RolleBeimStartFestlegen("34", "BE", "BF", null, null, null, null);
			ucPersonal.Visible = true;
			ucLeiharbeiter.Visible = false;

			PersonalNr = Sprachtools.Translate("Pers.-Nr.");
			LeiharbeiterNr = Sprachtools.Translate("Fremdpers.-Nr.");
			cobPersLeih.Items.Add(PersonalNr);
			cobPersLeih.Items.Add(LeiharbeiterNr);
			cobPersLeih.SelectedIndex = 0;

			InitZephirBaseClass(ucSuchPanel, tcFormular, false);

			ucSuchPanel.AusstattungListView.SelectedIndexChanged += new EventHandler(AusstattungListView_SelectedIndexChanged);
			ucSuchPanel.AusstattungListView.ItemActivate += new EventHandler(AusstattungsListView_ItemActivate);
			ucSuchPanel.AusleiheListView.ItemActivate += new EventHandler(AusleiheListView_ItemActivate);
			ucSuchPanel.AusleiheListView.SelectedIndexChanged += new EventHandler(AusleiheListView_SelectedIndexChanged);

			ChangedHandlerInstallieren(tcFormular);
			GotFocusHandlerInstallieren(AusstattungGroupBox, new EventHandler(AusstattungGroupFocused));
			GotFocusHandlerInstallieren(AusleiheGroupBox, new EventHandler(AusleiheGroupFocused));
			GotFocusHandlerInstallieren(ucSuchPanel.AusstattungListView, new EventHandler(AusstattungGroupFocused));
			GotFocusHandlerInstallieren(ucSuchPanel.AusleiheListView, new EventHandler(AusleiheGroupFocused));

			// Beim Laden der Menge keine Änderung melden (sonst fragt das Speichern an dieser Stelle nach).
			tbMenge.ContentChanged -= new EventHandler(DatensatzWurdeVerändert);

			ucPersonal.User = User;
			ucLeiharbeiter.User = User;
			KeineAusstattungAusgewählt();

			ucSuchPanel.SucheBeginnen();
			ActiveControl = ucSuchPanel.tbSuchText;

			TabPagesAnzeigeAnpassen(tcFormular, "BE", "BF", null, null, null, null, tabAusstattung, tabAusleihe, null, null, null, null);
		}
	}
}
