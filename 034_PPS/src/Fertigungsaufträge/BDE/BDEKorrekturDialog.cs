/*
 * Lets a user correct the production-data feedback recorded for a production order, either one
 * chosen in the picker or one passed in. Both constructors refuse to set up the dialog without
 * write permission "56". The order constructor also refuses when the order is null or StatusGültig
 * rejects it; on that refusal it sets DialogResult to Abort and calls Close. StatusGültig accepts
 * only three order statuses and can put the order into edit mode, recording that in leaveEditMode.
 * Init then configures the list columns, context menu, OK and cancel buttons, combo boxes, units,
 * decimal places and minimum values. It calls MaskenLaden before FahEintragInMaske, bracketing the
 * loading steps with isLoading.
 */
#region Using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Misc;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Einrichtung;
using PPS.Stammdaten;

#endregion

namespace PPS.Fertigungsaufträge.BDE
{
	public partial class BDEKorrekturDialog : ZephirDialog
	{
		#region Members
		private bool skipEventHandlers;
		private CachedFA kopieDerHistorie;
		private CachedFAP aktCachedFap;
		private PPSEinrichtung aktPPSEinrichtung;
		private FertigungsauftragHistory aktHistory;
		private Fertigungsauftrag auftrag;
		/// <summary>
		/// faAuswahlMöglich is true only in the parameterless constructor, where the picker stays
		/// usable. leaveEditMode becomes true only when StatusGültig itself switched the order into
		/// edit mode. isLoading is raised in Init during MaskenLaden and the first combo
		/// selections, and lowered before FahEintragInMaske.
		/// </summary>
		private bool faAuswahlMöglich, leaveEditMode, isLoading;
		/// <summary>
		/// Defaults to true; only the order constructor can turn it off, and StatusGültig skips the
		/// edit-mode request when it is false and faAuswahlMöglich is false.
		/// </summary>
		private bool checkEditMode = true;
		/// <summary>
		/// Both constructors set this back to false; it is set to false again on the order
		/// constructor's rejection path.
		/// </summary>
		private bool bdeKorrekturIsDone;
		/// <summary>
		/// Filled by setzeRundungsSummand, which both constructors call.
		/// </summary>
		decimal rundungsSummand;
		[ZephirNonSerialisable]
		private DB_Connection dbConn;
		[ZephirNonSerialisable]
		private User user;
		/// <summary>
		/// Init copies this value into MaxNachkommaStellen of every quantity and time control,
		/// including ucEingelagert and ucEinzulagern.
		/// </summary>
		private int nks_int = -1;
		private IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobArbeitsgang;
		private WindowsControlLibrary.BaseControls.ZephirLabel labelArbeitsgang;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobBearbeiter;
		private WindowsControlLibrary.BaseControls.ZephirLabel labelBearbeiter;
		private WindowsControlLibrary.BaseControls.ZephirLabel labelMaschine;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobMaschine;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobArt;
		private WindowsControlLibrary.BaseControls.ZephirLabel labelArt;
		private FertigungsauftragPicker ucAuftrag;
		private WindowsControlLibrary.BaseControls.ZephirLabel labelFA;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvMeldungen;
		private ColumnHeader chPosition;
		private ColumnHeader chArbeitsgang;
		private ColumnHeader chMitarbeiter;
		private ColumnHeader chMaschine;
		private ColumnHeader chArt;
		private ColumnHeader chMenge;
		private ColumnHeader chDatum;
		private ColumnHeader chBDE;

		#endregion Members

		private WindowsControlLibrary.BaseControls.ZephirLabel laAusbring;
		private EinheitenControl ucAktMaschine;
		private EinheitenControl ucAktArbeiter;
		private WindowsControlLibrary.BaseControls.ZephirLabel laNacharbeit;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAusschuss;
		private WindowsControlLibrary.BaseControls.ZephirLabel laGutmenge;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAkt;
		private WindowsControlLibrary.BaseControls.ZephirLabel laIst;
		private WindowsControlLibrary.BaseControls.ZephirLabel laSoll;
		private WindowsControlLibrary.BaseControls.ZephirLabel laArbeiter;
		private WindowsControlLibrary.BaseControls.ZephirLabel laMaschine;
		private WindowsControlLibrary.BaseControls.ZephirLabel laRüst;
		private EinheitenControl ucAktRüst;
		private EinheitenControl ucIstRüst;
		private EinheitenControl ucIstArbeiter;
		private EinheitenControl ucIstMaschine;
		private GroupBox gpEdit;
		private EinheitenControl ucSollRüst;
		private EinheitenControl ucSollArbeiter;
		private EinheitenControl ucSollMaschine;
		private GroupBox groupBox1;
		private Label labelBeschreibung;
        
		private WindowsControlLibrary.BaseControls.ZephirLabel laEinzulagern;
		private EinheitenControl ucEingelagert;
		private EinheitenControl ucEinzulagern;
		private WindowsControlLibrary.BaseControls.ZephirLabel laEingelagert;
		private EinheitenControl ucIstAusbring;
		private EinheitenControl ucAktAusbring;
		private EinheitenControl ucIstNacharbeit;
		private EinheitenControl ucIstAusschuss;
		private EinheitenControl ucIstGutmenge;
		private EinheitenControl ucSollGutmenge;
		private EinheitenControl ucAktNacharbeit;
		private EinheitenControl ucAktAusschuss;
		private GroupBox groupBox2;
		private WindowsControlLibrary.BaseControls.ZephirLabel laKommentar1;
		private EinheitenControl ucAktGutmenge;
		private EinheitenControl ucSollNacharbeit;
		private EinheitenControl ucSollAusschuss;
		private EinheitenControl ucSollAusbring;
		private WindowsControlLibrary.BaseControls.ZephirLabel laIstmenge;
		private EinheitenControl ucMehrmenge;
		private WindowsControlLibrary.BaseControls.ZephirLabel laMehrmenge;
		private EinheitenControl ucIstmenge;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAusschussFAP;
		private EinheitenControl ucNacharbeit;
		private WindowsControlLibrary.BaseControls.ZephirLabel laNacharbeitFAP;
		private EinheitenControl ucAusschuss;
		private WindowsControlLibrary.BaseControls.ZephirLabel laKommentar2;
		private WindowsControlLibrary.BaseControls.ZephirButton buLöschen;
		private WindowsControlLibrary.BaseControls.ZephirButton buNeu;
		private WindowsControlLibrary.BaseControls.ZephirLabel laGutmengeFAP;
		private EinheitenControl ucGutmengeFAP;

		private WindowsControlLibrary.BaseControls.ZephirButton buKorrektur;
		private WindowsControlLibrary.BaseControls.ZephirLabel laWiderspruch;
		private WindowsControlLibrary.BaseControls.ZephirButton buVergleich;
		private WindowsControlLibrary.BaseControls.ZephirButton buSollIst;
		private WindowsControlLibrary.BaseControls.ZephirLabel laEingesteuert;
		private ColumnHeader chAGCode;
		private ColumnHeader chAGSprachVarBez;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAGCode;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cbAusschussgrund;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbAusschussgrund;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAGaendern;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAGaktuell;

		/// <summary>
		/// Here InitializeComponent runs before setzeRundungsSummand and before any permission
		/// check, so the controls exist even when the dialog aborts.
		/// </summary>
		public BDEKorrekturDialog()
		{
			this.DialogResult = DialogResult.None;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			setzeRundungsSummand();

			// Without a current user the constructor returns with DialogResult still None and
			// without Init, so columns, buttons and units stay unconfigured.
			if (User.Current == null) return;
			// Without write permission "56", the dialog result is set to Abort and Close is
			// called. The constructor then returns, so the search status and Init are skipped
			// on this path.
			if (!User.Current.RolePermission("56", RoleAccess.write))
			{
				this.DialogResult = DialogResult.Abort;
				this.Close();
				return;
			}
			// Restricts the picker to the same three statuses that StatusGültig accepts.
			ucAuftrag.SuchStatus = new int[] { FertigungsauftragStatus.Abgeschlossen.ID, FertigungsauftragStatus.Ausgesteuert.ID, FertigungsauftragStatus.Eingesteuert.ID };

			if (User.Current == null) return;
			// With selection allowed, StatusGültig will always request edit mode, whatever
			// checkEditMode holds.
			faAuswahlMöglich = true;
			Init();
			bdeKorrekturIsDone = false;
		}
		/// <summary>
		/// All checks run before InitializeComponent, so on rejection no controls are created and
		/// the caller must test DialogResult for Abort. StatusGültig runs here while
		/// faAuswahlMöglich still holds its default false, so the edit-mode request depends only on
		/// the checkEditMode argument.
		/// </summary>
		public BDEKorrekturDialog(Fertigungsauftrag fa, bool checkEditMode)
		{
			setzeRundungsSummand();
			this.DialogResult = DialogResult.None;
			this.checkEditMode = checkEditMode;
			auftrag = fa;
			if (User.Current == null || !User.Current.RolePermission("56", RoleAccess.write) || auftrag == null
				|| !StatusGültig())
			{
				this.DialogResult = DialogResult.Abort;
				bdeKorrekturIsDone = false;
				this.Close();
				return;
			}
			// Loads the order's positions before the history and the masks are loaded below.
			auftrag.GetAllePositionen();

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The picker is locked and preset with the passed order, so the user cannot switch to
			// another order.
			ucAuftrag.Protected = true;
			ucAuftrag.Fertigungsauftrag = auftrag;
			faAuswahlMöglich = false;
			// The history is loaded before Init, unlike the parameterless path, which never calls
			// FaHistoryLaden in its constructor.
			FaHistoryLaden();
			bdeKorrekturIsDone = false;
			Init();
			// The label appears only for orders in status Eingesteuert, the one accepted status
			// that is neither finished nor ended.
			this.laEingesteuert.Visible = (auftrag.Status == FertigungsauftragStatus.Eingesteuert);
		}
		private void  Init()
		{
			// The array is sized by the column count and filled through each header's Index, so
			// the designer's column order does not matter. Columns not assigned here, such as
			// chAGCode and chAGSprachVarBez, keep the enum's default value.
			WindowsControlLibrary.ZephirColumnTypes[] spaltenTypen = new WindowsControlLibrary.ZephirColumnTypes[lvMeldungen.Columns.Count];
			spaltenTypen[chPosition.Index] = WindowsControlLibrary.ZephirColumnTypes.Int;
			spaltenTypen[chArbeitsgang.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
			spaltenTypen[chMitarbeiter.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
			spaltenTypen[chMaschine.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
			spaltenTypen[chArt.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
			spaltenTypen[chMenge.Index] = WindowsControlLibrary.ZephirColumnTypes.Number;
			spaltenTypen[chDatum.Index] = WindowsControlLibrary.ZephirColumnTypes.String;
			spaltenTypen[chBDE.Index] = WindowsControlLibrary.ZephirColumnTypes.Hidden;
			lvMeldungen.SetColumnTypes(spaltenTypen);

			// Replaces any existing context menu entries with a single delete entry that runs the
			// same handler as the delete button.
			lvMeldungen.ContextMenu.MenuItems.Clear();
			lvMeldungen.ContextMenu.MenuItems.Add(Sprachtools.Translate("Eintrag löschen  Entf"), new EventHandler(buLöschen_Click));
			EinlagernControlAnzeigen(false);

			// The OK button is widened to 160 and shifted 170 to the left, the cancel button
			// widened to 160 and shifted 85 to the left. For example, an OK button at X = 600 ends
			// at X = 430. The Click handlers are added on top of whatever the base dialog already
			// does; since Init runs once per constructor, each is attached once.
			OkButton.Width = 160;
			OkButton.Location = new Point(OkButton.Location.X - 170, OkButton.Location.Y);
			OkButton.Text = Sprachtools.Translate("Änderungen übernehmen");
			OkButton.Click += new EventHandler(OkButton_Click);
			AbbrechenButton.Width = 160;
			AbbrechenButton.Location = new Point(AbbrechenButton.Location.X - 85, AbbrechenButton.Location.Y);
			AbbrechenButton.Text = Sprachtools.Translate("Änderungen verwerfen");
			AbbrechenButton.Click += new EventHandler(AbbrechenButton_Click);

			// Setting SelectedIndex raises SelectedIndexChanged in Windows Forms, so handlers
			// fired by the steps below run while isLoading is true.
			isLoading = true;
			MaskenLaden(true);
			// Index 0 requires each combo box to hold at least one item at this point; an empty
			// box would throw ArgumentOutOfRangeException.
			cobArbeitsgang.SelectedIndex = 0;

			cobBearbeiter.SelectedIndex = 0;
			cobMaschine.SelectedIndex = 0;
			cobArt.SelectedIndex = 0;
			// Leaving the current-scrap input runs ucAktAusschuss_tbWertleave.
			ucAktAusschuss.tbWertleave += new EinheitenControl.tbWertLeaveEvent(ucAktAusschuss_tbWertleave);

			prepareASCGcb();

			isLoading = false;
			// Runs only after isLoading is lowered, so its control changes are treated as normal
			// updates.
			FahEintragInMaske();

			labelBeschreibung.Text = Sprachtools.Translate("Über die BDE-Korrektur können bei ausgesteuerten und abgeschlossenen Fertigungsaufträgen die zurückgemeldeten Werte der einzelnen Ressourcen nachträglich verändert werden. Die Menge des entnommenen Materials bleibt hiervon unberührt.\n\nDie Summe von Ist- und Mehrmenge des letzten Arbeitsganges sollte bei abgeschlossenen Fertigungsaufträgen die eingelagerte Menge nicht überschreiten, da der Lagerbestand nicht automatisch angepasst wird.");
			// Every control starts at zero; the Rüst, Arbeiter and Maschine controls get unit 12,
			// the quantity controls unit 32. ucEingelagert and ucEinzulagern receive no unit here.
			ucAktArbeiter.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(12));
			ucAktAusbring.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(32));
			ucAktAusschuss.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(32));
			ucAktGutmenge.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(32));
			ucAktMaschine.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(12));
			ucAktNacharbeit.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(32));
			ucAktRüst.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(12));
			ucIstArbeiter.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(12));
			ucIstAusbring.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(32));
			ucIstAusschuss.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(32));
			ucIstGutmenge.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(32));
			ucIstMaschine.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(12));
			ucIstNacharbeit.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(32));
			ucIstRüst.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(12));
			ucSollArbeiter.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(12));
			ucSollAusbring.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(32));
			ucSollAusschuss.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(32));
			ucSollGutmenge.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(32));
			ucSollMaschine.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(12));
			ucSollNacharbeit.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(32));
			ucSollRüst.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(12));
			ucGutmengeFAP.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(32));
			ucAusschuss.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(32));
			ucIstmenge.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(32));
			ucMehrmenge.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(32));
			ucNacharbeit.WertEinheit = new WertEinheit(Decimal.Zero, EinheitenTabelle.GetEinheitByID(32));

			ucAktArbeiter.MaxNachkommaStellen = nks_int;
			ucAktAusbring.MaxNachkommaStellen = nks_int;
			ucAktAusschuss.MaxNachkommaStellen = nks_int;
			ucAktGutmenge.MaxNachkommaStellen = nks_int;
			ucAktMaschine.MaxNachkommaStellen = nks_int;
			ucAktNacharbeit.MaxNachkommaStellen = nks_int;
			ucAktRüst.MaxNachkommaStellen = nks_int;
			ucIstArbeiter.MaxNachkommaStellen = nks_int;
			ucIstAusbring.MaxNachkommaStellen = nks_int;
			ucIstAusschuss.MaxNachkommaStellen = nks_int;
			ucIstGutmenge.MaxNachkommaStellen = nks_int;
			ucIstMaschine.MaxNachkommaStellen = nks_int;
			ucIstNacharbeit.MaxNachkommaStellen = nks_int;
			ucIstRüst.MaxNachkommaStellen = nks_int;
			ucSollArbeiter.MaxNachkommaStellen = nks_int;
			ucSollAusbring.MaxNachkommaStellen = nks_int;
			ucSollAusschuss.MaxNachkommaStellen = nks_int;
			ucSollGutmenge.MaxNachkommaStellen = nks_int;
			ucSollMaschine.MaxNachkommaStellen = nks_int;
			ucSollNacharbeit.MaxNachkommaStellen = nks_int;
			ucSollRüst.MaxNachkommaStellen = nks_int;
			ucGutmengeFAP.MaxNachkommaStellen = nks_int;
			ucAusschuss.MaxNachkommaStellen = nks_int;
			ucIstmenge.MaxNachkommaStellen = nks_int;
			ucMehrmenge.MaxNachkommaStellen = nks_int;
			ucNacharbeit.MaxNachkommaStellen = nks_int;
			ucEingelagert.MaxNachkommaStellen = nks_int;
			ucEinzulagern.MaxNachkommaStellen = nks_int;

			// Only the current resource inputs and the Mehrmenge, Ausschuss and Nacharbeit inputs
			// get a lower bound of zero; all other controls keep their own default minimum.
			ucAktArbeiter.MinValue = 0.0m;
			ucAktMaschine.MinValue = 0.0m;
			ucAktRüst.MinValue = 0.0m;
			ucMehrmenge.MinValue = 0.0m;
			ucAusschuss.MinValue = 0.0m;
			ucNacharbeit.MinValue = 0.0m;

			cobArbeitsgang.Focus();
			labelBearbeiter.Text = Sprachtools.TranslateDom(Domain.PPS, "Bearbeiter");
		}
		/// <summary>
		/// Returns false silently for a null order. For an order outside Ausgesteuert, Eingesteuert
		/// and Abgeschlossen it shows a warning, clears auftrag and returns false. Otherwise it may
		/// request edit mode and returns true unless that request throws.
		/// </summary>
		private bool StatusGültig()
		{
			if (auftrag == null) return false;
			if (auftrag != null
				&& auftrag.Status != FertigungsauftragStatus.Ausgesteuert
				&& auftrag.Status != FertigungsauftragStatus.Eingesteuert
				&& auftrag.Status != FertigungsauftragStatus.Abgeschlossen)
			{
				MessageBox.Show(this, Sprachtools.Translate("Der Fertigungsauftrag muss eingesteuert, ausgesteuert oder abgeschlossen sein."), Sprachtools.Translate("Korrektur der BDE-Daten"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.auftrag = null;
				return false;
			}

			// With a passed order and checkEditMode false, no edit-mode request is made and the
			// order is accepted as is.
			if (faAuswahlMöglich || checkEditMode)
			{
				try
				{
					// An order already in edit mode is left alone and leaveEditMode stays false,
					// so only a mode acquired here is marked for release.
					if (!auftrag.Editiermodus)
					{
						auftrag.QueryEditmode();
						leaveEditMode = true;
					}
				}
				catch (Exception ex)
				{
					// Any exception from the request is shown to the user together with the note
					// about exclusive access, and the method returns false; auftrag is not cleared
					// on this path.
					MessageBox.Show(this, ex.Message + "\n" + Sprachtools.Translate("Die BDE-Korrektur erfordert exklusiven Zugriff auf den Fertigungsauftrag."), Sprachtools.S_Hinweis,
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
			}

			return true;
		}

	}
}
