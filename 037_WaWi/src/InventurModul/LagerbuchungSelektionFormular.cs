/*
 * Lets the user choose an article, a source storage slot and a target storage area and slot, plus
 * the quantity to move, and hands the result back through the public fields `variante`,
 * `ausgangslager`, `ziellager` and `menge`. The public constructors chain through the private user
 * constructor, then either preset the target from arguments or fill every field from an existing
 * selection record. The target slot combo box is filled by `ucZielLager_AuswahlGeändert`, and
 * `SetLagerplatz` can only select a slot already in that list. When the dialog closes with OK,
 * `OnClosing` runs `ValidateLager`, which writes the result fields or keeps the dialog open.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using WaWi.Artikel.Lagerverwaltung;
using System.ComponentModel;
using WaWi.Artikel.Inventur;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;


using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace InventurModul
{
    public partial class LagerbuchungSelektionFormular : System.Windows.Forms.Form
    {
        public LagerbuchungSelektionFormular()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Stores the user and its database connection for later dialogs. It adds inventory and
        /// repair storage to the types the target picker accepts.
        /// </summary>
        private LagerbuchungSelektionFormular(Benutzerverwaltung.User user): this()
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;

            ucZielLager.ZulässigeLagerTypen.Add(LagerTyp.Inventurlager);
            ucZielLager.ZulässigeLagerTypen.Add(LagerTyp.Reparaturlager);
            this.ActiveControl = ucArtikelPicker;
        }

        /// <summary>
        /// Presets the target area and slot for a new selection. Setting the source
        /// `lagerbereichID` to -1 marks "no source chosen yet", which `ValidateLager` rejects until
        /// the Wählen button sets a real source.
        /// </summary>
        public LagerbuchungSelektionFormular(Benutzerverwaltung.User user, LagerBereich ziellagerbereich, LagerPlatz ziellagerplatz, ListView lv) : this(user)
        {
            if (ziellagerbereich != null)
                ucZielLager.LagerBereich = new LagerBereich(ziellagerbereich.Lager, ziellagerbereich.ID);
            // `SetLagerplatz` only searches the combo box's current items, so a slot that is not
            // listed there stays unselected.
            if (ziellagerplatz != null)
                SetLagerplatz(ziellagerplatz.ID);
            else
                ziellager.lagerplatzID = -1;
            ausgangslager.lagerbereichID = -1;
            selektion = lv;
            this.ActiveControl = ucArtikelPicker;
        }

		/// <summary>
		/// Rebuilds the dialog from an existing selection record so it can be edited. Source names
		/// are loaded from the stored IDs, and both quantities are restored.
		/// </summary>
		public LagerbuchungSelektionFormular(Benutzerverwaltung.User user, ZuordnungLagerbuchungselektion selekt, ListView lv) : this(user)
		{
            ucArtikelPicker.Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(selekt.artikelID);
            ausgangslager.lagerortID = selekt.ausgangsLagerOrtID;
			Lager alager = new Lager(ausgangslager.lagerortID);
			ausgangslager.lagerbereichID = selekt.ausgangsLOBereichID;
			LagerBereich albereich = new LagerBereich(alager, ausgangslager.lagerbereichID);
			ausgangslager.lagerbereich = albereich.Bezeichnung;
			ausgangslager.lagerort = albereich.Lager.Bezeichnung;
			ausgangslager.lagerplatzID = selekt.ausgangsLOPlatzID;
            ausgangslager.lagerplatz = LagerManager.GetLagerPlatz(ausgangslager.lagerplatzID).Bezeichnung;
            tbAusgangsLagerort.Text = ausgangslager.lagerort;
            tbAusgangsLagerbereich.Text = ausgangslager.lagerbereich;
            tbAusgangsLagerplatz.Text = ausgangslager.lagerplatz;
            ausgangslager.menge = selekt.menge;
            tbLagermenge.Value = selekt.menge;

            ziellager.lagerortID = selekt.ziellagerOrtID;
			alager = new Lager(ziellager.lagerortID);
			ziellager.lagerbereichID = selekt.zielLOBereichID;
			ucZielLager.LagerBereich = new LagerBereich(alager, ziellager.lagerbereichID);
			selektion = lv;
			// Runs after the target area is assigned, so the slot can be looked up among that
			// area's listed slots.
			SetLagerplatz(selekt.zielLOPlatzID);
			ziellager.menge = selekt.umlagerungsmenge;
			tbUmlagerungsmenge.Value = selekt.umlagerungsmenge;
			this.ActiveControl = ucArtikelPicker;
		}

		/// <summary>
		/// Checks the target, the source and the slot reservation, showing a message and returning
		/// false at the first failure. On success it fills `variante`, `ziellager` and `menge` for
		/// the caller.
		/// </summary>
		private bool ValidateLager()
		{
            if (ucZielLager.LagerBereich == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Sie müssen ein Lager auswählen."));
                return false;
            }

            if ( ucZielLager!= null && ucZielLager.LagerBereich != null)
            {
                if (ucZielLager.LagerBereich.BereichSperre || ucZielLager.Lagerplatz.LagerSperre )
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Das ausgewählte Ziellager/Lagerbereich ist gesperrt und kann nicht verwendet werden."));
                    return false;
                }
            }

			// -1 means no source slot was ever picked, either from a record or from the selection
			// dialog.
			if (ausgangslager.lagerbereichID == -1 || ucZielLager.LagerBereich == null)
			{
                System.Windows.Forms.MessageBox.Show(
                    Sprachtools.Translate("Es muss ein Ausgangslager und ein Ziellager angegeben werden."),
                    Sprachtools.Translate("Achtung"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Asterisk);
				return false;
			}

			variante = ucArtikelPicker.Artikel;

			// A slot from the combo box is used only if the article has slot management and a slot
			// is selected. In every other case the area's default slot is used.
			if (variante.BasisArtikel.LagerplatzFührung && cobZielLagerplatz.SelectedItem != null)
			{
				LagerPlatz ausgPlatz = (LagerPlatz)cobZielLagerplatz.SelectedItem;

				// A slot reserved for a different article cannot receive this one. An unreserved
				// slot, or one reserved for this same variant, is accepted.
				if (ausgPlatz.Artikel != null && ausgPlatz.Artikel.ID != variante.ID)
				{
                    MessageBox.Show(
                        Sprachtools.Translate("Dieser Lagerplatz ist bereits für einen anderen Artikel reserviert."),
                        Sprachtools.Translate("Fehler"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation);
					return false;
				}
				else
				{
					ziellager.lagerplatzID = ausgPlatz.ID;
					ziellager.lagerplatz = ausgPlatz.Bezeichnung;
				}
			}
			else	// wenn ohne Lagerplatzführung oder wenn Lagerplatzführung ohne Angabe des Lagerplatzes, so immer  auf Default-Lagerplatz lagern
			{
				LagerPlatz platz = ucZielLager.LagerBereich.DefaultLagerPlatz;
				ziellager.lagerplatzID = platz.ID;
				ziellager.lagerplatz = platz.Bezeichnung;
			}

			ziellager.lagerbereich = ucZielLager.LagerBereich.Bezeichnung;
			ziellager.lagerbereichID = ucZielLager.LagerBereich.ID;
			ziellager.lagerort = ucZielLager.LagerBereich.Lager.Bezeichnung;
			ziellager.lagerortID = ucZielLager.LagerBereich.Lager.ID;
			
			// Caps the transfer at the source stock. For example, with Lagermenge 10 and
			// Umlagerungsmenge 15, the box is reset to 10 and `menge` becomes 10.
			if (tbUmlagerungsmenge.Value > tbLagermenge.Value)
			{
				tbUmlagerungsmenge.Value = tbLagermenge.Value;
			}
			menge = tbUmlagerungsmenge.Value;
			return true;
		}

		/// <summary>
		/// Selects the first listed slot whose ID matches. With no match, the current selection is
		/// left as it was.
		/// </summary>
		private void SetLagerplatz(int platzID)
		{
			if (cobZielLagerplatz.Items != null)
			{
				foreach (LagerPlatz lp in cobZielLagerplatz.Items)
				{
					if (lp.ID == platzID)
					{
						cobZielLagerplatz.SelectedItem = lp;
						break;
					}
				}
			}
		}

        /// <summary>
        /// Only an OK result is checked here. Because the OK button has `CausesValidation` set to
        /// false, this is where all controls and the storage choice are validated. Setting `Cancel`
        /// keeps the dialog open with its input.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                if (!ZephirDialogHelper.ValidateAllControls(this) || !ValidateLager())
                    e.Cancel = true;
            }
        }

		/// <summary>
		/// Opens the source selection dialog for the chosen article. If that dialog reports no
		/// storage, nothing happens.
		/// </summary>
		private void buAusgangslagerWählen_Click(object sender, System.EventArgs e)
		{
			if (ucArtikelPicker.Artikel != null)
			{
				using (LagerAuswahlFormular las = new LagerAuswahlFormular(user, ucArtikelPicker.Artikel, selektion))

                if (las.lagervorhanden)
                {
                    if (las.ShowDialog(this) == DialogResult.OK)
                {
                    Lager lagerVonPlatz = new Lager(las.AktLagervariante.lagerortID);

                    LagerPlatz lagerVonPlatz2 = LagerManager.GetLagerPlatz(las.AktLagervariante.lagerplatzID);
                    // A locked slot or area aborts the choice and keeps the previous source
                    // unchanged.
                    if (lagerVonPlatz2.LagerSperre || lagerVonPlatz2.LagerBereichSperre)
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Das ausgewählte Ziellager/Lagerbereich ist gesperrt und kann nicht verwendet werden!"));
                        return;
                    }
                    WaWi.Artikel.Inventur.UmlagerungLagervariante _v = las.AktLagervariante;
                    // Builds a new `UmlagerungLagervariante` from the dialog's current values,
                    // field by field.
                    this.ausgangslager = new UmlagerungLagervariante { lagervarianteID = _v.lagervarianteID, varianteID = _v.varianteID, lagerortID = _v.lagerortID,
                        lagerbereichID = _v.lagerbereichID, lagerplatzID = _v.lagerplatzID, lagerort = _v.lagerort, lagerbereich = _v.lagerbereich,
                        lagerplatz = _v.lagerplatz, menge = _v.menge, ausgewählt = _v.ausgewählt };
                    tbAusgangsLagerort.Text = ausgangslager.lagerort;
                    tbAusgangsLagerbereich.Text = ausgangslager.lagerbereich;
                    tbAusgangsLagerplatz.Text = ausgangslager.lagerplatz;
                    tbLagermenge.Value = ausgangslager.menge;
                    // The transfer quantity starts at the full stock of the chosen source slot.
                    tbUmlagerungsmenge.Value = ausgangslager.menge;
                }
                }
            }
			else
			{
                System.Windows.Forms.MessageBox.Show(
                    Sprachtools.Translate("Es muss zuerst ein Artikel gewählt werden"),
                    Sprachtools.Translate("Achtung"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk,
					MessageBoxDefaultButton.Button1);
			}
			
		}

        /// <summary>
        /// Rebuilds the slot list whenever the target area changes. A locked storage or area clears
        /// the picker and throws, so no locked target stays selected.
        /// </summary>
        private void ucZielLager_AuswahlGeändert(object sender, System.EventArgs e)
        {
            if (ucZielLager.LagerBereich != null)
            {
                if (ucZielLager.LagerBereich.Lager.Lagersperre || ucZielLager.LagerBereich.BereichSperre)
                {
                    ucZielLager.LagerBereich = null;
                    throw new InvalidOperationException(Sprachtools.Translate("Das ausgewählte Ziellager/Lagerbereich ist gesperrt und kann nicht verwendet werden!"));
                }
            }

            cobZielLagerplatz.Items.Clear();
            // The combo box stays protected unless at least one non-default slot is added below.
            // Default slots are left out because `ValidateLager` falls back to the default slot
            // when nothing is selected.
            cobZielLagerplatz.Protected = true;

            if (ucZielLager.LagerBereich != null)
            {
                // Keine Lagerplätze für reine lagerplatzfreie Artikel..
                Artikel artikel = ucArtikelPicker.Artikel;
                // With no article chosen yet, the slots are still listed, so picking the target
                // first works.
                if (artikel == null || artikel.BasisArtikel.LagerplatzFührung)
                {
                    foreach (LagerPlatz item in ucZielLager.LagerBereich.Lagerplätze)
                    {
                        if (!item.IsDefault)
                        {
                            cobZielLagerplatz.Items.Add(item);
                            cobZielLagerplatz.Protected = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Switching to an article without slot management empties the list. Switching to one with
        /// slot management refills an empty list by calling the target handler directly.
        /// </summary>
        private void ucArtikelPicker_AuswahlGeändert(object sender, EventArgs e)
        {
            if (ucArtikelPicker.Artikel != null)
            {
                if (ucArtikelPicker.Artikel.BasisArtikel.LagerplatzFührung == false)
                {
                    cobZielLagerplatz.Items.Clear();
                    cobZielLagerplatz.Protected = true;
                    cobZielLagerplatz.ResetText();
                }
                else
                {
                    if (cobZielLagerplatz.Items.Count == 0)
                    {
                        ucZielLager_AuswahlGeändert(null, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Cancelling keeps focus in the picker until a valid article is entered.
        /// </summary>
        private void ucArtikelPicker_Validating(object sender, CancelEventArgs e)
        {
            if (ucArtikelPicker.Artikel == null)
            {
                MessageBox.Show(
                    Sprachtools.Translate("Bitte geben Sie einen gültigen Artikel ein."),
                    Sprachtools.Translate("Fehler"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Replaces the designer's `n4` format with the quantity format from the settings.
        /// </summary>
        private void LagerbuchungSelektionFormular_Load(object sender, EventArgs e)
        {
            string format = ZephirEinrichtung.GetEinrichtung().MengenangabenFormat;
            tbUmlagerungsmenge.Format = format;
            tbLagermenge.Format = format;
        }

        /// <summary>
        /// The save keys click OK, which goes through the `OnClosing` validation, and Escape clicks
        /// Cancel. Returning true stops further processing of the key.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys KeyData)
        {
            if (KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.SpeichernAbschliessen) ||
                KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.SpeichernStart))
            {
                this.buOK.Focus();
                this.buOK.PerformClick();
                return true;
            }
            if (KeyData == Keys.Escape)
            {
                buAbbrechen.Focus();
                buAbbrechen.PerformClick();
                return true;
            }
            return base.ProcessCmdKey(ref msg, KeyData);
        }
    }
}
