/*
 * Handles tax keys on the document edit form. It picks the document's language ID, loads the three
 * header tax-key pickers and the withholding-tax tab, and applies a key chosen in a picker to all
 * positions. It also checks that every position's key is present in the header.
 * Steuerschlüsselaktualisieren writes the chosen key into beleg.Steuerschlüssel, updates and saves
 * the positions that are not booked, saves the document and then posts a reload message to the
 * form's own window. If the user declines, or there is no key, it falls back to
 * SteuerschlüsselPrüfen, which may put a position's key back into the picker.
 */
#region using

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using WaWi.Belege.Interfaces;
using WaWi.Belege.Base;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using FiBuModul;
using FiBuModul.Steuerschlüssel;
using FiBuModul.FiBuEinrichtung;
using Stammdaten.Länder;

using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Interop;
using WindowsControlLibrary.Benutzerverwaltung;

#endregion

namespace WaWi.Belege.BaseGUI
{
    public partial class BelegEditFormularBase : ZephirBaseForm2, IBelegFormular
    {
        /// <summary>
        /// Language priority: the contact person's language, then the language of the country in
        /// the business partner's address, then the client's (Mandant) language as a last resort.
        /// </summary>
        private int SprachIDHolen()
        {
            // bei Ansprechpartner krieg ich die ID
            // sonst hole ich mir von Geschäftspartner Anschrift Länder
            // bei Lieferschein, Einkauf und Verkauf habe ich keinen AP, hier verwende ich den GP
            int id = 0;
            // A contact person whose SprachID is invalid makes the whole condition false, so the
            // business partner branch still gets its turn.
            if ((beleg.Ansprechpartner != null) && (beleg.Ansprechpartner.SprachID.IsValidID()))
                id = beleg.Ansprechpartner.SprachID;
            else if (beleg.Geschäftspartner != null)
                id = new Land(beleg.Geschäftspartner.Anschrift.LandID).SpracheID;
            // wenn die ID noch immer falsch ist, kommt die Sprache des Mandanten
            if (!id.IsValidID())
                id = User.Current.Mandant.SprachID;
            // If there is neither a contact nor a partner, id keeps its start value 0 until the
            // validity check above decides whether the Mandant language replaces it.
            return id;
        }
        /// <summary>
        /// Runs only when the picker holds a key. The user confirms in a question box that shows
        /// the new tax rate. Any other case leads to SteuerschlüsselPrüfen instead.
        /// </summary>
        private void Steuerschlüsselaktualisieren(SteuerschlüsselPicker SP)
        {
            if (SP != null && SP.Steuerschlüssel != null)
            {
                // s names the account that may be cleared: cost account for purchase documents,
                // revenue account otherwise. It fills the {0} placeholder of the question.
                string s = beleg.BelegTyp.IsEinkaufbeleg() ?
                    Sprachtools.Translate("Kostenkonto"):
                    Sprachtools.Translate("Erlöskonto");

                if (MessageBox.Show(this, SP.Steuerschlüssel.Steuersatz.ToString() + " / " +
                    Sprachtools.Translate("Soll der neue Steuerschlüssel auf alle Positionen übernommen werden?\r\nACHTUNG: Das ggf. eingetragene {0} wird bei abweichendem Steuerschlüssel gelöscht und bereits vorhandene Vorgänger-/Folgebelege können inkonsistent werden!", s), Sprachtools.Translate("Steuerschlüsseländerung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                    DialogResult.Yes)
                {
                    // The picker's Tag must be a boxed int holding a 1-based slot number, so Tag 1
                    // writes header slot 0. Any other Tag type makes the cast throw.
                    int Index = (int)SP.Tag;
                    beleg.Steuerschlüssel[Index - 1] = SP.Steuerschlüssel;

                    // The new rate is compared below with the rate of each position's assigned
                    // account.
                    decimal Steuersatz = 0;
                    if (SP.Steuerschlüssel != null) Steuersatz = SP.Steuerschlüssel.Steuersatz;

                    // hasChanged becomes true as soon as any position is booked. It only triggers
                    // the warning after the loop and does not affect saving.
                    bool hasChanged = false;
                    foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                    {
                        // Booked positions, checked through their order position ID, are never
                        // changed, even if their key differs.
                        bool verbucht = CheckPos4Verbucht(pos.BestellungsPositionID, beleg);
                        if (verbucht)
                            hasChanged = true;
                        // Positions that already carry the chosen key are skipped and not saved
                        // again.
                        if (pos.Steuerschlüssel != SP.Steuerschlüssel && !verbucht)
                        {
                            // The account is cleared only when its own key has a different rate.
                            // For example, an account key at 19 with a new key at 7 clears the
                            // account, while an account key at 7 keeps it.
                            if (pos.FiBuKonto != null && pos.FiBuKonto.Steuerschlüssel != null && pos.FiBuKonto.Steuerschlüssel.Steuersatz != Steuersatz)
                                pos.FiBuKonto = null;
                            pos.Steuerschlüssel = SP.Steuerschlüssel;
                            // Each position is saved on its own. The document is saved once after
                            // the loop.
                            pos.Save();

                            // && binds tighter than ||. The condition is true either for a
                            // consignment position on a document type that updates consignment
                            // chains, or for a non-consignment position on a type that updates
                            // non-consignment chains. Purchase and sales are checked separately.
                            if (((pos.EinkaufKonsignation && pos.Beleg.BelegTyp.IsEinkaufbeleg()) ||
                                (pos.VerkaufKonsignation && pos.Beleg.BelegTyp.IsVerkaufbeleg())) &&
                                pos.Beleg.BelegTyp.IsAktualisierungsbelegKonsignation() ||
                                ((!pos.EinkaufKonsignation && pos.Beleg.BelegTyp.IsEinkaufbeleg()) ||
                                (!pos.VerkaufKonsignation && pos.Beleg.BelegTyp.IsVerkaufbeleg())) &&
                                pos.Beleg.BelegTyp.IsAktualisierungsbelegNichtKonsignation())
                            {
                                // Passes the new VAT setting of this position along its document
                                // chain.
                                Belegüberführung.MehrwertSteuerBelegkettenübernahme(pos);
                            }
                        }
                    }
                    // The sentence ending depends on the type: " wurde." for purchase documents,
                    // while other types also mention closed or printed.
                    if (hasChanged)
                        MessageBox.Show(this, Sprachtools.Translate("Bei mindestens einer Position konnte der Steuerschlüssel nicht übernommen werden, weil Sie bereits verbucht{0}", beleg.BelegTyp.IsEinkaufbeleg() ? " wurde." : ", abgeschlosen oder gedruckt wurde."), Sprachtools.Translate("Gebuchte Positionen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // The document is saved after all positions, so the header key changed above
                    // is stored as well.
                    beleg.Save();

                    FireEvents(null);
                    // PostMessage only queues the message for the form's own window, so handling
                    // StSchlMaskeLadenID happens after this method has returned.
                    WindowsFunction.PostMessage(Handle, (uint)PostMsgID, PostMsgID, StSchlMaskeLadenID);
                }
                else
                    SteuerschlüsselPrüfen(SP);
            }
            else
                SteuerschlüsselPrüfen(SP);
        }

        /// <summary>
        /// The steuerschlüsselMaskenladen flag is true only while the three pickers are being
        /// assigned.
        /// </summary>
        private void SteuerschlüsselMaskenladen()
        {
            steuerschlüsselMaskenladen = true;
            bool[] contains = new bool[3];

            foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
            {
                if (pos.Steuerschlüssel.Vergleich(beleg.Steuerschlüssel[0]))
                    contains[0] = true;
                else if (pos.Steuerschlüssel.Vergleich(beleg.Steuerschlüssel[1]))
                    contains[1] = true;
                else if (pos.Steuerschlüssel.Vergleich(beleg.Steuerschlüssel[2]))
                    contains[2] = true;
            }
            // Picker n shows header slot n-1, the same slot that Index - 1 writes when a key is
            // applied.
            ucSteuerSchlüssel1.Steuerschlüssel = beleg.Steuerschlüssel[0];
            ucSteuerSchlüssel2.Steuerschlüssel = beleg.Steuerschlüssel[1];
            ucSteuerSchlüssel3.Steuerschlüssel = beleg.Steuerschlüssel[2];
            steuerschlüsselMaskenladen = false;

            // The withholding-tax lists and totals are filled only when the FiBu parameters allow
            // withholding tax.
            if (fibuParam.Quellensteuermöglich)
            {
                // Quellensteuer-Listview
                lvQuellensteuer.Items.Clear();
                // Each row gets one empty string per column, so subitems can be addressed by the
                // column header's Index.
                ListViewItem lviQSTG = new ListViewItem(new string[lvQuellensteuer.Columns.Count]);
                lviQSTG.SubItems[chQStArt.Index].Text = SchlüsselArt.QuellensteuerGewinn.Bezeichnung;
                // The format "n" + NksPreise uses the document's price decimals. For example,
                // NksPreise 2 gives "n2" and shows 1234.5 as 1,234.50 in culture-dependent form.
                lviQSTG.SubItems[chQStBetrag.Index].Text = beleg.QStGewinnBetrag.ToString("n" + beleg.NksPreise);
                lvQuellensteuer.Items.Add(lviQSTG);
                ListViewItem lviQSTMWST = new ListViewItem(new string[lvQuellensteuer.Columns.Count]);
                lviQSTMWST.SubItems[chQStArt.Index].Text = SchlüsselArt.QuellensteuerMwSt.Bezeichnung;
                lviQSTMWST.SubItems[chQStBetrag.Index].Text = beleg.QStMwStBetrag.ToString("n" + beleg.NksPreise);
                lvQuellensteuer.Items.Add(lviQSTMWST);
                ListViewItem lviQSTGW = new ListViewItem(new string[lvQuellensteuer.Columns.Count]);
                lviQSTGW.SubItems[chQStArt.Index].Text = SchlüsselArt.QuellensteuerGwSt.Bezeichnung;
                lviQSTGW.SubItems[chQStBetrag.Index].Text = beleg.QStGwStBetrag.ToString("n" + beleg.NksPreise);
                lvQuellensteuer.Items.Add(lviQSTGW);

                tbQStGesamtbetrag.Value = beleg.QStGesamtBetrag;
                // The payment field shows the discount base amount of the document.
                tbQStZahlbetrag.Value = beleg.BasisBetragSkonto;

                // The exemption list is cleared on every load and refilled only when there is a
                // business partner.
                lvQStbefreiung.Items.Clear();
                if (beleg.Geschäftspartner != null)
                {
                    List<ListViewItem> Items = new List<ListViewItem>();
                    // On purchase documents the partner is the supplier and the client is the
                    // customer. On other documents the roles are reversed, so the labels swap
                    // sources.
                    if (beleg.BelegTyp.IsEinkaufbeleg())
                    {
                        gbLieferant.Text = Sprachtools.Translate("Lieferant");
                        lSteuerregelungL.Text = Sprachtools.Translate("Steuerregelung: ") + beleg.Geschäftspartner.Steuerregelung.Bezeichnung;
                        lSteuerzahlerTypL.Text = Sprachtools.Translate("Steuerzahlertyp: ") + beleg.Geschäftspartner.SteuerzahlerTyp.Bezeichnung;

                        gbKunde.Text = Sprachtools.Translate("Kunde: Mandant");
                        lSteuerregelungK.Text = Sprachtools.Translate("Steuerregelung: ") + user.Mandant.Steuerregelung.Bezeichnung;
                        lSteuerzahlerTypK.Text = Sprachtools.Translate("Steuerzahlertyp: ") + user.Mandant.SteuerzahlerTyp.Bezeichnung;

                        // Makes one row for each key type in the range NullSchlüssel.ID to
                        // Quellensteuerindex. Only the three withholding types get a yes or no
                        // from the partner's exemption flags, and other types leave that column
                        // empty.
                        foreach (SchlüsselArt art in SchlüsselArt.GetValues(SchlüsselArt.NullSchlüssel.ID, SchlüsselArt.Quellensteuerindex))
                        {
                            ListViewItem lvi = new ListViewItem(new string[lvQStbefreiung.Columns.Count]);
                            lvi.SubItems[chQStArtBefreiung.Index].Text = art.Bezeichnung;
                            if (art.ID == SchlüsselArt.QuellensteuerGewinn.ID)
                            {
                                lvi.SubItems[chQStBefreit.Index].Text = (beleg.Geschäftspartner.QStGewinnBefreit ? Sprachtools.S_Ja : Sprachtools.S_Nein);
                            }
                            else if (art.ID == SchlüsselArt.QuellensteuerMwSt.ID)
                            {
                                lvi.SubItems[chQStBefreit.Index].Text = (beleg.Geschäftspartner.QStMwStBefreit ? Sprachtools.S_Ja : Sprachtools.S_Nein);
                            }
                            else if (art.ID == SchlüsselArt.QuellensteuerGwSt.ID)
                            {
                                lvi.SubItems[chQStBefreit.Index].Text = (beleg.Geschäftspartner.QStGwStBefreit ? Sprachtools.S_Ja : Sprachtools.S_Nein);
                            }
                            // The row's Tag keeps its SchlüsselArt, so a row can be mapped back to
                            // its key type.
                            lvi.Tag = art;
                            Items.Add(lvi);
                        }
                    }
                    else
                    {
                        gbLieferant.Text = Sprachtools.Translate("Lieferant: Mandant");
                        lSteuerregelungL.Text = Sprachtools.Translate("Steuerregelung: ") + user.Mandant.Steuerregelung.Bezeichnung;
                        lSteuerzahlerTypL.Text = Sprachtools.Translate("Steuerzahlertyp: ") + user.Mandant.SteuerzahlerTyp.Bezeichnung;

                        gbKunde.Text = Sprachtools.Translate("Kunde");
                        lSteuerregelungK.Text = Sprachtools.Translate("Steuerregelung: ") + beleg.Geschäftspartner.Steuerregelung.Bezeichnung;
                        lSteuerzahlerTypK.Text = Sprachtools.Translate("Steuerzahlertyp: ") + beleg.Geschäftspartner.SteuerzahlerTyp.Bezeichnung;

                        foreach (SchlüsselArt art in SchlüsselArt.GetValues(SchlüsselArt.NullSchlüssel.ID, SchlüsselArt.Quellensteuerindex))
                        {
                            ListViewItem lvi = new ListViewItem(new string[lvQStbefreiung.Columns.Count]);
                            lvi.SubItems[chQStArtBefreiung.Index].Text = art.Bezeichnung;
                            if (art.ID == SchlüsselArt.QuellensteuerGewinn.ID)
                            {
                                // Sales documents show the client's exemption flags, because the
                                // client is the supplier here.
                                lvi.SubItems[chQStBefreit.Index].Text = (user.Mandant.QStGewinnBefreit ? Sprachtools.Translate("ja") : Sprachtools.Translate("nein"));
                            }
                            else if (art.ID == SchlüsselArt.QuellensteuerMwSt.ID)
                            {
                                lvi.SubItems[chQStBefreit.Index].Text = (user.Mandant.QStMwStBefreit ? Sprachtools.Translate("ja") : Sprachtools.Translate("nein"));
                            }
                            else if (art.ID == SchlüsselArt.QuellensteuerGwSt.ID)
                            {
                                lvi.SubItems[chQStBefreit.Index].Text = (user.Mandant.QStGwStBefreit ? Sprachtools.Translate("ja") : Sprachtools.Translate("nein"));
                            }
                            lvi.Tag = art;
                            Items.Add(lvi);
                        }
                    }
                    // All rows are added in one AddRange call after the loop.
                    lvQStbefreiung.Items.AddRange(Items.ToArray());
                }
                else
                {
                    // Without a partner, the group captions and labels are reset to their bare
                    // texts, so values from an earlier load do not remain.
                    gbLieferant.Text = Sprachtools.Translate("Lieferant");
                    lSteuerregelungL.Text = Sprachtools.Translate("Steuerregelung: ");
                    lSteuerzahlerTypL.Text = Sprachtools.Translate("Steuerzahlertyp: ");
                    gbKunde.Text = Sprachtools.Translate("Kunde");
                    lSteuerregelungK.Text = Sprachtools.Translate("Steuerregelung: ");
                    lSteuerzahlerTypK.Text = Sprachtools.Translate("Steuerzahlertyp: ");
                }
            }
        }

        /// <summary>
        /// Collects the header keys, keyed by each picker's StSchlID. The ContainsKey checks stop
        /// Add from throwing when two pickers hold the same key.
        /// </summary>
        private void SteuerschlüsselPrüfen(SteuerschlüsselPicker SP)
        {
            Dictionary<int, FiBuModul.Steuerschlüssel.Steuerschlüssel> dict = new Dictionary<int, FiBuModul.Steuerschlüssel.Steuerschlüssel>();

            // Dictionary mit allen IDs füllen die im Kopf belegt sind
            if (ucSteuerSchlüssel1.Steuerschlüssel != null && !dict.ContainsKey(ucSteuerSchlüssel1.StSchlID))
                dict.Add(ucSteuerSchlüssel1.StSchlID, ucSteuerSchlüssel1.Steuerschlüssel);
            if (ucSteuerSchlüssel2.Steuerschlüssel != null && !dict.ContainsKey(ucSteuerSchlüssel2.StSchlID))
                dict.Add(ucSteuerSchlüssel2.StSchlID, ucSteuerSchlüssel2.Steuerschlüssel);
            if (ucSteuerSchlüssel3.Steuerschlüssel != null && !dict.ContainsKey(ucSteuerSchlüssel3.StSchlID))
                dict.Add(ucSteuerSchlüssel3.StSchlID, ucSteuerSchlüssel3.Steuerschlüssel);
            // Fehlt der Steuerschlüssel einer Position im Kopf, wird er im Picker gesetzt
            if (SP != null)
            {
                // Positions are compared by their key's ID against the picker IDs collected above.
                // Positions without a key are ignored.
                foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                {
                    if (pos.Steuerschlüssel != null && !dict.ContainsKey(pos.Steuerschlüssel.ID))
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Bei Position {0} fehlt der Steuerschlüssel {1} im Belegkopf. Er wird neu gesetzt.",
                            pos.BelegPositionsNummer, pos.Steuerschlüssel.ToString() + " " + pos.Steuerschlüssel.Bezeichnung), Sprachtools.Translate("Fehlerhafte Position"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Returns after the first missing key, so each call reports at most one
                        // position and changes only the picker, not beleg.
                        SP.Steuerschlüssel = pos.Steuerschlüssel;
                        return;
                    }
                }
            }
        }
    }
}
