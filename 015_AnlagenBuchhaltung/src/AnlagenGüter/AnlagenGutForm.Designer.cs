using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls;
using DatabaseLibrary;
using AnlagenBuchhaltung.AbZuschreibungen;
using AnlagenBuchhaltung.AnlageTeile;
using AnlagenBuchhaltung.Berichte;

namespace AnlagenBuchhaltung.AnlagenGüter
{
    public partial class AnlagenGutForm : WindowsControlLibrary.Base.ZephirBaseForm2
    {
        private void cobNutzer_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((cobNutzer.SelectedItem as NutzerTyp) == NutzerTyp.Geschäftspartner)
            {
                ucGeschäftspartner.Visible = true;
                ucBenutzer.Visible = false;
                ucPersonal.Visible = false;
                ucLeiharbeiter.Visible = false;
            }
            else if ((cobNutzer.SelectedItem as NutzerTyp) == NutzerTyp.Benutzer)
            {
                ucGeschäftspartner.Visible = false;
                ucBenutzer.Visible = true;
                ucPersonal.Visible = false;
                ucLeiharbeiter.Visible = false;
            }
            else if ((cobNutzer.SelectedItem as NutzerTyp) == NutzerTyp.Personal)
            {
                ucGeschäftspartner.Visible = false;
                ucBenutzer.Visible = false;
                ucPersonal.Visible = true;
                ucLeiharbeiter.Visible = false;
            }
            else if ((cobNutzer.SelectedItem as NutzerTyp) == NutzerTyp.Fremdpersonal)
            {
                ucGeschäftspartner.Visible = false;
                ucBenutzer.Visible = false;
                ucPersonal.Visible = false;
                ucLeiharbeiter.Visible = true;
            }
            else
            {
                ucGeschäftspartner.Visible = false;
                ucBenutzer.Visible = false;
                ucPersonal.Visible = false;
                ucLeiharbeiter.Visible = false;
            }
        }

        private void dateFertiggestellt_Validated(object sender, EventArgs e)
        {
            if (aktAnlagengut == null)
            {
                return;
            }

            this.aktAnlagengut.DateKaufdatum = null;
            this.aktAnlagengut.DateBauende = this.dateFertiggestellt.ZephirValue;
            this.dateAbschrDatum.ZephirValue = this.dateFertiggestellt.ZephirValue;
        }

        private void DateKaufdatum_Validated(object sender, EventArgs e)
        {
            if (aktAnlagengut == null)
            {
                return;
            }

            aktAnlagengut.DateKaufdatum = DateKaufdatum.ZephirValue;
            dateAbschrDatum.ZephirValue = DateKaufdatum.ZephirValue;

            if (this.DateKaufdatum.ZephirValue != null)
            {
                laBegonnen.Visible = false;
                dateBegonnen.Visible = false;
                laFertiggestellt.Visible = false;
                dateFertiggestellt.Visible = false;
                if (tbNutzungsd.Value != 0)
                {
                    AfaSatz_Bestimmen();
                }
            }
            else
            {
                laBegonnen.Visible = true;
                dateBegonnen.Visible = true;
                laFertiggestellt.Visible = true;
                dateFertiggestellt.Visible = true;
            }
        }



        #region Events f.d. AbZuschreibungen
        /// <summary>
        /// Behandelt den Fall, dass in der Liste des Abzuschreibungen der Eintrag ausgewählt wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvAbZuschreibung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            if (this.lvAbZuschreibung.SelectedItems == null
                || this.lvAbZuschreibung.SelectedItems.Count == 0
                || this.lvAbZuschreibung.SelectedItems[0].Tag == null)
            {
                return;
            }

            if (this.Speicherabfrage())
            {
                AbZuschreibung abz = this.lvAbZuschreibung.SelectedItems[0].Tag as AbZuschreibung;
                using (AbZuschreibungForm di = new AbZuschreibungForm(this.aktAnlagengut, abz))
                {
                    if (di.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        this.Update_lvAbZuschreibungen();
                    }
                }
            }
        }

        /// <summary>
        /// Behandelt den Fall, dass der "Neu"-Button geklickt wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvAbZuschreibung_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            AbZuschreibung abz = new AbZuschreibung(aktAnlagengut);
            lvAbZuschreibung.InsertNewItem(abz);

            using (AbZuschreibungForm di = new AbZuschreibungForm(this.aktAnlagengut, abz))
            {
                if (di.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    if (abz.AbZuschrArt == AbZuschreibungsArt.Teilwert || abz.AbZuschrArt == AbZuschreibungsArt.Sonderabschreibung)
                    {
                        abz.dateAbZuschr = new DateTime(abz.dateAbZuschr.Date.Year, 12, 31); //Teilwert- und Sonder-Abschreibungen sollen am Dezemberende stattfinden 
                    }
                    aktAnlagengut.AbZuschreibungen.Add(abz);
                    this.Update_lvAbZuschreibungen();
                }
                else
                {
                    this.lvAbZuschreibung.DeleteItem(abz);
                }
            }
        }

        /// <summary>
        /// Behandelt den Fall, dass der "Löschen"-Button geklickt wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvAbZuschreibung_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Ab- oder Zuschreibung wirklich aus dem Anlagegut löschen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                AbZuschreibung abz = this.lvAbZuschreibung.SelectedItems[0].Tag as AbZuschreibung;
                try
                {
                    this.lvAbZuschreibung.DeleteItem(abz);
                    abz.Delete();
                    aktAnlagengut.AbZuschreibungen.Remove(abz);
                    this.ucAbschreibungsplan.Laden(this.AktAnlagengut);
                }
                catch (System.ApplicationException ex)
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Löschen"));
                }
            }
        }
        #endregion

        #region Events f.d. AKVeränderungen
        /// <summary>
        /// Behandelt den Fall, dass in der Liste der Veraenderungen der Anschaffungskosten der Eintrag ausgewählt wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvAKVeränderungen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            if (this.lvAKVeränderungen.SelectedItems.Count == 0 || this.lvAKVeränderungen.SelectedItems[0].Tag == null)
                return;

            if (this.lvAKVeränderungen.SelectedItems.Count > 0 && this.lvAKVeränderungen.SelectedItems[0].Tag != null)
            {
                AnlageTeil ak = this.lvAKVeränderungen.SelectedItems[0].Tag as AnlageTeil;
                if (ak.AkVeränderung == AkVeränderung.Bestandteil)
                {
                    ak.AkVeränderung = AkVeränderung.Zugang;
                }
                using (AkVeränderungenForm di = new AkVeränderungenForm(ak))
                {
                    if (di.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        this.Update_lvAKVeränderungen();
                        tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen() + AHKÄnderungBerechnen();
                    }
                }
            }
            Update_lvAnlageTeile();
        }

        /// <summary>
        /// Behandelt den Fall, dass der "Neu"-Button geklickt wird. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvAKVeränderungen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            if (this.aktAnlagengut.IsNew)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte speichern Sie zuerst das Anlagegut."));
                return;
            }
            AnlageTeil ak = new AnlageTeil(this.aktAnlagengut);
            this.lvAKVeränderungen.InsertNewItem(ak);

            using (AkVeränderungenForm di = new AkVeränderungenForm(ak))
            {
                if (di.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    this.AktAnlagengut.Veränderungen.Add(ak);
                    this.Update_lvAKVeränderungen();
                    tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen() + AHKÄnderungBerechnen();
                }
                else
                {
                    this.lvAKVeränderungen.DeleteItem(ak);
                }
            }
            Update_lvAnlageTeile();
        }

        /// <summary>
        /// Behandelt den Fall, dass der "Löschen"-Button geklickt wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvAKVeränderungen_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Veränderungen der Anschaffungskosten wirklich aus dem Anlagegut löschen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                AnlageTeil ak = this.lvAKVeränderungen.SelectedItems[0].Tag as AnlageTeil;
                try
                {
                    ak.Delete();
                    this.lvAKVeränderungen.DeleteItem(ak);
                    aktAnlagengut.Veränderungen.Remove(ak);
                    tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen() + AHKÄnderungBerechnen();
                }
                catch (System.ApplicationException ex)
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Löschen"));
                }
            }
            Update_lvAnlageTeile();
        }
        #endregion

        #region Events f.d. Bestandteile
        /// <summary>
        /// Behandelt den Fall, dass der "Neu"-Button geklickt wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvBestandteile_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (this.Speicherabfrage())
            {
                AnlageTeil bt = new AnlageTeil(this.aktAnlagengut);
                lvBestandteile.InsertNewItem(bt);
          
                using (BestandTeileForm di = new BestandTeileForm(bt))
                {
                  if (di.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                  {
                      AktAnlagengut.Bestandteile.Add(bt);
                      this.Update_lvAnlageTeile();
                      tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen();
                  }
                  else
                  {
                      lvBestandteile.DeleteItem(bt);
                  }

                }
            }
        }

        /// <summary>
        /// Behandelt den Fall, dass der "Löschen"-Button geklickt wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvBestandteile_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (this.lvBestandteile.SelectedItems.Count == 0 || this.lvBestandteile.SelectedItems[0].Tag == null)
                return;
            if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie dieses Bestandteil wirklich aus dem Anlagegut löschen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                AnlageTeil bt = this.lvBestandteile.SelectedItems[0].Tag as AnlageTeil;
                try
                {
                    bt.Delete();
                    lvBestandteile.DeleteItem(bt);
                    AktAnlagengut.Bestandteile.Remove(bt);
                    tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen();

                }
                catch (System.ApplicationException ex)
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Löschen"));
                }
            }
        }
        #endregion

        #region MenuItem-Events


        private void miAbschreibungsplanJ_Click(object sender, EventArgs e)
        {
            if (AktAnlagengut != null)
            {
                Abschreibungsplan.AnlagespiegelDruck.Abschreibungsplan(AktAnlagengut,false);
            }
        }

        private void miAbschreibungsplanM_Click(object sender, EventArgs e)
        {
            if (AktAnlagengut != null)
            {
            Abschreibungsplan.AnlagespiegelDruck.Abschreibungsplan(AktAnlagengut,true);
            }
        }

        private void miDruckenDatensatz_Click(object sender, EventArgs e)
        {
            try
            {

                if (this.AktAnlagengut != null && this.AktAnlagengut.Modified)
                {
                    System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Bitte speichern Sie den aktuellen Datensatz vor dem Drucken."), Sprachtools.Translate("Anlagegut drucken"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return;
                }


                if (AktAnlagengut == null)
                {
                    System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Bitte wählen Sie einen Datensatz."), Sprachtools.Translate("Anlagegut drucken"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    #region Ab- und Zuschreibungen auslesen 
                    // Diese wurden auf der Form der AnlagenBuchhaltung beschrieben, d.h. sie stehen als Daten nicht zur Verfügung
                    // und müssen von hier übergeben werden. Das erfolgt über ein Datenobjekt, welches zuvor beschrieben wird.
                    List<Sonderabschreibungen> liste = new List<Sonderabschreibungen>();
                    bool weiter = true;

                    for (int i = 0; i < this.lvAbZuschreibung.Items.Count; i++)
                    {
                        if (!this.lvAbZuschreibung.Protected & weiter)
                        {
                            i++;
                            weiter = false;
                        }

                        if (i < this.lvAbZuschreibung.Items.Count)
                        {
                            ListViewItem item = this.lvAbZuschreibung.Items[i];
                            Sonderabschreibungen sa = new Sonderabschreibungen();
                            sa.Datum = item.SubItems[0].Text;
                            sa.Art = item.SubItems[1].Text;
                            sa.Betrag = decimal.Parse(item.SubItems[2].Text);
                            sa.Grund = item.SubItems[3].Text;
                            liste.Add(sa);
                        }
                    }
                    #endregion

                    using (AnlageGutDruckDialog di = new AnlageGutDruckDialog(AktAnlagengut, liste))//Initialisierung des Druckfensters mit gef. Datensatz   
                    {
                        di.ShowPreviewForm(this);
                    }

                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, ex.Message, Sprachtools.S_Fehler, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void miDruckenListe_Click(object sender, EventArgs e)
        {
            if (ucSuchPanel.Query == null)
            {
                return;
            }
            try
            {
                if (this.AktAnlagengut != null && this.AktAnlagengut.Modified)
                {
                    System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Bitte speichern Sie den aktuellen Datensatz vor dem Drucken."), Sprachtools.Translate("Anlagegüterliste drucken"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return;
                }
                using (AnlageGutDruckDialog di = new AnlageGutDruckDialog(ucSuchPanel.Query))
                {
                    di.ShowPreviewForm(this);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, ex.Message, Sprachtools.S_Fehler, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void miVerschrottungsliste_Click(object sender, EventArgs e)
        {
            using (VerschrottungslisteDruckDialog di = new VerschrottungslisteDruckDialog())
            {
                di.ShowDialog(this);
            }
        }

        private void miVerschrottungsprotokoll_Click(object sender, EventArgs e)
        {
            bool verschrottung = false;
            if (AktAnlagengut != null)
            {
                foreach (AbZuschreibung item in AktAnlagengut.AbZuschreibungen)
                {
                    if (item.AbZuschrArt.ID == AbZuschreibungsArt.Verschrottung.ID)
                    {
                        VerschrottungsprotokollDruck.Verschrottungsprotokoll(AktAnlagengut.Bezeichnung);
                        verschrottung = true;
                    }
                }
            }
            if (!verschrottung)
            {
                MessageBox.Show(this, Sprachtools.Translate("Das Anlagegut wurde noch nicht verschrottet. Zur Anzeige aller verschrotteter Anlagegüter setzen Sie bitte den Filter \"nur Verschrottung anzeigen\"."), "", MessageBoxButtons.OK);
            }
        }

        private void miZugänge_Click(object sender, EventArgs e)
        {
            using (ZugängeDruckDialog di = new ZugängeDruckDialog())
            {
                di.ShowDialog(this);
            }
        }

        /// <summary>
        /// Verarbeitet die Tastenkombination
        /// </summary>
        /// <param name="msg">Windowsnachricht</param>
        /// <param name="keyData">Key</param>
        /// <returns>Eingabe verarbeitet</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Drucken))
            {
                this.Drucken();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            base.OnToolstripItemClick(e);
            if (e.ClickedItem == tsAnlagespiegel)
            {
                try
                {
                    //Ausgabe des Druckdialogs
                    using (Abschreibungsplan.AnlagespiegeldruckDialog di = new Abschreibungsplan.AnlagespiegeldruckDialog(this.ucSuchPanel.Query, this.ucSuchPanel.VerschrottungBerücksichtigen))
                    {
                        di.ShowDialog(this);
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(this, ex.Message, Sprachtools.S_Fehler, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            } else if (e.ClickedItem == this.tsBerichte)
            {
                if (this.tsBerichte.ButtonPressed)
                {
                    this.tsBerichte.ShowDropDown();
                }
            }
            else if (e.ClickedItem == this.tsDruckenDropDown){
                this.Drucken();

            }
        }
        #endregion

        #region raEvents

        private void raDegressiv_CheckedChanged(object sender, EventArgs e)
        {
            if (aktAnlagengut == null)
            {
                return;
            }
            
            if (raDegressiv.Checked)
            {
                this.ShowDegrsvControls(true);
                
                aktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.degressiv;
                this.AfaSatz_Bestimmen();
            }
            this.UpdateButtons();
        }

        private void raGWGseit2008_CheckedChanged(object sender, EventArgs e)
        {
            if (this.raGWGseit2008.Checked)
            {
                this.tbNutzungsd.Value = 5;
                this.tbWechselJahr.Value = 0;
                this.tbAfaSatzLinear.Value = 20;
                this.tbAfaSatzDegressiv.Value = 0;
            }
                
            this.UpdateButtons();

            // Degressiv-Optionen entfernen
            if (this.raGWGseit2008.Checked)
            {
                this.ShowDegrsvControls(false);
                this.tbNutzungsd.Protected = true;
            }
        }

        private void raKeineAbschreibung_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateButtons();
            if (this.raKeineAbschreibung.Checked)
            {
                this.tbAfaSatzLinear.Value = 0;
                this.tbAfaSatzDegressiv.Value = 0;
            }
        }

        private void raLeistung_CheckedChanged(object sender, EventArgs e)
        {
            if (aktAnlagengut == null)
            {
                return;
            }

            if (raLeistung.Checked)
            {
                aktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.nachLeistung;
                this.AfaSatz_Bestimmen();
            }
            else
            {
                tbGesamtleistung.Visible = false;
                tbLeistungJahr.Visible = false;
                laGesamtleistung.Visible = false;
                laLeistungJahr.Visible = false;
            }
            this.UpdateButtons();
        }

        private void raLinear_CheckedChanged(object sender, EventArgs e)
        {
            if (aktAnlagengut == null || this.isLoading)
            {
                return;
            }
            this.ShowDegrsvControls(true);

            if (raLinear.Checked && aktAnlagengut.AbschreibungsMethode == AbschreibungsMethode.degressiv)
            {
                if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass sie den Wechsel durchführen wollen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    aktAnlagengut.WechseljahrDegNachLin = User.Current.Datenbankverbindung.GetDate().Year;
                    tbWechselJahr.Value = aktAnlagengut.WechseljahrDegNachLin;
                    aktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.linear;
                    this.AfaSatz_Bestimmen();
                }
                else
                {
                    raDegressiv.Checked = true;
                }
            }
            else if (raLinear.Checked)
            {
                aktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.linear;
                this.AfaSatz_Bestimmen();
            }
            this.UpdateButtons();
        }

        private void raSofortabschreibungGWG_CheckedChanged(object sender, EventArgs e)
        {
            if (this.raSofortabschreibungGWG.Checked)
            {
                this.tbNutzungsd.Value = 1;
                this.tbWechselJahr.Value = 0;
                this.tbAfaSatzLinear.Value = 100;
                this.tbAfaSatzDegressiv.Value = 0;
            }
            
            this.UpdateButtons();
            
            // Degressiv-Optionen entfernen
            if (this.raSofortabschreibungGWG.Checked)
            {
                this.ShowDegrsvControls(false);
                this.tbNutzungsd.Protected = true;
            }
        }

        #endregion

        #region Sonstige Eingabesteuerelemente
        /// <summary>
        /// Behandelt die Umschaltung zwischen tabellarischer und grafischer Form
        /// der Abschreibungsplanes.
        /// </summary>
        /// <param name="sender">Auslöser</param>
        /// <param name="e">Argument</param>
        private void raTabellarisch_CheckedChanged(object sender, EventArgs e)
        {
            if (raTabellarisch.Checked)
            {
                this.ucAbschreibungsplan.Visible = true;
                this.grafikAbschreibung.Visible = false;
            }
            else
            {
                this.grafikAbschreibung.Visible = true;
                this.ucAbschreibungsplan.Visible = false;
                this.AfAGrafikAktualisieren();
            }
        }

        private void tbAfaSatz_Validated(object sender, EventArgs e)
        {
            if (aktAnlagengut != null)
            {
                Nutzungsdauer_Berechnen();
            }
        }

        private void tbANK_Validated(object sender, EventArgs e)
        {
            if (aktAnlagengut != null)
            {
                aktAnlagengut.Anschaffungsnebenkosten = this.tbANK.Value;
                aktAnlagengut.AnschaffungskostenBerechnen();
                this.tbAK.Value = aktAnlagengut.Anschaffungskosten;
            }
        }

        private void tbEinkaufspreis_TextChanged(object sender, EventArgs e)
        {
            if (aktAnlagengut == null || this.isLoading)
            {
                return;
            }
            try
            {
                aktAnlagengut.Einkaufspreis = decimal.Parse(this.tbEinkaufspreis.Text);
                this.tbPreisnachlassBetrag_TextChanged(null, null);
            }
            catch (System.FormatException)
            {
            }
        }

        private void tbGesamtleistung_Validated(object sender, EventArgs e)
        {
            if (aktAnlagengut != null)
            {
                aktAnlagengut.Gesamtleistung = tbGesamtleistung.Value;
                AfaSatz_Bestimmen();
            }
        }

        private void tbNutzungsd_Validated(object sender, EventArgs e)
        {
            if (aktAnlagengut != null && editiermodus)
            {
                aktAnlagengut.Nutzungsdauer = this.tbNutzungsd.Value;
                AfaSatz_Bestimmen();
            }
       }
        #endregion
    }
}
