/*
 * The dialog edits a single document position and keeps the `pos` object, the surrounding `beleg`
 * and `belegTyp`, and the dialog controls in step. It warns with a blinking icon when the gross
 * margin is negative and locks or unlocks the storage pickers from the article and document type.
 * On save it checks print suppression, the tax key and the quantity, then copies every control
 * value into `pos`, sets the storage targets and may end with a delivery capability check. Two
 * helpers turn the position's net purchase unit price into supplier tier price records, either
 * updating an existing one or creating a new one, and save them. Control validation walks the
 * whole control tree recursively.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Rabatte;
using WaWi.Belege.Verkauf;
using WaWi.Belege.Allgemein;
using FiBuModul.Steuerschlüssel;
using FiBuModul;
using FiBuModul.Base;
using System.Runtime.Serialization.Formatters.Binary;
using WindowsControlLibrary.Belege;
using static WindowsControlLibrary.Base.BasePicker;
using System.Drawing.Drawing2D;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.BaseGUI
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
    public partial class BaseAuswahlDialog : ZephirBaseDialog
    {
        /// <summary>
        /// Computes the gross margin per price unit: total price divided by quantity, times
        /// MengeProPreis, less the document discount, plus the energy surcharge, minus the cost
        /// price raised by the facility's profit and risk surcharge. For example, a total of 100, a
        /// quantity of 10, MengeProPreis 1, a 10 % document discount, no energy surcharge, a cost
        /// price of 9.5 and no facility surcharge give 10 × 0.9 − 9.5 = −0.5, so the warning icon
        /// is shown.
        /// </summary>
        protected void TestAufNegativenRohertrag()
        {
            // Purchase documents are never checked, and leaving on a zero quantity also keeps the
            // divisions below from dividing by zero.
            if (BelegTypen.IsEinkaufbeleg(belegTyp) || tbMenge.Value == 0)
            {
                return;
            }

            // A null result from the query counts as a surcharge of zero.
            object r0 = User.Current.Datenbankverbindung.getScalar("SELECT fpGewinnUndRisikoZuschlag FROM lagereinrichtung WHERE LagerEinrichtungID=" + lagerEinrichtungID.ToString());
            decimal gewinnundrisikozuschlag = r0 == null ? 0 : Convert.ToDecimal(r0);

            // For negative quantities the cost term is added rather than subtracted.
            if (tbMenge.Value > 0)
            {
                rohertrag = tbGesamtpreis.Value / tbMenge.Value * pos.MengeProPreis * (1 - beleg.BelegRabatt / 100) * (1 + beleg.EnergiekostenZuschlag / 100) - tbSelbstkostenPreis.Value * (1 + gewinnundrisikozuschlag / 100);
            }
            else
            {
                rohertrag = tbGesamtpreis.Value / tbMenge.Value * pos.MengeProPreis * (1 - beleg.BelegRabatt / 100) * (1 + beleg.EnergiekostenZuschlag / 100) + tbSelbstkostenPreis.Value * (1 + gewinnundrisikozuschlag / 100);
            }

            // Representative flat-fee positions that have an article never show the warning,
            // whatever their margin.
            if (
                (pos.Artikel != null && pos.PositionsTyp == PositionsTyp.Vertreterpauschale) ||
                (rohertrag >= 0)
            )
            {
                pbNegRohertragIcon.Visible = false;
                return;
            }

            // A new blink sequence starts only while the timer is idle, so calls made during
            // blinking attach no extra Tick handlers.
            if (blinkTimer.Enabled == false)
            {
                // Tracing the ticks: currentAmount goes 0, 1, 2, 3, and at 4 the timer stops, but
                // that tick still toggles. The icon, made visible here, is toggled five times at
                // 600 ms intervals and ends hidden.
                int blinkAmount = 3;
                int currentAmount = 0;
                pbNegRohertragIcon.Visible = true;

                // The tooltip figure does not use `rohertrag`. It is parsed from the unit price
                // and cost price texts, with no discounts or surcharges, and decimal.Parse throws
                // if either text is not a number in the current culture.
                decimal min = decimal.Parse(tbEinzelpreis.Text) - decimal.Parse(tbSelbstkostenPreis.Text);
                toolTip.SetToolTip(pbNegRohertragIcon, "Mindestrohertrag wird nicht erreicht. Aktueller Rohertrag: {0}".Translate(min));

                blinkTimer.Interval = 600;
                // The variable is declared before the lambda is assigned so the lambda can refer
                // to itself when it unsubscribes.
                EventHandler blinkTick = null;
                blinkTick = (s, e) =>
                {
                    if (currentAmount > blinkAmount)
                    {
                        blinkTimer.Stop();
                        // The handler is detached after its last run, so a later call starts
                        // again with a single Tick handler on the same blinkTimer field.
                        blinkTimer.Tick -= blinkTick;
                    }

                    pbNegRohertragIcon.Visible = !pbNegRohertragIcon.Visible;

                    currentAmount++;
                };
                blinkTimer.Tick += blinkTick;

                blinkTimer.Start();
            }
        }

        /// <summary>
        /// Runs only for open documents in edit mode. `bestandVorhanden` true means the pickers are
        /// locked. It becomes false only for stock-managed articles on a non-follow-up position or
        /// on a return or take-back order. It becomes true again when a quantity has already been
        /// called off, unless the document is a sales offer or a purchase offer.
        /// </summary>
        protected void UpdateLagerPicker(Artikel Artikel)
        {
            if (beleg.Abgeschlossen == false && beleg.Editiermodus)
            {
                bool bestandVorhanden = true;
                // Wird der Artikel geändert ist immer für den Artikel ein Lagerbereich auszuwählen.
                if (Artikel != null && Artikel.BasisArtikel.Bestandführung)
                {
                    if (!(pos is FolgeArtikelPosition) || BelegTypen.IstRückgabeauftrag(belegTyp) || BelegTypen.IstRücknahmeauftrag(belegTyp))
                    {
                        bestandVorhanden = false;
                        // Besteht bereits ein Lieferschein bzw. eine Rechnung wird der Lagerbereichspicker gesperrt.
                        if (pos.AbgerufeneMenge != 0 && belegTyp != BelegTyp.Verkauf_Angebot)
                        {
                            bestandVorhanden = belegTyp != BelegTyp.Einkauf_Angebot;
                        }

                    }

                }

                // Editing stock is further ruled out on main documents.
                bool bestandBearbeiten = bestandVorhanden && !BelegTypen.IsHauptbeleg(belegTyp);
                // `falscherBeleg` holds when neither consignment flag is set and the position is
                // not a return or take-back with an article.
                bool falscherBeleg = ((!pos.EinkaufKonsignation) && (!pos.VerkaufKonsignation));
                falscherBeleg = falscherBeleg && ((Artikel != null && (BelegTypen.IstRücknahmeauftrag(belegTyp) || BelegTypen.IstRückgabeauftrag(belegTyp))) == false);

                // `Artikel` is dereferenced only when `bestandVorhanden` is false. That happens
                // only inside the non-null branch above, and the `||` skips the rest otherwise.
                // The `&` is non-short-circuit, so both operands are always evaluated.
                ucLagerPicker.Protected = (bestandVorhanden || ((bestandBearbeiten || Artikel.BasisArtikel.MLFührung == false || pos.PositionsTyp == PositionsTyp.Dienstleistung) & falscherBeleg));
                // Same rule as for the area picker, but driven by storage-place management instead
                // of multi-storage management.
                cobLagerplatz.Protected = (bestandVorhanden || ((bestandBearbeiten || Artikel.BasisArtikel.LagerplatzFührung == false || pos.PositionsTyp == PositionsTyp.Dienstleistung) & falscherBeleg));
            }
        }

        /// <summary>
        /// Shows the entered quantity converted back by the unit conversion factor, rounded to the
        /// facility's quantity decimals, together with the price per converted unit. For example, a
        /// quantity of 24 with a factor of 12 shows 2 units, and a unit price of 1.50 shows a unit
        /// price of 18.00. The unit name comes from the supplier article if there is one, otherwise
        /// from the base article's purchase unit.
        /// </summary>
        protected void StatusTextVerkaufseinheitAusgewählt()
        {
            decimal menge = 0;
            menge = FMath.Round(tbMenge.Value / pos.EinheitUmrechnungsFaktorZurBerechnung, einrichtung.MengenangabenNKS);

            // When the price refers to more than one unit, the text adds how many units the price
            // covers.
            if (pos.MengeProPreis != 1)
            {
                StatusText = string.Format("=> {0} {1} (EzP: {2} {3} / {4} {5})".Translate(menge.ToString("#,##0.####"), (pos.Lieferantenartikel == null ? pos.BasisArtikel.EkEinheit : pos.Lieferantenartikel.WaWiEinheit).Bezeichnung, FMath.Round((tbEinzelpreis.Value * pos.MengeProPreis * pos.EinheitUmrechnungsFaktorZurBerechnung), beleg.NksPreise), laWährung.Text, pos.MengeProPreis.ToString("n2"), (pos.Lieferantenartikel == null ? pos.BasisArtikel.EkEinheit : pos.Lieferantenartikel.WaWiEinheit).Bezeichnung));
            }
            else
            {
                StatusText = string.Format("=> {0} {1} (EzP: {2} {3})".Translate(menge.ToString("#,##0.####"), (pos.Lieferantenartikel == null ? pos.BasisArtikel.EkEinheit : pos.Lieferantenartikel.WaWiEinheit).Bezeichnung, FMath.Round((tbEinzelpreis.Value * pos.EinheitUmrechnungsFaktorZurBerechnung), beleg.NksPreise), laWährung.Text));
            }
        }

        /// <summary>
        /// Returns false as soon as a check fails and returns true without touching `pos` when the
        /// document is closed. Values already copied into `pos` stay there even if a later step
        /// returns false, for example on an invalid storage place or a failed delivery check.
        /// </summary>
        private bool Speichern(bool LieferfähigkeitPrüfen)
        {
            if (!(beleg.Abgeschlossen))
            {
                // Print suppression is allowed only for zero-value positions. The flag is removed
                // and the save aborted, so the user sees the changed setting and must confirm
                // again.
                if (((ArtikelDruckAnsicht)ucArtikelDruckParameter.Flags).HasFlag(ArtikelDruckAnsicht.DruckUnterdrücken) && tbGesamtpreis.Value != 0)
                {
                    // The currency label uses the currency code, or the short name when the code
                    // is empty.
                    MessageBox.Show("Es können nur 0 {0}-Positionen im Druck unterdrückt werden. Die Druckeinstellung <Unterdrücken> wird für diese Position entfernt.".Translate(user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez));
                    ucArtikelDruckParameter.Flags &= ~(int)ArtikelDruckAnsicht.DruckUnterdrücken;
                    return false;
                }

                // Steuerschlüssel prüfen
                if (cobSteuerSchlüssel.SelectedItem == null)
                {
                    ZephirEvents.Notification("Es muss ein Steuerschlüssel ausgewählt werden.".Translate());
                    return false;
                }

                // A locked tax key only raises a warning; saving continues.
                if ((cobSteuerSchlüssel.SelectedItem as Steuerschlüssel).Sperre == true)
                {
                    ZephirEvents.Notification("Der Steuerschlüssel '{0}' ist gesperrt!".Translate((cobSteuerSchlüssel.SelectedItem as Steuerschlüssel).StSchlNr), Sprachtools.S_Achtung);
                }

                // `tbMenge_Validieren` returns true on an error, so true leads back to the
                // quantity field.
                if (tbMenge_Validieren())
                {
                    tabControl.SelectedTab = tabPageAllgemein;
                    tbMenge.Focus();
                    return false;
                }

                // Discounts not yet calculated are selected before the prices are read from the
                // controls.
                if (rabattBerechnet == false)
                {
                    SelectRabatt(false);
                }
                // Supplier articles with an ID above 1 use their order number. Otherwise the
                // picker number is used, with "*" when it is empty.
                if (pos.LieferantenartikelID > 1 && pos.Lieferantenartikel != null)
                {
                    pos.ArtikelNummer = pos.Lieferantenartikel.Bestellnummer;
                }
                else
                {
                    pos.ArtikelNummer = Picker.Nummer == "" ? "*" : Picker.Nummer;
                }
                pos.ArtikelNummer2 = tbArtikelnummer2.Text;
                if (pos.Artikel != null)
                {

                    // The language is chosen from the business partner's country and the contact's
                    // language ID and ISO code, falling back to 0 or "" when either is missing.
                    int s = Sprache.SpracheSuchen(beleg.Geschäftspartner == null ? 0 : beleg.Geschäftspartner.Anschrift.LandID, beleg.Ansprechpartner != null ? beleg.Ansprechpartner.SprachID : 0, beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzeliso : "", einrichtung, true);
                    if (pos.Artikel.ArtikelbezeichnungSprachvarianten != null)
                    {
                        string _ArtikelSprache = WaWi.Belege.Base.Belege.SprachTextHolen(pos.Artikel.ArtikelbezeichnungSprachvarianten, s, beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzeliso : "", beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzelcsv : "");

                        // If a translation exists and the user changed the text, the edited text
                        // is stored as the RTF language variant and the plain description is
                        // cleared. If the text equals the translation, both fields stay unchanged.
                        if (_ArtikelSprache != null && _ArtikelSprache != tbBez1.Text)
                        {
                            pos.ArtikelbezeichnungSprachvariante = Converter.ConvertTextToRtf(tbBez1.Text);
                            pos.Bezeichnung1 = "";
                        }
                        else if (_ArtikelSprache == null)
                        {
                            pos.Bezeichnung1 = tbBez1.Text;
                        }
                    }
                    else
                    {
                        pos.Bezeichnung1 = tbBez1.Text;
                        pos.ArtikelbezeichnungSprachvariante = "";
                    }

                    // Same handling as above for the second description line.
                    if (pos.Artikel.Artikelbezeichnung2Sprachvarianten != null)
                    {
                        string _artikel2Sprache = WaWi.Belege.Base.Belege.SprachTextHolen(pos.Artikel.Artikelbezeichnung2Sprachvarianten, s, beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzeliso : "", beleg.Ansprechpartner != null ? beleg.Ansprechpartner.Sprachkürzelcsv : "");
                        if (_artikel2Sprache != null && _artikel2Sprache != tbBez2.Text)
                        {
                            pos.Artikelbezeichnung2Sprachvariante = Converter.ConvertTextToRtf(tbBez2.Text);
                            pos.Bezeichnung2 = "";
                        }
                        else if (_artikel2Sprache == null)
                        {
                            pos.Bezeichnung2 = tbBez2.Text;
                        }
                    }
                    else
                    {
                        pos.Bezeichnung2 = tbBez2.Text;
                        pos.Artikelbezeichnung2Sprachvariante = "";
                    }

                }
                else
                {
                    // Positions without an article keep plain descriptions only and clear both
                    // language variants.
                    pos.Bezeichnung1 = tbBez1.Text;
                    pos.Bezeichnung2 = tbBez2.Text;
                    pos.ArtikelbezeichnungSprachvariante = "";
                    pos.Artikelbezeichnung2Sprachvariante = "";

                }

                pos.Notizen = tbNotizen.Text;

                // The unit is taken from the picker only for base article positions whose unit
                // picker is editable.
                if (pos is BasisArtikelPosition && ucEinheitenPicker.Protected == false)
                {
                    pos.WaWiEinheit = ucEinheitenPicker.WaWiEinheit;
                }
                pos.Menge = tbMenge.Value;
                // The VDA usage key defaults to Serie when nothing is selected.
                pos.VDAverwSchl = cobVerwSchl.SelectedIndex > -1 ? (VDAverwendungsschlüssel)cobVerwSchl.SelectedItem : VDAverwendungsschlüssel.Serie;
                pos.LagerKunde = tbVDAlk.Text;
                pos.ZeichenKunde = tbVDAzk.Text;
                pos.EinzelPreis = beleg.GUI_zu_BW(tbEinzelpreis.Value, 6, null);
                pos.Rabatt = tbRabatt.Value;
                // The manufacturer discount is written only when its field is editable and the
                // dialog was opened from sales documents.
                if (tbHerstellerrabatt.Protected == false && IstVerkaufsbelegeAufrufer)
                    pos.Lieferantenrabatt = tbHerstellerrabatt.Value;
                pos.VKpreis = tbEinzelpreisRabattiert.Value;
                // During a conversion the flag keeps the inverted value that Umwandeln already set
                // on `pos`.
                if (Umwandlung == false)
                {
                    pos.KonditionsArtikel = KonditionsartikelAusgewählt;
                }
                pos.Kostenträger = ucKostenträger.Kostenstelle;
                pos.Kostenstelle = ucKostenstelle.Kostenstelle;
                pos.Vertreter1 = ucVertreter1.Vertreter;
                pos.Vertreter2 = ucVertreter2.Vertreter;
                pos.VertreterAnteil2 = tbVertreterAnteil2.Value;
                pos.Projekt = ucProjekt.Projekt;
                pos.FiBuKonto = ucSachkonto.Konto;
                // The collective account exists only when the Colombian chart of accounts is
                // configured.
                if (fibuParam.SKRKolumbienEingestellt)
                {
                    pos.Sammelkonto = ucSammelkonto.Konto;
                }
                pos.ArtikelDruckAnsicht = (ArtikelDruckAnsicht)ucArtikelDruckParameter.Flags;
                pos.Direktlieferung = cbDirektlieferung.Checked;
                pos.PositionReservieren = cbPositionReservieren.Checked;
                pos.TeilsummenZugehörigkeit = Convert.ToByte(ucTeilsummenzugehörigkeit.Flags);

                pos.Steuerschlüssel = cobSteuerSchlüssel.SelectedItem as Steuerschlüssel;
                pos.QStSchlüsselGewinn = ucQStGewinn.QuellenSteuerschlüssel;
                pos.QStSchlüsselMwSt = ucQStMwSt.QuellenSteuerschlüssel;
                pos.QStSchlüsselGwSt = ucQStGwSt.QuellenSteuerschlüssel;
                pos.Gewicht = ucGewicht.WertEinheit;
                pos.FälligkeitsDatum = dateLieferfrist.ZephirValue;

                // For order proposals and orders the second date is stored as the order due date,
                // otherwise as the second due date.
                if (belegTyp == BelegTyp.Bestellvorschlag || belegTyp == BelegTyp.Bestellung)
                    pos.bestFälligkeitsDatum = dateFällig2.ZephirValue;
                else
                    pos.FälligkeitsDatum2 = dateFällig2.ZephirValue;

                // Storage targets are set only on unprotected documents, and only for
                // non-follow-up positions or take-back orders.
                if (beleg.Geschützt == false)
                {
                    if (!(pos is FolgeArtikelPosition) || BelegTypen.IstRücknahmeauftrag(belegTyp))
                    {
                        // No area gives no target store. A selected entry must be a LagerPlatz,
                        // otherwise an error is shown and the save fails. With no place selected,
                        // the area's default place is used.
                        if (ucLagerPicker.LagerBereich == null)
                        {
                            pos.ZielLager = null;
                        }
                        else if (cobLagerplatz.SelectedItem != null)
                        {
                            LagerPlatz platz = cobLagerplatz.SelectedItem as LagerPlatz;
                            if (platz == null)
                            {
                                errorProvider.SetError(cobLagerplatz, "Ungültiger Lagerplatz".Translate());
                                return false;
                            }
                            else
                            {
                                pos.ZielLager = platz;
                            }
                        }
                        else
                        {
                            pos.ZielLager = ucLagerPicker.LagerBereich.DefaultLagerPlatz;
                        }
                        // With a null article the lifted comparison `null == false` is false, so
                        // the consignment handling is skipped.
                        if (pos.Artikel?.EinmalArtikel == false)
                        {
                            if (pos.VerkaufKonsignation || pos.EinkaufKonsignation)
                            {
                                // Bei Konsignationsartikel soll der Bestand im Artikel lager reduzier werden. Und  im Konsignationslager erhöht werden.
                                pos.Ausgangslager = pos.Artikel.DefaultLager ?? beleg.DefaultLagerplatz;
                                // Outside sales, purchase consignment goes to the default place of
                                // the supplier consignment store.
                                if (!IstVerkaufsbelegeAufrufer && pos.EinkaufKonsignation)
                                {
                                    pos.ZielLager = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                                }
                            }
                        }
                    }
                }
                pos.Lieferanschrift = ((Lieferanschrift)cobLieferaddresse.SelectedItem);
                // The cost price is written only after it was edited or a condition article was
                // chosen, so otherwise the stored value is kept.
                if (ekpChanged || KonditionsartikelAusgewählt)
                {
                    pos.EKP = beleg.GUI_zu_MW(tbSelbstkostenPreis.Value, 20, null);
                }
                pos.Skontierbar = cbSkontierbar.Checked;
                pos.Einkaufbedarfsliste = cbEinkauf.Checked;
                pos.Provisionierbar = cbProvisionierbar.Checked;
                pos.BelegPositionsNummerAlternativ = tbPosition.Text;
                pos.KundenPositionsNummer = tbKundenposition.Text;
                pos.AlternativPosition = (AlternativPosition)cobAlternativ.SelectedItem;
                pos.ZugeordneterGeschäftspartner = ucZugeordneterGeschäftspartner.Geschäftspartner;
                // Bei Kommissionswaren wird der Lagerort unter de¨m Konsignationslager abgebucht.
                if (IstVerkaufsbelegeAufrufer && pos.VerkaufKonsignation && !(pos is FolgeArtikelPosition))
                {
                    // This runs after the storage block and overrides the target store set there
                    // for sales consignment positions.
                    pos.ZielLager = (pos.EinkaufKonsignation == false) ? (pos.Artikel.DefaultLager ?? beleg.DefaultLagerplatz) : LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
                }

                // `(belegTyp & BelegTyp.Einkauf) != BelegTyp.Einkauf` excludes every type carrying
                // all purchase flag bits. The delivery check then runs only for article positions
                // that are not representative flat fees, and only when the caller asks for it.
                if (pos.Artikel != null && pos.PositionsTyp != PositionsTyp.Vertreterpauschale && (belegTyp & BelegTyp.Einkauf) != BelegTyp.Einkauf && LieferfähigkeitPrüfen)
                {
                    if (!Belege.Base.Belege.LieferfähigkeitPrüfen(pos))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Updates an existing tier price from the current position. It is valid from today. It
        /// ends at the position's due date for purchase inquiries and is open-ended for order
        /// proposals and purchase offers; other types keep the stored end date.
        /// </summary>
        private void StaffelpreisAktualisieren(Rabatt R)
        {
            R.DateVon = new ZephirDate(DateTime.Now);
            if (belegTyp == BelegTyp.Einkauf_Anfrage)
            {
                R.DateBis = pos.FälligkeitsDatum;
            }
            else if (belegTyp == BelegTyp.Bestellvorschlag || belegTyp == BelegTyp.Einkauf_Angebot)
            {
                R.DateBis = null;
            }
            if (string.IsNullOrWhiteSpace(R.Bemerkung))
            {
                R.Bemerkung = "Lieferantenspezifischer Staffelpreis".Translate();
            }
            R.PreisQuelle = beleg.BelegNummer;
            R.QuellBelegTyp = belegTyp;
            R.AngebotNr = beleg.BelegNummer2;
            // The price basis is recalculated before the net purchase unit price is read.
            PreisProAktualisieren();
            // The value is scaled from the position's price quantity to the tier price's own. A
            // net price of 2 with MengeProPreis 1 on the position and 100 on the tier price gives
            // 200. With the sales unit selected, it is also multiplied by the article's purchase
            // quantity.
            if (VerkaufsEinheitAusgewählt)
            {
                R.Wert = (pos.EinzelPreisInEinkaufsEinheitNetto * pos.BasisArtikel.EKMenge * R.MengeProPreis / pos.MengeProPreis);
            }
            else
            {
                R.Wert = (pos.EinzelPreisInEinkaufsEinheitNetto * R.MengeProPreis / pos.MengeProPreis);
            }

            // When the tier price belongs to a different supplier article, the value is multiplied
            // by that catalog article's factor and divided by the position's supplier factor. On
            // purchase documents with an article ID above 1, the base factor is taken out and put
            // back again. With factors 10 and 5, 200 becomes 400.
            if (R.lieferantenartikelID != pos.LieferantenartikelID)
            {
                if (R.lieferantenartikelID != 0)
                {
                    R.Wert *= R.Katalogartikel.FaktorEkZuLagerZurBerechnung;
                    if (BelegTypen.IsEinkaufbeleg(belegTyp) && pos.Artikel != null && pos.Artikel.ID > 1)
                    {
                        R.Wert /= pos.BasisArtikel.FaktorEkZuLagerZurBerechnung;
                    }
                }
                if (pos.LieferantenartikelID != 0)
                {
                    R.Wert /= pos.Lieferantenartikel.FaktorEkZuLagerZurBerechnung;
                    if (BelegTypen.IsEinkaufbeleg(belegTyp) && pos.Artikel != null && pos.Artikel.ID > 1)
                    {
                        R.Wert *= pos.BasisArtikel.FaktorEkZuLagerZurBerechnung;
                    }
                }
            }
            // The document currency is stored on the record before it is saved.
            R.WährungID = beleg.Währung.ID;
            R.Save();
        }

        /// <summary>
        /// Creates and saves a new fixed-price-from-quantity tier price for the given catalog
        /// article. The record is built in a new empty collection, and its quantity and value are
        /// converted from the position's units into the catalog article's units.
        /// </summary>
        private void StaffelAnlegen(Lieferantenkatalog Katalogartikel)
        {
            Rabatt r = new Rabatt(new RabattCollection());
            r.Bemerkung = "Lieferantenspezifischer Staffelpreis".Translate();
            r.WaWiBereich = WaWiBereich.Einkauf;
            r.Lieferant = Katalogartikel.Lieferant;
            r.Artikel = Katalogartikel.Artikel;
            r.lieferantenartikelID = Katalogartikel.ID;
            r.Katalogartikel = Katalogartikel;
            if (VerkaufsEinheitAusgewählt)
            {
                // A quantity entered in the sales unit is converted by the supplier article's
                // factor, or by the base article's factor when there is no supplier article.
                r.Menge = pos.Menge / ((pos.Lieferantenartikel != null) ? pos.Lieferantenartikel.FaktorEkZuLagerZurBerechnung : pos.BasisArtikel.FaktorEkZuLagerZurBerechnung);
            }
            else
            {
                r.Menge = pos.Menge;
            }
            PreisProAktualisieren();
            if (VerkaufsEinheitAusgewählt)
            {
                r.Wert = (pos.EinzelPreisInEinkaufsEinheitNetto * pos.BasisArtikel.EKMenge * r.MengeProPreis / pos.MengeProPreis);
            }
            else
            {
                r.Wert = (pos.EinzelPreisInEinkaufsEinheitNetto * r.MengeProPreis / pos.MengeProPreis);
            }

            // Without a supplier article on the position, the value is raised by the catalog
            // factor and catalog price quantity. With factor 10 and MengeProPreis 1, 200 becomes
            // 2000. On purchase documents with an article ID above 1, it is divided back by the
            // base factor and price quantity, so with a base factor of 10 it returns to 200.
            if (pos.LieferantenartikelID == 0)
            {
                r.Wert *= Katalogartikel.FaktorEkZuLagerZurBerechnung * Katalogartikel.MengeProPreis;

                if (VerkaufsEinheitAusgewählt)
                {
                    r.Menge = r.Menge * pos.BasisArtikel.FaktorEkZuLagerZurBerechnung / Katalogartikel.FaktorEkZuLagerZurBerechnung;
                }
                else
                {
                    r.Menge = r.Menge / Katalogartikel.FaktorEkZuLagerZurBerechnung;
                }
                // A null article makes the lifted comparison false, so this conversion is skipped.
                if (BelegTypen.IsEinkaufbeleg(belegTyp) && pos.Artikel?.ID > 1)
                {
                    r.Wert = r.Wert / pos.BasisArtikel.FaktorEkZuLagerZurBerechnung / Katalogartikel.MengeProPreis;
                    if (VerkaufsEinheitAusgewählt)
                    {
                        r.Menge = r.Menge / pos.BasisArtikel.FaktorEkZuLagerZurBerechnung * pos.BasisArtikel.FaktorEkZuLagerZurBerechnung;
                    }
                    else
                    {
                        r.Menge = r.Menge * pos.BasisArtikel.FaktorEkZuLagerZurBerechnung;
                    }
                }
            }
            else
            {
                // This division reverses the price-quantity ratio applied above, leaving the
                // per-unit net price, while the quantity is scaled by the same ratio.
                r.Wert = r.Wert / (r.MengeProPreis / pos.MengeProPreis);
                r.Menge = r.Menge * (r.MengeProPreis / pos.MengeProPreis);
            }

            r.RabattTyp = RabattTyp.FestpreisAbMenge;
            // The validity rules match those used when updating a tier price.
            r.DateVon = new ZephirDate(DateTime.Now);
            if (belegTyp == BelegTyp.Einkauf_Anfrage)
            {
                r.DateBis = pos.FälligkeitsDatum;
            }
            else if (belegTyp == BelegTyp.Bestellvorschlag || belegTyp == BelegTyp.Einkauf_Angebot)
            {
                r.DateBis = null;
            }
            r.PreisQuelle = beleg.BelegNummer;
            r.QuellBelegTyp = belegTyp;
            r.AngebotNr = beleg.BelegNummer2;
            r.WährungID = beleg.Währung.ID;
            r.Save();
        }

        /// <summary>
        /// Refills the tax key list with the document's non-null keys. When the partner's key is
        /// among them and `sachkontoleeren` is set, that key is remembered and the ledger account
        /// is cleared. The partner's key is shown unless the dialog is still loading; otherwise the
        /// position's own key is shown.
        /// </summary>
        protected void SteuerschlüsselComboFüllen()
        {
            cobSteuerSchlüssel.Items.Clear();
            Steuerschlüssel gppSts = null;
            for (int i = 0; i < beleg.Steuerschlüssel.Length; i++)
            {
                if (beleg.Steuerschlüssel[i] != null)
                {
                    cobSteuerSchlüssel.Items.Add(beleg.Steuerschlüssel[i]);
                    if (beleg.Geschäftspartner?.Steuerschlüssel != null)
                    {
                        if (beleg.Geschäftspartner.Steuerschlüssel.ID == beleg.Steuerschlüssel[i].ID)
                        {
                            if (sachkontoleeren == true)
                            {
                                gppSts = beleg.Geschäftspartner.Steuerschlüssel;
                                ucSachkonto.Konto = null;
                            }
                        }
                    }
                }
            }
            if (gppSts != null && !loading)
            {
                cobSteuerSchlüssel.Text = gppSts.ToString();
            }
            else
            {
                cobSteuerSchlüssel.Text = pos.Steuerschlüssel.ToString();
            }
        }

        /// <summary>
        /// Returns true on an error. Text that does not parse counts as 0, and only serial-number
        /// articles are checked.
        /// </summary>
        private bool tbMenge_Validieren()
        {
            decimal menge = 0;
            try { menge = decimal.Parse(tbMenge.Text); } catch { };

            if (pos.SerialBehandlung != 0)
            {
                if (!pos.bVerkaufseinheitAusgewählt)
                {
                    // In the purchase unit, the converted quantity must be whole. For example, 1.5
                    // × 4 gives 6, which is accepted, while 1.3 × 4 gives 5.2, which is rejected.
                    // Rounding to the maximum decimals is skipped when it would give zero, so a
                    // tiny nonzero result still fails the whole-number test.
                    decimal menge2 = menge * pos.EinheitUmrechnungsFaktorZurBerechnung;
                    if (FMath.Round(menge2, einrichtung.MengenAngabenMaxNKS) != 0)
                    {
                        menge2 = FMath.Round(menge2, einrichtung.MengenAngabenMaxNKS);
                    }

                    if (menge2 != Math.Round(menge2))
                    {
                        ZephirEvents.Notification("Die eingegebene Einkaufsmenge ergibt keine ganzzahligen Seriennummernobjekte.".Translate());
                        return true;
                    }
                }
                else
                {
                    // In the sales unit the entered quantity itself must be whole.
                    if (Decimal.Truncate(menge) != menge)
                    {
                        ZephirEvents.Notification("Bei seriennummernpflichtigen Artikeln muss die Menge eine ganze Zahl sein.".Translate());
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Switches the price fields, the billing tab and the logistics and commission checkboxes
        /// together, so they are either all editable or all locked.
        /// </summary>
        public void UpdateDialogKundenbeistellung(bool What)
        {
            tbEinzelpreis.Enabled = What;
            tbGesamtpreis.Enabled = What;
            tabPageFaktura.Enabled = What;
            tbSelbstkostenPreis.Enabled = What;
            cbDirektlieferung.Enabled = What;
            cbPositionReservieren.Enabled = What;
            cbSkontierbar.Enabled = What;
            cbProvisionierbar.Enabled = What;
            cobLieferaddresse.Enabled = What;
            cbEinkauf.Enabled = What;
        }

        /// <summary>
        /// Only when GAEB is possible: marks the conversion, inverts the condition-article flag on
        /// `pos` and closes with OK if the OK button is enabled, otherwise with Cancel. `nächster`
        /// is set only after Close returns.
        /// </summary>
        private void Umwandeln()
        {
            if (GaebMöglich)
            {
                Umwandlung = true;
                pos.KonditionsArtikel = !KonditionsartikelAusgewählt;
                DialogResult = buOK.Enabled ? DialogResult.OK : DialogResult.Cancel;
                Close();
                nächster = true;
            }
        }

        /// <summary>
        /// Validates depth first and stops at the first control that fails. If that control lies
        /// below the OK button while the extended area is collapsed, the area is expanded first so
        /// the focused control can be seen. Children of a validatable control are still checked.
        /// </summary>
        protected bool ValidateAllControls(Control C)
        {
            foreach (Control c_My in C.Controls)
            {

                IValidatableControl myControl = c_My as IValidatableControl;

                if (myControl != null)
                {
                    if (myControl.ValidateAndAcceptChanges() == false)
                    {
                        if (c_My.Location.Y > buOK.Location.Y && !extended)
                            buErweitert_Click(null, null);
                        c_My.Focus();
                        return false;
                    }
                }
                if (!ValidateAllControls(c_My))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
