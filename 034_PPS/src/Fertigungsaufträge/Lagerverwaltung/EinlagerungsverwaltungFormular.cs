/*
 * Books finished production into stock for a selected production order. Choosing an order in the
 * order picker raises AuswahlGeändert, whose handler runs MaskenLaden to fill the read-only
 * quantity fields and propose a quantity, then UpdateButtons to set the Einlagern tool strip
 * button. A click on that button goes through OnToolstripItemClick to Einlagern. Einlagern checks
 * the entered quantity against a limit, books it on the order's main position either directly or
 * through a number dialog, saves the order and reloads the fields. The proposal in MaskenLaden and
 * the limit in Einlagern use one formula, chosen by the RestriktiveBDE setting. Neu clears the
 * form and locks the input fields again.
 */
#region Using-Direktiven
using System;
using WindowsControlLibrary.LaufendeNummern;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;

using WaWi.Artikel.Lagerverwaltung;

using PPS.Planung.Technologien;
using PPS.Einrichtung;
using CallaTia;
#endregion


namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
	/// Die Einlagerung im PPS
	/// </summary>
	public class EinlagerungsverwaltungFormular : WindowsControlLibrary.Base.ZephirBaseForm2
	{
		/// <summary>
		/// PPS settings, read at the end of the constructor. Einlagern and MaskenLaden use its
		/// RestriktiveBDE flag to choose between the two quantity limit formulas.
		/// </summary>
		private PPS.Einrichtung.PPSEinrichtung ppseinrichtung;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Shows the main position's Eingelagert. Einlagern subtracts this control's value from
		/// either limit formula.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucBereitsEingelagerteMenge;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private PPS.Planung.Technologien.TechnologiePicker ucTechnologie;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WaWi.Artikel.Lagerverwaltung.LagerPicker ucLager;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucSollMenge;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucZusatzMenge;
		/// <summary>
		/// Einlagern reads Mehrmenge for the restrictive limit from this control, not from the
		/// order, so it relies on MaskenLaden having filled it.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucMehrMenge;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		/// <summary>
		/// Holds SollMenge plus Mehrmenge. In non-restrictive mode, Einlagern takes its upper limit
		/// from this control's value.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucGesamtMenge;
		/// <summary>
		/// The only quantity the user types. MaskenLaden fills it with a proposal, and Einlagern
		/// books whatever it holds after validation.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucEinlagerungsmenge;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
		private System.Windows.Forms.TabPage tabEinlagerung;
		/// <summary>
		/// Created by the designer but placed into toolStripBase by the constructor. Its Enabled
		/// state also serves as the guard at the start of Einlagern.
		/// </summary>
		private System.Windows.Forms.ToolStripButton tsEinlagern;
		private System.Windows.Forms.GroupBox gbAuftrag;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAuftrag;
		/// <summary>
		/// The selected order is the only data source of the form. Its AuswahlGeändert event drives
		/// every reload.
		/// </summary>
		private PPS.Fertigungsaufträge.FertigungsauftragPicker ucAuftrag;
		private WindowsControlLibrary.BaseControls.ZephirLabel laEinlagerungsmenge;
		private System.Windows.Forms.ImageList ilIcons;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Scrap is display only and is locked in the constructor. MaskenLaden adds it to the good
		/// quantity for the produced total.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucAusschuss;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAusschuss;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucGutmenge;
		private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucZurückgemeldet;
		private WindowsControlLibrary.BaseControls.ZephirLabel laGutmenge;
		private WindowsControlLibrary.BaseControls.ZephirLabel laZurückgemeldet;

		/// <summary>
		/// Gibt das in der Basisklasse zugrundeliegende Datenbankobjekt zurück
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				// The form has no record of its own. All data comes from the order chosen in
				// ucAuftrag.
				return null;
			}
		}

		/// <summary>
		/// Konstruktor der EinlagerungsverwaltungFormular-Klasse
		/// </summary>
		public EinlagerungsverwaltungFormular()
            : base(LizenzTyp.PPSFormular_EAnl, "50")
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung.
			//
			InitializeComponent();

			// The database connection is taken only when a current user exists.
			user = User.Current;
			if (user != null)
			{
				dbConn = user.Datenbankverbindung;
			}
			// The base is initialized with no record and with tcFormular as the tab control before
			// the tool strip is edited below.
			base.InitZephirBaseClass(null, tcFormular, false);

			// The booking button goes at position 2 of the base tool strip.
			toolStripBase.Items.Insert(2, tsEinlagern);
			// No order is selected yet at this point, so tsEinlagern starts disabled.
			UpdateButtons();

			// Editing, saving, discarding and deleting are removed, because booking saves the
			// order directly.
			toolStripBase.Items.Remove(tsBearbeiten);
			toolStripBase.Items.Remove(tsSpeichern);
			toolStripBase.Items.Remove(tsVerwerfen);
			toolStripBase.Items.Remove(tsLöschen);

			// Negative quantities cannot be entered. The field stays locked until an order is
			// loaded.
			ucEinlagerungsmenge.MinValue = 0;
			ucEinlagerungsmenge.Protected = true;

			WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung zephireinrichtung = ZephirEinrichtung.GetEinrichtung();

			// All quantity fields use the number of decimal places set for PPS, so the values
			// shown match the limit message in Einlagern.
			ucGesamtMenge.MaxNachkommaStellen = zephireinrichtung.MengenAngabenNKS_PPS;
			ucEinlagerungsmenge.MaxNachkommaStellen = zephireinrichtung.MengenAngabenNKS_PPS;
			ucBereitsEingelagerteMenge.MaxNachkommaStellen = zephireinrichtung.MengenAngabenNKS_PPS;
			ucMehrMenge.MaxNachkommaStellen = zephireinrichtung.MengenAngabenNKS_PPS;
			ucSollMenge.MaxNachkommaStellen = zephireinrichtung.MengenAngabenNKS_PPS;
			ucZusatzMenge.MaxNachkommaStellen = zephireinrichtung.MengenAngabenNKS_PPS;
			ucGutmenge.MaxNachkommaStellen = zephireinrichtung.MengenAngabenNKS_PPS;
			ucZurückgemeldet.MaxNachkommaStellen = zephireinrichtung.MengenAngabenNKS_PPS;

			// The location picker stays locked until MaskenLaden unlocks it for an accepted order.
			ucLager.Protected = true;

			// The form starts empty, with the order picker focused.
			LeereMaskeLaden(tabEinlagerung);

			ActiveControl = ucAuftrag;

			ucAusschuss.Protected = true;
			ucAusschuss.MaxNachkommaStellen = zephireinrichtung.MengenAngabenNKS_PPS;

			// This assignment comes after LeereMaskeLaden, so the settings object is set only from
			// here on.
			ppseinrichtung = PPSEinrichtung.GetEinrichtung();
		}

		/// <summary>
		/// The order is chosen outside an edit mode (this form has none): its picker stays open after the base has
		/// protected the fields on load.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ucAuftrag.Protected = false;
		}

		/// <summary>
		/// Buttons aktualisieren
		/// </summary>
		protected override void UpdateButtons()
		{
			// The base record buttons are switched off because the form edits no record of its
			// own. Only Neu and Einlagern can be enabled here.
			buAbbrechen.Enabled = false;
			tsBearbeiten.Enabled = false;
			tsDrucken.Enabled = false;

			buErweitern.Enabled = false;
			tsKopieren.Enabled = false;
			tsLöschen.Enabled = false;
			buOK.Enabled = false;
			tsSpeichern.Enabled = false;
			tsVerwerfen.Enabled = false;

			tsNeu.Enabled = true;
			// Booking is possible only once an order is selected, with the right to edit orders.
			tsEinlagern.Enabled = ucAuftrag.Fertigungsauftrag != null && PermSet.Edit;

			// The base applies its own button preparation for the current search dialog mode after
			// the states above are set.
			base.PrepareButtons(base.SuchDialogModus);
		}

		/// <summary>
		/// Verarbeitung der bei Klick auf die Toolstrip-Buttons auszuführenden Methoden.
		/// </summary>
		/// <param name="e">Argumente bzgl. des Item-Clicks.</param>
		protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
		{
			// Only the booking button is handled here. Every other item goes to the base handler.
			if (e.ClickedItem == tsEinlagern)
			{
				Einlagern();
			}
			else
			{
				base.OnToolstripItemClick(e);
			}
		}

		/// <summary>
		/// Drops the selected order, empties the fields, relocks the inputs and refreshes the
		/// buttons, so tsEinlagern is disabled again.
		/// </summary>
		protected override void Neu()
		{
			ucAuftrag.Fertigungsauftrag = null;
			LeereMaskeLaden(tabEinlagerung);
			// After a reset, the quantity, location and scrap fields stay locked until MaskenLaden
			// loads an order.
			ucEinlagerungsmenge.TextboxProtected = true;
			ucLager.Protected = true;
			ucAusschuss.TextboxProtected = true;
			UpdateButtons();
			ActiveControl = ucAuftrag;
		}

		/// <summary>
		/// Durchführung der Produktionseinlagerung
		/// </summary>
		private void Einlagern()
		{
			// The method returns when no order is selected.
			if (!tsEinlagern.Enabled)
			{
				return;
			}

			// Values typed into the controls are validated before their quantities are read below.
			ValidateAllControls(tabEinlagerung);

			// Stays null until the main position is taken, which decides whether the availability
			// update after the finally block runs.
			FertigungsauftragPosition position = null;

			try
			{
				#region Nur einlagern, wenn Lager geführt wird

				// The order enters edit mode before any check, because the finally block always
				// calls LeaveEditmode.
				ucAuftrag.Fertigungsauftrag.QueryEditmode();

				// A null Technologie skips this check, so booking goes on without a stock keeping
				// test.
				if (ucAuftrag.Fertigungsauftrag.Technologie != null && !ucAuftrag.Fertigungsauftrag.Technologie.BasisArtikel.Bestandführung)
				{
					MessageBox.Show(this, Sprachtools.Translate("Für diesen Artikel ist die Lagerführung ausgeschaltet, somit kann er nicht ein- bzw. ausgelagert werden."),
					   Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				#endregion

				#region Einlagerungsmengen

				// The upper limit depends on the RestriktiveBDE setting. When it is on, only what
				// has been reported as produced counts: the last position's IstMenge plus
				// Mehrmenge, minus what is already stored. When it is off, the planned total
				// counts instead. Example: Soll 100, Mehr 10, stored 40 gives Gesamt 110, so at
				// most 70 can be stored.
				WertEinheit maximaleEinlagerung = ppseinrichtung.RestriktiveBDE ? ucAuftrag.Fertigungsauftrag.LetztePosition.IstMenge + ucMehrMenge.WertEinheit - ucBereitsEingelagerteMenge.WertEinheit
					: ucGesamtMenge.WertEinheit - ucBereitsEingelagerteMenge.WertEinheit;

				// Each ApplicationException below ends in the warning box of the first catch, and
				// the order is then neither booked nor saved.
				if (ucLager.LagerBereich == null)
				{
					throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen Lagerbereich aus in den Sie einlagern möchten."));
				}

				// Together with MinValue 0 from the constructor and the checks below, only a
				// positive quantity within the limit reaches the booking.
				if (ucEinlagerungsmenge.WertEinheit.Wert == 0)
				{
					ucEinlagerungsmenge.Focus();
					throw new ApplicationException(Sprachtools.Translate("Die Einlagerungsmenge darf nicht den Wert 0 haben."));
				}

				// Example: Gesamt 110 and 110 already stored give a limit of 0, so any entry is
				// refused here.
				if (maximaleEinlagerung.Wert <= 0)
				{
					ucEinlagerungsmenge.Focus();
					throw new ApplicationException(Sprachtools.Translate("Es gibt keine Einlagerungsmenge."));
				}
				// The entry is cut down to the limit before the exception, so the user sees the
				// allowed value and can confirm it by booking again.
				if (maximaleEinlagerung < ucEinlagerungsmenge.WertEinheit)
				{
					ucEinlagerungsmenge.Focus();
					ucEinlagerungsmenge.WertEinheit = maximaleEinlagerung;
					// The limit is formatted with "n" plus the PPS decimal count, for example n2
					// for two decimal places.
					throw new ApplicationException(Sprachtools.Translate("Es können maximal nur noch {0} eingelagert werden.", maximaleEinlagerung.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString())));
				}
				// Booking always goes to the HauptPosition, while the restrictive limit above is
				// based on the LetztePosition.
				position = ucAuftrag.Fertigungsauftrag.HauptPosition;

				// The proposal and location are stored on the position before booking. The direct
				// booking path below reads both back from it.
				position.ResetWaWiArtikel();
				position.EinlagerVorschlag = ucEinlagerungsmenge.WertEinheit;
				position.Lagerplatz = ucLager.Lagerplatz;
				if (position.EinlagerVorschlag.Wert != 0)
				{
					// Numbers are asked for only when the article needs serial, batch or drawing
					// numbers. For serial numbers, this applies only when SeriennrMenge is above
					// zero. If the dialog is not confirmed with OK, nothing is booked for this
					// position, but the steps after this block still run.
					if ((position.IstSeriennummerpflichtig && position.SeriennrMenge != null && position.SeriennrMenge.Wert > 0) || position.IstChargennummerpflichtig || position.IstZeichnungsnummerpflichtig)
					{
						bool ersteBuchung = true;
						// The dialog is built from the position, and the using block disposes of
						// it whatever the dialog result is.
						using (NummernvergabeDialog twd = new NummernvergabeDialog(position))
						{
							if (twd.ShowDialog(this) == DialogResult.OK)
							{
								foreach (NummernvergabeMenge line in twd.Nummernliste)
								{
									// Each dialog line is booked in the unit of the position's
									// SollMenge.
									WertEinheit menge = new WertEinheit(line.Menge, position.SollMenge.AktEinheit);
									position.ProduktEinlagern(menge, line.Serial, line.Charge, line.Zeichnungsnummer, line.Version, ersteBuchung, false);
									// Only the first line of the dialog is booked with
									// ersteBuchung set to true.
									ersteBuchung = false;
								}
							}
						}
					}
					else
					{
						// Without serial, batch or drawing numbers, the whole proposal is booked
						// to the chosen location in one call.
						position.Einlagern(position.EinlagerVorschlag, position.Lagerplatz, false);
					}
				}

				// If more is stored than IstMenge plus Mehrarbeit, IstMenge is raised to the
				// stored amount so the reported quantity never lags behind the stock.
				if (ucAuftrag.Fertigungsauftrag.HauptPosition.Eingelagert > ucAuftrag.Fertigungsauftrag.HauptPosition.IstMenge + ucAuftrag.Fertigungsauftrag.HauptPosition.Mehrarbeit)
				{
					ucAuftrag.Fertigungsauftrag.HauptPosition.IstMenge = ucAuftrag.Fertigungsauftrag.HauptPosition.Eingelagert;
					// Example: IstMenge 50, Mehrarbeit 5 and 60 stored raise IstMenge to 60 before
					// the correction call gets the stored amount.
					ucAuftrag.Fertigungsauftrag.HauptPosition.KorrigiereIstUndMehrMenge(ucAuftrag.Fertigungsauftrag.HauptPosition.Eingelagert);
				}
				#endregion

				// The main position is marked as changed before the order is saved, so that Save
				// includes it.
				ucAuftrag.Fertigungsauftrag.HauptPosition.SetModified();
				ucAuftrag.Fertigungsauftrag.Save();

				// Reloading shows the new stored amount and a new proposal computed from it.
				MaskenLaden();
				UpdateButtons();
			}
			catch (ApplicationException aex)
			{
				// Messages from the rule checks above appear as warnings. Any other exception
				// appears as an error with its own message.
				MessageBox.Show(this, aex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(this, ex.Message, Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// This runs on every path, including the early return for articles without stock
				// keeping. That return comes after QueryEditmode, so every entry into edit mode is
				// paired with a LeaveEditmode.
				ucAuftrag.Fertigungsauftrag.LeaveEditmode();
			}
			// This runs after edit mode has been left. It runs whenever the main position was
			// reached, even if a later step failed.
			if (position != null)
			{
				// Runs once for each booking attempt that reached the main position, after edit
				// mode has been left.
				WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.UpdateBelegeLieferbarkeit();
			}
		}

		/// <summary>
		/// Fills all quantity fields from the order in ucAuftrag and unlocks the inputs. A null
		/// order resets the form as Neu does, but leaves the buttons to the caller.
		/// </summary>
		protected override void MaskenLaden()
		{
			Fertigungsauftrag auftrag = this.ucAuftrag.Fertigungsauftrag;
			if (auftrag == null)
			{
				LeereMaskeLaden(tabEinlagerung);
				ucEinlagerungsmenge.TextboxProtected = true;
				ucLager.Protected = true;
				ActiveControl = ucAuftrag;
				this.ucAusschuss.TextboxProtected = true;
				return;
			}
			// Stock can be booked only for orders that are eingesteuert, ausgesteuert or
			// abgeschlossen. For any other status, the form keeps its previous content.
			if (auftrag.Status != FertigungsauftragStatus.Eingesteuert
				&& auftrag.Status != FertigungsauftragStatus.Ausgesteuert
				&& auftrag.Status != FertigungsauftragStatus.Abgeschlossen)
			{
				MessageBox.Show(this, Sprachtools.Translate("Diese Operation ist nur bei Aufträgen möglich, die eingesteuert, ausgesteuert oder abgeschlossen sind."),
				   Sprachtools.Translate("Einlagerung nicht möglich"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				// Clearing the picker rejects the order. Both callers of MaskenLaden run
				// UpdateButtons afterwards.
				ucAuftrag.Fertigungsauftrag = null;
				return;
			}

			ucTechnologie.Technologie = auftrag.Technologie;
			// The location proposal comes from the main position of the order.
			ucLager.Lagerplatz = auftrag.HauptPosition.Lagerplatz;
			// The target quantity is shown without the extra quantity. Example: SollMenge 110 with
			// Zusatzmenge 10 shows 100.
			ucSollMenge.WertEinheit = auftrag.HauptPosition.SollMenge - auftrag.Zusatzmenge;
			ucZusatzMenge.WertEinheit = auftrag.Zusatzmenge;
			ucMehrMenge.WertEinheit = auftrag.Mehrmenge;
			ucBereitsEingelagerteMenge.WertEinheit = auftrag.HauptPosition.Eingelagert;
			// The total is the position's SollMenge plus Mehrmenge. It uses the same rule as the
			// non-restrictive branch in Einlagern.
			ucGesamtMenge.WertEinheit = auftrag.HauptPosition.SollMenge + auftrag.Mehrmenge;
			// Cleared first and filled again at the end, once the scrap value is known.
			ucZurückgemeldet.WertEinheit = null;
			// This proposal must use the same formula as maximaleEinlagerung in Einlagern.
			// Otherwise the suggested quantity would be rejected on booking.
			WertEinheit neueEinlagerungsmenge = ppseinrichtung.RestriktiveBDE ? auftrag.LetztePosition.IstMenge + ucMehrMenge.WertEinheit - auftrag.HauptPosition.Eingelagert
				: ucGesamtMenge.WertEinheit - auftrag.HauptPosition.Eingelagert;
			// Gutmenge is IstMenge plus Mehrarbeit of the main position, the same sum that
			// Einlagern compares with Eingelagert after booking.
			ucGutmenge.WertEinheit = auftrag.HauptPosition.IstMenge + auftrag.HauptPosition.Mehrarbeit;
            // If more is already stored than the limit allows, the proposal is shown as 0 instead
            // of a negative value.
            if (neueEinlagerungsmenge.Wert < 0)
            {
                // Example: Gesamt 110 and 120 already stored give -10, which is shown as 0, so
                // Einlagern would refuse any quantity.
                neueEinlagerungsmenge.Wert = 0;
            }

            ucEinlagerungsmenge.WertEinheit = neueEinlagerungsmenge;
            // The inputs are unlocked only on this path, after an order with an allowed status has
            // been loaded.
            ucEinlagerungsmenge.TextboxProtected = false;
            ucLager.Protected = false;
            if (ucAuftrag.Fertigungsauftrag.Ausschuss == null)
            {
                // If the order has no scrap, a zero scrap value is created in the unit of the
                // stored quantity. This gives the sum on line 355 a unit on both sides.
                ucAusschuss.WertEinheit = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(ucAuftrag.Fertigungsauftrag.HauptPosition.Eingelagert.AktEinheit.ID));
            }
            else
            {
                this.ucAusschuss.WertEinheit = ucAuftrag.Fertigungsauftrag.Ausschuss;
            }
            // Produziert is the good quantity plus the scrap.
            ucZurückgemeldet.WertEinheit = ucGutmenge.WertEinheit + ucAusschuss.WertEinheit;
            // Focus moves to the proposed quantity, so the user can confirm or change it before
            // booking.
            ActiveControl = ucEinlagerungsmenge;
        }



        /// <summary>
        /// Every change of order reloads the fields and the state of the buttons.
        /// </summary>
        private void ucAuftrag_AuswahlGeändert(object sender, EventArgs e)
        {
            MaskenLaden();
            UpdateButtons();
        }

        /// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
        {
            // The designer components are released only on a managed dispose. The base is disposed
            // on both paths.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EinlagerungsverwaltungFormular));
            this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabEinlagerung = new System.Windows.Forms.TabPage();
            this.gbAuftrag = new System.Windows.Forms.GroupBox();
            this.ucGutmenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucZurückgemeldet = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.laZurückgemeldet = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laGutmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laAusschuss = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucAusschuss = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ucBereitsEingelagerteMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucGesamtMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucMehrMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucZusatzMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucSollMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucLager = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
            this.ucTechnologie = new PPS.Planung.Technologien.TechnologiePicker();
            this.ucEinlagerungsmenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.laEinlagerungsmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucAuftrag = new PPS.Fertigungsaufträge.FertigungsauftragPicker();
            this.laAuftrag = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tsEinlagern = new System.Windows.Forms.ToolStripButton();
            this.ilIcons = new System.Windows.Forms.ImageList(this.components);
            this.tcFormular.SuspendLayout();
            this.tabEinlagerung.SuspendLayout();
            this.gbAuftrag.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(88, 384);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(168, 384);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(8, 384);
            // 
            // tcFormular
            // 
            this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tcFormular.ControlGuid = new System.Guid("71b00219-6f63-4299-87c0-6be68a038d7e");
            this.tcFormular.Controls.Add(this.tabEinlagerung);
            this.tcFormular.Location = new System.Drawing.Point(0, 48);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(984, 474);
            this.tcFormular.TabIndex = 46;
            // 
            // tabEinlagerung
            // 
            this.tabEinlagerung.Controls.Add(this.gbAuftrag);
            this.tabEinlagerung.Location = new System.Drawing.Point(4, 24);
            this.tabEinlagerung.Name = "tabEinlagerung";
            this.tabEinlagerung.Size = new System.Drawing.Size(976, 446);
            this.tabEinlagerung.TabIndex = 0;
            this.tabEinlagerung.Text = "Einlagerung";
            // 
            // gbAuftrag
            // 
            this.gbAuftrag.Controls.Add(this.ucGutmenge);
            this.gbAuftrag.Controls.Add(this.ucZurückgemeldet);
            this.gbAuftrag.Controls.Add(this.laZurückgemeldet);
            this.gbAuftrag.Controls.Add(this.laGutmenge);
            this.gbAuftrag.Controls.Add(this.laAusschuss);
            this.gbAuftrag.Controls.Add(this.ucAusschuss);
            this.gbAuftrag.Controls.Add(this.groupBox1);
            this.gbAuftrag.Controls.Add(this.ucBereitsEingelagerteMenge);
            this.gbAuftrag.Controls.Add(this.label8);
            this.gbAuftrag.Controls.Add(this.ucGesamtMenge);
            this.gbAuftrag.Controls.Add(this.label6);
            this.gbAuftrag.Controls.Add(this.label5);
            this.gbAuftrag.Controls.Add(this.label4);
            this.gbAuftrag.Controls.Add(this.label3);
            this.gbAuftrag.Controls.Add(this.ucMehrMenge);
            this.gbAuftrag.Controls.Add(this.ucZusatzMenge);
            this.gbAuftrag.Controls.Add(this.ucSollMenge);
            this.gbAuftrag.Controls.Add(this.label2);
            this.gbAuftrag.Controls.Add(this.label1);
            this.gbAuftrag.Controls.Add(this.ucLager);
            this.gbAuftrag.Controls.Add(this.ucTechnologie);
            this.gbAuftrag.Controls.Add(this.ucEinlagerungsmenge);
            this.gbAuftrag.Controls.Add(this.laEinlagerungsmenge);
            this.gbAuftrag.Controls.Add(this.ucAuftrag);
            this.gbAuftrag.Controls.Add(this.laAuftrag);
            this.gbAuftrag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAuftrag.Location = new System.Drawing.Point(0, 0);
            this.gbAuftrag.Name = "gbAuftrag";
            this.gbAuftrag.Size = new System.Drawing.Size(976, 446);
            this.gbAuftrag.TabIndex = 0;
            this.gbAuftrag.TabStop = false;
            // 
            // ucGutmenge
            // 
            this.ucGutmenge.ComboboxProtected = true;
            this.ucGutmenge.EinheitenListe = null;
            this.ucGutmenge.Location = new System.Drawing.Point(205, 152);
            this.ucGutmenge.Name = "ucGutmenge";
            this.ucGutmenge.Protected = true;
            this.ucGutmenge.Size = new System.Drawing.Size(233, 24);
            this.ucGutmenge.TabIndex = 23;
            this.ucGutmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucGutmenge.TextboxProtected = true;
            this.ucGutmenge.TextboxProtectedSperre = false;
            // 
            // ucZurückgemeldet
            // 
            this.ucZurückgemeldet.ComboboxProtected = true;
            this.ucZurückgemeldet.EinheitenListe = null;
            this.ucZurückgemeldet.Location = new System.Drawing.Point(205, 120);
            this.ucZurückgemeldet.Name = "ucZurückgemeldet";
            this.ucZurückgemeldet.Protected = true;
            this.ucZurückgemeldet.Size = new System.Drawing.Size(233, 24);
            this.ucZurückgemeldet.TabIndex = 22;
            this.ucZurückgemeldet.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucZurückgemeldet.TextboxProtected = true;
            this.ucZurückgemeldet.TextboxProtectedSperre = false;
            // 
            // laZurückgemeldet
            // 
            this.laZurückgemeldet.Location = new System.Drawing.Point(8, 120);
            this.laZurückgemeldet.Name = "laZurückgemeldet";
            this.laZurückgemeldet.Size = new System.Drawing.Size(188, 23);
            this.laZurückgemeldet.TabIndex = 24;
            this.laZurückgemeldet.Text = "Produziert";
            this.laZurückgemeldet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laGutmenge
            // 
            this.laGutmenge.Location = new System.Drawing.Point(8, 152);
            this.laGutmenge.Name = "laGutmenge";
            this.laGutmenge.Size = new System.Drawing.Size(188, 23);
            this.laGutmenge.TabIndex = 25;
            this.laGutmenge.Text = "davon Gutmenge";
            this.laGutmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laAusschuss
            // 
            this.laAusschuss.Location = new System.Drawing.Point(8, 184);
            this.laAusschuss.Name = "laAusschuss";
            this.laAusschuss.Size = new System.Drawing.Size(188, 23);
            this.laAusschuss.TabIndex = 21;
            this.laAusschuss.Text = "Ausschuss";
            this.laAusschuss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucAusschuss
            // 
            this.ucAusschuss.ComboboxProtected = true;
            this.ucAusschuss.EinheitenListe = null;
            this.ucAusschuss.Location = new System.Drawing.Point(205, 184);
            this.ucAusschuss.Name = "ucAusschuss";
            this.ucAusschuss.Protected = true;
            this.ucAusschuss.Size = new System.Drawing.Size(233, 24);
            this.ucAusschuss.TabIndex = 20;
            this.ucAusschuss.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucAusschuss.TextboxProtected = true;
            this.ucAusschuss.TextboxProtectedSperre = false;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(476, 112);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(330, 2);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            // 
            // ucBereitsEingelagerteMenge
            // 
            this.ucBereitsEingelagerteMenge.ComboboxProtected = true;
            this.ucBereitsEingelagerteMenge.EinheitenListe = null;
            this.ucBereitsEingelagerteMenge.Location = new System.Drawing.Point(205, 213);
            this.ucBereitsEingelagerteMenge.Name = "ucBereitsEingelagerteMenge";
            this.ucBereitsEingelagerteMenge.Protected = true;
            this.ucBereitsEingelagerteMenge.Size = new System.Drawing.Size(233, 24);
            this.ucBereitsEingelagerteMenge.TabIndex = 18;
            this.ucBereitsEingelagerteMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucBereitsEingelagerteMenge.TextboxProtected = true;
            this.ucBereitsEingelagerteMenge.TextboxProtectedSperre = false;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 213);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(191, 24);
            this.label8.TabIndex = 17;
            this.label8.Text = "bereits eingel. Menge";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucGesamtMenge
            // 
            this.ucGesamtMenge.ComboboxProtected = true;
            this.ucGesamtMenge.EinheitenListe = null;
            this.ucGesamtMenge.Location = new System.Drawing.Point(616, 120);
            this.ucGesamtMenge.Name = "ucGesamtMenge";
            this.ucGesamtMenge.Protected = true;
            this.ucGesamtMenge.Size = new System.Drawing.Size(192, 24);
            this.ucGesamtMenge.TabIndex = 16;
            this.ucGesamtMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucGesamtMenge.TextboxProtected = true;
            this.ucGesamtMenge.TextboxProtectedSperre = false;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(473, 120);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(137, 23);
            this.label6.TabIndex = 14;
            this.label6.Text = "Gesamtmenge";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(473, 80);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(137, 23);
            this.label5.TabIndex = 13;
            this.label5.Text = "Mehrmenge";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(473, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(137, 23);
            this.label4.TabIndex = 12;
            this.label4.Text = "Zusatzmenge";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(473, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(137, 23);
            this.label3.TabIndex = 11;
            this.label3.Text = "Sollmenge";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMehrMenge
            // 
            this.ucMehrMenge.ComboboxProtected = true;
            this.ucMehrMenge.EinheitenListe = null;
            this.ucMehrMenge.Location = new System.Drawing.Point(616, 80);
            this.ucMehrMenge.Name = "ucMehrMenge";
            this.ucMehrMenge.Protected = true;
            this.ucMehrMenge.Size = new System.Drawing.Size(192, 24);
            this.ucMehrMenge.TabIndex = 10;
            this.ucMehrMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMehrMenge.TextboxProtected = true;
            this.ucMehrMenge.TextboxProtectedSperre = false;
            // 
            // ucZusatzMenge
            // 
            this.ucZusatzMenge.ComboboxProtected = true;
            this.ucZusatzMenge.EinheitenListe = null;
            this.ucZusatzMenge.Location = new System.Drawing.Point(616, 48);
            this.ucZusatzMenge.Name = "ucZusatzMenge";
            this.ucZusatzMenge.Protected = true;
            this.ucZusatzMenge.Size = new System.Drawing.Size(192, 24);
            this.ucZusatzMenge.TabIndex = 9;
            this.ucZusatzMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucZusatzMenge.TextboxProtected = true;
            this.ucZusatzMenge.TextboxProtectedSperre = false;
            // 
            // ucSollMenge
            // 
            this.ucSollMenge.ComboboxProtected = true;
            this.ucSollMenge.EinheitenListe = null;
            this.ucSollMenge.Location = new System.Drawing.Point(616, 16);
            this.ucSollMenge.Name = "ucSollMenge";
            this.ucSollMenge.Protected = true;
            this.ucSollMenge.Size = new System.Drawing.Size(192, 24);
            this.ucSollMenge.TabIndex = 8;
            this.ucSollMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucSollMenge.TextboxProtected = true;
            this.ucSollMenge.TextboxProtectedSperre = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(191, 23);
            this.label2.TabIndex = 7;
            this.label2.Text = "Lager";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(191, 21);
            this.label1.TabIndex = 6;
            this.label1.Text = "Produktionsartikel";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucLager
            // 
            this.ucLager.LagerAuswahlAusInventur = false;
            this.ucLager.Location = new System.Drawing.Point(205, 80);
            this.ucLager.Name = "ucLager";
            this.ucLager.Size = new System.Drawing.Size(232, 21);
            this.ucLager.TabIndex = 5;
            // 
            // ucTechnologie
            // 
            this.ucTechnologie.Location = new System.Drawing.Point(205, 48);
            this.ucTechnologie.Name = "ucTechnologie";
            this.ucTechnologie.Protected = true;
            this.ucTechnologie.Size = new System.Drawing.Size(232, 21);
            this.ucTechnologie.TabIndex = 4;
            this.ucTechnologie.TabStop = false;
            // 
            // ucEinlagerungsmenge
            // 
            this.ucEinlagerungsmenge.ComboboxProtected = false;
            this.ucEinlagerungsmenge.EinheitenListe = null;
            this.ucEinlagerungsmenge.Location = new System.Drawing.Point(205, 245);
            this.ucEinlagerungsmenge.Name = "ucEinlagerungsmenge";
            this.ucEinlagerungsmenge.Protected = false;
            this.ucEinlagerungsmenge.Size = new System.Drawing.Size(233, 24);
            this.ucEinlagerungsmenge.TabIndex = 2;
            this.ucEinlagerungsmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucEinlagerungsmenge.TextboxProtected = false;
            this.ucEinlagerungsmenge.TextboxProtectedSperre = false;
            // 
            // laEinlagerungsmenge
            // 
            this.laEinlagerungsmenge.Location = new System.Drawing.Point(8, 245);
            this.laEinlagerungsmenge.Name = "laEinlagerungsmenge";
            this.laEinlagerungsmenge.Size = new System.Drawing.Size(188, 24);
            this.laEinlagerungsmenge.TabIndex = 3;
            this.laEinlagerungsmenge.Text = "Einlagerungsmenge";
            this.laEinlagerungsmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucAuftrag
            // 
            this.ucAuftrag.Fertigungsauftrag = null;
            this.ucAuftrag.Location = new System.Drawing.Point(205, 16);
            this.ucAuftrag.Name = "ucAuftrag";
            this.ucAuftrag.Size = new System.Drawing.Size(232, 21);
            this.ucAuftrag.TabIndex = 1;
            this.ucAuftrag.AuswahlGeändert += new System.EventHandler(this.ucAuftrag_AuswahlGeändert);
            // 
            // laAuftrag
            // 
            this.laAuftrag.Location = new System.Drawing.Point(8, 17);
            this.laAuftrag.Name = "laAuftrag";
            this.laAuftrag.Size = new System.Drawing.Size(191, 20);
            this.laAuftrag.TabIndex = 0;
            this.laAuftrag.Text = "Fertigungsauftrag";
            this.laAuftrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tsEinlagern
            // 
            this.tsEinlagern.AutoSize = false;
            this.tsEinlagern.Image = ((System.Drawing.Image)(resources.GetObject("tsEinlagern.Image")));
            this.tsEinlagern.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsEinlagern.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsEinlagern.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsEinlagern.Name = "tsEinlagern";
            this.tsEinlagern.Size = new System.Drawing.Size(70, 36);
            this.tsEinlagern.Text = "Einlagern";
            this.tsEinlagern.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsEinlagern.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsEinlagern.ToolTipText = "F12 - Führt die Lagerbuchungen anhand der eingestellten Mengen durch";
            // 
            // ilIcons
            // 
            this.ilIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilIcons.ImageStream")));
            this.ilIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.ilIcons.Images.SetKeyName(0, "");
            // 
            // EinlagerungsverwaltungFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(984, 527);
            this.Controls.Add(this.tcFormular);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EinlagerungsverwaltungFormular";
            this.Text = "Einlagerungsverwaltung";
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.tcFormular.ResumeLayout(false);
            this.tabEinlagerung.ResumeLayout(false);
            this.gbAuftrag.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
