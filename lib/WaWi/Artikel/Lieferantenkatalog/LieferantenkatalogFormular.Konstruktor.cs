using System;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Artikel.Lieferantenkatalog
{
	/// <summary>
	/// Der Hauptkonstruktor der Lieferantenkatalogmaske (im ersten Stand rufen ihn alle Konstruktoren auf, er steht
	/// nirgends): Maske aufbauen, Suchpanel einrichten, Ereignisse der Liste, Formate, die Auswahllisten (Währung,
	/// Garantieeinheit, Gewichtmerker); ein gegebener Katalogartikel wird geladen. Seite: true, wenn die Maske von
	/// einem Lieferanten aus geöffnet wird (der Datensatz wird beim Laden gleich in Bearbeitung genommen).
	/// </summary>
	public partial class LieferantenkatalogFormular
	{
		private bool pageflag = false;

		/// <summary>
		/// Die Schaltfläche über dem Detailbereich; der Designer der Maske setzt nur ihre Lage.
		/// </summary>
		private Button buttonC = new Button();

		/// <summary>
		/// Eintrag der Änderungen des geladenen Datensatzes in der Werkzeugleiste.
		/// </summary>
		private ToolStripItem miDatensatzÄnderungen
		{
			get { return tsÄnderungen; }
		}

		public LieferantenkatalogFormular(User User, bool Seite, Lieferantenkatalog LK, int KatalogartikelID)
			: base(User, CallaTia.LizenzTyp.Standard, WindowsControlLibrary.Benutzerverwaltung.Rolle.WaWi_Lager_Artikel.Code)
		{
			InitializeComponent();
			pageflag = Seite;

			if (User == null || User.Current == null)
				return;

			InitZephirBaseClass(ucSuchPanel, tcFormular, false);
			ucSuchPanel.Init(User);
			ucSuchPanel.LoadUserSettings();
			ucSuchPanel.lvLfKatArtikel.SelectedIndexChanged += new EventHandler(lvLfKatArtikel_SelectedIndexChanged);
			ucSuchPanel.lvLfKatArtikel.ItemActivate += new EventHandler(lvLfKatArtikel_ItemActivate);
			ChangedHandlerInstallieren(tcFormular);
			InitFormat();
			cobWährung.Laden("aKuerzel", "WaehrungID", "Waehrung", "WaehrungID<>0", false);
			cobGarantieEKEinheit.Items.AddRange(WaWi.Artikel.Artikelstamm.GarantieZeitEinheit.GetValues());
			cobGewichtmerker.Items.AddRange(WaWi.Artikel.Artikelstamm.Kupfermerker.GetValues());

			if (LK != null)
			{
				ucSuchPanel.bParentIsLoading = true;
				ucSuchPanel.Auswählen(LK);
				ucSuchPanel.bParentIsLoading = false;
				KatalogartikelLaden(LK.ID, false);
			}
			else if (KatalogartikelID > 0)
				KatalogartikelLaden(KatalogartikelID, false);
		}
	}
}
