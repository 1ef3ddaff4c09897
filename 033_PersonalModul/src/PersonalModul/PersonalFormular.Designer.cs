namespace PersonalModul
{
    /// <summary>
    /// Personalformular
    /// </summary>
    public partial class PersonalFormular : WindowsControlLibrary.Base.ZephirBaseForm3
    {
        
        /// <summary>
        /// Eintrag löschen
        /// </summary>
        protected override void Löschen()
        {
            if (!tsLöschen.Enabled || !base.PermSet.Delete)
            {
                return;
            }
            if (editiermodus && AngehörigeGroupBox.Activated && lvAngehörige.SelectedItems.Count != 0)
            {
                AngehörigeLöschen();
                return;
            }
            if (editiermodus && QualiGroupBox.Activated && lvQualifikation.SelectedItems.Count != 0)
            {
                QualifikationLöschen();
                return;
            }
            if (editiermodus && AlternativeLohnGroupBox.Activated && lvAlternativeLohn.SelectedItems.Count != 0)
            {
                AlternativeLohnsätzeLöschen();
                return;
            }
            if (editiermodus && PlanungGroupBox.Activated && lvSchichtModell.SelectedItems.Count != 0)
            {
                SchichtmodellLöschen();
                return;
            }
            if (!bewerberFormular && mitarbeiter.Bewerber)
            {
                System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Verwalten Sie bitte Bewerber unter dem Menüpunkt Personal -> Bewerber"), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }
            if (mitarbeiter.NochAktiv)
            {
                MitarbeiterLöschen();
                speichern = true;
                return;
            }
            if (System.Convert.ToUInt16(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar(string.Format("SELECT COUNT(*) FROM user WHERE PersID = {0}", mitarbeiter.ID))) > 0)
            {
                string meldung = WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Mitarbeiter {0} \"{1}\" kann nicht gelöscht werden, weil bereits eine Benutzerzuordnung existiert.", new object[]
            {
                mitarbeiterText,
                mitarbeiter.VollName
            });
                System.Windows.Forms.MessageBox.Show(this, meldung, WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                string frage = WindowsControlLibrary.Globalization.Sprachtools.Translate("Wollen Sie den {0} \"{1}\" wirklich unwiderruflich löschen?", new object[]
            {
                mitarbeiterText,
                mitarbeiter.VollName
            });
                if (mitarbeiter.GetAnzahlAusleihen() > 0)
                {
                    throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Dieser {0} kann nicht gelöscht werden es sind noch Ausleihen offen.\nBitte buchen Sie diese ggfs. aus.", new object[]
                {
                    mitarbeiterText
                }));
                }
                int anzahlTermine = mitarbeiter.GetAnzahlTermine();
                int anzahlKontakte = mitarbeiter.GetAnzahlKontakte();
                if (anzahlTermine > 0)
                {
                    frage += WindowsControlLibrary.Globalization.Sprachtools.Translate("\nEs sind  Termin(e) vorhanden!{0}", new object[]
                    {
                        anzahlTermine
                    });
                }
                if (anzahlKontakte > 0)
                {
                    frage += WindowsControlLibrary.Globalization.Sprachtools.Translate("\nEs sind  Kontakte(e) vorhanden!{0}", new object[]
                    {
                        anzahlKontakte
                    });
                }
                if (System.Windows.Forms.MessageBox.Show(this, frage, WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                {
                    mitarbeiter.QueryEditmode();
                    BearbeitenVerlassen(true);
                    int id = mitarbeiter.ID;
                    docControl1.Activate(id, "");
                    docControl1.KillColumn(id);
                    mitarbeiter.DeleteFromDB();
                    mitarbeiter = null;
                    ucSuchPanel.PersonalListView.DeleteItem(id);
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Der {0} kann nicht gelöscht werden.", new object[]
                {
                    mitarbeiterText
                }) + "\n" + ex.Message, WindowsControlLibrary.Globalization.Sprachtools.Translate("Löschen"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Anzeige des ausgewählten Mitarbeiters
        /// </summary>
        protected override void  MaskenLaden()
        {
            if (mitarbeiter == null || !base.PermSet.Read)
            {
                LeereMaskeLaden(tcFormular);
                linkEmailPriv.Datensatz = null;
                return;
            }
            bool emode = editiermodus;
            editiermodus = false;
            if (tcFormular.SelectedTab == tabPageZeiterfassung && !tabZeiterfassungLoaded && WindowsControlLibrary.Benutzerverwaltung.User.Current.RolePermission(WindowsControlLibrary.Benutzerverwaltung.Rolle.Personal_Mitarbeiter_Planung, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Read))
            {
                InitTabZeiterfassung();
            }
            if (tcFormular.SelectedTab == tabPageFakturadaten && !tabFakturadatenLoaded && WindowsControlLibrary.Benutzerverwaltung.User.Current.RolePermission(WindowsControlLibrary.Benutzerverwaltung.Rolle.Personal_Mitarbeiter_Faktura, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Read))
            {
                InitTabFakturadaten();
            }
            if (tcFormular.SelectedTab == tabPageKontakte && !tabKontakteLoaded && WindowsControlLibrary.Benutzerverwaltung.User.Current.RolePermission(WindowsControlLibrary.Benutzerverwaltung.Rolle.Personal_Mitarbeiter_Kontakte, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Read))
            {
                InitTabKontakte();
            }
            if (tcFormular.SelectedTab == tabPageVertrauliches && !tabVertraulichesLoaded && WindowsControlLibrary.Benutzerverwaltung.User.Current.RolePermission(WindowsControlLibrary.Benutzerverwaltung.Rolle.Personal_Mitarbeiter_Vertrauliches, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Read))
            {
                InitTabVertrauliches();
            }
            if (tcFormular.SelectedTab == tabPagePersonal && !tabPersonalLoaded && WindowsControlLibrary.Benutzerverwaltung.User.Current.RolePermission(WindowsControlLibrary.Benutzerverwaltung.Rolle.Personal_Mitarbeiter_Personal, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Read))
            {
                InitTabPersonal();
            }
            if (tcFormular.SelectedTab == tabPageDokumente && !tabDokumenteLoaded && WindowsControlLibrary.Benutzerverwaltung.User.Current.RolePermission(WindowsControlLibrary.Benutzerverwaltung.Rolle.Personal_Mitarbeiter_Dokumente, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Read))
            {
                InitTabDokumente();
            }
            editiermodus = emode;
        }

        private void MaskeLadenAlternativeLohnsätze()
        {
            lvAlternativeLohn.Empty();
            foreach (DatabaseLibrary.ZephirDataRow row in mitarbeiter.AlternativeLohnkostenTabelle)
            {
                System.Windows.Forms.ListViewItem listViewItem = new System.Windows.Forms.ListViewItem(new string[lvAlternativeLohn.Columns.Count]);
                _ = new AlternativeLohnkosten();
                listViewItem.SubItems[chKostensatz.Index].Text = ((DatabaseLibrary.DataRecordEx)row).GetDecimal("fpLohnkosten").ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().WährungsangabenNKS);
                listViewItem.SubItems[chFaktor.Index].Text = ((DatabaseLibrary.DataRecordEx)row).GetDecimal("fpVKFaktor").ToString();
                listViewItem.SubItems[chVerrechnung.Index].Text = ((DatabaseLibrary.DataRecordEx)row).GetDecimal("fpVKPreis").ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().WährungsangabenNKS);
                listViewItem.SubItems[chALBemerkung.Index].Text = ((DatabaseLibrary.DataRecordEx)row).GetString("aBezeichnung");
                if (((DatabaseLibrary.DataRecordEx)row).GetInt32("etyp") == 0)
                {
                    listViewItem.SubItems[chArt.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Mehrarbeit");
                }
                else if (((DatabaseLibrary.DataRecordEx)row).GetInt32("etyp") == 1)
                {
                    listViewItem.SubItems[chArt.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Unterauslastung");
                }
                listViewItem.Tag = row;
                lvAlternativeLohn.Items.Add(listViewItem);
            }
        }

        private void MitarbeiterAusgewählt(int PersID)
        {
            try
            {
                BearbeitenVerlassen(true);
                mitarbeiter = new Personal(PersID);
                ResetTabPageFlags();
                MaskenLaden();
                if (pageflag)
                {
                    mitarbeiter.QueryEditmode();
                }
            }
            catch (System.ApplicationException ae)
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(ae, WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Laden"));
            }
        }

        private void MitarbeiterLöschen()
        {
            if (Mitarbeiter.IsNew)
            {
                return;
            }
            try
            {
                mitarbeiter.QueryEditmode();
                PersonalStatus status;
                if ((status = Personal.GetStatus(mitarbeiter.PersID)) == PersonalStatus.Urlaub && System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Der {0} ist zur Zeit im Urlaub.\nWollen Sie wirklich {1}?", new object[]
                {
                    mitarbeiterText,
                    mitarbeiterText2
                }), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                if (status == PersonalStatus.Krank && System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Der {0} ist zur Zeit krank.\nWollen Sie wirklich {1}?", new object[]
                {
                    mitarbeiterText,
                    mitarbeiterText2
                }), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                if (status == PersonalModul.Arbeitszeiterfassung.PersonalStatus.Fehlzeit && System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Dem {0} ist zur Zeit eine Fehlzeit eingetragen.\nWollen Sie wirklich {1}?", new object[]
                {
                    mitarbeiterText,
                    mitarbeiterText2
                }), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                PersonalModul.Arbeitszeiterfassung.Urlaubsliste urlaubsliste = new PersonalModul.Arbeitszeiterfassung.Urlaubsliste(mitarbeiter, false);
                decimal resttage = urlaubsliste.Resttage;
                decimal vorschussTage = urlaubsliste.Genommen[2];
                if (resttage > 0m && System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Der {0} hat noch {2} Urlaubstage zur Verfügung.\nWollen Sie wirklich {1}?", new object[]
                {
                    mitarbeiterText,
                    mitarbeiterText2,
                    resttage
                }), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                if (vorschussTage > 0m && System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Dem {0} wurden bereits {2} Tage Urlaubsvorschuss gewährt.\nWollen Sie wirklich {1}?", new object[]
                {
                    mitarbeiterText,
                    mitarbeiterText2,
                    vorschussTage
                }), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                if (mitarbeiter.dbConn.getSingleColumn("select AusleiheID from Ausleihe where PersID=" + mitarbeiter.PersID + " and fpRestmenge>0").Count != 0 && System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Sind Sie sicher dass sie diesen {0} {1} wollen?\nEs sind noch Ausleihen offen.", new object[]
                {
                    mitarbeiterText,
                    mitarbeiterText2
                }), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                object scalar = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar(string.Format("SELECT COUNT(*) FROM user WHERE PersID = {0}", mitarbeiter.PersID));
                bool blockCurrentUser = false;
                if (System.Convert.ToUInt16(scalar) > 0)
                {
                    switch (System.Windows.Forms.MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} ist mindestens ein Benutzer zugeordnet. Sollen alle ({1}) Benutzer gesperrt werden?", new object[]
                    {
                        mitarbeiter.VollName,
                        System.Convert.ToUInt16(scalar)
                    }), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button3))
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            {
                                blockCurrentUser = true;
                                break;
                            }
                        case System.Windows.Forms.DialogResult.Cancel:
                            {
                                return;
                            }
                    }
                }
                if (System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Sind Sie sicher dass sie diesen {0} {1} wollen?", new object[]
                {
                    mitarbeiterText,
                    mitarbeiterText2
                }), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                {
                    try
                    {
                        WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                        if (dateAustritt.ZephirValue == null)
                        {
                            mitarbeiter.AustrittsDatum = new DatabaseLibrary.ZephirDate(dbConn.GetDate());
                        }
                        int id = mitarbeiter.ID;
                        if (blockCurrentUser && mitarbeiter.PersID != 1)
                        {
                            BlockCurrentMitarbeiter();
                        }
                        BearbeitenVerlassen(true);
                        mitarbeiter.Delete();
                        mitarbeiter = null;
                        speichern = false;
                        ucSuchPanel.PersonalListView.DeleteItem(id);
                        WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                    }
                    catch
                    {
                        speichern = true;
                        WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                        throw;
                    }
                }
            }
            catch (System.ApplicationException ae)
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(ae, WindowsControlLibrary.Globalization.Sprachtools.Translate("Löschen"));
            }
        }

        private void BlockCurrentMitarbeiter()
        {
            using DatabaseLibrary.TransactionWrapper transaction = DatabaseLibrary.TransactionWrapper.Wrap(dbConn);
            try
            {
                dbConn.UpdateValues("user", "PersID=" + mitarbeiter.PersID, new DatabaseLibrary.Parameter("bGesperrt", value: true));
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Neuer Mitarbeiter anlegen
        /// </summary>
        protected override void Neu()
        {
            if (!tsNeu.Enabled || !base.PermSet.New || inserting)
            {
                return;
            }
            if (editiermodus && QualiGroupBox.Activated)
            {
                if (mitarbeiter != null)
                {
                    QualifikationNeu();
                }
                UpdateButtons();
                return;
            }
            if (editiermodus && AngehörigeGroupBox.Activated)
            {
                if (mitarbeiter != null)
                {
                    AngehörigeNeu();
                }
                UpdateButtons();
                return;
            }
            if (editiermodus && AusleiheGroupBox.Activated)
            {
                if (mitarbeiter != null)
                {
                    AusleiheNeu();
                }
                UpdateButtons();
                return;
            }
            if (editiermodus && AlternativeLohnGroupBox.Activated)
            {
                if (mitarbeiter != null)
                {
                    AlternativeLohnsätzeNeu();
                }
                UpdateButtons();
                return;
            }
            if (editiermodus && PlanungGroupBox.Activated)
            {
                if (mitarbeiter != null)
                {
                    SchichtmodellNeu();
                }
                UpdateButtons();
                return;
            }
            if (!Speicherabfrage())
            {
                return;
            }
            try
            {
                BearbeitenVerlassen(true);
                KeinMitarbeiterAusgewählt();
                tcFormular.SelectedTab = tabPagePersonal;
                if (CheckDemoConstraints())
                {
                    return;
                }
                mitarbeiter = new Personal();
                if (bewerberFormular)
                {
                    mitarbeiter.Bewerber = true;
                }
                else
                {
                    WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.Dokumente.DokumenteKopieren(1, mitarbeiter.ID, "personaldokumente", true);
                }
                inserting = true;
                ucSuchPanel.PersonalListView.InsertNewItem(mitarbeiter.ID);
                UpdateListViewItem();
                inserting = false;
                ResetTabPageFlags();
                Editiermodus(true);
                SetProtected();
                cbPPS.Protected = false;
                MaskenLaden();
                tbPersonalNummer.Focus();
                UpdateButtons();
            }
            catch (System.ApplicationException ae)
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(ae, WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Erstellen"));
            }
        }

        protected void OnInitBewerber()
        {
            if ( !user.IsInRole(WindowsControlLibrary.Benutzerverwaltung.Rolle.Personal_Bewerber_Vertrauliches) )
            {
                tcFormular.TabPages.Remove(tabPageVertrauliches);
            }
            if ( !user.IsInRole(WindowsControlLibrary.Benutzerverwaltung.Rolle.Personal_Bewerber_Planung) )
            {
                tcFormular.TabPages.Remove(tabPageZeiterfassung);
            }
            if ( !user.IsInRole(WindowsControlLibrary.Benutzerverwaltung.Rolle.Personal_Bewerber_Kontakte) )
            {
                tcFormular.TabPages.Remove(tabPageKontakte);
            }
            if ( !user.IsInRole(WindowsControlLibrary.Benutzerverwaltung.Rolle.Personal_Bewerber_Dokumente) )
            {
                tcFormular.TabPages.Remove(tabPageDokumente);
            }
            bewerberFormular = true;
            tabPagePersonal.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Bewerber");
            mitarbeiterText = WindowsControlLibrary.Globalization.Sprachtools.Translate("Bewerber");
            mitarbeiterText2 = WindowsControlLibrary.Globalization.Sprachtools.Translate("deaktivieren");
            tcFormular.TabPages.Remove(tabPageFakturadaten);
            cbPPS.Visible = false;
            tsVerschieben.Visible = true;
            miVerschieben.Visible = true;
            laNummer.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Bewerber-Nr.");
            gbZeitkonto.Visible = false;
            tcFormular.SelectedTab = tabPagePersonal;
            ucSuchPanel.NurBewerber = true;
        }

        private void QualifikationBearbeiten()
        {
            if ( lvQualifikation.SelectedItems.Count == 0 || lvQualifikation.SelectedItems[0].Tag == null )
            {
                return;
            }
            Qualifikation quali = (Qualifikation)lvQualifikation.SelectedItems[0].Tag;
            using ( QualifikationDialog dlg = new QualifikationDialog(quali) )
            {
                dlg.ShowDialog(this);
            }
            UpdateQualifikationItem(lvQualifikation.SelectedItems[0]);
        }

        private void QualifikationLaden()
        {
            lvQualifikation.Empty();
            foreach ( Qualifikation quali in new Quali(mitarbeiter).QualiListe )
            {
                System.Windows.Forms.ListViewItem li = new System.Windows.Forms.ListViewItem(new string[lvQualifikation.Columns.Count]);
                li.Tag = quali;
                lvQualifikation.Items.Add(li);
                UpdateQualifikationItem(li);
            }
        }

        /// <summary>
        /// Qualifikation löschen
        /// </summary>
        public void QualifikationLöschen()
        {
            if ( lvQualifikation.SelectedItems.Count == 0 || lvQualifikation.SelectedItems[0].Tag == null )
            {
                return;
            }
            Qualifikation quali = (Qualifikation)lvQualifikation.SelectedItems[0].Tag;
            if ( System.Windows.Forms.MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Sind Sie sicher dass Sie diese Qualifikation löschen wollen?"), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes )
            {
                try
                {
                    quali.Delete();
                    lvQualifikation.DeleteItem(quali);
                }
                catch ( System.ApplicationException ex )
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(ex, WindowsControlLibrary.Globalization.Sprachtools.Translate("Löschen"));
                }
            }
        }

        private void QualifikationNeu()
        {
            if ( mitarbeiter.QueryEditmode() )
            {
                MaskenLaden();
            }
            if ( !editiermodus )
            {
                Editiermodus(true);
                SetProtected();
                MaskenLaden();
            }
            Qualifikation quali = new Qualifikation(mitarbeiter);
            using ( QualifikationDialog dlg = new QualifikationDialog(quali) )
            {
                if ( dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK )
                {
                    System.Windows.Forms.ListViewItem li = new System.Windows.Forms.ListViewItem(new string[lvQualifikation.Columns.Count]);
                    li.Tag = quali;
                    lvQualifikation.Items.Add(li);
                    li.Selected = true;
                    li.Focused = true;
                    UpdateQualifikationItem(li);
                    if (lvQualifikation.Items[0] != li) lvQualifikation.Items[0].Selected = false;
                    return;
                }
                quali.Delete();
            }
        }

        private void ResetTabPageFlags()
        {
            tabDokumenteLoaded = false;
            tabFakturadatenLoaded = false;
            tabKontakteLoaded = false;
            tabVertraulichesLoaded = false;
            tabPersonalLoaded = false;
            tabZeiterfassungLoaded = false;
        }

        private void SchichtmodellBearbeiten()
        {
            if ( lvSchichtModell.SelectedItems.Count == 0 || lvSchichtModell.SelectedItems[0].Tag == null )
            {
                return;
            }
            int ID = 0;
            Betriebskalender.SchichtModell.SchichtModellHistorySet schichtModellHistorySet = (Betriebskalender.SchichtModell.SchichtModellHistorySet)lvSchichtModell.SelectedItems[0].Tag;
            ID = schichtModellHistorySet.SchichtModellHistorySetID;
            using ( SchichtModellZuordnungDialog dlg = new SchichtModellZuordnungDialog(schichtModellHistorySet, mitarbeiter.PersID, true) )
            {
                if ( dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK && dlg.GewaehlteSchichtModellHistorySet != null )
                {
                    Betriebskalender.SchichtModell.SchichtModellHistorySet gewahlt = dlg.GewaehlteSchichtModellHistorySet;
                    gewahlt.SchichtModellHistorySetID = ID;
                    gewahlt.SchichtModellHistorySetUpdate();
                    LadenSchichtModell();
                }
            }
        }
    }
}
