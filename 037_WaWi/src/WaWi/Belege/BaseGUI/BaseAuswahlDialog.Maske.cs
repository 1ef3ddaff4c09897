/*
 * Copies the current position `pos` and its document `beleg` into the controls of the selection
 * dialog, and keeps derived displays in step: the price-unit status text and the withholding tax
 * list. Maskenladen fills the mask while `loading` is true. Before setting the warehouse picker's
 * article and area, it adjusts the warehouse types the picker allows.
 * Quellensteuerschlüsselbestimmen may recompute the three withholding tax keys from partner,
 * article and locations, then calls QuellensteuerlistviewAktualisieren. That method rebuilds one
 * list row per set key plus a bold total row. The shared fields are `pos`, `beleg`, `fibuParam`,
 * `loading` and the key pickers `ucQStGewinn`, `ucQStMwSt` and `ucQStGwSt`.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Steuerschlüssel.Quellensteuerschlüssel;
using Textmodul;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Kalkulation;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Verkauf;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.BaseGUI
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
	public partial class BaseAuswahlDialog : ZephirBaseDialog
	{
        /// <summary>
        /// Fills every control from `pos`. The warehouse type list is adjusted first, before the
        /// picker later receives its article and warehouse area.
        /// </summary>
        private void Maskenladen()
        {
            // Stays true until the last line of this method, so anything that checks it during the
            // fill sees programmatic assignments rather than user edits.
            loading = true;

            // The customer consignment type is added only for a consignment sale opened from a
            // sales caller, and removed only when the position is no consignment sale. Example:
            // the type is present, VerkaufKonsignation is true and the caller is not a sales
            // caller; neither branch applies and the type stays.
            if (
                !ucLagerPicker.ZulässigeLagerTypen.Contains(
                    LagerTyp.Kundenkonsignationslager) &&
                pos.VerkaufKonsignation &&
                IstVerkaufsbelegeAufrufer)
                ucLagerPicker.ZulässigeLagerTypen.Add(LagerTyp.Kundenkonsignationslager);
            else if (ucLagerPicker.ZulässigeLagerTypen.Contains(
                            LagerTyp.Kundenkonsignationslager) &&
                        !pos.VerkaufKonsignation)
                ucLagerPicker.ZulässigeLagerTypen.Remove(
                    LagerTyp.Kundenkonsignationslager);

            // Same add/remove pattern for supplier consignment, but without a caller check:
            // EinkaufKonsignation alone decides.
            if (!ucLagerPicker.ZulässigeLagerTypen.Contains(
                    LagerTyp.Lieferantenkonsignationslager) &&
                pos.EinkaufKonsignation)
                ucLagerPicker.ZulässigeLagerTypen.Add(LagerTyp.Lieferantenkonsignationslager);
            else if (ucLagerPicker.ZulässigeLagerTypen.Contains(
                     LagerTyp.Lieferantenkonsignationslager)
                     && !pos.EinkaufKonsignation)
                ucLagerPicker.ZulässigeLagerTypen.Remove(
                    LagerTyp.Lieferantenkonsignationslager);

            tbArtikelnummer2.Text = pos.ArtikelNummer2;

            //  Artikelbezeichnung und Artikel2Bezeichnung abhängig von der Sprachvariante setzen
            string artikelbezeichnung = pos.ArtikelbezeichnungSprachvariante;
            string artikelbezeichnung2 = pos.Artikelbezeichnung2Sprachvariante;
            // The language-variant RTF is used only when its plain text is not blank. An RTF
            // holding only spaces or line breaks converts to an empty trimmed string, so
            // Bezeichnung1 is shown instead.
            tbBez1.Text =
                ((!string.IsNullOrEmpty(artikelbezeichnung)) &&
                 (Converter.ConvertRtfToText(artikelbezeichnung).Trim() != "")) ?
                    Converter.ConvertRtfToText(artikelbezeichnung) : pos.Bezeichnung1;
            // Same fallback rule for the second description, with Bezeichnung2 as the default.
            tbBez2.Text =
                (!string.IsNullOrEmpty(artikelbezeichnung2) &&
                 Converter.ConvertRtfToText(artikelbezeichnung2).Trim() != "") ?
                    Converter.ConvertRtfToText(artikelbezeichnung2) : pos.Bezeichnung2;

            tbNotizen.Text = pos.Notizen;
            cobVerwSchl.SelectedItem = pos.VDAverwSchl;
            tbVDAlk.Text = pos.LagerKunde;
            tbVDAzk.Text = pos.ZeichenKunde;
            ucEinheitenPicker.SetzeEinheit(pos.WaWiEinheit);
            tbMenge.Value = pos.Menge;
            // The unit price is shown with the document's price decimal places (NksPreise) rather
            // than the stored precision.
            tbEinzelpreis.Value = beleg.WertAnzeigen(pos.EinzelPreis, beleg.NksPreise);
            tbRabatt.Value = pos.Rabatt;
            ucKostenträger.Kostenstelle = pos.Kostenträger;
            ucKostenstelle.Kostenstelle = pos.Kostenstelle;
            ucVertreter1.Vertreter = pos.Vertreter1;
            ucVertreter2.Vertreter = pos.Vertreter2;
            tbVertreterAnteil2.Value = pos.VertreterAnteil2;
            ucSachkonto.Konto = pos.FiBuKonto;
            // The collective account picker is filled only when the Colombian chart-of-accounts
            // setting is active; otherwise it keeps whatever it held.
            if (fibuParam.SKRKolumbienEingestellt)
            {
                ucSammelkonto.Konto = pos.Sammelkonto;
            }

            // Vorher auf ungenau setzen - sonst führt Set von EKP zur Neuberechnung (im
            // BelegPosition_EKP) Ergebnis wäre u.U. zu viele Nachkommastellen
            ekpGenau = pos.EKP;

            // Switched off only for the cost price assignment and back on right after, so code
            // reading this flag does not act on the value being loaded.
            herstellerrabattBerechnen = false;
            // Selbstkosten-Preis:
            tbSelbstkostenPreis.Value = beleg.MW_zu_GUI(pos.EKP, 2, null);
            herstellerrabattBerechnen = true;
            ucProjekt.Projekt = pos.Projekt;
            cbDirektlieferung.Checked = pos.Direktlieferung;

            cbPositionReservieren.Checked = pos.PositionReservieren;

            BelegTyp pBelegTyp = pos.BestellungsPosition.Beleg.BelegTyp;
            // A return row is possible either because the document type is a return type or
            // because this single position is flagged as a return.
            bool retoureebeleg = BelegTypen.IsRetourebeleg(pBelegTyp) || pos.IstRetourePos;
            zcbRetoure.Visible = retoureebeleg;
            if (retoureebeleg)
            {
                // The return checkbox stays editable only when all four hold: the position is a
                // BasisArtikelPosition, the total price is not protected, the document is an
                // Angebot or VerbindlichesAngebot, and there is no follow-up position. Example: a
                // Rechnung already fails the document-type test and is locked.
                zcbRetoure.ProtectedSperre =  (!(pos is BasisArtikelPosition)) || 
                                              (tbGesamtpreis.Protected) || 
                                              ((pBelegTyp != BelegTyp.Angebot) &&
                                              (pBelegTyp != BelegTyp.VerbindlichesAngebot)) ||
                                              (pos.HatFolgeposition);
                zcbRetoure.Checked = pos.IstRetourePos;
            }

            // `iIndex` keeps the index of the last address actually added. When a skipped
            // duplicate matches the position's address, the earlier equal entry gets selected.
            int iIndex = 0;
            // Ensures only the first matching address sets the selection.
            bool liSel = true;
            foreach (Lieferanschrift anschrift in beleg.Lieferanschriften)
            {
                // Only addresses that differ from the one before them are added, so consecutive
                // duplicates collapse into one entry. `vorgängerla` is a field and is not reset
                // here, so on a repeated call the first address is compared with the last one from
                // the previous call.
                if (vorgängerla == null)
                    iIndex = cobLieferaddresse.Items.Add(anschrift);
                else
                    if (!anschrift.LieferanschriftenGleich(vorgängerla))
                    iIndex = cobLieferaddresse.Items.Add(anschrift);

                vorgängerla = anschrift;
                if (liSel && anschrift.IstGleich(pos.Lieferanschrift))
                {
                    cobLieferaddresse.SelectedIndex = iIndex;
                    liSel = false;
                }
            }
            // If no address matched but the list has entries, the first entry is selected so the
            // combo never stays empty-selected.
            if (cobLieferaddresse.SelectedItem == null && cobLieferaddresse.Items.Count > 0)
                cobLieferaddresse.SelectedIndex = 0; // bei nix gewählt, nehmen wir mal den 1.

            // Steuerschlüssel_laden:
            SteuerschlüsselComboFüllen();

            dateLieferfrist.FenvitoValue = pos.FälligkeitsDatum;

            // For Bestellungsbestätigung and Bestellung the second date comes from
            // bestFälligkeitsDatum; every other type uses FälligkeitsDatum2.
            dateFällig2.FenvitoValue = (belegTyp == BelegTyp.Bestellungsbestätigung ||
                                       belegTyp == BelegTyp.Bestellung) ? pos.bestFälligkeitsDatum : pos.FälligkeitsDatum2;

            // modus holen und Lagerplätze laden:
            if (pos.RüstscheinErzeugen)
                ucLagerPicker.ZulässigeLagerTypen.Add(LagerTyp.Warenausgangslager);
            if (pos.EinlagerungErzeugen)
                ucLagerPicker.ZulässigeLagerTypen.Add(LagerTyp.Wareneingangslager);
            if (WawiEinrichtung.ChaotischeLagerführung)
                ucLagerPicker.ZulässigeLagerTypen.Add(LagerTyp.ManuelleLagerwahl);
            // The article is passed only when the position has a base article; otherwise the
            // picker gets null.
            ucLagerPicker.Artikel = pos.BasisArtikel == null?null:pos.Artikel;
            ucLagerPicker.Artikellagersuche = false;
            // Without a target warehouse the area is cleared. A default warehouse sets the area
            // but leaves the slot text untouched; only a non-default one writes its name into the
            // slot combo.
            if (pos.ZielLager==null)
                ucLagerPicker.LagerBereich = null;
            else
            {
                ucLagerPicker.LagerBereich = pos.ZielLager.LagerBereich;
                if (!pos.ZielLager.IsDefault)
                {
                    cobLagerplatz.Text = pos.ZielLager.ToString();
                }
            }
            // The print view enum is passed as raw integer flags.
            ucArtikelDruckParameter.Flags = (int)pos.ArtikelDruckAnsicht;
            ucTeilsummenzugehörigkeit.Flags = pos.TeilsummenZugehörigkeit;
            cobAlternativ.SelectedItem = pos.AlternativPosition;

            cbEinkauf.Checked = pos.Einkaufbedarfsliste;
            // Runs after the purchase checkbox is set, so the visibility logic sees the loaded
            // value.
            cbEinkaufsichtbarSetzen();

            cbSkontierbar.Checked = pos.Skontierbar;
            cbProvisionierbar.Checked = pos.Provisionierbar;

            tbPosition.Text = pos.BelegPositionsNummerAlternativ;
            tbKundenposition.Text = pos.KundenPositionsNummer;
            ucZugeordneterGeschäftspartner.Geschäftspartner = pos.ZugeordneterGeschäftspartner;
            ucQStGewinn.QuellenSteuerschlüssel = pos.QStSchlüsselGewinn;
            ucQStMwSt.QuellenSteuerschlüssel = pos.QStSchlüsselMwSt;
            ucQStGwSt.QuellenSteuerschlüssel = pos.QStSchlüsselGwSt;
            // The result is read as a string array of at least three entries: source document,
            // source position and source quantity text.
            var sa = pos.VorgängerBelegPosInfo();
            tBQuellbeleg.Text = sa[0];
            tbQuellPos.Text = sa[1];
            laQuellPosMenge.Text = sa[2];
            tbGesamtpreis.Value = pos.GesamtPreis;
            ucGewicht.WertEinheit = pos.Gewicht;

            // Cleared only here, after every control has its value.
            loading = false;
        }

        /// <summary>
        /// Sets `obj_1x_geladen` before loading, so the field records that objects were loaded at
        /// least once for this dialog.
        /// </summary>
        protected void ObjekteLaden()
		{
			obj_1x_geladen = true;
			ucObjekte.Laden(pos);
		}

		protected void ObjekteLeeren()
		{
			ucObjekte.Empty();
		}

		/// <summary>
		/// Edits the long text in a rich text dialog. The dialog is read-only exactly when the OK
		/// button is protected. The text is written back and saved only when the user confirms with
		/// OK.
		/// </summary>
		protected virtual void OnLangTextClicked()
		{
			using (RichTextDialog dlg = new RichTextDialog())
			{
				dlg.Text = Sprachtools.Translate("Langtext");
				dlg.LangOderKurzText = true;
                dlg.Geschützt = buOK.Protected;
                dlg.FontVorgabe(WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.ArtikelTexte);
				
				// some days the RTF String isn`t valid
				try
				{
					dlg.Rtf = pos.LangText;
				}
				catch (ArgumentException argex)
				{
					// An ArgumentException from the RTF setter is only traced. The dialog then
					// opens without the stored text, and confirming with OK would replace the long
					// text with the dialog's content.
					System.Diagnostics.Trace.WriteLine(argex.Message);
				}

				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					pos.LangText = dlg.Rtf;
					pos.SaveLangText();
				}
			}
		}

		protected virtual void OnMengeValidated()
		{
		    // The discount field is handled only when quantity validation returns false.
		    if (!tbMenge_Validieren()) SelectRabatt(false);
		}

        /// <summary>
        /// True only when the whole chain exists (article, base article, calculation schema) and
        /// the schema uses PosRabattAufVK1; any null link gives false.
        /// </summary>
        protected bool PositionsRabattBerücksichtigen(Artikel Artikel)
        {
            return  Artikel != null && 
                    Artikel.BasisArtikel != null && 
                    Artikel.BasisArtikel.KalkulationsSchema != null && 
                    Artikel.BasisArtikel.KalkulationsSchema.KalkulationsArt == KalkulationsArt.PosRabattAufVK1;
        }

		/// <summary>
		/// Works out the quantity a price refers to and shows it in the status bar. A supplier
		/// article wins: purchase documents take its MengeProPreis and sales documents take 1.
		/// Without one, article IDs below 2 give 1. Otherwise the base article's EKMenge or VKMenge
		/// is used.
		/// </summary>
		protected virtual void PreisProAktualisieren()
		{
			bool ek = BelegTypen.IsEinkaufbeleg(belegTyp);
			if (pos.LieferantenartikelID > 0)
				pos.MengeProPreis = ek ? pos.Lieferantenartikel.MengeProPreis : decimal.One;
			else
				if (pos.ArtikelID < 2)
				pos.MengeProPreis = decimal.One;
			else
				pos.MengeProPreis = ek ?
										pos.BasisArtikel.EKMenge
										: pos.MengeProPreis = pos.BasisArtikel.VKMenge;

			// `&` evaluates both operands. When a sales unit is chosen on a purchase document, its
			// own status text replaces the price-unit text.
			if (VerkaufsEinheitAusgewählt & ek)
				StatusTextVerkaufseinheitAusgewählt();
			else
				StatusText = (pos.MengeProPreis == decimal.One) ? "" :
					Sprachtools.Translate("Einzelpreis pro {0} {1}"
					, pos.MengeProPreis.AnzeigeMaxNKS(2)
					, ((pos.Lieferantenartikel != null) ? pos.Lieferantenartikel.WaWiEinheit :
						ek ? pos.BasisArtikel.EkEinheit : pos.BasisArtikel.VkEinheit).Bezeichnung);
		}

        // QStneubestimmen: wird eine Typ-Position hinzugefügt, müssen Quellensteuerschlüssel neu bestimmt werden
        protected void Quellensteuerschlüsselbestimmen(BasisArtikel BasisArtikel)
        {
            // Nothing happens at all unless withholding tax is enabled in the accounting
            // parameters.
            if (fibuParam.Quellensteuermöglich)
            {
                // The prior `loading` value is saved and restored rather than set to false, so a
                // call made during Maskenladen keeps the flag raised.
                bool save = loading;
                // The keys are recomputed only when `qStneubestimmen` is set; the list is
                // refreshed either way.
                if (qStneubestimmen)
                {
                    loading = true;
                    ucQStGewinn.QuellenSteuerschlüssel =
                        QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe
                            (SchlüsselArt.QuellensteuerGewinn, beleg.Geschäftspartner,
                             BasisArtikel, IstVerkaufsbelegeAufrufer, fibuParam, "", "", "");
                    ucQStMwSt.QuellenSteuerschlüssel =
                        QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe
                            (SchlüsselArt.QuellensteuerMwSt, beleg.Geschäftspartner,
                             BasisArtikel, IstVerkaufsbelegeAufrufer, fibuParam, "", "", "");
                    // The trade tax key also gets locations. Sales callers use the city of the
                    // selected delivery address, other callers the document address city, and both
                    // pass the handling user's branch city.
                    ucQStGwSt.QuellenSteuerschlüssel =
                        QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe
                            (SchlüsselArt.QuellensteuerGwSt, beleg.Geschäftspartner,
                             BasisArtikel, IstVerkaufsbelegeAufrufer, fibuParam,
                            IstVerkaufsbelegeAufrufer?((Lieferanschrift) cobLieferaddresse.SelectedItem).Anschrift.Ort : beleg.Anschrift.Ort,
                            beleg.Bearbeiter.Niederlassunganschrift.Ort, "");
                    loading = save;
                }
                // Refreshes the list after any recomputation so rows and amounts match the current
                // keys.
                QuellensteuerlistviewAktualisieren();
            }
        }

        /// <summary>
        /// Rebuilds the withholding tax list from the three key pickers, the unit and total price
        /// fields and the tax rate of the selected tax key.
        /// </summary>
        protected void QuellensteuerlistviewAktualisieren()
        {
            if (!fibuParam.Quellensteuermöglich) return;
            // Without tax keys in the combo there is no rate to base the amounts on, so the list
            // is left as it was.
            if (cobSteuerSchlüssel.Items.Count == 0) return;

            decimal basis;
            decimal einzelwert;
            decimal gesamtwert;
            // Accumulates the total amount of all key rows shown for the footer row.
            decimal gesamtsumme = decimal.Zero;

            // Old rows are removed, so each call shows only the keys set now.
            lvQuellensteuer.Items.Clear();

            // Each of the three keys adds a row only when it is set. The row is pre-sized to the
            // column count, so SubItems can be addressed by column index.
            if (ucQStGewinn.QuellenSteuerschlüssel!=null)
            {
                ListViewItem li = new ListViewItem(new string[lvQuellensteuer.Columns.Count]);

                //  Percent Berechnung für Einzelwert
                basis =
                    QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben
                        (
                         ucQStGewinn.QuellenSteuerschlüssel,
                         tbEinzelpreis.Value, beleg.BruttoNetto,  tbRabatt.Value, 
                         decimal.Zero, ((Steuerschlüssel) cobSteuerSchlüssel.SelectedItem).Steuersatz, beleg.NksBelegwährung);
                einzelwert =
                    QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben
                        (basis, ucQStGewinn.QuellenSteuerschlüssel);
                //  Percent Berechnung für Gesamtsumme
                basis =
                    QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben
                        (
                         ucQStGewinn.QuellenSteuerschlüssel,
                         tbGesamtpreis.Value, beleg.BruttoNetto, decimal.Zero, 
                         decimal.Zero, ((Steuerschlüssel)cobSteuerSchlüssel.SelectedItem).Steuersatz, beleg.NksBelegwährung);
                gesamtwert = QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben
                        (basis, ucQStGewinn.QuellenSteuerschlüssel);
                gesamtsumme += gesamtwert;
                //  Werte für Listview eintragen
                li.SubItems[chSteuerart.Index].Text = ucQStGewinn.QuellenSteuerschlüssel.Schlüsselart.Bezeichnung;
                li.SubItems[chNr.Index].Text = ucQStGewinn.QuellenSteuerschlüssel.StSchlNr.ToString();
                li.SubItems[chSteuersatz.Index].Text = ucQStGewinn.QuellenSteuerschlüssel.Steuersatz.ToString("n2") + " %";
                // The format string is built from the document currency's decimal places; for
                // example 2 gives "n2", a culture-grouped number with two decimals.
                li.SubItems[chBasisbetrag.Index].Text = basis.ToString("n" + beleg.NksBelegwährung.ToString());
                li.SubItems[chMinbetrag.Index].Text = ucQStGewinn.QuellenSteuerschlüssel.MinBetrag.ToString();
                li.SubItems[chMaxbetrag.Index].Text = ucQStGewinn.QuellenSteuerschlüssel.MaxBetrag.ToString();
                li.SubItems[chFaktor.Index].Text = ucQStGewinn.QuellenSteuerschlüssel.MinBetragsFaktor.ToString();
                li.SubItems[chEinzelwert.Index].Text = einzelwert.ToString("n" + beleg.NksBelegwährung.ToString());
                li.SubItems[chGesamtwert.Index].Text = gesamtwert.ToString("n" + beleg.NksBelegwährung.ToString());
                // Missing sales, purchase or exemption accounts show as empty cells instead of
                // account numbers.
                li.SubItems[chVerkaufskonto.Index].Text = ucQStGewinn.QuellenSteuerschlüssel.VerkaufsKonto != null ? ucQStGewinn.QuellenSteuerschlüssel.VerkaufsKonto.KontoNr.ToString() : "";
                li.SubItems[chEinkaufskonto.Index].Text = ucQStGewinn.QuellenSteuerschlüssel.EinkaufsKonto != null ? ucQStGewinn.QuellenSteuerschlüssel.EinkaufsKonto.KontoNr.ToString() : "";
                li.SubItems[chBefreiungskonto.Index].Text = ucQStGewinn.QuellenSteuerschlüssel.Befreiungskonto != null ? ucQStGewinn.QuellenSteuerschlüssel.Befreiungskonto.KontoNr.ToString() : "";

                lvQuellensteuer.Items.Add(li);
            }

            // VAT withholding row, computed exactly like the profit row but with the VAT key.
            if (ucQStMwSt.QuellenSteuerschlüssel != null)
            {
                ListViewItem li = new ListViewItem(new string[lvQuellensteuer.Columns.Count]);

                //  Percent Berechnung für Einzelwert
                basis =
                    QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben
                        (
                         ucQStMwSt.QuellenSteuerschlüssel,
                         tbEinzelpreis.Value, beleg.BruttoNetto, tbRabatt.Value, 
                         decimal.Zero, ((Steuerschlüssel)cobSteuerSchlüssel.SelectedItem).Steuersatz, beleg.NksBelegwährung);
                einzelwert =
                    QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben
                        (basis, ucQStMwSt.QuellenSteuerschlüssel);
                //  Percent Berechnung für Gesamtsumme
                basis =
                    QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben
                        (
                         ucQStMwSt.QuellenSteuerschlüssel,
                         tbGesamtpreis.Value, beleg.BruttoNetto, decimal.Zero, 
                         decimal.Zero, ((Steuerschlüssel)cobSteuerSchlüssel.SelectedItem).Steuersatz, beleg.NksBelegwährung);
                gesamtwert = QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben
                        (basis, ucQStMwSt.QuellenSteuerschlüssel);
                gesamtsumme += gesamtwert;
                //  Werte für Listview eintragen
                li.SubItems[chSteuerart.Index].Text = ucQStMwSt.QuellenSteuerschlüssel.Schlüsselart.Bezeichnung;
                li.SubItems[chNr.Index].Text = ucQStMwSt.QuellenSteuerschlüssel.StSchlNr.ToString();
                li.SubItems[chSteuersatz.Index].Text = ucQStMwSt.QuellenSteuerschlüssel.Steuersatz.ToString("n2") + " %";
                li.SubItems[chBasisbetrag.Index].Text = basis.ToString("n" + beleg.NksBelegwährung.ToString());
                li.SubItems[chMinbetrag.Index].Text = ucQStMwSt.QuellenSteuerschlüssel.MinBetrag.ToString();
                li.SubItems[chMaxbetrag.Index].Text = ucQStMwSt.QuellenSteuerschlüssel.MaxBetrag.ToString();
                li.SubItems[chFaktor.Index].Text = ucQStMwSt.QuellenSteuerschlüssel.MinBetragsFaktor.ToString();
                li.SubItems[chEinzelwert.Index].Text = einzelwert.ToString("n" + beleg.NksBelegwährung.ToString());
                li.SubItems[chGesamtwert.Index].Text = gesamtwert.ToString("n" + beleg.NksBelegwährung.ToString());
                li.SubItems[chVerkaufskonto.Index].Text = ucQStMwSt.QuellenSteuerschlüssel.VerkaufsKonto != null ? ucQStMwSt.QuellenSteuerschlüssel.VerkaufsKonto.KontoNr.ToString() : "";
                li.SubItems[chEinkaufskonto.Index].Text = ucQStMwSt.QuellenSteuerschlüssel.EinkaufsKonto != null ? ucQStMwSt.QuellenSteuerschlüssel.EinkaufsKonto.KontoNr.ToString() : "";
                li.SubItems[chBefreiungskonto.Index].Text = ucQStMwSt.QuellenSteuerschlüssel.Befreiungskonto != null ? ucQStMwSt.QuellenSteuerschlüssel.Befreiungskonto.KontoNr.ToString() : "";

                lvQuellensteuer.Items.Add(li);
            }

            // Trade tax withholding row, computed the same way with the trade tax key.
            if (ucQStGwSt.QuellenSteuerschlüssel != null)
            {
                ListViewItem li = new ListViewItem(new string[lvQuellensteuer.Columns.Count]);

                //  Percent Berechnung für Einzelwert
                basis =
                    QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben
                        (
                         ucQStGwSt.QuellenSteuerschlüssel,
                         tbEinzelpreis.Value, beleg.BruttoNetto, tbRabatt.Value, 
                         decimal.Zero, ((Steuerschlüssel)cobSteuerSchlüssel.SelectedItem).Steuersatz, beleg.NksBelegwährung);
                einzelwert =
                    QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben
                        (basis, ucQStGwSt.QuellenSteuerschlüssel);
                //  Percent Berechnung für Gesamtsumme
                basis =
                    QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben
                        (
                         ucQStGwSt.QuellenSteuerschlüssel,
                         tbGesamtpreis.Value, beleg.BruttoNetto, decimal.Zero, 
                         decimal.Zero, ((Steuerschlüssel)cobSteuerSchlüssel.SelectedItem).Steuersatz, beleg.NksBelegwährung);
                gesamtwert = QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben
                        (basis, ucQStGwSt.QuellenSteuerschlüssel);
                gesamtsumme += gesamtwert;
                //  Werte für Listview eintragen
                li.SubItems[chSteuerart.Index].Text = ucQStGwSt.QuellenSteuerschlüssel.Schlüsselart.Bezeichnung;
                li.SubItems[chNr.Index].Text = ucQStGwSt.QuellenSteuerschlüssel.StSchlNr.ToString();
                li.SubItems[chSteuersatz.Index].Text = ucQStGwSt.QuellenSteuerschlüssel.Steuersatz.ToString("n2") + " %";
                li.SubItems[chBasisbetrag.Index].Text = basis.ToString("n" + beleg.NksBelegwährung.ToString());
                li.SubItems[chMinbetrag.Index].Text = ucQStGwSt.QuellenSteuerschlüssel.MinBetrag.ToString();
                li.SubItems[chMaxbetrag.Index].Text = ucQStGwSt.QuellenSteuerschlüssel.MaxBetrag.ToString();
                li.SubItems[chFaktor.Index].Text = ucQStGwSt.QuellenSteuerschlüssel.MinBetragsFaktor.ToString();
                li.SubItems[chEinzelwert.Index].Text = einzelwert.ToString("n" + beleg.NksBelegwährung.ToString());
                li.SubItems[chGesamtwert.Index].Text = gesamtwert.ToString("n" + beleg.NksBelegwährung.ToString());
                li.SubItems[chVerkaufskonto.Index].Text = ucQStGwSt.QuellenSteuerschlüssel.VerkaufsKonto != null ? ucQStGwSt.QuellenSteuerschlüssel.VerkaufsKonto.KontoNr.ToString() : "";
                li.SubItems[chEinkaufskonto.Index].Text = ucQStGwSt.QuellenSteuerschlüssel.EinkaufsKonto != null ? ucQStGwSt.QuellenSteuerschlüssel.EinkaufsKonto.KontoNr.ToString() : "";
                li.SubItems[chBefreiungskonto.Index].Text = ucQStGwSt.QuellenSteuerschlüssel.Befreiungskonto != null ? ucQStGwSt.QuellenSteuerschlüssel.Befreiungskonto.KontoNr.ToString() : "";

                lvQuellensteuer.Items.Add(li);
            }
            
            // The total row is always added, even when no key is set; it then shows a zero sum.
            // Only the total value column is filled.
            ListViewItem liGesamtsumme = new ListViewItem(new string[lvQuellensteuer.Columns.Count]);
            liGesamtsumme.SubItems[chGesamtwert.Index].Text = Sprachtools.Translate("Gesamtsumme: ") + gesamtsumme.ToString("n" + beleg.NksBelegwährung.ToString());
            // Bold font taken from the list's own font sets the footer apart from the key rows.
            liGesamtsumme.Font = new Font(lvQuellensteuer.Font, FontStyle.Bold);
            lvQuellensteuer.Items.Add(liGesamtsumme);

        }
    }
}
