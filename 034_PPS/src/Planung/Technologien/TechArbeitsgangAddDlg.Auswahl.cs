/*
 * Event handlers for the dialog that adds or edits a work operation position in a technology. The
 * article handler checks an external-service article for a lock and offers an alternative. It then
 * fills the description fields, moves the article's discounts onto the current position and
 * prepares the supplier list, creating a default discount if none exists. The position handlers
 * check release status, confirm a replacement and then load the chosen operation into every
 * sub-control, recreating techPos when needed. They share the flags isLoading, zeitenLaden and
 * textChanged and the remembered values letzteArtikelnummer and letzterArbeitsgang, which decide
 * whether a call loads, reverts or deletes data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Rabatte;
using WaWi.Artikel.Rabatte.Ansichten;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using DatabaseLibrary;
using PPS.Organisationseinheiten;
using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen.Werkzeug;
using PPS.Planung.Technologien.PositionenUndCollections;
using FiBuModul.Base;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Dialog zum Hinzufügen und ändern von Arbeitsgängen in Technologien
	/// bzw. Fertigungsaufträgen
	/// </summary>
	public partial class TechArbeitsgangAddDlg : ZephirBaseDialog
	{
		/// <summary>
		/// Runs when the external-service article changes. A locked article is replaced or rejected
		/// first; the rest fills fields and discounts from the article and runs only for a
		/// non-empty article number.
		/// </summary>
		private void ucArtikel_AuswahlGeändert(object sender,EventArgs e)
		{
			if (isLoading == false && this.ucArtikel.Artikel != null && this.ucArtikel.Artikel.BasisArtikel.ArtikelSperre == true)
			{
				// When alternatives exist, the user picks one; after OK its VariantenID and texts
				// are taken over and the method continues below with that article.
				if (this.ucArtikel.Artikel.GetAlternativArtikel().Length > 0)
				{
					using (PPSAlternativArtikelDlg dlg = new PPSAlternativArtikelDlg(this.ucArtikel.Artikel))
					{
						if (dlg.ShowDialog(this) == DialogResult.OK)
						{
							this.ucArtikel.DatensatzID = dlg.ausgewählerArtikel.FolgeArtikel.VariantenID;
							this.tbArtikelBezeichnung.Text = dlg.ausgewählerArtikel.FolgeArtikel.Bezeichnung;
							this.tbArtikelBezeichnung2.Text = dlg.ausgewählerArtikel.FolgeArtikel.Beschreibung;
						}
						else
						{
							// On cancel everything is cleared, including letzteArtikelnummer, so
							// the next selection counts as a first selection and deletes no
							// discounts.
							this.ucArtikel.Artikel = null;
							this.tbArtikelBezeichnung.Text = "";
							this.tbArtikelBezeichnung2.Text = "";
							this.letzteArtikelnummer = "";
							return;
						}
					}
				}
				else
				{
                    // Without alternatives a locked article cannot be used at all, so the same
                    // fields are cleared before the warning.
                    this.ucArtikel.Artikel = null;
                    this.tbArtikelBezeichnung.Text = "";
                    this.tbArtikelBezeichnung2.Text = "";
                    this.letzteArtikelnummer = "";
					MessageBox.Show(this, Sprachtools.Translate("Der ausgewählte Artikel ist gesperrt und kann deshalb dem Arbeitsgang nicht zugewiesen werden.")
                        , Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
				}
			}

			if (ucArtikel.ArtikelNummer == "")
			{
				return;
			}


			// behalterabatte becomes true only when not loading, the same number is chosen again
			// and the user answers No (the default button). Example: letzteArtikelnummer "A1",
			// user enters "A1" again and keeps the discounts. The flag is passed to the discount
			// copy below.
			bool behalterabatte = false;
			if (isLoading == false && 
				letzteArtikelnummer == ucArtikel.ArtikelNummer && 
                MessageBox.Show(this,Sprachtools.Translate("Durch das Neuladen des Artikels werden Staffelpreise und Rabatte gelöscht und aus dem Artikelstamm neu gezogen.\nSollen die technologiespezifischen Rabatte gelöscht werden?")
                        ,Sprachtools.S_Hinweis,MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button2) == DialogResult.No)
			{

				behalterabatte = true;
			}

			
			this.ucFremdleistungArtikelAnbieterliste.FLArtikel = ucArtikel.Artikel;

			// The first article after an empty number is remembered here, so the comparison in the
			// discount block finds equal numbers and deletes nothing.
			if (this.letzteArtikelnummer == "")
			{
				this.letzteArtikelnummer = this.ucArtikel.ArtikelNummer;
			}

			if (ucArtikel.Artikel != null && ucArtikel.Artikel.BasisArtikel != null)
			{
				// The supplier list uses the article's sales unit as default, or an empty unit
				// when no base article exists.
				this.ucFremdleistungArtikelAnbieterliste.DefaultEinheit = ucArtikel.Artikel.BasisArtikel.VKEinheit;
			}
			else
			{
				this.ucFremdleistungArtikelAnbieterliste.DefaultEinheit = "";
			}
			this.ucFremdleistungArtikelAnbieterliste.SetChangedByUser(true);


			// A number that resolves to no article is treated as free text: it moves into the
			// description field and the other fields are cleared.
			if (ucArtikel.Artikel == null)
			{
                // The handler is detached while ArtikelNummer is cleared so the change does not
                // re-enter this method; it is attached again before returning. Validation stays
                // switched off afterwards.
                ucArtikel.ArtikelValidieren = false;
                ucArtikel.AuswahlGeändert -= new EventHandler(ucArtikel_AuswahlGeändert);
                
                string s = ucArtikel.ArtikelNummer;
                ucArtikel.ArtikelNummer = "";
                
                this.tbArtikelBezeichnung.Text = s;
                this.tbArtikelBezeichnung2.Text = "";
                this.tbZeichnungsnummer.Text = "";
                this.tbVersion.Text = "";
                this.dateDatum.ZephirValue = null;

                tbArtikelBezeichnung.Focus();
                tbArtikelBezeichnung.Select();

				ucArtikel.AuswahlGeändert += new EventHandler(ucArtikel_AuswahlGeändert);

				return;
			}

			this.tbArtikelBezeichnung.Text = ucArtikel.Artikel.Bezeichnung;
			this.tbArtikelBezeichnung2.Text = ucArtikel.Artikel.Beschreibung;
			this.tbZeichnungsnummer.Text = ucArtikel.Artikel.BasisArtikel.Zeichnungsnummer;
			this.tbVersion.Text = ucArtikel.Artikel.BasisArtikel.Version;

			this.dateDatum.ZephirValue = ucArtikel.Artikel.BasisArtikel.VersionVon;

            // The short description in the user's client language is appended only if its plain
            // text is non-empty, with a newline before the RTF is joined.
            if (Converter.ConvertRtfToText(ucArtikel.Artikel.BasisArtikel.KurzBeschreibung[User.Current.Mandant.SprachID]).Length > 0)
			{
				this.rtbArtikelBemerkung.Text += "\n";
                this.rtbArtikelBemerkung.Rtf = Converter.ConcatRtf(this.rtbArtikelBemerkung.Rtf, ucArtikel.Artikel.BasisArtikel.KurzBeschreibung[User.Current.Mandant.SprachID]);
			}

			if (this.isLoading == false)
			{
				// Position discounts are deleted only when a previously remembered, different
				// article is replaced. Example: letzte "A1", new "B2" deletes; letzte "" never
				// deletes.
				if (this.letzteArtikelnummer != ucArtikel.ArtikelNummer && letzteArtikelnummer != "")
				{
					//löscht alle Technologiepositionsrabatte
					WaWi.Artikel.Rabatte.RabattCollection.TechnologiePositionsRabatteLöschen(this.techPos.PosID);
				}

				// The number is stored before copying, so selecting the same article again leads
				// to the keep-discounts question above.
				letzteArtikelnummer = ucArtikel.ArtikelNummer;
				// kopiert die Rabatte des Artikels als technologiepositionsrabatt
				WaWi.Artikel.Rabatte.RabattCollection.ArtikelRabatteZuTechnologiePositionsRabattenKopieren(ucArtikel.Artikel.VariantenID, this.techPos.PosID,behalterabatte);
                this.ucFremdleistungArtikelAnbieterliste.TechnologiePositionsID = this.techPos.PosID;
			}
          
            ucFremdleistungArtikelAnbieterliste.EmpfohlenerWert = ucArtikel.Artikel.EKP;
            ucFremdleistungArtikelAnbieterliste.EmpfohlenerLieferant = ucArtikel.Artikel.BasisArtikel.Lieferant;

            if (ucFremdleistungArtikelAnbieterliste.Rabatte != null)
            {
            	//die Rabatte haben genau ein ausgezeichneten LF
            	//dieser wird hier ermitteln
            	bool rabatteVorhanden = false;
                // rabatteVorhanden turns true on the first discount. If no supplier is recommended
                // yet, the first discount with a supplier provides it. The loop stops as soon as
                // any supplier is known.
                foreach (Rabatt r in ucFremdleistungArtikelAnbieterliste.Rabatte.Rabatte)
                {
                    rabatteVorhanden = true;
                    if (r.Lieferant != null && ucFremdleistungArtikelAnbieterliste.EmpfohlenerLieferant == null)
                    {
                        ucFremdleistungArtikelAnbieterliste.EmpfohlenerLieferant = r.Lieferant;
                    }
                    if (ucFremdleistungArtikelAnbieterliste.EmpfohlenerLieferant != null)
                    {
                        break;
                    }
                }

                //wenn noch keine Rabatte vorhanden sind wird standardrabatt angelegt
                if (rabatteVorhanden == false && ucFremdleistungArtikelAnbieterliste.EmpfohlenerLieferant != null)
                {                	
					// When no discount exists but a supplier is known, a default discount is
					// created and saved: a fixed purchase price from quantity one at the article's
					// EKP, with zero delivery time. It is then added to the list.
					Rabatt r = new Rabatt(ucFremdleistungArtikelAnbieterliste.Rabatte);
                    r.Menge = decimal.One;
                    r.Lieferant = ucFremdleistungArtikelAnbieterliste.EmpfohlenerLieferant;
                    r.RabattTyp = RabattTyp.FestpreisAbMenge;
                    r.WaWiBereich = WaWiBereich.Einkauf;
                    r.Wert = ucArtikel.Artikel.EKP;
                    r.Menge = decimal.One;
                    r.Lieferzeit = new WertEinheit(decimal.Zero,EinheitenTabelle.GetEinheitByID(14));
                    r.PreisQuelle = -1;
                    r.Save();
                    ucFremdleistungArtikelAnbieterliste.CreateAndAddItem(r);
                }
            }

		 	// Only a warning; the article stays assigned even when it equals the technology
		 	// number.
		 	if (ucArtikel.ArtikelNummer == aktTechnologie.TechnologieNummer)
			{
                MessageBox.Show(this, Sprachtools.Translate("Der Produktionsartikel sollte nicht mit einem ihm zugewiesenen Fremdleistungsartikel identisch sein.")
                    , Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void ucBenötigteMenge_ContentChanged(object sender,EventArgs e)
		{
			if (this.textChanged)
			{
				return;
			}

			// The shared textChanged flag is set here and always reset in finally, the same guard
			// the quantity handlers use against re-entry.
			textChanged = true;
			
			try
			{}
			finally
			{
				textChanged = false;
			}
		}

		
		
		/// <summary>
		/// Ignored while loading. Otherwise it runs the validation with a null sender and a
		/// throwaway CancelEventArgs, so any Cancel set there has no effect here. Then it presets
		/// the quantities: Fix gives fix 1 and variable 0; every other kind gives variable 1 and
		/// fix 0.
		/// </summary>
		private void ucTechnologiePosition_AuswahlGeändert(object sender, EventArgs e)
		{
			if (this.isLoading)
			{
				return;
			}


            this.ucTechnologiePosition_Validating(null, new CancelEventArgs(true));

            if (ucTechnologiePosition.TechnologiePosition != null && ucTechnologiePosition.PositionsTyp == FAPositionsTyp.Arbeitsgang)
			{
                Arbeitsgang arbeitsgang = (Arbeitsgang)ucTechnologiePosition.TechnologiePosition;

                if (arbeitsgang.DurchführungenArt == DurchführungenArt.Fix)
                {
                    this.tbMengeVar.Value = decimal.Zero;
                    this.tbMengeFix.Value = decimal.One;
                }
                else if (arbeitsgang.DurchführungenArt == DurchführungenArt.Variabel)
                {
                    this.tbMengeVar.Value = decimal.One;
                    this.tbMengeFix.Value = decimal.Zero;
                }
                else
                {
                    this.tbMengeVar.Value = decimal.One;
                    this.tbMengeFix.Value = decimal.Zero;
                }
			}
		}


		/// <summary>
		/// Has two phases. If an operation was already chosen (letzterArbeitsgang), it handles an
		/// unreleased, empty, changed or unchanged selection. Otherwise, or after a confirmed
		/// replacement, it loads the selected operation into the dialog. Every early return skips
		/// the closing steps after the catch.
		/// </summary>
		private void ucTechnologiePosition_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (letzterArbeitsgang != null)
				{
                    // An unreleased operation is refused. If it is the remembered one, the
                    // remembered operation is dropped and the controls and tabs are disabled.
                    // techPos is also replaced by a new empty position that keeps its position
                    // number. Otherwise the selection reverts to the remembered operation.
                    if (ucTechnologiePosition.TechnologiePosition != null && !((Arbeitsgang)ucTechnologiePosition.TechnologiePosition).Status)
					{
                        WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Nur freigegebene Arbeitsgänge können als Position hinzugefügt werden!"));
						if (letzterArbeitsgang.ID == ucTechnologiePosition.TechnologiePosition.ID)
						{
							letzterArbeitsgang = null;
							this.ActivateMainControls(false);
							this.ShowTabPages(false);
							int posNr = techPos.PositionsNummer;
							this.aktTechnologie.Positioncollection.Remove(techPos);
							techPos = new TechnologiePosition(aktTechnologie.Positioncollection, aktTechnologie);
							techPos.PositionsNummer = posNr;
							techPos.Überführungsflag = 0;
							techPos.IsNew = true;
						}
						else
						{
							this.ucTechnologiePosition.TechnologiePosition = letzterArbeitsgang;
						}
						e.Cancel = true;
                        ucArtikel.setFocus();
						return;
					}

                    // An empty entry shows a warning and restores the remembered operation without
                    // cancelling validation.
                    if (ucTechnologiePosition.TechnologiePosition == null || ucTechnologiePosition.Nummer == "")
					{
						this.ucTechnologiePosition.ResetErrorProvider();
                        MessageBox.Show(this, Sprachtools.Translate("Ungültiger Eintrag")
                            , Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						this.ucTechnologiePosition.TechnologiePosition = this.letzterArbeitsgang;
						return;
					}
                    else if (ucTechnologiePosition.TechnologiePosition.Nummer != letzterArbeitsgang.Nummer)
					{
                        if (MessageBox.Show(this,Sprachtools.Translate("Möchten Sie den Arbeitsgang \"{0} - {1}\"\ndurch den Arbeitsgang \"{2} - {3}\" ersetzen?",
							letzterArbeitsgang.Nummer,
							letzterArbeitsgang.Bezeichnung,
                            this.ucTechnologiePosition.TechnologiePosition.Nummer,
                            this.ucTechnologiePosition.TechnologiePosition.Bezeichnung
							),Sprachtools.S_Achtung,MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
						{
							int posNr = techPos.PositionsNummer;
							this.aktTechnologie.Positioncollection.Remove(techPos);
							techPos = new TechnologiePosition(aktTechnologie.Positioncollection, aktTechnologie);
							techPos.PositionsNummer = posNr;
							techPos.Überführungsflag = 0;
							techPos.IsNew = true;
						}
						else
						{
							this.ucTechnologiePosition.TechnologiePosition = this.letzterArbeitsgang;
							return;
						}
					}
					else
					{
						return;
					}
				}

                // No selection: tabs are hidden, the work area is cleared and validation is
                // cancelled.
                if (ucTechnologiePosition.TechnologiePosition == null)
				{
					this.ShowTabPages(false);
					ucWerkbereich.Organisationseinheit = null;
					ucArtikel.setFocus();
					e.Cancel = true;
					return;
				}
                else if (ucTechnologiePosition.Nummer != "" && isPositionEdit == false ||
					isPositionEdit == true && zeitenLaden == false && ucTechnologiePosition.Nummer != "")
				{
                    Arbeitsgang arbeitsgang = (Arbeitsgang)ucTechnologiePosition.TechnologiePosition;
					this.letzterArbeitsgang = arbeitsgang;
					
					// The release check applies only to new positions, so an existing position can
					// still be edited with an unreleased operation.
					if (arbeitsgang.Status == false && techPos.IsNew == true)
					{
                        WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Nur freigegebene Arbeitsgänge können als Position hinzugefügt werden!"));
						e.Cancel = true;
                        ucArtikel.setFocus();
						letzterArbeitsgang = null;
						return;
					}

					this.ActivateMainControls(true);
					this.ShowTabPages(true);
					
					//Grunddaten Eigeneleistung
					this.ucDurchlaufZyklus.Init(arbeitsgang.Eigenleistung.Zeitobjekt);

					ucWerkbereich.Organisationseinheit = arbeitsgang.Werkbereich;

					// Resource costs are updated before the scrap and resource controls are
					// initialised from the operation.
					arbeitsgang.UpdateKostenEigenleistungRessourcen();

					this.ucAusschuss.Init(arbeitsgang.Eigenleistung.AusschussObjekt);
                    
                    this.ucRessourcen.Init(arbeitsgang);
                    
					this.ucBearbeitungsmenge.WertEinheit = arbeitsgang.Bearbeitungsmenge;
					// The required quantity starts at one in the operation's processing unit;
					// transport and transfer quantities use the same unit.
					this.ucBenötigteMenge.WertEinheit = new WertEinheit(decimal.One, arbeitsgang.Bearbeitungsmenge.AktEinheit);
					this.ucMaxTransport.Einheit = arbeitsgang.Bearbeitungsmenge.AktEinheit;
					this.ucÜbergabemenge.Einheit = arbeitsgang.Bearbeitungsmenge.AktEinheit;
					this.tbFixeKosten.Value = arbeitsgang.FixeKosten;

					// The flag is cleared while both check boxes are set and restored afterwards.
					// The boxes are checked only for a new position whose operation allows that
					// mode, so for an existing position both tabs below start disabled.
					cbEigenFremd_CheckedChanged_Enabled = false;
					this.cbEigen.Enabled = true;
					this.cbEigen.Checked = (arbeitsgang.CanEigen == true && this.techPos.IsNew == true);
					this.cbFremd.Enabled = true;
					this.cbFremd.Checked = (arbeitsgang.CanFremd == true && this.techPos.IsNew == true);
					cbEigenFremd_CheckedChanged_Enabled = true;

                    this.ucDurchschnittDauer.WertEinheit = arbeitsgang.DurchschnittDauer;
					
					this.tabEigenleistung.Enabled = this.cbEigen.Checked;
					this.tabFremdleistung.Enabled = this.cbFremd.Checked;
						


					this.cobFertigungskonzept.SelectedItem = arbeitsgang.Fertigungskonzept;

					// Only for new positions: the operation is copied for the order and the
					// position is linked to the copy and updated. Resources, materials, assemblies
					// and provided parts then come from the copied operation.
					if (techPos.IsNew)
					{
						// Wird nur beim Erstellen gemacht! 
						//übernimmt den Arbeitsgang & Eigenleistung
						Arbeitsgang copyA = ((Arbeitsgang)this.ucTechnologiePosition.TechnologiePosition).CopyForAuftrag();
						this.techPos.KomponentID = copyA.ID;
						this.aktTechnologie.Positioncollection.UpdateSinglePosition(this.techPos, false);
                        this.ucFremdleistungArtikelAnbieterliste.TechnologiePositionsID = this.techPos.PosID;
					
                        this.ucRessourcen.Init(this.techPos.Arbeitsgang);
                        
                        if (arbeitsgang.CanEigen && arbeitsgang.Eigenleistung != null)
						{
							this.EigenleistungMaterialÜbernehmen(copyA.Eigenleistung.EigenleistungID);
							//baugruppenenstehen erst hier
							this.EigenleistungBaugruppenÜbernehmen();
						}
						if (arbeitsgang.CanFremd == true)
						{
							this.InitBeistellungen();
							//setzt FremdleistungsArtikel
                            ucArtikel.Artikel = arbeitsgang.FremdleistungArtikel;
						}
					}


					// zeitenLaden blocks a repeated load while editing until it is reset after the
					// catch.
					this.zeitenLaden = true;
					this.rtbBemerkung.Rtf = Converter.ConvertToRtfIfNot(arbeitsgang.BeschreibungRTF);
					// wenn der Arbeitsgang zuerstmal eingefügt wird...
					if (arbeitsgang.Langtext != null && sender == this.ucTechnologiePosition && ucTechnologiePosition.Protected == false)
					{
						techPos.Langtext = arbeitsgang.Langtext[User.Current.Mandant.SprachID];
					}
					// The usage combo box is shown only for a usage type other than Ohne; the
					// production concept is shown only for Ohne.
					cobVerwendungsart.SelectedIndex = (int)techPos.Arbeitsgang.Verwendungsart;
					cobVerwendungsart.Visible = (arbeitsgang.Verwendungsart != Verwendungsart.Ohne);
					this.laFertigungskonzept.Visible = this.cobFertigungskonzept.Visible = (arbeitsgang.Verwendungsart == Verwendungsart.Ohne);

					//muss am ende stehen!!!
					this.tbMengeVar.Value = decimal.One;

					this.ucTechnologiePosition.Focus();
                }
			}
			catch (Exception ex)
			{
                // Any error is shown with the dialog title, and the closing steps still run.
                MessageBox.Show(this, this.Text + ": " + ex.Message);
			}
			// These steps run only after a completed load, when no branch applies, or after an
			// exception. They reset zeitenLaden, copy the once-only setting into Protected and
			// refresh the control.
			zeitenLaden = false;
            ucTechnologiePosition.Protected = ucTechnologiePosition.NurEinmalAuswählen;
            ucTechnologiePosition.UpdateControls();
		}

		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The dialog is 704 high for the own-work and external-service tabs and 550 for all
			// others.
			if (this.tabControl1.SelectedTab != this.tabEigenleistung && this.tabControl1.SelectedTab != this.tabFremdleistung)
			{
				this.Height = 550;
			}
			else
			{
				this.Height = 704;
				this.tabControl1.Focus();
			}

			if (this.tabControl1.SelectedTab == this.tabBedingung)
			{
				this.BedingungenShow();
				this.PositionenShow();
			}
			// Opening the overview tab reloads quantity, concept and usage type from the
			// position's operation, if one exists.
			if (this.tabControl1.SelectedTab == this.tabUebersicht && techPos.Arbeitsgang != null)
			{
				this.ucBearbeitungsmenge.WertEinheit = techPos.Arbeitsgang.Bearbeitungsmenge;
				this.cobFertigungskonzept.SelectedIndex = (int)techPos.Arbeitsgang.Fertigungskonzept;

				cobVerwendungsart.SelectedIndex = (int)techPos.Arbeitsgang.Verwendungsart;
				this.cobVerwendungsart.Visible = (techPos.Arbeitsgang.Verwendungsart != Verwendungsart.Ohne);
				this.laFertigungskonzept.Visible = this.cobFertigungskonzept.Visible = (techPos.Arbeitsgang.Verwendungsart == Verwendungsart.Ohne);
			}
			if (this.tabControl1.SelectedTab == this.tabFremdleistung)
			{
				// The inner external-service tab handler is called directly with null arguments to
				// refresh its content.
				this.tabFL_SelectedIndexChanged(null,null);
			}
		}

		/// <summary>
		/// Marks both quantity fields with an error when the fixed and variable counts are both
		/// zero or less. Example: fix "0" and variable 0 shows the error; fix "2" clears it. Text
		/// that does not parse throws and is ignored, leaving the previous error state.
		/// </summary>
		private void tbMengeFix_TextChanged(object sender, EventArgs e)
		{
			if (this.textChanged)
			{
				return;
			}

			textChanged = true;
			
			try
			{
				// The fixed value is parsed from the text, since Value may not yet reflect the
				// typed input, while the variable field's Value is used as is.
				if (Convert.ToDecimal(this.tbMengeFix.Text) <= decimal.Zero && tbMengeVar.Value <= decimal.Zero)
				{
					this.errorProvider.SetError(tbMengeVar, Sprachtools.Translate("Die Gesamtanzahl der Arbeitsgänge muss größer als Null sein!"));
					this.errorProvider.SetError(tbMengeFix, Sprachtools.Translate("Die Gesamtanzahl der Arbeitsgänge muss größer als Null sein!"));
				}

				else
				{
					this.errorProvider.SetError(tbMengeVar, null);
					this.errorProvider.SetError(tbMengeFix, null);
				}
			}
			catch (Exception)
			{	
			}
			finally
			{
				textChanged = false;
			}
		}

		/// <summary>
		/// Mirror of the fixed-quantity check, parsing the variable field's text and using the
		/// fixed field's Value.
		/// </summary>
		private void tbMengeVar_TextChanged(object sender, EventArgs e)
		{
			if (this.textChanged)
			{
				return;
			}

			textChanged = true;
			
			try
			{
				if (Convert.ToDecimal(this.tbMengeVar.Text) <= decimal.Zero && tbMengeFix.Value <= decimal.Zero)
				{
					this.errorProvider.SetError(tbMengeVar, Sprachtools.Translate("Die Gesamtanzahl der Arbeitsgänge muss größer als Null sein!"));
					this.errorProvider.SetError(tbMengeFix, Sprachtools.Translate("Die Gesamtanzahl der Arbeitsgänge muss größer als Null sein!"));
				}
				else
				{
					this.errorProvider.SetError(tbMengeVar, null);
					this.errorProvider.SetError(tbMengeFix, null);
				}
				
			}
			catch (Exception)
			{
			}
			finally
			{
				textChanged = false;
			}
		}

		/// <summary>
		/// Bereinigt die handgeschaffenen Controls
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
			
			// After the base dispose, the three tab pages are disposed unless already disposed.
			// This runs whether disposing is true or false.
			if(!tabEigenleistung.IsDisposed)
				tabEigenleistung.Dispose();
			if(!tabFremdleistung.IsDisposed)
				tabFremdleistung.Dispose();
			
			if(!tabBedingung.IsDisposed)
				tabBedingung.Dispose();
		}

        
	}
}
