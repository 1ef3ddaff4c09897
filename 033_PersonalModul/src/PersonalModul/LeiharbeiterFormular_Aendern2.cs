using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using CallaTia;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using Betriebskalender;
using Betriebskalender.Betriebskalendar;
using FiBuModul;


namespace PersonalModul.Leiharbeiter
{
	public partial class LeiharbeiterFormular
	{
	
		#region Ereignisbehandlung
#if false // tbLohnkosten_min_Validated: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
		private void tbLohnkosten_min_Validated(object sender, System.EventArgs e)
		{
			// The two fields stay in step: this one holds the rate per hour, the other per minute,
			// e.g. 0.50 per minute becomes 30.00 per hour.
			this.tbKostensatz.Value = tbLohnkosten_min.Value * 60m;
		}
#endif

#if false // tbKostensatz_Validated: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.Events.cs
		private void tbKostensatz_Validated(object sender, System.EventArgs e)
		{
			// Reverse of the conversion above, e.g. 30.00 per hour becomes 0.50 per minute;
			// decimal division keeps the fraction.
			this.tbLohnkosten_min.Value = tbKostensatz.Value / 60m;
		}
#endif

		#endregion

		#region Konstruktoren und Destruktoren
#if false // LeiharbeiterFormular: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
		/// <summary>
		/// Default form for the plain screen: no search mode and an empty search text; the copy
		/// button is removed again here.
		/// </summary>
		public LeiharbeiterFormular() : this(Benutzerverwaltung.User.Current, false, "")
		{

			if (Benutzerverwaltung.User.Current == null)
				return;

			// Users with role "1D" are asked, right on opening, to confirm each worker in the
			// dismissed list; each confirmation runs the dismiss step on the current record.
			if (user.IsInRole("1D"))
				this.AusgeschiedeneLeiharbeiter();
			toolBar.Buttons.Remove(buKopieren);
		}
#endif

#if false // LeiharbeiterFormular: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
		/// <summary>
		/// The main constructor; it returns early without a logged-in user, so the form then keeps
		/// only its designer state.
		/// </summary>
		public LeiharbeiterFormular(Benutzerverwaltung.User user, bool suche, string searchstring)
			: base(user, LizenzTyp.Personal | LizenzTyp.MM, "32")
		{
			
			InitializeComponent();

			if (Benutzerverwaltung.User.Current == null)
				return;

			// The role codes match the tab codes passed to TabPagesAnzeigeAnpassen at the end, one
			// per tab page.
			this.RolleBeimStartFestlegen("32", "A9", "AA", "AB", "AC", "AD", "AF");
			
			lvAusleihe.NeuItem.Text = Sprachtools.Translate("Neu");
			lvQualifikation.NeuItem.Text = Sprachtools.Translate("Neu");
			
			InitZephirBaseClass(ucSuchPanel, tcFormular, suche);

			// A change to a dialling code in the address popup is reported separately, because the
			// popup does not pass through the change handlers set on the tab control.
			ucAnschrift.PopUp.Vorwahl.ModifiedChanged += new EventHandler(PopUp_ModifiedChanged);

			LieferantenPickerDummy.Visible = false;
			toolBar.Buttons.Remove(buKopieren);

			linkEmail.TextBox = this.tbEmail;
			linkEmailPriv.TextBox = this.tbPrivEmail;
			linkWeb.TextBox = this.tbWeb;
			
			// The connection and user are set here, before the pickers and combo boxes below read
			// them.
			dbConn = user.Datenbankverbindung;
			this.user = user;
			this.suche = suche;

			ucSuchPanel.User = this.user;
			ucAnschrift.User = this.user;
			ucKstPicker.User = this.user;
			ucKtrPicker.User = this.user;
			ucBereich.User = this.user;

			ucSuchPanel.tbSuchText.Text = searchstring;
			ucAnschrift.PopUp.AddVorwahlField(cobVorw);
			ucAnschrift.PopUp.AddVorwahlField(cobPrivVorw);
			ucAnschrift.PopUp.AddVorwahlField(cobFaxVorw);
			ucAnschrift.PopUp.AddVorwahlField(cobPrivFaxVorw);
			ucKstPicker.TextBoxVisible = true;
			ucKtrPicker.TextBoxVisible = true;
			ucKstPicker.Typ = KstKtrTyp.Kostenstelle;
			ucKtrPicker.Typ = KstKtrTyp.Kostenträger;


            // The contacts and appointments controls are loaded by type name from another assembly
            // and swapped in for placeholder controls; the casts assume the loaded types implement
            // these interfaces.
            this.objKontakte = ObjectSupport.ObjectLoader(Dlls.WaWi, "MarketingModul.KontaktControl");
			this.ucKontakte = (ZephirUserControl)objKontakte;
			ObjectSupport.SwapControls(this.ucKontakteDummy, (Control)this.ucKontakte);
			this.kontakte = (IKontaktControl)this.ucKontakte;
			kontakte.TeilnehmerTyp = TeilnehmerTyp.Leiharbeiter;

			this.ucTermine = (ZephirUserControl)ObjectSupport.ObjectLoader(Dlls.WaWi, "PIMModul.TermineControl");
			ObjectSupport.SwapControls(this.ucTermineDummy, (Control)this.ucTermine);
			this.termine = (ITermineControl)this.ucTermine;
			this.termine.TeilnehmerTyp = TeilnehmerTyp.Leiharbeiter;
			this.cobAnrede.SetContent("Anrede", dbConn, "Anrede", "AnredeID", "aAnrede");
			this.cobTitel.SetContent("Titel", dbConn, "Titel", "TitelID", "aTitel");
			this.cobAustrittsGrund.SetContent("Austrittsgrund", dbConn, "austrittsgrund", "AusGrundID", "aAustrittsGrund");
			this.cobFunktion.SetContent("Funktionen", dbConn, "Funktion", "FunkID", "aFunktion");
			this.cobPersonenGruppe.SetContent("Personengruppen", dbConn, "Personengruppe", "PersGrupID", "aPersGrup");
			
			this.cobHandyVorw.SetContent("Handyvorwahlen", dbConn, "Handy", "HandyID", "aVorwahl");
			this.cobPrivHandyVorw.SetContent("Handyvorwahlen", dbConn, "Handy", "HandyID", "aVorwahl");
			this.cobPagerVorw.SetContent("Pagervorwahlen", dbConn, "Pager", "PagerID", "aVorwahl");
			this.cobPrivPagerVorw.SetContent("Pagervorwahlen", dbConn, "Pager", "PagerID", "aVorwahl");
			
			cobKostenPro.Items.AddRange(Kostensatzeinheit.GetValues());

			ucSuchPanel.LeiharbeiterListView.SelectedIndexChanged += new EventHandler(LeiharbeiterListView_SelectedIndexChanged);
			ucSuchPanel.LeiharbeiterListView.ItemActivate += new EventHandler(LeiharbeiterListView_ItemActivate);

			ucBereich.AuswahlGeändert += new EventHandler(ucBereich_AuswahlGeändert);
			lvQualifikation.SelectedIndexChanged += new EventHandler(QualifikationListView_SelectedIndexChanged);
			lvAusleihe.SelectedIndexChanged += new EventHandler(AusleiheListView_SelectedIndexChanged);
			lvSchichtModell.SelectedIndexChanged += new EventHandler(lvSchichtModell_SelectedIndexChanged);


			// Installed after every field is set up, so filling the combo boxes above does not
			// count as an edit.
			ChangedHandlerInstallieren(tcFormular);
			ucLieferantenPicker = (BasePicker)ObjectSupport.ObjectLoader(Dlls.WaWi, "LieferantenModul.LieferantenPicker");
			if(ucLieferantenPicker!=null)
				new ApplicationException("Der Lieferantenpicker konnte nicht geladen werden.");		

			// The supplier picker is loaded at run time and replaces its hidden placeholder; the
			// handlers below follow the picker's content changes.
			ObjectSupport.SwapControls(LieferantenPickerDummy, ucLieferantenPicker);
			ucLieferantenPicker.ContentChanged+=new EventHandler(ucLieferantenPicker_ContentChanged);
			ucLieferantenPicker.Validated +=new EventHandler(ucLieferantenPicker_Validated);
			ucLieferantenPicker.Anchor = ((AnchorStyles)AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right);

			GotFocusHandlerInstallieren (ucSuchPanel, new EventHandler (SuchPanel_GotFocus));
			GotFocusHandlerInstallieren (QualiGroupBox, new EventHandler (QualiGroupBox_GotFocus));
			GotFocusHandlerInstallieren (AusleiheGroupBox, new EventHandler (AusleiheGroupBox_GotFocus));
			GotFocusHandlerInstallieren(PlanungGroupBox, new EventHandler(PlanungGroupBox_GotFocus));
			
			LostFocusHandlerInstallieren(QualiGroupBox, new EventHandler(QualiGroupBox_LostFocus));
			LostFocusHandlerInstallieren(AusleiheGroupBox, new EventHandler(AusleiheGroupBox_LostFocus));
			LostFocusHandlerInstallieren(PlanungGroupBox, new EventHandler(PlanungGroupBox_LostFocus));

			ucSuchPanel.cbNurAusgeschiedeneAnzeigen.CheckedChanged += new EventHandler(this.NurAusgeschiedeneCheckedChanged);
			
			tabPagePersonal.Enter += new EventHandler(tabPagePersonal_Enter);
			tabPageZeiterfassung.Enter += new EventHandler(tabPageZeiterfassung_Enter);
			tabPageKontakte.Enter += new EventHandler(tabPageKontakte_Enter);
			tabPageFakturadaten.Enter += new EventHandler(tabPageFakturadaten_Enter);
			tabPageVertrauliches.Enter += new EventHandler(tabPageVertrauliches_Enter);
			tabPageDokumente.Enter += new EventHandler(tabPageDokumente_Enter);
			
			// Starts with an empty mask and no record before the first search runs.
			KeinLeiharbeiterAusgewählt();
			ucSuchPanel.SuchfeldFokussieren();
			ucSuchPanel.SucheBeginnen();
			WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad p = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(this.user);
			this.docControl1.Initialize("LeiharbeiterDokumente", 1, p.Leihpersonal);

			// In search mode with the right to create, the extended view and columns are hidden.
			if (suche && Benutzerverwaltung.User.Current.RolePermission("32", RoleAccess.New))
			{
				buErweitern.Enabled = false;
				ucSuchPanel.buErweitern.Enabled = false;
				SetTabControlAnzeigen(false);
				ucSuchPanel.SpaltenAusblenden();
			}
			
			// Read permission enables the extended view again, so it overrides the block above
			// when both rights are held.
			if (Benutzerverwaltung.User.Current.RolePermission("32", RoleAccess.Read))
			{
				buErweitern.Enabled = true;
				ucSuchPanel.buErweitern.Enabled = true;
				ucSuchPanel.SpaltenEinblenden();
			}

			this.TabPagesAnzeigeAnpassen(tcFormular, "A9", "AA", "AB", "AC", "AD", "AF", this.tabPagePersonal, this.tabPageZeiterfassung, this.tabPageFakturadaten, this.tabPageKontakte, this.tabPageVertrauliches, this.tabPageDokumente);
			ucSuchPanel.SpaltenOhneRechtAusblenden();
		}
#endif

		#endregion

		#region Eigenschaften
#if false // Leiharbeiter: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
		public Leiharbeiter Leiharbeiter
		{
			get { return this.leiharbeiter; }
		}
#endif

#if false // Datensatz: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
		protected override IDatensatz Datensatz
		{
			get { return leiharbeiter; }
		}
#endif
		#endregion

		#region Interne Funktionen
		/// <summary>
		/// Only the selected tab is filled; other tabs load when entered, or all of them before
		/// saving. Edit mode is switched off while filling so the loaded values do not count as
		/// user edits.
		/// </summary>
		protected override void MaskenLaden()
		{
			if (leiharbeiter == null)
			{
				LeereMaskeLaden(tcFormular);
				linkEmail.Datensatz = null;
				linkEmailPriv.Datensatz = null;
			}
			else
			{
				bool umodus = editiermodus;
				editiermodus = false; // während der Eingabe keine Ereignisse auslösen
				if (tcFormular.SelectedTab == tabPageZeiterfassung)
				{
					if (!tabZeiterfassungLoaded)
					{
						InitTabZeiterfassung();
					}
				}
				if (tcFormular.SelectedTab == tabPageFakturadaten)
				{
					if (!tabFakturadatenLoaded)
					{
						InitTabFakturadaten();
					}
		}
				if (tcFormular.SelectedTab == tabPageKontakte)
				{
					if (!tabKontakteLoaded)
					{
						InitTabKontakte();
					}
				}
				if (tcFormular.SelectedTab == tabPageVertrauliches)
				{
					if (!tabVertraulichesLoaded)
					{
						InitTabVertrauliches();
					}
				}
				if (tcFormular.SelectedTab == tabPagePersonal)
				{
					if (!tabPersonalLoaded)
					{
						InitTabPersonal();
					}
				}
				if (tcFormular.SelectedTab == tabPageDokumente)
				{
					if (!tabDokumenteLoaded)
					{
						InitTabDokumente();
					}
				}
				// Restores the edit mode that was saved before the tabs were filled.
				editiermodus = umodus;
			}
		}

		/// <summary>
		/// Fills the shift choices for a shift model on a date. No model number clears the shift
		/// and the current model; a model with no shifts shows the "not built" note; otherwise the
		/// first shift is preselected.
		/// </summary>
		private void cobSchichtArtAusfuellung( int schichtModellID, DateTime datum)
		{
			DatabaseLibrary.ZephirDataTable schichtenTable;
			schichtenTable = leiharbeiter.CobSchichtArtLaden(schichtModellID,datum);
			cobSchichtArt.Items.Clear();

			if (ucSM.SchichtmodellNummer == "")
			{
				cobSchichtArt.Text = "";
				leiharbeiter.AktSchichtModell = null;
			}
			else if (schichtenTable.RowCount == 0)
			{
				laKeinAufbau.Visible = true;
				cobSchichtArt.Text = "";
			}
			else
			{
				Betriebskalendar schicht;
				foreach (ZephirDataRow dr in schichtenTable)
				{
					schicht = new Betriebskalendar(true);
					schicht.BetriebskalenderID = dr.GetInt32("BetriebskalendarID");
					schicht.Bezeichnung = dr.GetString("aBezeichnung");
					cobSchichtArt.Items.Add(schicht);
					// The Betriebskalendar items are shown by their Bezeichnung property.
					cobSchichtArt.DisplayMember = "Bezeichnung";
				}
				cobSchichtArt.SelectedIndex = 0;
			}
		}

		private void LeiharbeiterAusgewählt(int LeihArbID) 
		{
			try 
			{
				// Leaves any open edit before another record replaces the current one.
				BearbeitenVerlassen(true);
				
				leiharbeiter = new Leiharbeiter(LeihArbID);

				// The tab flags are reset so each tab loads again for the new record.
				ResetTabPageFlags();
				MaskenLaden();
				
				if(pageflag)
				{
					// Editiermodus aktivieren
					leiharbeiter.QueryEditmode();
				}
			}
			catch (ApplicationException ex) 
			{
				ZephirEvents.Notification (ex, Sprachtools.Translate ("Fehler beim Laden"));
			}
		}

		private void KeinLeiharbeiterAusgewählt() 
		{
			// The document control is locked while no worker is selected.
			BearbeitenVerlassen (true);
			docControl1.Protected = true;

			if (!pageflag)
			{
				LeereMaskeLaden(this);
			}
			leiharbeiter = null;
			UpdateButtons();
		}

#if false // AusgeschiedeneLeiharbeiter: the fuller copy stands in PersonalModul/Leiharbeiter/LeiharbeiterFormular.cs
		/// <summary>
		/// Asks about each worker in the dismissed list; each Yes runs the dismiss step on the
		/// current record.
		/// </summary>
		private void AusgeschiedeneLeiharbeiter()
		{
			foreach (Leiharbeiter ausgeschiedener in Leiharbeiter.AusgeschiedenenListe(this.dbConn))
			{
				if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass folgender Leiharbeiter ausscheidet: {0}?", ausgeschiedener.VollName), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					this.leiharbeiter = ausgeschiedener;
					this.LeiharbeiterLöschen();
					this.leiharbeiter = null;
				}
			}
		}
#endif

		/// <summary>
		/// Dismissing asks twice when loans with open remaining amounts exist. With no exit date
		/// entered, today's database date becomes the exit date.
		/// </summary>
		private void LeiharbeiterLöschen()
		{
			try 
			{
				leiharbeiter.QueryEditmode();
				// Loans count as open when their remaining amount is greater than zero.
				IList ausliehenMitOffenerRestmenge = this.leiharbeiter.dbConn.getSingleColumn("select AusleiheID from Ausleihe where LeihArbID=" + this.leiharbeiter.LeihArbID + " and fpRestmenge>0");
				if (ausliehenMitOffenerRestmenge.Count != 0)
				{
					if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass sie diesen Leiharbeiter entlassen wollen?\nEs sind noch Ausleihen offen."), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
					{
						return;
					}
				}

				if(MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass sie diesen Leiharbeiter entlassen wollen?"), 
					Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, 
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{						
					if(this.dateAustritt.ZephirValue == null)
					{
						this.leiharbeiter.AustrittsDatum = new ZephirDate(this.dbConn.GetDate());
					}

					// The ID is kept before the record is dropped, so its list entry can still be
					// removed.
					int leihArbID = leiharbeiter.LeihArbID;
					BearbeitenVerlassen(true);
					leiharbeiter.Delete();
					leiharbeiter = null;
					ucSuchPanel.LeiharbeiterListView.DeleteItem(leihArbID);
				}
			}
			catch (ApplicationException ex) 
			{
				ZephirEvents.Notification (ex, Sprachtools.Translate ("Löschen"));
			}
		}

		/// <summary>
		/// In edit mode, New adds a row to the active group box (qualification or loan); otherwise
		/// it starts a new worker after asking whether to save.
		/// </summary>
		protected override void Neu()
		{
			if (!buNeu.Enabled || !PermSet.New)
				return;

			if (editiermodus && this.QualiGroupBox.Activated)
			{
				if (leiharbeiter != null)
				{
					QualifikationNeu();
				}
				UpdateButtons();
			}
			else if (editiermodus && this.AusleiheGroupBox.Activated)
			{
				if (leiharbeiter != null)
					AusleiheNeu();
				UpdateButtons();
			}
			else
			{
				if (!Speicherabfrage())
					return;

				try 
				{		
					BearbeitenVerlassen(true);

					KeinLeiharbeiterAusgewählt();
					
					tcFormular.SelectedTab = tabPagePersonal;
					leiharbeiter = new Leiharbeiter();

					// The flag marks the list insert so the selection event it fires is not
					// handled as picking a worker.
					inserting = true;
					ucSuchPanel.LeiharbeiterListView.InsertNewItem(leiharbeiter.ID);
					UpdateListViewItem();
					inserting = false;

					ResetTabPageFlags();
					Editiermodus(true);
					docControl1.Protected = false;

					MaskenLaden();
					tbNachname.Focus();
					UpdateButtons();
				}
				catch (ApplicationException ex) 
				{
					ZephirEvents.Notification (ex, Sprachtools.Translate ("Fehler beim Erstellen"));
				}
			}
		}


		
		/// <summary>
		/// Every tab is loaded first because saving reads controls on all of them. Returns false on
		/// a failed check, a declined prompt or a missing shift.
		/// </summary>
		protected override bool Speichern()
		{
			if (!buSpeichern.Enabled)
				return false;

			if (Datensatz == null)
				return true;

			// nicht geladene TabPages laden da Control bei dieser Prozedur benötigt werden
			// Zeiterfassung
			if (!this.tabZeiterfassungLoaded)
			{
				InitTabZeiterfassung();
			}

			// Fakturadaten
			if (!tabFakturadatenLoaded)
			{
				InitTabFakturadaten();
			}

			// Kontakte
			if (!tabKontakteLoaded)
			{
				InitTabKontakte();
			}

			// sensibles
			if (!tabVertraulichesLoaded)
			{
				InitTabVertrauliches();
			}

			// Personal
			if (!tabPersonalLoaded)
			{
				InitTabPersonal();
			}

			// Dokumente
			if (!tabDokumenteLoaded)
			{
				InitTabDokumente();
			}

			// erst Eingaben prüfen
			if (!ValidateAllControls(this))
				return false;

			try 
			{			
				if(leiharbeiter != null)
				{
					if(this.tbLeiharbeiterNummer.Text.Length == 0)
					{
						throw new ApplicationException(Sprachtools.Translate("Bitte geben sie eine Leiharbeiternummer ein."));
					}
					// MasterDaten
					leiharbeiter.Name = tbNachname.Text;
					leiharbeiter.Vorname = tbVorname.Text;
					leiharbeiter.Anrede = cobAnrede.Text;
					leiharbeiter.PPSArbeitskraftAnlegen = cbPPS.Checked;

					if (!leiharbeiter.CheckLeiharbeiterNamen (leiharbeiter.Name, leiharbeiter.Vorname))
					{
						DialogResult dr = MessageBox.Show(Sprachtools.Translate("Dieser Fremdpersonalname existiert bereits.\nMöchten Sie das Fremdpersonal trotzdem anlegen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
						if (dr==DialogResult.No)
						{
							tbNachname.Focus();
							tbNachname.SelectAll(); 
							return false;
						}
					}

					leiharbeiter.Matchcode = tbMatchcode.Text;
					// The number was checked as non-empty above; text that is not a number makes
					// int.Parse throw a FormatException, which the handler below does not catch.
					leiharbeiter.Nummer = int.Parse(tbLeiharbeiterNummer.Text);
					leiharbeiter.Titel = cobTitel.Text;
					leiharbeiter.Bereich = this.ucBereich.Bereich;
					leiharbeiter.Funktion = cobFunktion.Text;
					leiharbeiter.Personengruppe = cobPersonenGruppe.Text;

					// Abrechnung personalwirtschaftlich
					// An empty field stands for no supplier staff number (0).
					int lieferantPersNr = 0;
					if (this.tbLieferantPersNr.Text.Trim().Length > 0 && !int.TryParse(this.tbLieferantPersNr.Text, out lieferantPersNr))
						throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie eine gültige Lieferantenpersonalnummer ein."));
					leiharbeiter.lieferantPersNr = lieferantPersNr;
					leiharbeiter.LieferantID = ((ILieferantenPicker)ucLieferantenPicker).LieferantID;
					leiharbeiter.aktKostenstelle = ucKstPicker.Kostenstelle;
					leiharbeiter.aktKostenträger = ucKtrPicker.Kostenstelle;
					leiharbeiter.SozialversNr = this.tbSozialversicherungsnummer.Text;
					leiharbeiter.Kostensatz = this.tbLohnkosten_min.Value;
					//immer Minuten, ticket #5145
					leiharbeiter.KostenPro = Kostensatzeinheit.Minute;

					//Ticket #7028
					if (dateEintritt.ZephirValue != null && leiharbeiter.EintrittsDatum != null) {
						if (dateEintritt.ZephirValue.Date.Month != leiharbeiter.EintrittsDatum.Date.Month || dateEintritt.ZephirValue.Date.Year != leiharbeiter.EintrittsDatum.Date.Year) {
							leiharbeiter.SetPeriodenabschluss(dateEintritt.ZephirValue);
						}
					} else {
						dateEintritt.Value = dateEintritt.ZephirValue == null ? this.user.Datenbankverbindung.GetDate() : dateEintritt.Value;
						leiharbeiter.SetPeriodenabschluss(dateEintritt.ZephirValue);
					}
					
					leiharbeiter.EintrittsDatum = dateEintritt.ZephirValue;
					leiharbeiter.AustrittsDatum = dateAustritt.ZephirValue;
					leiharbeiter.AustrittsGrund = cobAustrittsGrund.Text;
					// Ticket #4089
					leiharbeiter.Text = tbText.Text;

					// An active worker with an exit date in the past is dismissed at once.
					if (this.leiharbeiter.NochAktiv 
						&& this.dateAustritt.ZephirValue!=null 
						&& this.dateAustritt.ZephirValue.Date < dbConn.GetDate().Date)
					{
						//Es muss sich um einen Leiharbeiter handeln, der autom. gelöscht wurde,
						// weil sein Austrittsdatum in vergangenem Tag gelegen ist und nun ein Datum von dem JETZT hinweggelegt
						//wurde .....
						LeiharbeiterLöschen();
						if (leiharbeiter == null)
							return true;
					}
					// The entry date may not be later than the exit date; an equal date is
					// allowed.
					if (dateEintritt.ZephirValue != null 
						&& dateAustritt.ZephirValue != null
						&& dateEintritt.ZephirValue.Date > dateAustritt.ZephirValue.Date)
					{
						throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Austrittsdatum liegt vor dem Eintrittsdatum."));
					}
					
					// An inactive worker counts as rehired when the exit date is empty or later
					// than today, and only after confirmation; declining stops the save.
					if (!leiharbeiter.NochAktiv)
					{

						if (dateAustritt.ZephirValue == null || dateAustritt.ZephirValue > dbConn.GetDate().Date)
						{
							DialogResult result = MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diesen Leiharbeiter wieder einstellen wollen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
							if (result == DialogResult.Yes)
							{
								leiharbeiter.NochAktiv = true;
							}
							else
							{
								throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie ein anderes Austrittsdatum ein."));
							}
						}
					}

					// Adresse
					leiharbeiter.FaxVorw = cobFaxVorw.Text;
					leiharbeiter.Fax = tbFax.Text;
					leiharbeiter.Tel = tbTel.Text;
					leiharbeiter.Vorw = cobVorw.Text;
					leiharbeiter.HandyVorw = cobHandyVorw.Text;
					leiharbeiter.Handy = tbHandy.Text;
					leiharbeiter.PagerVorw = cobPagerVorw.Text;
					leiharbeiter.Pager = tbPager.Text;
					leiharbeiter.PrivFaxVorw = cobPrivFaxVorw.Text;
					leiharbeiter.PrivFax = tbPrivFax.Text;
					leiharbeiter.PrivTel = tbPrivTel.Text;
					leiharbeiter.PrivVorw = cobPrivVorw.Text;
					leiharbeiter.PrivHandyVorw = cobPrivHandyVorw.Text;
					leiharbeiter.PrivHandy = tbPrivHandy.Text;
					leiharbeiter.PrivPagerVorw = cobPrivPagerVorw.Text;
					leiharbeiter.PrivPager = tbPrivPager.Text;
					leiharbeiter.Email = tbEmail.Text;
					leiharbeiter.PrivEmail = tbPrivEmail.Text;
					leiharbeiter.Web = tbWeb.Text;

					//Passbild
					leiharbeiter.ImageData = passbild.ImageData;

					// Zeiterfassung
					leiharbeiter.MaxÜberstunden = tbÜberstunden.Value;
					leiharbeiter.AktSchichtModell = ucSM.SchichtModell;
					leiharbeiter.Schicht = (Betriebskalendar)cobSchichtArt.SelectedItem;
					this.shichtWurdeGewaehlt = true;
					// A shift model needs a starting shift; without one, saving stops and the time
					// recording tab is shown.
					if (leiharbeiter.Schicht == null && leiharbeiter.AktSchichtModell != null)
					{
						MessageBox.Show(Sprachtools.Translate("Bitte wählen Sie vor dem Speichern eine Schicht mit der die Einsatzplanung angefangen wird."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						this.tcFormular.SelectedTab = tabPageZeiterfassung;
						shichtWurdeGewaehlt = false;
					}
					
					// speichern (nur wenn alles gut ist)
					if (shichtWurdeGewaehlt)
					{
						leiharbeiter.Save();
					}
					else
					{
						return false;
					}

				}
				
				// Runs even when no worker is set, so the list row and buttons are refreshed in
				// both cases.
				UpdateListViewItem();
				buSpeichern.Enabled = false;
				buVerwerfen.Enabled = false;
			}
			catch  (ApplicationException ex) 
			{
				ZephirEvents.Notification (ex, Sprachtools.Translate ("Eingabefehler"));
				return false;
			}

			return true;
		}
		#endregion
	}

}
