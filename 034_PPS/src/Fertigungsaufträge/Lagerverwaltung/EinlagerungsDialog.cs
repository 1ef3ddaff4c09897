using System;
using WindowsControlLibrary.LaufendeNummern;
using System.Windows.Forms;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	public partial class EinlagerungsDialog : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung aktEinrichtung;
		//In dieser Variable wird der Auftrag zwischengespeichert
		private readonly Fertigungsauftrag auftrag;
		private PPS.Einrichtung.PPSEinrichtung ppseinrichtung;
		/// <summary>
		/// This flag records whether the last OK attempt passed the checks in Einlagern and decides
		/// whether FormClosing is cancelled.
		/// </summary>
		private bool eingelagert = false;

		#region Konstruktoren / Destruktoren

		public EinlagerungsDialog(Fertigungsauftrag Auftrag)
		{
			this.InitializeComponent();

			//Im Modell die Berechtigungsabfrage innerhalb des Konstruktors machen
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;

			// The null check only runs when a current user exists. Without one, the constructor
			// returns early with no order set and no fields loaded.
			if (Auftrag == null)
				throw new System.ArgumentNullException();

			//Einrichtung holen
			this.ppseinrichtung = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung();

			//TextBox_Width setzen
			ucAuftrag.TextBoxWidth = 80;
			ucTechnologie.TextBoxWidth = 80;

			//Objekte merken
			this.auftrag = Auftrag;

			//Einlagern auf ja setzen
			this.eingelagert = true;

			//Die Einlagerungsmenge darf nicht kleiner als 0 werden
			this.ucEinlagerungsmenge.MinValue = decimal.Zero;
			// The quantity field stays locked until MaskenLaden has checked the order status and
			// unlocks it.
			this.ucEinlagerungsmenge.Protected = true;

			// Nachkommastellen für Mengen setzen
			this.ucEinlagerungsmenge.MaxNachkommaStellen =
			   this.AktEinrichtung.MengenAngabenNKS_PPS;
			// All quantity fields use the same number of decimal places from the setup, so that
			// values match when compared and added.
			this.ucBereitsEingelagerteMenge.MaxNachkommaStellen =
				this.AktEinrichtung.MengenAngabenNKS_PPS;
			this.ucSollMenge.MaxNachkommaStellen =
				this.AktEinrichtung.MengenAngabenNKS_PPS;
			this.ucZusatzMenge.MaxNachkommaStellen =
				this.AktEinrichtung.MengenAngabenNKS_PPS;
			this.ucMehrMenge.MaxNachkommaStellen =
				this.AktEinrichtung.MengenAngabenNKS_PPS;
			this.ucGesamtMenge.MaxNachkommaStellen =
				this.AktEinrichtung.MengenAngabenNKS_PPS;
			this.ucAusschuss.MaxNachkommaStellen =
				this.AktEinrichtung.MengenAngabenNKS_PPS;
			this.ucGutmenge.MaxNachkommaStellen =
			   this.AktEinrichtung.MengenAngabenNKS_PPS;
			this.ucZurückgemeldet.MaxNachkommaStellen =
				this.AktEinrichtung.MengenAngabenNKS_PPS;

			//Lagerpicker auf Geschützt
			((WindowsControlLibrary.Base.BasePicker)this.ucLager).Protected = true;

			//Auftrag anzeigen und Masken laden
			this.ucAuftrag.Fertigungsauftrag = this.auftrag;
			this.MaskenLaden();
		}

		/// <summary>
		/// The suggestion is applied after the base constructor has run MaskenLaden, so it replaces
		/// the remaining quantity computed there.
		/// </summary>
		public EinlagerungsDialog(Fertigungsauftrag Auftrag, WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Einlagerungsvorschlag)
			: this(Auftrag)
		{
			//Einlagerungsvorschlag übernehmen
			this.ucEinlagerungsmenge.WertEinheit = Einlagerungsvorschlag;
		}

		#endregion

		#region Assessoren/Mutatoren

		/// <summary>
		/// The setup is loaded on first access and then kept for the lifetime of the dialog.
		/// </summary>
		protected WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung AktEinrichtung
		{
			get
			{
				if (this.aktEinrichtung == null)
					this.aktEinrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();

				return this.aktEinrichtung;
			}
		}

		#endregion

		#region Member

		/// <summary>
		/// Lagert den Fertigungsauftrag ein.
		/// </summary>
		private void Einlagern()
		{
			//Mandatory-Felder überprüfen.
			this.ValidateAllControls(this);

			if (this.ucAuftrag.Fertigungsauftrag == null)
			{
				this.eingelagert = false;
				return;
			}

			// Merken, ob der Auftrag bereits im Editiermodus ist
			bool istEditiermoduskopie = this.ucAuftrag.Fertigungsauftrag.Editiermodus;

			// This stays null when the order cannot be put into edit mode or a check fails. The
			// availability update after the finally block then runs only once the main position
			// has been reached.
			FertigungsauftragPosition hauptposition = null;

			// The finally block leaves edit mode only if this method entered it, so an order that
			// was already being edited by the caller stays editable.
			try
			{
				//Auftrag editierbar machen
				if (!istEditiermoduskopie) this.ucAuftrag.Fertigungsauftrag.QueryEditmode();

				//Spesielle Auswertung der Gutmenge bei BDE mit restriktiver
				//Rückmeldung ( Restrinktiv Produktionsartikel )
				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit gutstueckeZumEinlagern =
					PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().RestriktiveBDE ?
					this.ucAuftrag.Fertigungsauftrag.LetztePosition.IstMenge + this.ucMehrMenge.WertEinheit - this.ucBereitsEingelagerteMenge.WertEinheit
					: this.ucGesamtMenge.WertEinheit - this.ucBereitsEingelagerteMenge.WertEinheit;

				if (this.ucLager.LagerBereich == null)
				{
					//Den Focus auf das Lager setzen
					this.ucLager.Focus();

					//Keine Einlagerung
					this.eingelagert = false;

					//Fehler ausgeben
					throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte wählen Sie einen Lagerbereich aus in den Sie einlagern möchten."));
				}

				if (this.ucEinlagerungsmenge.WertEinheit.Wert == 0)
				{
					//Den Focus auf die Einlagerungsmenge setzen
					this.ucEinlagerungsmenge.Focus();

					//Keine Einlagerung
					this.eingelagert = false;

					//Fehler ausgeben
					throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Einlagerungsmenge darf nicht den Wert 0 haben."));
				}

				if (gutstueckeZumEinlagern.Wert == 0)
				{
					//Den Focus auf die Einlagerungsmenge setzen
					this.ucEinlagerungsmenge.Focus();

					//Keine Einlagerung
					this.eingelagert = false;

					//Fehler ausgeben
					throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es gibt keine Einlagerungsmenge."));
				}

				//Hat der Benutzer mehr Menge eingelagert als auf dem Auftrag noch vorhanden ist
				if (gutstueckeZumEinlagern < this.ucEinlagerungsmenge.WertEinheit)
				{
					//Den Focus auf die Einlagerungsmenge setzen
					this.ucEinlagerungsmenge.Focus();

					//Keine Einlagerung
					this.eingelagert = false;

					//Fehler ausgeben
					throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es können maximal nur noch {0} eingelagert werden.", new object[]
						{gutstueckeZumEinlagern.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)}));
				}

				//WaWi-Artikel muss sich HauptposFG-Artikel angepasst werden
				//falls beim Anlegen des Fertigungsauftrages im Produktions-Artikel der SollstammWaWiArtikel ausgetauscht
				//wurde; führt zur Falscheinlagerung
				hauptposition = this.ucAuftrag.Fertigungsauftrag.HauptPosition;
				// This must run before the suggestion and storage place are set on the main
				// position, so that the booking uses the main position's article.
				hauptposition.ResetWaWiArtikel();

				//Einlagerungsvorschlag
				hauptposition.EinlagerVorschlag = this.ucEinlagerungsmenge.WertEinheit;

				//Lagerplatz setzen
				hauptposition.Lagerplatz = this.ucLager.Lagerplatz;

				//Wenn es eine Einlagerung gibt, diese durchführen
				if (hauptposition.EinlagerVorschlag.Wert != 0.0M)
				{
						//Spezielle Behandlung von Seriennummern bei der Einlagerung für die
						//der Benutzer die Fertigungsseriennummern nachpflegen muß
						//Diese Aktion erfolgt nur wenn der Artikel serienummern-, chargennumero- oder zeichnungennummernpflichtig ist.
						//Die neue Seriennummer muss mit dem
						//Benutzer zusammen festgelegt werden. Dies findet im Dialog "NummernvergabeDialog" statt.
						if ((hauptposition.IstSeriennummerpflichtig && hauptposition.SeriennrMenge != null && hauptposition.SeriennrMenge.Wert > 0.0M ||
							hauptposition.IstChargennummerpflichtig || hauptposition.IstZeichnungsnummerpflichtig))
						{
							bool Einlagerungskostenuebernehmen = true;

							//Nummerndialog aufrufen
							using (NummernvergabeDialog nvd = new NummernvergabeDialog(hauptposition))
							{
								// If the number dialog is not confirmed with OK, nothing is
								// booked, and the event cache is never opened.
								if (nvd.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
								{
									//EventQueue starten, bzw alle nachfolgenden Lagerbewegungen im Cache sammeln
									WindowsControlLibrary.Misc.ZephirEvents.BeginCacheEvents();
									try
									{

									//Jede ermittelte Nummer wird jetzt als seperate Einlagerung mit Seriennummer, Chargennummer und Zeichnungsnummer durchgeführt
									foreach (NummernvergabeMenge nr in nvd.Nummernliste)
									{
										//Einlagermenge als WertEinheit
										WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit m = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(nr.Menge, hauptposition.SollMenge.AktEinheit);

										//Bei der ersten Einlagerung sollen die angegeben Einlagerungskosten übernommen
										//Einlagerung der Menge durchführen
										hauptposition.ProduktEinlagern(m, nr.Serial, nr.Charge, nr.Zeichnungsnummer, nr.Version, Einlagerungskostenuebernehmen, false);

										// Only the first per-number booking takes over the storage
										// costs. Every later number is booked without them, so the
										// costs are counted once.
										Einlagerungskostenuebernehmen = false;
									}

									}
									finally
									{
										//EventQueue wieder beenden damit alle Events abgesetzt werden
										WindowsControlLibrary.Misc.ZephirEvents.EndCacheEvents(null, true);
									}
								}
							}
						}
						else
							hauptposition.Einlagern(hauptposition.EinlagerVorschlag, hauptposition.Lagerplatz, false);

						//#7247
						if (this.auftrag.HauptPosition.Eingelagert >
							this.auftrag.HauptPosition.IstMenge +
							this.auftrag.HauptPosition.Mehrarbeit)
						{
							// If more has been stored than was reported as good (IstMenge plus
							// Mehrarbeit), the actual quantity is raised to the stored quantity.
							// For example, Ist 10 + Mehrarbeit 2 = 12 with 13 stored gives
							// IstMenge 13.
							this.auftrag.HauptPosition.IstMenge = this.auftrag.HauptPosition.Eingelagert;
							this.auftrag.HauptPosition.KorrigiereIstUndMehrMenge(this.auftrag.HauptPosition.Eingelagert);
						}
						// The order is marked modified and saved whether or not the number dialog
						// was confirmed, so a cancelled NummernvergabeDialog still saves the order
						// without a storage booking.
						this.auftrag.HauptPosition.SetModified();
						this.auftrag.Save();
				}

				//Anzeigen aktualisieren
				this.MaskenLaden();
			}
			catch (System.ApplicationException ex)
			{
				// Rejections from the checks above are ApplicationExceptions and are shown as
				// warnings. Any other exception is shown as an error.
				MessageBox.Show(this, ex.Message, WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (System.Exception ex)
			{
				this.eingelagert = false;
				MessageBox.Show(this, ex.Message, WindowsControlLibrary.Globalization.Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				//Sicherstellen dass Auftrag auf jeden Fall wieder freigegeben wird
				if (!istEditiermoduskopie) this.ucAuftrag.Fertigungsauftrag.LeaveEditmode();
			}

			// Lagerbelegeliste für den Artikel aktualisieren
			if (hauptposition != null)
				WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.UpdateBelegeLieferbarkeit();
		}

		//-----------------------------------------------------------
		/// <summary>
		/// Funktion führt zur initialisierung der Masken beim Aufruf des Einlagerungsdaglogs.
		/// </summary>
		protected void MaskenLaden()
		{
			//Prüfen, ob der Fertigungsauftrag nicht eingesteuert ist. Wenn der Fertigungsauftrag auf logische Steuerung gestellt ist,
			//dann ist eine Lagerbuchung nicht möglich
			if ((this.ucAuftrag.Fertigungsauftrag.Status != WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Eingesteuert) &&
				(this.ucAuftrag.Fertigungsauftrag.Status != WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Ausgesteuert) &&
				(this.ucAuftrag.Fertigungsauftrag.Status != WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Abgeschlossen))
			{
				// For any status other than Eingesteuert, Ausgesteuert or Abgeschlossen, the order
				// is removed from the picker and loading stops. The quantity box and the storage
				// picker are then never unlocked.
				MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Der gewählte Auftrag ist nicht eingesteuert daher können keine Lagerbuchungen\ndurchgeführt werden."),
					WindowsControlLibrary.Globalization.Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);

				this.ucAuftrag.Fertigungsauftrag = null;

				return;
			}

			//Die entsprechenden Felder auf dem Dialog füllen
			this.ucTechnologie.Technologie = this.ucAuftrag.Fertigungsauftrag.Technologie;
			// The storage place proposed for the booking is the one stored on the main position.
			this.ucLager.Lagerplatz = this.ucAuftrag.Fertigungsauftrag.HauptPosition.Lagerplatz;

			//Sollmenge steht nicht im Haushaltsverhältnis zum Fertigungsauftrag
			//Somit muss die Zusatzmenge abgezogen werden.
			this.ucSollMenge.WertEinheit = this.ucAuftrag.Fertigungsauftrag.HauptPosition.SollMenge - this.ucAuftrag.Fertigungsauftrag.Zusatzmenge;
			this.ucZusatzMenge.WertEinheit = this.ucAuftrag.Fertigungsauftrag.Zusatzmenge;
			this.ucMehrMenge.WertEinheit = this.ucAuftrag.Fertigungsauftrag.Mehrmenge;
			this.ucBereitsEingelagerteMenge.WertEinheit = this.ucAuftrag.Fertigungsauftrag.HauptPosition.Eingelagert;
			// Gesamtmenge is the full SollMenge including Zusatzmenge plus Mehrmenge. For example,
			// 110 + 5 = 115.
			this.ucGesamtMenge.WertEinheit = this.ucAuftrag.Fertigungsauftrag.HauptPosition.SollMenge + this.ucAuftrag.Fertigungsauftrag.Mehrmenge;

			//Spesielle Auswertung der Gutmenge bei BDE mit restriktiver
			//Rückmeldung ( Restrinktiv Produktionsartikel )
			WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit gutstueckeZumEinlagern =
				this.ppseinrichtung.RestriktiveBDE ?
				this.ucAuftrag.Fertigungsauftrag.HauptPosition.IstMenge + this.ucMehrMenge.WertEinheit - this.ucAuftrag.Fertigungsauftrag.HauptPosition.Eingelagert
				: this.ucGesamtMenge.WertEinheit - this.ucAuftrag.Fertigungsauftrag.HauptPosition.Eingelagert;

			// The good quantity is the actual quantity plus Mehrarbeit. Together with scrap it
			// gives the reported quantity.
			this.ucGutmenge.WertEinheit = this.ucAuftrag.Fertigungsauftrag.HauptPosition.IstMenge + this.ucAuftrag.Fertigungsauftrag.HauptPosition.Mehrarbeit;

			// Wieviel muss denn noch eingelagert werden?
			if (gutstueckeZumEinlagern.Wert < decimal.Zero)
				gutstueckeZumEinlagern.Wert = decimal.Zero;

			//Aktueller Einlagerungsvorschlag wird auf Einlagerungsmenge gesetzt
			this.ucEinlagerungsmenge.WertEinheit = gutstueckeZumEinlagern;

			//Einlagerungsmenge kann jetzt angepasst werden
			this.ucEinlagerungsmenge.TextboxProtected = false;

			//Lagerplatz kann jetzt angepasst werden
			((WindowsControlLibrary.Base.BasePicker)this.ucLager).Protected = false;

			//Wenn es noch keine Ausschussmenge gibt, dann wird diese auf die Menge 0 mit der entsprechenden Einheit aus der Position gesetzt
			if (this.ucAuftrag.Fertigungsauftrag.Ausschuss == null)
				this.ucAusschuss.WertEinheit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(decimal.Zero, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(this.ucAuftrag.Fertigungsauftrag.HauptPosition.Eingelagert.AktEinheit.ID));
			else
				this.ucAusschuss.WertEinheit = this.ucAuftrag.Fertigungsauftrag.Ausschuss;

			//Zurückgemeldete Menge errechnen und anzeigen
			this.ucZurückgemeldet.WertEinheit = this.ucGutmenge.WertEinheit + this.ucAusschuss.WertEinheit;

			//Focus auf die Einlagerungsmenge setzen
			this.ActiveControl = this.ucEinlagerungsmenge;
		}

		#endregion

		#region Event-Handler

		private void OnClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Only OK triggers the storage booking. Cancel or closing the window skips it and
			// closes straight away.
			if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				//Das Einlagern is an dieser Stelle von der anderen abgetrennt worden
				this.Einlagern();

				// Einlagern sets this flag to false only when one of its own checks rejects the
				// input. In that case closing is cancelled, so the user can correct the entry and
				// press OK again.
				if (!this.eingelagert)
				{
					e.Cancel = true;

					// The flag is reset so that the next OK press starts from a passing state.
					// Only a new rejection inside Einlagern can stop the dialog from closing
					// again.
					this.eingelagert = true;
				}
			}


			// The base close handling runs even when closing has been cancelled above.
			base.OnClosing(e);
		}

		#endregion

		#region IDispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion
	}
}
