/*
 * Event handlers behind several tabs of the options dialog. Three tabs edit LEFablage records of
 * one type each (LAGER, FREMDLEISTER, SPEDITION), and all three follow the same steps. A button
 * creates and selects a row whose Tag holds the object. The list's selection change loads that
 * object into the editor controls while their Protected flag is raised. Edits call a Save method
 * that writes every editor value back, saves the object and redraws its row, and a delete button
 * asks for confirmation, naming the assignment count, before removing the row and the record. The
 * machine part swaps hour displays between two control sets and, on machine selection, loads
 * visibility settings and monthly cost rows while trying to keep the chosen month selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung {
    public partial class LeitstandEFOptionenDialog : ZephirDialog {
        
        #region "Ablage-Tab"

        /// <summary>
        /// Builds a row with one empty cell per column so LefAblage2lvi can fill cells by column
        /// index. The default name comes from the row count: with three rows present, the new one
        /// gets the translated prefix plus 4. Selecting the row makes the list raise its selection
        /// change, which loads the new object into the editors and makes it the current ablage;
        /// focusing the name box lets its Leave handler save it.
        /// </summary>
        private void buAblageNeu_Click (object sender, EventArgs e)
        {
            ListViewItem lvi = new ListViewItem(new string[lvAblagen.Columns.Count]);
            LEFablage lefa = new LEFablage(LEFablageTyp.LAGER, Sprachtools.Translate("Ablage ")+(lvAblagen.Items.Count+1).ToString(),"");
            LefAblage2lvi (lefa, lvi);
            lvAblagen.Items.Add(lvi);
            lvi.Selected = true;
            lvi.EnsureVisible();
            tbAblageBez.Focus();
        }

        /// <summary>
        /// Finds the list row whose Tag is the same object as ablage, asks for confirmation, and
        /// only then removes the row and deletes the record. Nothing happens when no row matches or
        /// the user declines.
        /// </summary>
        private void buAblageLöschen_Click(object sender, EventArgs e)
        {
            if (ablage != null) {
                for (int i=0; i<lvAblagen.Items.Count; i++) {
                    if (lvAblagen.Items[i].Tag==ablage) {
                        // Number of assignments to this record. When it is nonzero, the question
                        // names the count so the user sees how many assignments are lost.
                        int benutztWie = LEFzuordnung.LEFablageBenutzt (ablage.ID);
                        string Frage;
                        if (benutztWie==0) {
                            Frage = Sprachtools.Translate("Soll die Ablage '{0}' gelöscht werden?",ablage.Bezeichnung);
                        } else {
                            Frage = Sprachtools.Translate("Die Ablage '{0}' ist {1} Arbeitsgangobjekt(en) zugeordnet,\r\n"+
                                                          "die beim Löschen der Ablage verlorengehen.\r\n"+
                                                          ".Wirklich löschen?",ablage.Bezeichnung,benutztWie.ToString());
                        }
                        DialogResult res = MessageBox.Show(this,Frage,Sprachtools.Translate("Ablage löschen"),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
                        if (res!=DialogResult.Yes) {
                            break;
                        }
                        // The row leaves the list before the record is deleted. The direct call to
                        // the selection handler then updates the editors and the delete button for
                        // whatever selection remains.
                        lvAblagen.Items.RemoveAt(i);
                        ablage.Delete();
                        lvAblagen_SelectedIndexChanged(null,null);
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Raises Protected on every editor first, because assigning Checked below fires the
        /// CheckedChanged handlers, which skip saving while Protected is set. Without this, loading
        /// a row would save half-loaded editor values into it. With no selection the flags stay
        /// raised, so no handler saves even though ablage keeps its last value.
        /// </summary>
        private void lvAblagen_SelectedIndexChanged(object sender, EventArgs e)
        {
            rbAblage1.Protected=true;
            rbAblage2.Protected=true;
            rbAblage3.Protected=true;
            rbAblage4.Protected=true;
            tbAblageKommentar.Protected=true;
            tbAblageBez.Protected=true;
            buAblageLöschen.Enabled = lvAblagen.SelectedItems.Count>0;
            if (lvAblagen.SelectedItems.Count>0) {
                ablage = (LEFablage)lvAblagen.SelectedItems[0].Tag;
                // Any visibility other than IMMER shows as the second button, and SaveAblage
                // writes NICHT_ARCHIVIERT for that button. Another stored value is therefore
                // replaced on the next save of this record.
                if (ablage.SichtbarkeitAdmin == LEFsichtbarkeit.IMMER) {
                    rbAblage1.Checked = true;
                } else {
                    rbAblage2.Checked = true;
                }
                if (ablage.SichtbarkeitReadonly == LEFsichtbarkeit.IMMER) {
                    rbAblage3.Checked = true;
                } else {
                    rbAblage4.Checked = true;
                }
                tbAblageBez.Text = ablage.Bezeichnung;
                tbAblageKommentar.Text = ablage.Kommentar;
                rbAblage1.Protected=false;
                rbAblage2.Protected=false;
                rbAblage3.Protected=false;
                rbAblage4.Protected=false;
                tbAblageKommentar.Protected=false;
                tbAblageBez.Protected=false;
            }
        }
        
        /// <summary>
        /// A radio switch fires CheckedChanged on both the button losing the check and the one
        /// gaining it. Testing Checked makes each switch save once, from the newly checked button.
        /// </summary>
        private void rbAblage1_CheckedChanged(object sender, EventArgs e)
        {
            if (ablage!=null && !rbAblage1.Protected && rbAblage1.Checked) {
                SaveAblage();
            }
        }

        /// <summary>
        /// Second admin-visibility button; SaveAblage stores NICHT_ARCHIVIERT when it is checked.
        /// </summary>
        private void rbAblage2_CheckedChanged(object sender, EventArgs e)
        {
            if (ablage!=null && !rbAblage2.Protected && rbAblage2.Checked) {
                SaveAblage();
            }
        }

        /// <summary>
        /// First read-only visibility button, which SaveAblage maps to IMMER.
        /// </summary>
        private void rbAblage3_CheckedChanged(object sender, EventArgs e)
        {
            if (ablage!=null && !rbAblage3.Protected && rbAblage3.Checked) {
                SaveAblage();
            }
        }

        /// <summary>
        /// Second read-only visibility button, which SaveAblage maps to NICHT_ARCHIVIERT.
        /// </summary>
        private void rbAblage4_CheckedChanged(object sender, EventArgs e)
        {
            if (ablage!=null && !rbAblage4.Protected && rbAblage4.Checked) {
                SaveAblage();
            }
        }

        /// <summary>
        /// The comment is saved on leaving the box, not on each keystroke.
        /// </summary>
        private void tbAblageKommentar_Leave(object sender, EventArgs e)
        {
            if (ablage!=null && !tbAblageKommentar.Protected) {
                SaveAblage();
            }
        }

        private void tbAblageBez_Leave(object sender, EventArgs e)
        {
            if (ablage==null || tbAblageBez.Protected) return;
            // A blank name is replaced by the prefix plus the row's current position plus one. For
            // example, the second row becomes prefix plus 2, which can differ from the number the
            // entry got at creation.
            if (tbAblageBez.Text.Trim()=="" && lvAblagen.SelectedIndices.Count>0) {
                tbAblageBez.Text = Sprachtools.Translate("Ablage ")+(lvAblagen.SelectedIndices[0]+1).ToString();
            }
            SaveAblage();
        }
        
        /// <summary>
        /// Writes all editor values to the current object in one go, whichever control triggered
        /// it, and then refreshes its row. Both visibility settings have only two states here:
        /// IMMER or NICHT_ARCHIVIERT.
        /// </summary>
        private void SaveAblage()
        {
            if (ablage!=null) {
                // Values are stored trimmed. Only the name box's Leave handler fills in a default
                // for a blank name before calling here; saves from the other controls store the
                // name as it stands.
                ablage.Bezeichnung = tbAblageBez.Text.Trim();
                ablage.Kommentar = tbAblageKommentar.Text.Trim();
                ablage.SichtbarkeitAdmin = rbAblage1.Checked ? LEFsichtbarkeit.IMMER : LEFsichtbarkeit.NICHT_ARCHIVIERT;
                ablage.SichtbarkeitReadonly = rbAblage3.Checked ? LEFsichtbarkeit.IMMER : LEFsichtbarkeit.NICHT_ARCHIVIERT;
                ablage.Save();
                // The row is found by comparing its Tag with the object and is redrawn so the list
                // shows the saved values. The loop stops at the first match.
                for (int i=0; i<lvAblagen.Items.Count; i++) {
                    if (lvAblagen.Items[i].Tag==ablage) {
                        LefAblage2lvi (ablage, lvAblagen.Items[i]);
                        break;
                    }
                }
            }
        }
        #endregion        
        #region "Fremdleister-Tab"

        /// <summary>
        /// Same steps as the Ablage tab, but the record gets type FREMDLEISTER and the default name
        /// is numbered from the count of rows in lvFl.
        /// </summary>
        private void buFlNeu_Click (object sender, EventArgs e)
        {
            ListViewItem lvi = new ListViewItem(new string[lvFl.Columns.Count]);
            LEFablage lefa = new LEFablage(LEFablageTyp.FREMDLEISTER, Sprachtools.Translate("Fremdleister ")+(lvFl.Items.Count+1).ToString(),"");
            LefFl2lvi (lefa, lvi);
            lvFl.Items.Add(lvi);
            lvi.Selected = true;
            lvi.EnsureVisible();
            tbFlBez.Focus();
        }

        private void buFlLöschen_Click(object sender, EventArgs e)
        {
            if (fremdleister != null) {
                for (int i=0; i<lvFl.Items.Count; i++) {
                    if (lvFl.Items[i].Tag==fremdleister) {
                        // The assignment count uses the same LEFablageBenutzt lookup as for
                        // storage places, keyed by this record's ID.
                        int benutztWie = LEFzuordnung.LEFablageBenutzt (fremdleister.ID);
                        string Frage;
                        if (benutztWie==0) {
                            Frage = Sprachtools.Translate("Soll der Datensatz zu Fremdleister '{0}' gelöscht werden?",fremdleister.Bezeichnung);
                        } else {
                            Frage = Sprachtools.Translate("Der Fremdleister '{0}' ist {1} Arbeitsgangobjekt(en) zugeordnet,\r\n"+
                                                          "die beim Löschen des Datensatzes verlorengehen.\r\n"+
                                                          ".Wirklich löschen?",fremdleister.Bezeichnung,benutztWie.ToString());
                        }
                        DialogResult res = MessageBox.Show(this,Frage,Sprachtools.Translate("Fremdleister löschen"),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
                        if (res!=DialogResult.Yes) {
                            break;
                        }
                        lvFl.Items.RemoveAt(i);
                        fremdleister.Delete();
                        // Updates the editors and the delete button for the selection left after
                        // removal.
                        lvFl_SelectedIndexChanged(null,null);
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Protected is raised while the editors load so the CheckedChanged handlers below do not
        /// call SaveFl with a half-filled form; it stays raised when nothing is selected.
        /// </summary>
        private void lvFl_SelectedIndexChanged(object sender, EventArgs e)
        {
            rbFl1.Protected=true;
            rbFl2.Protected=true;
            rbFl3.Protected=true;
            rbFl4.Protected=true;
            tbFlKommentar.Protected=true;
            tbFlBez.Protected=true;
            buFlLöschen.Enabled = lvFl.SelectedItems.Count>0;
            if (lvFl.SelectedItems.Count>0) {
                fremdleister = (LEFablage)lvFl.SelectedItems[0].Tag;
                // Two-state mapping as on the Ablage tab: any value but IMMER shows as the second
                // button and is saved back as NICHT_ARCHIVIERT.
                if (fremdleister.SichtbarkeitAdmin == LEFsichtbarkeit.IMMER) {
                    rbFl1.Checked = true;
                } else {
                    rbFl2.Checked = true;
                }
                if (fremdleister.SichtbarkeitReadonly == LEFsichtbarkeit.IMMER) {
                    rbFl3.Checked = true;
                } else {
                    rbFl4.Checked = true;
                }
                tbFlBez.Text = fremdleister.Bezeichnung;
                tbFlKommentar.Text = fremdleister.Kommentar;
                rbFl1.Protected=false;
                rbFl2.Protected=false;
                rbFl3.Protected=false;
                rbFl4.Protected=false;
                tbFlKommentar.Protected=false;
                tbFlBez.Protected=false;
            }
        }
        
        /// <summary>
        /// Only the newly checked button saves, so each switch saves once.
        /// </summary>
        private void rbFl1_CheckedChanged(object sender, EventArgs e)
        {
            if (fremdleister!=null && !rbFl1.Protected && rbFl1.Checked) {
                SaveFl();
            }
        }

        private void rbFl2_CheckedChanged(object sender, EventArgs e)
        {
            if (fremdleister!=null && !rbFl2.Protected && rbFl2.Checked) {
                SaveFl();
            }
        }

        private void rbFl3_CheckedChanged(object sender, EventArgs e)
        {
            if (fremdleister!=null && !rbFl3.Protected && rbFl3.Checked) {
                SaveFl();
            }
        }

        private void rbFl4_CheckedChanged(object sender, EventArgs e)
        {
            if (fremdleister!=null && !rbFl4.Protected && rbFl4.Checked) {
                SaveFl();
            }
        }

        /// <summary>
        /// Saves on leaving the comment box; SaveFl trims the text.
        /// </summary>
        private void tbFlKommentar_Leave(object sender, EventArgs e)
        {
            if (fremdleister!=null && !tbFlKommentar.Protected) {
                SaveFl();
            }
        }

        private void tbFlBez_Leave(object sender, EventArgs e)
        {
            if (fremdleister==null || tbFlBez.Protected) return;
            // A blank name falls back to the prefix plus the row position plus one.
            if (tbFlBez.Text.Trim()=="" && lvFl.SelectedIndices.Count>0) {
                tbFlBez.Text = Sprachtools.Translate("Fremdleister ")+(lvFl.SelectedIndices[0]+1).ToString();
            }
            SaveFl();
        }
        
        /// <summary>
        /// Writes name, comment and both visibilities to fremdleister, saves it and redraws its
        /// row, whichever control triggered the save. rbFl1 and rbFl3 mean IMMER; the other buttons
        /// give NICHT_ARCHIVIERT.
        /// </summary>
        private void SaveFl()
        {
            if (fremdleister!=null) {
                fremdleister.Bezeichnung = tbFlBez.Text.Trim();
                fremdleister.Kommentar = tbFlKommentar.Text.Trim();
                fremdleister.SichtbarkeitAdmin = rbFl1.Checked ? LEFsichtbarkeit.IMMER : LEFsichtbarkeit.NICHT_ARCHIVIERT;
                fremdleister.SichtbarkeitReadonly = rbFl3.Checked ? LEFsichtbarkeit.IMMER : LEFsichtbarkeit.NICHT_ARCHIVIERT;
                fremdleister.Save();
                for (int i=0; i<lvFl.Items.Count; i++) {
                    if (lvFl.Items[i].Tag==fremdleister) {
                        LefFl2lvi (fremdleister, lvFl.Items[i]);
                        break;
                    }
                }
            }
        }
        #endregion        
        #region "Spedition-Tab"

        /// <summary>
        /// Same steps again, with type SPEDITION and a default name numbered from the count of rows
        /// in lvSped.
        /// </summary>
        private void buSpedNeu_Click (object sender, EventArgs e)
        {
            ListViewItem lvi = new ListViewItem(new string[lvSped.Columns.Count]);
            LEFablage lefa = new LEFablage(LEFablageTyp.SPEDITION, Sprachtools.Translate("Spedition ")+(lvSped.Items.Count+1).ToString(),"");
            LefSped2lvi (lefa, lvi);
            lvSped.Items.Add(lvi);
            lvi.Selected = true;
            lvi.EnsureVisible();
            tbSpedBez.Focus();
        }

        private void buSpedLöschen_Click(object sender, EventArgs e)
        {
            if (spedition != null) {
                for (int i=0; i<lvSped.Items.Count; i++) {
                    if (lvSped.Items[i].Tag==spedition) {
                        // Assignment count for this record's ID. With zero, the user sees the
                        // plain delete question; otherwise the question names the count.
                        int benutztWie = LEFzuordnung.LEFablageBenutzt (spedition.ID);
                        string Frage;
                        if (benutztWie==0) {
                            Frage = Sprachtools.Translate("Soll der Datensatz zu Spedition '{0}' gelöscht werden?",spedition.Bezeichnung);
                        } else {
                            Frage = Sprachtools.Translate("Die Spedition '{0}' ist {1} Arbeitsgangobjekt(en) zugeordnet,\r\n"+
                                                          "die beim Löschen des Datensatzes verlorengehen.\r\n"+
                                                          ".Wirklich löschen?",spedition.Bezeichnung,benutztWie.ToString());
                        }
                        DialogResult res = MessageBox.Show(this,Frage,Sprachtools.Translate("Spedition löschen"),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
                        if (res!=DialogResult.Yes) {
                            break;
                        }
                        lvSped.Items.RemoveAt(i);
                        spedition.Delete();
                        // Updates the editors and the delete button after the row is gone.
                        lvSped_SelectedIndexChanged(null,null);
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Editors are protected during loading so their change handlers do not trigger SaveSped,
        /// and they stay protected when no row is selected.
        /// </summary>
        private void lvSped_SelectedIndexChanged(object sender, EventArgs e)
        {
            rbSped1.Protected=true;
            rbSped2.Protected=true;
            rbSped3.Protected=true;
            rbSped4.Protected=true;
            tbSpedKommentar.Protected=true;
            tbSpedBez.Protected=true;
            buSpedLöschen.Enabled = lvSped.SelectedItems.Count>0;
            if (lvSped.SelectedItems.Count>0) {
                spedition = (LEFablage)lvSped.SelectedItems[0].Tag;
                if (spedition.SichtbarkeitAdmin == LEFsichtbarkeit.IMMER) {
                    rbSped1.Checked = true;
                } else {
                    rbSped2.Checked = true;
                }
                if (spedition.SichtbarkeitReadonly == LEFsichtbarkeit.IMMER) {
                    rbSped3.Checked = true;
                } else {
                    rbSped4.Checked = true;
                }
                tbSpedBez.Text = spedition.Bezeichnung;
                tbSpedKommentar.Text = spedition.Kommentar;
                rbSped1.Protected=false;
                rbSped2.Protected=false;
                rbSped3.Protected=false;
                rbSped4.Protected=false;
                tbSpedKommentar.Protected=false;
                tbSpedBez.Protected=false;
            }
        }
        
        /// <summary>
        /// Saves only when the button becomes checked, not when it loses the check.
        /// </summary>
        private void rbSped1_CheckedChanged(object sender, EventArgs e)
        {
            if (spedition!=null && !rbSped1.Protected && rbSped1.Checked) {
                SaveSped();
            }
        }

        private void rbSped2_CheckedChanged(object sender, EventArgs e)
        {
            if (spedition!=null && !rbSped2.Protected && rbSped2.Checked) {
                SaveSped();
            }
        }

        private void rbSped3_CheckedChanged(object sender, EventArgs e)
        {
            if (spedition!=null && !rbSped3.Protected && rbSped3.Checked) {
                SaveSped();
            }
        }

        private void rbSped4_CheckedChanged(object sender, EventArgs e)
        {
            if (spedition!=null && !rbSped4.Protected && rbSped4.Checked) {
                SaveSped();
            }
        }

        private void tbSpedKommentar_Leave(object sender, EventArgs e)
        {
            if (spedition!=null && !tbSpedKommentar.Protected) {
                SaveSped();
            }
        }

        private void tbSpedBez_Leave(object sender, EventArgs e)
        {
            // A blank name becomes the prefix plus the row position plus one before SaveSped
            // stores it trimmed.
            if (spedition==null || tbSpedBez.Protected) return;
            if (tbSpedBez.Text.Trim()=="" && lvSped.SelectedIndices.Count>0) {
                tbSpedBez.Text = Sprachtools.Translate("Spedition ")+(lvSped.SelectedIndices[0]+1).ToString();
            }
            SaveSped();
        }
        
        /// <summary>
        /// Writes all editor values to spedition, saves it, then redraws the matching row found by
        /// reference; rbSped1 and rbSped3 mean IMMER.
        /// </summary>
        private void SaveSped()
        {
            if (spedition!=null) {
                spedition.Bezeichnung = tbSpedBez.Text.Trim();
                spedition.Kommentar = tbSpedKommentar.Text.Trim();
                spedition.SichtbarkeitAdmin = rbSped1.Checked ? LEFsichtbarkeit.IMMER : LEFsichtbarkeit.NICHT_ARCHIVIERT;
                spedition.SichtbarkeitReadonly = rbSped3.Checked ? LEFsichtbarkeit.IMMER : LEFsichtbarkeit.NICHT_ARCHIVIERT;
                spedition.Save();
                for (int i=0; i<lvSped.Items.Count; i++) {
                    if (lvSped.Items[i].Tag==spedition) {
                        LefSped2lvi (spedition, lvSped.Items[i]);
                        break;
                    }
                }
            }
        }
        #endregion        
        #region "Maschinen-Tab"
        #region "Maschinen und Kosten"
        /// <summary>
        /// Exactly one control of each pair is visible: the uc controls when hours are shown, the
        /// tb controls otherwise. One checkbox state drives all sixteen assignments.
        /// </summary>
        private void cbInStunden_CheckedChanged(object sender, EventArgs e)
        {
            ucSollStunden.Visible = cbInStunden.Checked;
            ucOffeneStunden.Visible = cbInStunden.Checked;
            ucPlanStundenBruttoAngebot.Visible = cbInStunden.Checked;
            ucPlanStundenNettoAngebot.Visible = cbInStunden.Checked;
            ucPlanStundenBrutto.Visible = cbInStunden.Checked;
            ucPlanStundenNetto.Visible = cbInStunden.Checked;
            ucIstStundenBrutto.Visible = cbInStunden.Checked;
            ucIstStundenNetto.Visible = cbInStunden.Checked;
            tbSollStunden.Visible = !cbInStunden.Checked;
            tbOffeneStunden.Visible = !cbInStunden.Checked;
            tbPlanStundenBruttoAngebot.Visible = !cbInStunden.Checked;
            tbPlanStundenNettoAngebot.Visible = !cbInStunden.Checked;
            tbPlanStundenBrutto.Visible = !cbInStunden.Checked;
            tbPlanStundenNetto.Visible = !cbInStunden.Checked;
            tbIstStundenBrutto.Visible = !cbInStunden.Checked;
            tbIstStundenNetto.Visible = !cbInStunden.Checked;
        }
        
        /// <summary>
        /// Double-clicking the Soll hours box turns on the hour display through cbInStunden, whose
        /// handler swaps the visible controls.
        /// </summary>
        private void tbSollStunden_DoubleClick(object sender, EventArgs e)
        {
            cbInStunden.Checked = true;
            tbSollStunden.Focus();
        }
        
        /// <summary>
        /// Before switching machines, works out which month to reselect. When cbAlleMaschinen is
        /// checked, it formats the DateTime in the selected cell's Tag of the all-machines list
        /// with Monat2String; otherwise it takes the month text of the selected row in
        /// lvMaschMonate. Both give the same text form, so the month can be compared with the rows
        /// built below.
        /// </summary>
        private void lvMaschinen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbAlleMaschinen.Checked) {
                if (lvMAmonat.SelectedItems.Count > 0) {
                    datumString = Monat2String((DateTime)lvMAmonat.SelectedItems[0].SubItems[chMAmonat.Index].Tag);
                }
            } else {
                if (lvMaschMonate.SelectedItems.Count>0) {
                    datumString = lvMaschMonate.SelectedItems[0].SubItems[chMSmonat.Index].Text;
                }
            }

            // The previous machine is kept so its row can be redrawn after switching. isLoading
            // stays raised for the whole load and is cleared at the end.
            LEFmaschine lefm_vorher = lefMaschine;
            isLoading = true;
            // With no machine selected, the visibility buttons and description are protected,
            // reset to auto and cleared, and lefMaschine becomes null.
            bool nichtwaehlbar = lvMaschinen.SelectedItems.Count==0;
            rbMaschAdauto.Protected=nichtwaehlbar;
            rbMaschAdyes.Protected=nichtwaehlbar;
            rbMaschAdno.Protected=nichtwaehlbar;
            rbMaschROauto.Protected=nichtwaehlbar;
            rbMaschROyes.Protected=nichtwaehlbar;
            rbMaschROno.Protected=nichtwaehlbar;
            tbMaschBeschreibung.Protected=nichtwaehlbar;
            if (nichtwaehlbar) {
                rbMaschAdauto.Checked = true;
                rbMaschROauto.Checked = true;
                tbMaschBez.Text = "";
                tbMaschNr.Text = "";
                tbMaschBeschreibung.Text = "";
                lefMaschine = null;
            } else {
                lefMaschine = (LEFmaschine)lvMaschinen.SelectedItems[0].Tag;
                // Machines have three visibility states: IMMER selects yes, NIE selects no, and
                // any other value selects auto.
                if (lefMaschine.SichtbarkeitAdmin == LEFsichtbarkeit.IMMER) {
                    rbMaschAdyes.Checked = true;
                } else if (lefMaschine.SichtbarkeitAdmin == LEFsichtbarkeit.NIE)  {
                    rbMaschAdno.Checked = true;
                } else {
                    rbMaschAdauto.Checked = true;
                }
                if (lefMaschine.SichtbarkeitReadonly == LEFsichtbarkeit.IMMER) {
                    rbMaschROyes.Checked = true;
                } else if (lefMaschine.SichtbarkeitReadonly == LEFsichtbarkeit.NIE)  {
                    rbMaschROno.Checked = true;
                } else {
                    rbMaschROauto.Checked = true;
                }
                tbMaschBez.Text = lefMaschine.MaschBez;
                tbMaschNr.Text = lefMaschine.MaschNr;
                // The length limit is set before the description text is assigned.
                tbMaschBeschreibung.MaxLength = 200;
                tbMaschBeschreibung.Text = lefMaschine.Beschreibung;
            }
            // Redraws the row of the previously selected machine, found by reference, so the list
            // shows its current values.
            if (lefm_vorher!=null) {
                foreach (ListViewItem lvi in lvMaschinen.Items) {
                    if (lvi.Tag==lefm_vorher) {
                        SetLEFmaschine2Lvi (lefm_vorher, lvi);
                        break;
                    }
                }
            }
            // The monthly list is rebuilt only while the machine evaluation is visible. It starts
            // with the list's NeuItem row, then one row per stored month of the machine, added in
            // bulk, shown and sorted.
            if (MaschinenauswertungSichtbar) {
                lvMaschMonate.Items.Clear();
                ResetAuswertung(null);
                if (lefMaschine!=null) {
                    lvMaschMonate.Items.Add(lvMaschMonate.NeuItem);
                    List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat> r;
                    r = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat.LadeEinträge(lefMaschine.ID);
                    foreach (PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat lm in r) {
                        ListViewItem lvi = new ListViewItem(new string[lvMaschMonate.Columns.Count]);
                        LEFmaschinenMonat2Lvi (lm, lvi);
                        lvMaschMonate.Items.AddOptimiert(lvi);
                    }
                    lvMaschMonate.Items.ShowAddedListViewItems();
                    lvMaschMonate.SortBy();
                    // At most two passes: the first looks for the remembered month, and if it is
                    // missing, datumString is set to the current month from the database clock and
                    // the second pass looks for that. If neither month exists, no row is selected
                    // and datumString keeps the current month.
                    for (int i=0; i<2; i++) {
                        bool gefunden = false;
                        foreach (ListViewItem lvi in lvMaschMonate.Items) {
                            if (datumString.Equals(lvi.SubItems[chMSmonat.Index].Text)) {
                                lvi.Selected = true;
                                lvi.EnsureVisible();
                                gefunden = true;
                                break;
                            }
                        }
                        if (gefunden) {
                            break;
                        } else {
                            datumString = Monat2String(User.Current.Datenbankverbindung.GetDate());
                        }
                    }
                }
            }
            isLoading = false;
            // isLoading is cleared before cbAlleMaschinen is unchecked, so the next selection
            // change takes its month from lvMaschMonate.
            cbAlleMaschinen.Checked = false;
        }
        
        /// <summary>
        /// Fills one monthly row, keeping the record in the row's Tag and the month's DateTime and
        /// the Soll time in their cells' Tags, with display texts for cost and time.
        /// </summary>
        private void LEFmaschinenMonat2Lvi (LEFmaschinenMonat lm, ListViewItem lvi)
        {
            lvi.Tag = lm;
            lvi.SubItems[chMSmonat.Index].Text = Monat2String(lm.Monat);
            lvi.SubItems[chMSmonat.Index].Tag = lm.Monat;
            lvi.SubItems[chMSkostenM.Index].Text = lm.SollKostenGesamt.ToString("n2");
            lvi.SubItems[chMShsoll.Index].Text = WertEinheit.Time2String(lm.SollZeit,false,13);
            lvi.SubItems[chMShsoll.Index].Tag = lm.SollZeit;
            // Cost per time unit is total Soll cost divided by the Soll time converted to the unit
            // with ID 13; for example, 1200.00 over a converted value of 40 gives 30.00. A Soll
            // time of zero or less shows a fixed "0,00" instead, which also avoids dividing by
            // zero.
            lvi.SubItems[chMSksoll.Index].Text = lm.SollZeit.Wert<=0 ? "0,00" : (lm.SollKostenGesamt / lm.SollZeit.Convert(EinheitenTabelle.GetEinheitByID (13)).Wert).ToString ("n2");
        }
        
        /// <summary>
        /// In a .NET custom format the slash stands for the culture's date separator, so a culture
        /// using a dot would join month and year with a dot. The Replace turns that back into a
        /// slash, so month texts built here compare equal whichever culture formats them.
        /// </summary>
        private string Monat2String (DateTime monat)
        {
            return monat.ToString("MM/yyyy").Replace('.','/');
        }

        #endregion

        #endregion
        
    }
}
