/*
 * Fills the tabs of a personnel form from the current `mitarbeiter` record, switches the form into
 * edit mode, and loads the lists for equipment loans, shift models and health insurers. Each
 * InitTab method runs only once while its tab*Loaded flag is false, sets the flag at the end, and
 * then returns focus to the search panel's list. All of them read `mitarbeiter`, so it must be set
 * before they are called. KeinMitarbeiterAusgewählt sets it back to null after clearing the form.
 * Bearbeiten uses the shared `editiermodus`, the permission set and the license count to decide
 * what becomes editable.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Text;
using System.Windows.Forms;

using DatabaseLibrary;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;


using WindowsControlLibrary.Globalization;
using Interfaces = WindowsControlLibrary.Interfaces;
using CallaTia;


namespace PersonalModul
{
    public partial class PersonalFormular
    {
        #region Ausstattung
        /// <summary>
        /// Clears lvAusleihe and adds one row for each loan of the current employee that still has
        /// a remaining quantity. The query joins Ausstattung to Ausleihe by equipment ID, so
        /// `mitarbeiter` must not be null. Called from InitTabFakturadaten.
        /// </summary>
        private void AusstattungsListeFüllen()
        {
            lvAusleihe.Empty();
            // The loan table's total is read through the alias GMenge rather than by its plain
            // column name. Rows with fpRestmenge of 0 or less are left out, so fully returned
            // items do not appear.
            using (var reader = dbConn.getResultReaderEx("select *,b.fpGesamtmenge as GMenge from Ausstattung a, Ausleihe b where a.AusstattungID=b.AusstattungsID and b.PersID=" + mitarbeiter.PersID + " and fpRestmenge>0"))
            {
                while (reader.Read())
                {
                    // The item is created with one empty string per column, so every SubItems
                    // index taken from a column header's Index already exists before it is
                    // assigned; with fewer subitems those assignments would throw.
                    var itm = new ListViewItem(new string[lvAusleihe.Columns.Count]);
                    itm.SubItems[chBezeichnung.Index].Text = reader.GetString("aBezeichnung");
                    var datausleihe = reader.GetZephirDate("dateAusleihe");
                    var datrückgabe = reader.GetZephirDate("dateRueckgabe");
                    var dateRueckgabefrist = reader.GetZephirDate("dateRueckgabefrist");

                    // A missing date gives an empty cell; otherwise the date is shown in the
                    // current culture's short format.
                    itm.SubItems[chAusleihdatum.Index].Text = datausleihe == null ? "" : datausleihe.Date.ToShortDateString();
                    itm.SubItems[chRückgabedatum.Index].Text = datrückgabe == null ? "" : datrückgabe.Date.ToShortDateString();
                    itm.SubItems[chRückgabefrist.Index].Text = dateRueckgabefrist == null ? "" : dateRueckgabefrist.Date.ToShortDateString();
                    itm.SubItems[chGesamtmenge.Index].Text = reader.GetDecimal("GMenge").ToString();
                    itm.SubItems[chAusgebucht.Index].Text = reader.GetDecimal("fpAusgebucht").ToString();
                    itm.SubItems[chRestmenge.Index].Text = reader.GetDecimal("fpRestmenge").ToString();
                    itm.SubItems[chBemerkungen.Index].Text = reader.GetString("aBemerkungen");
                    // The Tag keeps the AusleiheID so a selected row can be mapped back to its
                    // loan record.
                    itm.Tag = reader.GetInt32("AusleiheID");

                    lvAusleihe.Items.Add(itm);
                }
            }
        }
        #endregion

        #region zu überschreibende Methoden
        /// <summary>
        /// Enters edit mode only when the form is extended, an employee is loaded, the edit button
        /// is enabled, the user has edit permission and the form is not already editing. If any of
        /// these fails, nothing happens.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (Extended && mitarbeiter != null && tsBearbeiten.Enabled && PermSet.Edit && !editiermodus)
            {
                // Without a PERSONAL_BASIS license, five tabs are made read-only and get a
                // translated tooltip naming the missing module. Execution continues, so the
                // remaining fields still go into edit mode below.
                if (Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.PERSONAL_BASIS) <= 0)
                {
                    var msg = Sprachtools.Translate("Sie benötigen das Zusatzmodul Personalwesen für diese Funktionalität.");
                    ZephirDialogHelper.SetEditable(tabPageZeiterfassung, false, toolTip, msg);
                    ZephirDialogHelper.SetEditable(tabPageKontakte, false, toolTip, msg);
                    ZephirDialogHelper.SetEditable(tabPageFakturadaten, false, toolTip, msg);
                    ZephirDialogHelper.SetEditable(tabPageVertrauliches, false, toolTip, msg);
                    ZephirDialogHelper.SetEditable(tabPageDokumente, false, toolTip, msg);
                }

                try
                {

                    // In the employee form, an applicant record is refused with a hint to use the
                    // applicant menu. The return happens before any edit state is changed.
                    if (!bewerberFormular)
                        if (mitarbeiter.Bewerber == true)
                        {
                            System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Verwalten Sie bitte Bewerber unter dem Menüpunkt Personal -> Bewerber"),
                                Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }


                    #region Ausleihe
                    // Each of these checks sends editing to the row editor of the active group box
                    // when a row there is selected. It then returns without running the form-level
                    // edit steps below.
                    if (editiermodus && AusleiheGroupBox.Activated && lvAusleihe.SelectedItems.Count != 0)
                    {
                        AusleiheBearbeiten();
                        return;
                    }
                    #endregion
                    #region Qualifikation
                    if (editiermodus && QualiGroupBox.Activated && lvQualifikation.SelectedItems.Count != 0)
                    {
                        QualifikationBearbeiten();
                        return;
                    }
                    #endregion
                    #region Angehörige
                    if (editiermodus && AngehörigeGroupBox.Activated && lvAngehörige.SelectedItems.Count != 0)
                    {
                        AngehörigeBearbeiten();
                        return;
                    }
                    #endregion

                    #region AlternativeLohnsätze
                    if (editiermodus && AlternativeLohnGroupBox.Activated && lvAlternativeLohn.SelectedItems.Count != 0)
                    {
                        AlternativeLohnsätzeBearbeiten();
                        return;
                    }
                    #endregion

                    #region Planung
                    if (editiermodus && PlanungGroupBox.Activated && lvSchichtModell.SelectedItems.Count != 0)
                    {
                        SchichtmodellBearbeiten();
                        return;
                    }
                    #endregion
                    // If the record is already in edit mode, nothing more happens. When
                    // QueryEditmode returns true, the masks are reloaded before
                    // Editiermodus(true), so editing starts on the reloaded values.
                    if (mitarbeiter.Editiermodus) return;
                    if (mitarbeiter.QueryEditmode()) MaskenLaden();
                    Editiermodus(true);

                    SetProtected();

                    // For an inactive record the warning says "deaktiviert" in the applicant form
                    // and "entlassen" otherwise. The form then jumps to the confidential tab and
                    // focuses the exit date; active records get focus on the surname instead.
                    if (!mitarbeiter.NochAktiv)
                    {
                        System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Bitte beachten Sie, dass der {0} bereits {1} wurde.", mitarbeiterText, bewerberFormular ? Sprachtools.Translate("deaktiviert") : Sprachtools.Translate("entlassen")),
                            Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        tcFormular.SelectedTab = tabPageVertrauliches;
                        dateAustritt.Focus();
                    }
                    else
                        tbNachname.Focus();


                    // PersID 1 is the personnel defaults record (InitTabPersonal labels it
                    // "Personal Voreinstellungen"). The whole form is first made read-only, and
                    // then only the listed controls that hold default values are unprotected.
                    if (mitarbeiter.PersID == 1)
                    {
                        SetEditable(this, false);
                        cobFunktion.Protected = false;
                        cobPersonenGruppe.Protected = false;
                        cobKrankenkasse.Protected = false;
                        ucKategorienListe.Protected = false;
                        ucSM.Protected = false;
                        cobSchichtArt.Protected = false;
                        lvSchichtModell.Protected = false;
                        cobAnrede.Protected = false;
                        cobTitel.Protected = false;
                        cobGehaltsgruppe.Protected = false;
                        cobLohngruppe.Protected = false;
                        cobLohnGehalt.Protected = false;
                        tbStundenlohn.Protected = false;
                        tbVWL_Monat.Protected = false;
                        lvAlternativeLohn.Protected = false;
                        tbÜberstunden.Protected = false;
                        docControl1.Protected = false;

                    }

                    // Runs after all protection changes, so the toolbar reflects the final edit
                    // state.
                    UpdateButtons();

                }
                catch (ApplicationException Ex)
                {
                    // Only ApplicationException is caught and reported; other exceptions propagate
                    // to the caller.
                    ZephirEvents.Notification(Ex, Sprachtools.Translate("Bearbeiten"));
                }
            }
        }





        /// <summary>
        /// Fills the shift-type combo with the calendar entries returned for the shift model and
        /// date. The result is fetched first. An empty model number clears the text and resets the
        /// employee's current shift model to null. No rows shows laKeinAufbau, and this method
        /// never hides that label again. Otherwise the first entry is selected.
        /// </summary>
        private void cobSchichtArtAusfuellung(Int32 SchichtModellID, DateTime Datum)
        {
            var res = mitarbeiter.CobSchichtArtLaden(SchichtModellID, Datum);

            cobSchichtArt.Items.Clear();

            if (ucSM.SchichtmodellNummer == "")
            {
                cobSchichtArt.Text = "";
                mitarbeiter.AktSchichtModell = null;
                return;
            }
            if (res.RowCount == 0)
            {
                laKeinAufbau.Visible = true;
                cobSchichtArt.Text = "";
                return;
            }
            // Each row becomes a Betriebskalendar object carrying only its ID and description. The
            // combo displays it through the Bezeichnung property.
            foreach (ZephirDataRow row in res)
            {
                var bak = new Betriebskalender.Betriebskalendar.Betriebskalendar(true);
                bak.BetriebskalenderID = row.GetInt32("BetriebskalendarID");
                bak.Bezeichnung = row.GetString("aBezeichnung");
                cobSchichtArt.Items.Add(bak);
                this.cobSchichtArt.DisplayMember = "Bezeichnung";
            }
            // Index 0 always exists here because the empty result returned above.
            this.cobSchichtArt.SelectedIndex = 0;

        }

        /// <summary>
        /// With read permission this only shows a message that no matching print form exists.
        /// Without read permission it does nothing.
        /// </summary>
        protected override void Drucken()
        {
            if (!PermSet.Read) return;
            MessageBox.Show(this,
Sprachtools.Translate("Es wurde leider kein passendes Formular gefunden.\nBitte wenden Sie sich an Ihren Fachhändler."),
Sprachtools.Translate("Hilfe"),
MessageBoxButtons.OK);
        }

        /// <summary>
        /// Activates the document control with the employee's PersID and number as text and copies
        /// the free text field, once per loaded flag.
        /// </summary>
        private void InitTabDokumente()
        {
            if (tabDokumenteLoaded)
                return;
            #region Dokumente
            docControl1.Activate(mitarbeiter.PersID, mitarbeiter.Nummer.ToString());
            tbText.Text = mitarbeiter.Text;
            tabDokumenteLoaded = true;
            #endregion

            ucSuchPanel.ActiveListView.Focus();
        }
        /// <summary>
        /// Loads bank accounts, cost centre, cost unit, tax, salary or wage data, social insurance
        /// numbers and the loan list into the billing tab.
        /// </summary>
        private void InitTabFakturadaten()
        {


            if (tabFakturadatenLoaded)
                return;
            #region Fakturadaten
            ucBankverbindung.Bankverbindungen = mitarbeiter.Bankverbindungen;
            ucBankverbindung.Bankverbindung = mitarbeiter.Bankverbindungen.DefaultKonto;
            ucBankverbindung.Mandantenverbindung = false;
            ucKstPicker.Kostenstelle = mitarbeiter.AktKostenstelle;
            ucKtrPicker.Kostenstelle = mitarbeiter.AktKostenträger;
            cobSteuerklasse.Text = mitarbeiter.SteuerKlasse;
            // A salary group takes precedence over a wage group; only the matching group combo is
            // shown. cobLohnGehalt index 1 goes with the salary group and index 0 with the wage
            // group. With neither group set, index 1 is chosen but the visibility of the group
            // combos is left unchanged.
            if (mitarbeiter.GehaltsGruppe != null && mitarbeiter.GehaltsGruppe.Length > 0)
            {
                cobGehaltsgruppe.Visible = true;
                cobLohngruppe.Visible = false;
                // Setting -1 first makes the following assignment a real change even if that index
                // was already selected, so SelectedIndexChanged handlers run each time.
                cobLohnGehalt.SelectedIndex = -1;
                cobLohnGehalt.SelectedIndex = 1;
                cobGehaltsgruppe.Text = mitarbeiter.GehaltsGruppe;
            }
            else if (mitarbeiter.LohnGruppe != null && mitarbeiter.LohnGruppe.Length > 0)
            {
                cobGehaltsgruppe.Visible = false;
                cobLohngruppe.Visible = true;
                cobLohnGehalt.SelectedIndex = -1;
                cobLohnGehalt.SelectedIndex = 0;
                cobLohngruppe.Text = mitarbeiter.LohnGruppe;
            }
            else
            {
                cobLohnGehalt.SelectedIndex = -1;
                cobLohnGehalt.SelectedIndex = 1;
            }

            LabelDokArt.ItemSelektieren(mitarbeiter.Dokart.ID);
            tbDokNr.Text = mitarbeiter.DokumentNR;

            // This must come before SelectedID is assigned, because Krankenkasseladen clears and
            // refills the list and sets the selection to 0.
            Krankenkasseladen();

            cobKrankenkasse.SelectedID = mitarbeiter.KrankenkasseID;

            tbRentenversicherungsnummer.Text = mitarbeiter.RentenversNr;
            tbSozialversicherungsnummer.Text = mitarbeiter.SozialversNr;
            tbSteuerID.Text = mitarbeiter.SteuerID;
            tbStundenlohn.Value = mitarbeiter.StundenLohn;
            tbLohnkosten_min.Value = mitarbeiter.Lohnkosten_min;
            tbFaktorVKKalk.Value = mitarbeiter.FaktorVKalk;
            tbVWL_Monat.Value = mitarbeiter.Vwl_monat;
            tbVWL_Monat2.Value = mitarbeiter.Vwl_monat2;
            tbKinderfreibetrag.Value = mitarbeiter.Kinderfreibetrag;
            tbVerrechnung.Value = mitarbeiter.Verrechnung;
            tbGefahrtarifstelle.Text = mitarbeiter.Gefahrtarifstelle;
            cbKinderVorhanden.Checked = mitarbeiter.KinderVorhanden;

            // The alternative wage list is always emptied, but only refilled when the employee has
            // such a table.
            lvAlternativeLohn.Empty();
            if (mitarbeiter.AlternativeLohnkostenTabelle != null)
            {
                MaskeLadenAlternativeLohnsätze();
            }
            AusstattungsListeFüllen();
            tabFakturadatenLoaded = true;
            #endregion
            ucSuchPanel.ActiveListView.Focus();

        }
        /// <summary>
        /// Binds the appointment and contact views to the employee's ID, which is a different field
        /// from the PersID used elsewhere.
        /// </summary>
        private void InitTabKontakte()
        {


            #region Kontakte (teilnehmer) laden

            if (tabKontakteLoaded)
                return;

            termine.TeilnehmerID = mitarbeiter.ID;
            kontakte.TeilnehmerID = mitarbeiter.ID;

            tabKontakteLoaded = true;
            #endregion

            ucSuchPanel.ActiveListView.Focus();


        }

        private void InitTabPersonal()
        {
            // Wenn fertig, dann nicht noch einmal.
            if (tabPersonalLoaded) return;

            // The defaults record shows a fixed translated label and matchcode instead of a
            // person's name.
            if (mitarbeiter.PersID == 1)
            {
                tbNachname.Text = Sprachtools.Translate("Personal Voreinstellungen");
                tbMatchcode.Text = Sprachtools.TranslateDom(Domain.personal, "PV");
            }
            else
            {
                tbNachname.Text = mitarbeiter.Name;
                tbMatchcode.Text = mitarbeiter.Matchcode;
            }

            tbVorname.Text = mitarbeiter.Vorname;
            tbPersonalNummer.Text = mitarbeiter.Nummer.ToString();

            cobAnrede.Text = mitarbeiter.Anrede;
            cobTitel.Text = mitarbeiter.Titel;
            cobFunktion.Text = mitarbeiter.Funktion;
            cobPersonenGruppe.Text = mitarbeiter.Personengruppe;
            cbPPS.Checked = mitarbeiter.ArbeitskraftPPS;


            #region Telefon
            cobVorw.Text = mitarbeiter.Vorw;
            tbTel.Text = mitarbeiter.Tel;
            #endregion

            #region Fax
            cobFaxVorw.Text = mitarbeiter.FaxVorw;
            tbFax.Text = mitarbeiter.Fax;
            #endregion

            #region Pager
            cobPagerVorw.Text = mitarbeiter.PagerVorw;
            tbPager.Text = mitarbeiter.Pager;
            #endregion

            #region Handy
            cobHandyVorw.Text = mitarbeiter.HandyVorw;
            tbHandy.Text = mitarbeiter.Handy;
            #endregion

            tbEmail.Text = mitarbeiter.Email;

            ucKategorienListe.KategorienListe = mitarbeiter.KategorienListe;

            passbild.ImageData = mitarbeiter.ImageData;

            ucBereich.Bereich = mitarbeiter.Bereich;
            // Once the record is marked as PPS labour, the check box is protected so it cannot be
            // cleared in the form.
            if (mitarbeiter.ArbeitskraftPPS)
                cbPPS.Protected = true;
            tabPersonalLoaded = true;

            ucSuchPanel.ActiveListView.Focus();
        }

        /// <summary>
        /// Loads relatives, private contact data, dates, family status, exit reason and address
        /// into the confidential tab.
        /// </summary>
        private void InitTabVertrauliches()
        {
            if (tabVertraulichesLoaded)
                return;

            AngehörigeLaden();

            #region Telefon
            cobPrivVorw.Text = mitarbeiter.PrivVorw;
            tbPrivTel.Text = mitarbeiter.PrivTel;
            #endregion

            #region Fax
            cobPrivFaxVorw.Text = mitarbeiter.PrivFaxVorw;
            tbPrivFax.Text = mitarbeiter.PrivFax;
            #endregion

            #region Pager
            cobPrivPagerVorw.Text = mitarbeiter.PrivPagerVorw;
            tbPrivPager.Text = mitarbeiter.PrivPager;
            #endregion

            #region Handy

            tbPrivHandy.Text = mitarbeiter.PrivHandy;
            tbPrivEmail.Text = mitarbeiter.PrivEmail;
            tbWeb.Text = mitarbeiter.Web;
            cobPrivHandyVorw.Text = mitarbeiter.PrivHandyVorw;
            linkEmailPriv.Datensatz = mitarbeiter;
            #endregion
            // A null date or DateTime.MinValue counts as unset, and in that case the date picker
            // is not assigned.
            if (mitarbeiter.EintrittsDatum != null && mitarbeiter.EintrittsDatum != DateTime.MinValue)
                dateEintritt.ZephirValue = mitarbeiter.EintrittsDatum;
            if (mitarbeiter.Geburtstag != null && mitarbeiter.Geburtstag != DateTime.MinValue)
                dateGeburtstag.ZephirValue = mitarbeiter.Geburtstag;
            if (mitarbeiter.AustrittsDatum != null && mitarbeiter.AustrittsDatum != DateTime.MinValue)
                dateAustritt.ZephirValue = mitarbeiter.AustrittsDatum;


            cobFamilienstand.Text = mitarbeiter.Familienstand;
            cobAustrittsGrund.Text = mitarbeiter.AustrittsGrund;

            ucAnschrift.Anschrift = mitarbeiter.Anschrift;
            tbGeburtsort.Text = mitarbeiter.Geburtsort;

            tabVertraulichesLoaded = true;

            ucSuchPanel.ActiveListView.Focus();

        }


        /// <summary>
        /// Shows the current shift model and its shift types, the shift model history, overtime
        /// limit and qualifications.
        /// </summary>
        private void InitTabZeiterfassung()
        {
            if (tabZeiterfassungLoaded)
                return;
            #region Planung
            ucSM.SchichtModell = mitarbeiter.AktSchichtModell;
            // The "no setup" label is hidden here because cobSchichtArtAusfuellung only ever shows
            // it.
            laKeinAufbau.Visible = false;

            if (mitarbeiter.AktSchichtModell != null)
            {
                // The shift types offered are the ones valid at the entry date, when one is set.
                if (mitarbeiter.EintrittsDatum != null)
                    cobSchichtArtAusfuellung(ucSM.SchichtModell.ID, mitarbeiter.EintrittsDatum.Date);
                if (mitarbeiter.Schicht != null)
                {
                    cobSchichtArt.Text = mitarbeiter.Schicht.Bezeichnung;
                }
            }
            // In edit mode, an employee without a shift model gets an empty shift-type list, so no
            // entry from earlier can be chosen.
            if (mitarbeiter.AktSchichtModell == null && editiermodus == true)
                cobSchichtArt.Items.Clear();
            LadenSchichtModell();


            tbÜberstunden.Value = mitarbeiter.MaxÜberstunden;
            QualifikationLaden();
            #endregion Planung

            tabZeiterfassungLoaded = true;
            ucSuchPanel.ActiveListView.Focus();
        }

        /// <summary>
        /// Leaves edit mode, protects the documents and clears the masks unless pageflag is set.
        /// `mitarbeiter` is set to null only afterwards, so those steps still see the old record.
        /// After this, Bearbeiten does nothing until a new employee is set.
        /// </summary>
        private void KeinMitarbeiterAusgewählt()
        {
            BearbeitenVerlassen(true);
            docControl1.Protected = true;
            if (pageflag == false)
            {
                LeereMaskeLaden(this);
            }
            mitarbeiter = null;
            UpdateButtons();
        }

        /// <summary>
        /// Needs permission to create records. In edit mode the record must first save
        /// successfully. The copy dialog is loaded by type name from the WaWi library and disposed
        /// after it closes.
        /// </summary>
        protected override void Kopieren()
        {
            if (!PermSet.New) return;

            if (!editiermodus || Speichern())
            {
                using (var Formular = (Form)Interfaces.ObjectSupport.ObjectLoader(Interfaces.Dlls.WaWi,
                "WaWi.DatensatzKopieren.KopierenDialog", this, Datensatz))
                {
                    Formular.ShowDialog(this);
                }
            }
        }
        /// <summary>
        /// Reloads the health insurers filtered by country. The country selected in the address
        /// control wins when its ID is above 0; otherwise the stored address's country is used.
        /// Example: selected ID 5 gives the filter " LandID =5". The selection is reset to 0, and
        /// callers set the real ID afterwards.
        /// </summary>
        protected void Krankenkasseladen()
        {
            cobKrankenkasse.Items.Clear();
            string where = " LandID =";
            string v = "";
            if (ucAnschrift.cobLand.SelectedID > 0)
            {
                v = ucAnschrift.cobLand.SelectedID.ToString();
            }
            else
            {
                v = mitarbeiter.Anschrift.LandID.ToString();
            }
            where += v;
            cobKrankenkasse.Laden("aKrankenkasse", "KrankenkasseID", "krankenkasse", where,
                "LandID", v);
            cobKrankenkasse.SelectedID = 0;
        }
        /// <summary>
        /// Rebuilds the shift model history list with one row for each history entry, numbered from
        /// 1 in the order the data table returns them.
        /// </summary>
        protected void LadenSchichtModell()
        {
            lvSchichtModell.Empty();
            var schichtmodelle = mitarbeiter.DataTableLvSchichtModell();

            Int32 nr = 1;
            // Descriptions are multilingual JSON, resolved with the current user's ISO 639-2/B
            // language code.
            var myUserLang = Benutzerverwaltung.User.Current.ISO639_2B;
            foreach (ZephirDataRow row in schichtmodelle)
            {
                ListViewItem itm = new ListViewItem(new string[lvSchichtModell.Columns.Count]);
                Betriebskalender.SchichtModell.SchichtModellHistorySet schMsh = new Betriebskalender.SchichtModell.SchichtModellHistorySet();
                Betriebskalender.SchichtModell.SchichtModell schMod = new Betriebskalender.SchichtModell.SchichtModell(true);
                schMod.Nummer = row.GetString("aModellNummer");
                schMod.Bezeichnung = new DatabaseLibrary.JSON.ZJson(myUserLang, row.GetString("aBezeichnung")).GetString();
                schMod.ID = row.GetInt32("SchichtModellID");
                schMsh.SchichtModellHistorySetID = row.GetInt32("SchichtModellHistorySetID");
                schMsh.SchichtModellSetID = mitarbeiter.SchichtmodellsetID;
                schMsh.Eintrittsdatum = row.GetZephirDate("Eintrittsdatum");
                schMsh.Austrittsdatum = row.GetZephirDate("Austrittsdatum");
                schMsh.ArbeitsplatzID = row.GetNullsafeInt("ArbeitsplatzID");
                schMsh.AnfangsschichtID = row.GetInt32("AnfangsschichtID");
                schMsh.Anfangsschicht = new DatabaseLibrary.JSON.ZJson(myUserLang, row.GetString("Anfangsschicht")).GetString();
                schMsh.AktSchichtModell = schMod;
                // The Tag keeps the full history set with its model, so a selected row carries its
                // dates, workplace and starting shift.
                itm.Tag = schMsh;
                itm.SubItems[chPos.Index].Text = nr.ToString();
                itm.SubItems[chName.Index].Text = schMod.Bezeichnung;
                itm.SubItems[chDVon.Index].Text = schMsh.Eintrittsdatum.Date.ToShortDateString();
                // An open-ended assignment with no exit date leaves the "to" column empty.
                if (schMsh.Austrittsdatum != null)
                {
                    itm.SubItems[chDBis.Index].Text = schMsh.Austrittsdatum.Date.ToShortDateString();
                }
                itm.SubItems[chSchichtmodellNr.Index].Text = schMod.Nummer;
                itm.SubItems[chAnfangsschicht.Index].Text = schMsh.Anfangsschicht;
                itm.SubItems[chArbeitsplatz.Index].Text = new DatabaseLibrary.JSON.ZJson(myUserLang, row.GetString("Arbeitsplatz")).GetString();

                lvSchichtModell.Items.Add(itm);
                nr += 1;
            }

        }
        #endregion



        /// <summary>
        /// The applicant filter is unchecked before it is hidden, so a hidden check box cannot
        /// leave applicants filtered in.
        /// </summary>
        public void BewerberAusblenden()
        {
            ucSuchPanel.cbBewerber.Checked = false;
            ucSuchPanel.cbBewerber.Hide();
        }
    }


}
