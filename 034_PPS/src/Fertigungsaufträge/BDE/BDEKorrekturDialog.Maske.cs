/*
 * Fills the BDE correction dialog's mask from the selected history entry (aktHistory) and its
 * cached work-order position (aktCachedFap). FahEintragInMaske first clears and locks all fields.
 * It then loads Soll/Ist values from the cached copy of the history and unlocks only the field
 * that matches the entry's status. It finishes through FapEintragInMaske, which fills the
 * position-level quantities and the contradiction hint. Scrap reasons are translated between their
 * aCode and AusschussgrundID through database queries, with "*" standing for ID 0.
 * ListViewUndKomboboxAktualisieren reloads everything, restores the filter combos and the list
 * row, and then refills the mask.
 */
using WindowsControlLibrary;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using PPS.Fertigungsaufträge.Enum;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using System.Collections;
using WindowsControlLibrary.SpecialControls.Einheiten;
using System.Linq;

namespace PPS.Fertigungsaufträge.BDE
{
    /// <summary>
    /// Zusammenfassung für BDEKorrekturDialog.
    /// </summary>
    public partial class BDEKorrekturDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        #region private Members

        /// <summary>
        /// Rebuilds the entry-specific part of the mask from aktHistory. Both exits call
        /// FapEintragInMaske, then ResumeLayout, and then clear skipEventHandlers, so the position
        /// fields and the layout state are consistent whichever path is taken.
        /// </summary>
        private void FahEintragInMaske()
        {
            // Set before any control is touched, so that handlers checking the flag, such as
            // cbAusschussgrund_SelectedIndexChanged, do not treat the programmatic filling as a
            // user edit; every return path must set it back to false.
            skipEventHandlers = true;
            SuspendLayout();

            //Button buSollIst für alle Eintragsarten ausschließen
            buSollIst.Enabled = false;
            // Both buttons start disabled; FapEintragInMaske enables them again only when a cached
            // position is present.
            buVergleich.Enabled = false;

            // Without an order no entry can be shown, so both current references are dropped and
            // the method takes the empty path below.
            if (auftrag == null)
            {
                aktHistory = null;
                aktCachedFap = null;
            }

            if (aktHistory != null && aktHistory.MarkedAsDeleted)
            {
                // Wird in die Maske geblättert und ein Eintrag wurde gelöscht,
                // wird im leeren Frame quasi die gelöschte Meldung angezeigt.
                // Diesen Eintrag interessiert uns aber nicht mehr bei der Korrektur.
                aktHistory = null;
                aktCachedFap = null;
            }

            for (int i = 0; i < 2; i++)
            {
                ucAktArbeiter.WertEinheit = null;
                ucAktAusbring.WertEinheit = null;
                ucAktAusschuss.WertEinheit = null;
                ucAktGutmenge.WertEinheit = null;
                ucAktMaschine.WertEinheit = null;
                ucAktNacharbeit.WertEinheit = null;
                ucAktRüst.WertEinheit = null;
            }

            // All current-value and position fields start locked and out of the tab order. The
            // status switch below reopens only the one field that matches the entry, and
            // FapEintragInMaske reopens the extra, scrap and rework fields when a cached position
            // exists.
            ucAktArbeiter.Protected = true;
            ucAktAusbring.Protected = true;
            ucAktAusschuss.Protected = true;
            ucAktMaschine.Protected = true;
            ucAktNacharbeit.Protected = true;
            ucAktRüst.Protected = true;
            ucIstmenge.Protected = true;
            ucMehrmenge.Protected = true;
            ucAusschuss.Protected = true;
            ucNacharbeit.Protected = true;

            this.ucAktAusbring.TabStop = false;
            this.ucAktAusschuss.TabStop = false;
            this.ucAktNacharbeit.TabStop = false;
            this.ucAktRüst.TabStop = false;
            this.ucAktArbeiter.TabStop = false;
            this.ucAktMaschine.TabStop = false;
            this.ucIstmenge.TabStop = false;
            this.ucMehrmenge.TabStop = false;
            this.ucAusschuss.TabStop = false;
           this.ucNacharbeit.TabStop = false;

                // With no current entry, every Soll, Ist and current field is emptied and the
                // scrap reason ID on ucAktAusschuss is reset to 0, which AGaCodefromDataBase shows
                // as "*". FapEintragInMaske still runs before the early return so that its own
                // fields are refreshed as well.
                if (aktHistory == null)
                {
                    ucIstArbeiter.WertEinheit = null;
                    ucIstAusbring.WertEinheit = null;
                    ucIstAusschuss.WertEinheit = null;
                    ucIstGutmenge.WertEinheit = null;
                    ucIstMaschine.WertEinheit = null;
                    ucIstNacharbeit.WertEinheit = null;
                    ucIstRüst.WertEinheit = null;
                    ucSollArbeiter.WertEinheit = null;
                    ucSollAusbring.WertEinheit = null;
                    ucSollAusschuss.WertEinheit = null;
                    ucSollGutmenge.WertEinheit = null;
                    ucSollMaschine.WertEinheit = null;
                    ucSollNacharbeit.WertEinheit = null;
                    ucSollRüst.WertEinheit = null;
                    ucIstmenge.WertEinheit = null;
                    ucMehrmenge.WertEinheit = null;
                    ucAusschuss.WertEinheit = null;
                    ucAktAusschuss.AusschussgrundID = 0;
                    ucNacharbeit.WertEinheit = null;

                    FapEintragInMaske();

                    ResumeLayout();
                    skipEventHandlers = false;
                    return;
                }

                // The position is taken from kopieDerHistorie by the entry's FapID rather than
                // from the order itself, so the position fields reflect the working copy that the
                // correction handlers mark as modified.
                aktCachedFap = kopieDerHistorie.GetLwFap(aktHistory.FapID);

                #region Soll/Ist

                CachedFAP fapKopie = kopieDerHistorie.GetLwFap(aktHistory.FapID);

                // If the copy holds no position for this FapID, the Soll and Ist controls are not
                // touched on this path and keep whatever they showed before.
                if (fapKopie != null)
                {


                    ucSollArbeiter.WertEinheit = fapKopie.SollZeit;
                    ucSollAusbring.WertEinheit = fapKopie.SollMenge;
                    // Each optional Soll time (setup, worker, machine) is shown only when the
                    // matching flag on the position is set; otherwise a WertEinheit built from
                    // unit 12 alone is shown, so the field still carries a unit.
                    if (fapKopie.bRüstZeit)
                    {
                        ucSollRüst.WertEinheit = fapKopie.RüstzeitSoll;
                    }
                    else
                    {
                        ucSollRüst.WertEinheit = new WertEinheit(EinheitenTabelle.GetEinheitByID(12)); //Einheitenlos min
                    }
                    if (fapKopie.bZeit)
                    {
                        ucSollArbeiter.WertEinheit = fapKopie.SollZeit;
                    }
                    else
                    {
                        ucSollArbeiter.WertEinheit = new WertEinheit(EinheitenTabelle.GetEinheitByID(12)); //Einheitenlos min
                    }
                    if (fapKopie.bZeitMaschine)
                    {
                        ucSollMaschine.WertEinheit = fapKopie.SollZeitMaschine;
                    }
                    else
                    {
                        ucSollMaschine.WertEinheit = new WertEinheit(EinheitenTabelle.GetEinheitByID(12)); //Einheitenlos min
                    }

                    // The Ist output is the sum of the good-plus-extra quantity and the scrap
                    // according to the history; for example, 90 good and 10 scrap show 100, while
                    // the good-quantity field shows the 90 alone.
                    ucIstAusbring.WertEinheit = (fapKopie.IstUndMehrMengeLtHistorie + fapKopie.AusschussLtHistorie);
                    ucIstAusschuss.WertEinheit = fapKopie.AusschussLtHistorie;
                    ucIstGutmenge.WertEinheit = fapKopie.IstUndMehrMengeLtHistorie;
                    ucIstMaschine.WertEinheit = fapKopie.IstZeitMaschine;
                    ucIstArbeiter.WertEinheit = fapKopie.IstZeit;
                    ucIstNacharbeit.WertEinheit = fapKopie.NacharbeitLtHistorie;
                    // The setup Ist time is recomputed and written back onto the cached position
                    // before it is displayed, so the position keeps the refreshed value after this
                    // call.
                    fapKopie.RüstzeitIst = fapKopie.RüstzeitIstNeuErmitteln();
                    ucIstRüst.WertEinheit = fapKopie.RüstzeitIst;
                }

                #endregion

                // For every status except scrap, the scrap-reason layout is switched back to the
                // normal one; HideEinheitControls(false) does nothing when laAGCode is already
                // hidden.
                if (aktHistory.Status != ArbeitsgangStatus.Ausschuss)
                {
                    HideEinheitControls(false);
                }

                // At most one branch of this chain applies and unlocks the field for the entry's
                // status, loading the entry's value into it. Virtual confirmation or finish
                // entries match no branch and stay read-only. Time entries can unlock both the
                // worker and the machine fields.
                if ((aktHistory.Status == ArbeitsgangStatus.Zurückgemeldet ||
                    aktHistory.Status == ArbeitsgangStatus.Fertiggestellt) &&
                    !aktHistory.IstVirtuell)
                {
                    ucAktAusbring.Protected = false;
                    ucAktAusbring.TabStop = true;
                    ucAktAusbring.WertEinheit = aktHistory.Wert;
                }
                else if (aktHistory.Status == ArbeitsgangStatus.Nacharbeit)
                {
                    ucAktNacharbeit.Protected = false;
                    ucAktNacharbeit.TabStop = true;
                    ucAktNacharbeit.WertEinheit = aktHistory.Wert;
                }
                else if (aktHistory.Status == ArbeitsgangStatus.Ausschuss)
                {
                    ucAktAusschuss.Protected = false;
                    ucAktAusschuss.TabStop = true;
                    ucAktAusschuss.WertEinheit = aktHistory.Wert;
                    // This branch runs when the reason combo is already shown but the text box is
                    // locked. The reason code is looked up from the entry's ID and the combo is
                    // synchronised with it.
                    if (cbAusschussgrund.Visible && tbAusschussgrund.Protected)
                    {
                        tbAusschussgrund.Text = AGaCodefromDataBase(User.Current, aktHistory.AusschussgrundID);

                        // For a real code, the combo is filled first if reasons are enabled and it
                        // is still empty, and it is then selected by exact text.
                        // searchIndexcbAusschussgrund sets SelectedIndex itself and returns -1 on
                        // no match, which clears the selection.
                        if (tbAusschussgrund.Text != "*")
                        {
                            if (aktPPSEinrichtung.Ausschussgruende && cbAusschussgrund.Items.Count == 0)
                            {
                                this.prepareASCGcb();
                            }
                            if (tbAusschussgrund.Text.ToString() != cbAusschussgrund.Text.ToString())
                            {
                                cbAusschussgrund.SelectedIndex = searchIndexcbAusschussgrund(tbAusschussgrund.Text.ToString(), true);
                            }
                        }
                        else
                        {
                            //FA gehört keiner AG Liste an, wenn der User nicht selbst diese eingetragen hat
                            if (searchIndexcbAusschussgrund(tbAusschussgrund.Text) == -1)
                            {
                                //AG ist noch nicht in Cb enthalten, # |*|
                                cbAusschussgrund.Items.Insert(0, tbAusschussgrund.Text);
                            }
                            // "*" stands for no reason, that is ID 0. It is inserted at index 0
                            // when no combo item equals the text box, and index 0 is then
                            // selected.
                            cbAusschussgrund.SelectedIndex = 0;
                        }

                        // Resolves the selected code back to its ID and stores it on
                        // ucAktAusschuss; "*" stores 0, and an empty combo text leaves the ID
                        // unchanged.
                        getAGIDfromDataBase(User.Current, cbAusschussgrund.Text);
                    }
                    else
                    {
                        // On the first scrap entry the scrap layout is shown, and
                        // HideEinheitControls(true) unlocks the reason controls. The handler is
                        // removed before it is added, so it stays attached exactly once however
                        // often this path runs.
                        HideEinheitControls(true);
                        cbAusschussgrund.SelectedIndexChanged -= new System.EventHandler(cbAusschussgrund_SelectedIndexChanged);
                        cbAusschussgrund.SelectedIndexChanged += new System.EventHandler(cbAusschussgrund_SelectedIndexChanged);
                        tbAusschussgrund.Text = AGaCodefromDataBase(User.Current, aktHistory.AusschussgrundID);
                        // The text box is locked again after HideEinheitControls unlocked it.
                        // While the reason controls remain visible, the next scrap entry therefore
                        // goes through the branch above instead of this one.
                        tbAusschussgrund.Protected = true;

                        if (tbAusschussgrund.Text == "*")
                        {
                            if (searchIndexcbAusschussgrund("*") == -1)
                            {
                                cbAusschussgrund.Items.Insert(0, "*");
                            }
                            cbAusschussgrund.SelectedIndex = 0;
                        }
                        else
                        {
                            // The combo is matched against the code now shown in tbAusschussgrund;
                            // the selection is cleared when the code is not among the items.
                            cbAusschussgrund.SelectedIndex = searchIndexcbAusschussgrund(tbAusschussgrund.Text);
                        }
                        getAGIDfromDataBase(User.Current, cbAusschussgrund.Text);
                    }
                }
                else if (aktHistory.Status == ArbeitsgangStatus.Rüstzeit
                    || aktHistory.Status == ArbeitsgangStatus.Rüstende)
                {
                    // Setup-time and setup-end entries share the one setup field.
                    ucAktRüst.Protected = false;
                    ucAktRüst.TabStop = true;
                    ucAktRüst.WertEinheit = aktHistory.Wert;
                }
                else if (aktHistory.Status == ArbeitsgangStatus.BearbeitungBeendet
                    || aktHistory.Status == ArbeitsgangStatus.Zeiterfassung)
                {
                    // An entry can be a personnel entry, a machine entry or both; each flag
                    // independently unlocks its own field with the same value.
                    if (aktHistory.IstPersonaleintrag)
                    {
                        ucAktArbeiter.Protected = false;
                        ucAktArbeiter.TabStop = true;
                        ucAktArbeiter.WertEinheit = aktHistory.Wert;
                    }
                    if (aktHistory.IstMaschineneintrag)
                    {
                        ucAktMaschine.Protected = false;
                        ucAktMaschine.TabStop = true;
                        ucAktMaschine.WertEinheit = aktHistory.Wert;
                    }
                }

            FapEintragInMaske();

            ResumeLayout();
            skipEventHandlers = false;

        }



        /// <summary>
        /// Switches between the scrap layout and the normal layout. With true, the other current
        /// fields are locked and hidden, the reason labels and controls are shown and made
        /// editable, and the leave handler of ucAktAusschuss is attached. With false, the normal
        /// layout is restored, but only while laAGCode is visible, so the handler is detached once
        /// per switch back.
        /// </summary>
        private void HideEinheitControls(bool hide)
        {
            if (hide)
            {
                ucAktNacharbeit.Protected = true;
                ucAktArbeiter.Protected = true;
                ucAktRüst.Protected = true;
                ucAktMaschine.Protected = true;

                ucAktNacharbeit.Visible = false;
                ucAktArbeiter.Visible = false;
                ucAktRüst.Visible = false;
                ucAktMaschine.Visible = false;
                laAGCode.Visible = true;
                laAGaktuell.Visible = true;
                laAGaendern.Visible = true;
                cbAusschussgrund.Protected = false;
                tbAusschussgrund.Protected = false;
                cbAusschussgrund.Visible = true;
                tbAusschussgrund.Visible = true;

                // Leaving the value box inside ucAktAusschuss now raises
                // ucAktAusschuss_tbWertleave, which forwards to ucAktAusschuss_Leave.
                this.ucAktAusschuss.tbWertleave += new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl.tbWertLeaveEvent(ucAktAusschuss_tbWertleave);

            }
            else
            {
                if (laAGCode.Visible)
                {
                    cbAusschussgrund.Protected = true;
                    tbAusschussgrund.Protected = true;
                    cbAusschussgrund.Visible = false;
                    tbAusschussgrund.Visible = false;
                    laAGCode.Visible = false;
                    laAGaktuell.Visible = false;   //Veränderter AG? | u.a.
                    laAGaendern.Visible = false;  //Veränderter AG? | u.a.

                    ucAktNacharbeit.Visible = true;
                    ucAktArbeiter.Visible = true;
                    ucAktRüst.Visible = true;
                    ucAktMaschine.Visible = true;

                    this.ucAktAusschuss.tbWertleave -= new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl.tbWertLeaveEvent(ucAktAusschuss_tbWertleave);
                }
            }
        }

        /// <summary>
        /// Fills the reason combo only when a setup exists and nothing is selected, so an existing
        /// selection is kept as it is. With Ausschussgruende set, only the loaded codes are listed;
        /// otherwise "*" comes first, followed by the same codes, and the current scrap reason ID
        /// is reset to 0.
        /// </summary>
        private void prepareASCGcb()
        {
            //Einträge für die ComboBox holen
            IList ausschussgrundCode = AusschussgrundLaden(); //AusschussgrundLaden

            if ((AktPPSEinrichtung != null) && (cbAusschussgrund.SelectedIndex == -1))
            {
                cbAusschussgrund.Items.Clear();

                if (AktPPSEinrichtung.Ausschussgruende) //Systemparameter
                {
                    //nur AG laden die der Abschnitt freigibt
                    foreach (IList aC in ausschussgrundCode)
                    {
                        // Each row holds AusschussgrundID, aCode and aBez in query order, so index
                        // 1 is the code that the combo shows and that getAGIDfromDataBase later
                        // resolves.
                        cbAusschussgrund.Items.Add(aC[1].ToString());
                    }
                }
                else
                {
                    //alle AG laden
                    cbAusschussgrund.Items.Add("*");
                    foreach (IList aC in ausschussgrundCode)
                    {
                        cbAusschussgrund.Items.Add(aC[1].ToString());
                    }
                    ucAktAusschuss.AusschussgrundID = 0;
                }
            }
        }

        /// <summary>
        /// Loads all scrap reasons with their text in the user's base language through a left join.
        /// The method also stores the current user and connection in the form's fields and returns
        /// null when there is no connection.
        /// </summary>
        private IList AusschussgrundLaden()
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;

            if (dbConn == null) return null;

            string fromSql = " FROM ausschussgrund l " +
            "LEFT JOIN sprachtext t ON l.AusschussgrundID=t.TexteID AND t.SprachID=" + user.Sprache.BasisSprachID.ToString() + " WHERE ";
            fromSql += SucheToolkit.GetSuchString(new string[] { "l.aCode", "l.aBez" }, "");
            // GROUP BY on the reason ID keeps one row per reason even when the join yields several
            // text rows.
            return dbConn.getmore("SELECT l.AusschussgrundID,l.aCode,l.aBez " + fromSql + " GROUP BY l.AusschussgrundID");
        }

        /// <summary>
        /// Compares every combo item with the current text of tbAusschussgrund, selects the first
        /// match on the combo as a side effect, and returns its index.
        /// </summary>
        private int searchIndexcbAusschussgrund(string AGID)
        {
            int i = 0;

            foreach (object o in cbAusschussgrund.Items)
            {
                if (o.ToString() == tbAusschussgrund.Text)
                {
                    this.cbAusschussgrund.SelectedIndex = i;
                    break;
                }
                i++;
            }
            // Reaching Count means the loop never broke. For example, three items without a match
            // leave i at 3, which becomes -1; an empty combo also returns -1.
            if (i == cbAusschussgrund.Items.Count)
            {
                i = -1;
            }
            return i;
        }

        /// <summary>
        /// With searchRespectToComboBox true, the passed code is matched against the items; with
        /// false, the text box is used, just as in the one-argument overload. In both cases the
        /// match is also selected on the combo.
        /// </summary>
        private int searchIndexcbAusschussgrund(string AGID, bool searchRespectToComboBox)
        {
            int i = 0;

            if (searchRespectToComboBox)
            {
                foreach (object o in cbAusschussgrund.Items)
                {
                    if (AGID == o.ToString())
                    {
                        this.cbAusschussgrund.SelectedIndex = i;
                        break;
                    }
                    i++;
                }
                if (i == cbAusschussgrund.Items.Count)
                {
                    i = -1;
                }
            }
            else
            {
                foreach (object o in cbAusschussgrund.Items)
                {
                    if (o.ToString() == tbAusschussgrund.Text)
                    {
                        this.cbAusschussgrund.SelectedIndex = i;
                        break;
                    }
                    i++;
                }
                if (i == cbAusschussgrund.Items.Count)
                {
                    i = -1;
                }
            }
            return i;
        }

        /// <summary>
        /// Resolves a reason code to its ID and stores it on ucAktAusschuss. An empty code changes
        /// nothing, and "*" maps to 0 without a query.
        /// </summary>
        private void getAGIDfromDataBase(WindowsControlLibrary.Benutzerverwaltung.User u, string aCode)
        {
            if (string.Equals(aCode, "")) return;


            if (string.Equals(aCode, "*"))
            {
                ucAktAusschuss.AusschussgrundID = 0;
                return;
            }


            dbConn = u.Datenbankverbindung;

            // Backslashes and double quotes are doubled before the code is placed inside the
            // double-quoted SQL literal; for example, A"1 is sent as A""1.
            IList curVal = dbConn.getSingleRow("SELECT AusschussgrundID FROM ausschussgrund WHERE aCode=\"" + (aCode ?? "").Replace("\\", "\\\\").Replace("\"", "\"\"") + "\"");

            this.cbAusschussgrund.SelectedItem = Convert.ToInt32(curVal[0]);

            this.ucAktAusschuss.AusschussgrundID = Convert.ToInt32(curVal[0]);
        }

        /// <summary>
        /// Works like getAGIDfromDataBase but returns the ID instead of storing it: "*" gives 0
        /// without a query, and a code with no matching row also gives 0.
        /// </summary>
        private int AGIDfromDataBase(WindowsControlLibrary.Benutzerverwaltung.User u, string aCode)
        {
            if (string.Equals(aCode, "*")) return 0;

            dbConn = u.Datenbankverbindung;
            IList curVal = dbConn.getSingleRow("SELECT AusschussgrundID FROM ausschussgrund WHERE aCode=\"" + (aCode ?? "").Replace("\\", "\\\\").Replace("\"", "\"\"") + "\"");
            if (curVal == null) return 0;

            return Convert.ToInt32(curVal[0]);
        }

        /// <summary>
        /// Reverse lookup from ID to code. ID 0 or a missing user yields "*", the same placeholder
        /// the combo uses for no reason.
        /// </summary>
        private string AGaCodefromDataBase(WindowsControlLibrary.Benutzerverwaltung.User u, int AGID)
        {
            if (AGID == 0 || u == null) return "*";

            dbConn = u.Datenbankverbindung;
            return (dbConn.getSingleRow("SELECT aCode FROM ausschussgrund WHERE AusschussgrundID=" + AGID.ToString())[0]).ToString();
        }

        private void cbAusschussgrund_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Programmatic changes made while the mask is being filled, and a cleared selection,
            // are ignored here.
            if (skipEventHandlers || cbAusschussgrund.SelectedItem == null) return;
            string aCode = cbAusschussgrund.SelectedItem.ToString();
            getAGIDfromDataBase(User.Current, aCode);

            // Without a current entry, only the ID on ucAktAusschuss changes. With one, the list
            // row is refreshed and the cached position is marked modified so that the copy records
            // the new reason.
            if (aktHistory != null)
            {
                CachedFAP lwFap = kopieDerHistorie.GetLwFap(aktHistory.FapID);

                //Eintrag im Meldungsliste aktualisieren
                WertInListViewAktualisieren();
                lwFap.SetModified();
            }
        }

        /// <summary>
        /// Löst entsprechenden Event aus, wenn zwischen den Ausschusseingabefeldern gewechselt wird
        /// </summary>
        private void ucAktAusschuss_tbWertleave()
        {
            ucAktAusschuss_Leave(null, null);
        }

        /// <summary>
        /// Shows the position-level quantities of aktCachedFap. The good, stored and to-store
        /// fields are cleared first, so without a position they stay empty and the extra, scrap and
        /// rework fields remain as FahEintragInMaske locked them.
        /// </summary>
        private void FapEintragInMaske()
        {
            ucGutmengeFAP.WertEinheit = null;
            this.ucEingelagert.WertEinheit = null;
            this.ucEinzulagern.WertEinheit = null;
            if (aktCachedFap == null)
                return;

            ucMehrmenge.Protected = false;
            ucAusschuss.Protected = false;
            ucNacharbeit.Protected = false;

            ucMehrmenge.TabStop = true;
            ucAusschuss.TabStop = true;
            ucNacharbeit.TabStop = true;
            EinzulagerndeMengenAnzeigen();

            //Fap-Gut-Menge aktualieren
            if (aktCachedFap.IstFremdfertigung)
                ucGutmengeFAP.WertEinheit = aktCachedFap.IstMenge + aktCachedFap.Mehrarbeit;
            else
                ucGutmengeFAP.WertEinheit = aktCachedFap.IstUndMehrMenge;

            // Outsourced positions show Ist and extra quantity as stored, keep Ist read-only and
            // allow any negative value. Own production unlocks Ist with a minimum of 0 and splits
            // the total at the target quantity.
            if (aktCachedFap.IstFremdfertigung)
            {
                buSollIst.Enabled = false;
                buVergleich.Enabled = true;

                ucIstmenge.WertEinheit = aktCachedFap.IstMenge;
                ucMehrmenge.WertEinheit = aktCachedFap.Mehrarbeit;

                ucIstmenge.Protected = true;
                ucIstmenge.TabStop = false;

                ucIstmenge.MinValue = decimal.MinValue;
            }
            else
            {
                buSollIst.Enabled = true;
                buVergleich.Enabled = true;

                ucIstmenge.Protected = false;
                ucIstmenge.TabStop = true;
                ucIstmenge.MinValue = 0.0m;

                // Split example: with a target of 100 and an Ist-plus-extra of 120, Ist shows 100
                // and extra 20; with a total of 80, Ist shows 80 and extra 0 in the target's unit.
                if (aktCachedFap.IstUndMehrMenge > aktCachedFap.SollMenge)
                {
                    ucIstmenge.WertEinheit = new WertEinheit(aktCachedFap.SollMenge);
                    ucMehrmenge.WertEinheit = aktCachedFap.IstUndMehrMenge - aktCachedFap.SollMenge;
                }
                else
                {
                    ucIstmenge.WertEinheit = aktCachedFap.IstUndMehrMenge;
                    ucMehrmenge.WertEinheit = new WertEinheit(0m, aktCachedFap.SollMenge.AktEinheit);
                }
            }

            // The hint and the correction button appear only when the cached position reports that
            // its BDE history does not add up.
            WiderspruchAnzeigen(!aktCachedFap.BDEHistoryStimmt);

            ucAusschuss.WertEinheit = aktCachedFap.Ausschuss;
            // The reason ID comes from aktHistory, so this line requires aktHistory to be set
            // whenever aktCachedFap is.
            ucAusschuss.AusschussgrundID = aktHistory.AusschussgrundID;
            ucNacharbeit.WertEinheit = aktCachedFap.Nacharbeit;
        }

        /// <summary>
        /// Shows either the contradiction label with the correction button, or the two comment
        /// labels; never both groups at once.
        /// </summary>
        private void WiderspruchAnzeigen(bool widerspruch)
        {
            laWiderspruch.Visible = widerspruch;
            buKorrektur.Visible = widerspruch;
            buKorrektur.Enabled = widerspruch;
            laKommentar1.Visible = !widerspruch;
            laKommentar2.Visible = !widerspruch;
        }


        /// <summary>
        /// Reloads the mask and keeps the four filter selections. Each selection is captured before
        /// MaskenLaden(true) rebuilds the lists and is then found again by ID or text. Index 0 is
        /// used when nothing was selected or the value is gone.
        /// </summary>
        private void ListViewUndKomboboxAktualisieren(int index)
        {
            // Index 0 of each filter combo means no filter, so only indexes above 0 count as a
            // selection.
            ArbeitsgangStatus auswahlStatus = (cobArt.SelectedIndex > 0) ? (ArbeitsgangStatus)cobArt.SelectedItem : null;
            string auswahlMaschine = (cobMaschine.SelectedIndex > 0) ? (string)cobMaschine.SelectedItem : "";
            string auswahlBearbeiter = (cobBearbeiter.SelectedIndex > 0) ? (string)cobBearbeiter.SelectedItem : "";
            int auswahlFapPos = (cobArbeitsgang.SelectedIndex > 0) ? ((FertigungsauftragPosition)cobArbeitsgang.SelectedItem).ID : 0;

            // isLoading stays true while the lists are rebuilt and reselected. It is cleared
            // before the list row is selected and the mask is refilled.
            isLoading = true;
            MaskenLaden(true);

            if (auswahlStatus == null)
            {
                cobArt.SelectedIndex = 0;
            }
            else
            {
                bool auswahlGefunden = false;
                // The search starts at 1 to skip the no-filter item. Statuses and positions are
                // compared by ID, and machines and workers by text.
                for (int i = 1; i < cobArt.Items.Count; i++)
                {
                    if(((PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus)cobArt.Items[i]).ID == auswahlStatus.ID)
                    {
                        cobArt.SelectedIndex = i;
                        auswahlGefunden = true;
                        break;
                    }
                }
                if (!auswahlGefunden)
                {
                    cobArt.SelectedIndex = 0;
                }
            }


            #region auswahlFapPos

            if (auswahlFapPos == 0)
            {
                cobArbeitsgang.SelectedIndex = 0;
            }
            else
            {
                bool auswahlGefunden = false;
                for (int i = 1; i < cobArbeitsgang.Items.Count; i++)
                {
                    if (((FertigungsauftragPosition)cobArbeitsgang.Items[i]).ID == auswahlFapPos)
                    {
                        cobArbeitsgang.SelectedIndex = i;
                        auswahlGefunden = true;
                        break;
                    }
                }
                if (!auswahlGefunden)
                {
                    cobArbeitsgang.SelectedIndex = 0;
                }
            }

            #endregion
            if (auswahlMaschine == "")
            {
                cobMaschine.SelectedIndex = 0;
            }
            else
            {
                bool auswahlGefunden = false;
                for (int i = 1; i < cobMaschine.Items.Count; i++)
                {
                    if (((string)cobMaschine.Items[i]) == auswahlMaschine)
                    {
                        cobMaschine.SelectedIndex = i;
                        auswahlGefunden = true;
                        break;
                    }
                }
                if (!auswahlGefunden)
                {
                    cobMaschine.SelectedIndex = 0;
                }
            }
            if (auswahlBearbeiter == "")
            {
                cobBearbeiter.SelectedIndex = 0;
            }
            else
            {
                bool auswahlGefunden = false;
                for (int i = 1; i < cobBearbeiter.Items.Count; i++)
                {
                    if (((string)cobBearbeiter.Items[i]) == auswahlBearbeiter)
                    {
                        cobBearbeiter.SelectedIndex = i;
                        auswahlGefunden = true;
                        break;
                    }
                }
                if (!auswahlGefunden)
                {
                    cobBearbeiter.SelectedIndex = 0;
                }
            }


            isLoading = false;

            // Clamps the requested row to the last one. For example, index 5 with 3 rows selects
            // row 2; an empty list gives -1, so no row is selected.
            if (index >= lvMeldungen.Items.Count)
                index = lvMeldungen.Items.Count - 1;
            if (index > -1)
            {
                lvMeldungen.Items[index].Selected = true;
                lvMeldungen.Items[index].Focused = true;
            }

            // The mask is refilled last, after the filters and the row selection have been
            // restored.
            FahEintragInMaske();           
        }

        /// <summary>
        /// Stored and to-store quantities are shown only for the order's last position, and only
        /// when its base article is stock-managed. The to-store value is that position's
        /// Ist-plus-extra minus the stored amount; for example, 120 minus 100 gives 20, and a
        /// negative result is shown in red.
        /// </summary>
        private void EinzulagerndeMengenAnzeigen()
        {
            if (kopieDerHistorie == null || aktCachedFap == null)
                return;

            if (kopieDerHistorie.LetztePosition.ID == aktCachedFap.ID && kopieDerHistorie.Fertigungsauftrag.Technologie.BasisArtikel.Bestandführung)
            {
                ucEingelagert.WertEinheit = kopieDerHistorie.Eingelagert;
                ucEinzulagern.WertEinheit = new WertEinheit(kopieDerHistorie.LetztePosition.IstUndMehrMenge - kopieDerHistorie.Eingelagert);
                if (ucEinzulagern.WertEinheit.Wert < 0)
                    ucEinzulagern.TbWertForeColor = Color.Red;
                else
                    ucEinzulagern.TbWertForeColor = System.Drawing.SystemColors.ControlText;


                EinlagernControlAnzeigen(true);
            }
            else
            {
                ucEingelagert.WertEinheit = null;
                ucEinzulagern.WertEinheit = null;

                EinlagernControlAnzeigen(false);
            }
        }

        /// <summary>
        /// Zeigt die Steuerelement für die einzulagernden Menge an, falls die Bestandsführung aktiviert ist.
        /// </summary>
        /// <param name="anzeigen">Übergib <see langword="true"/>, um die Steuerelement anzuzeigen, ansonsten <see langword="false"/></param>
        private void EinlagernControlAnzeigen(bool anzeigen)
        {
            ucEingelagert.Visible = anzeigen;
            ucEinzulagern.Visible = anzeigen;
            laEingelagert.Visible = anzeigen;
            laEinzulagern.Visible = anzeigen;
        }
        #endregion
    }
}
