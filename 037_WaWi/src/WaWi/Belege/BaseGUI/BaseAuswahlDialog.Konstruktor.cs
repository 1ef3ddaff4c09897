/*
 * Builds and initialises the editing dialog for one document position. The constructor loads the
 * user and setup objects and configures controls by document type and caller side. It then calls
 * Maskenladen and applies protection rules in a fixed order: a three-way branch first, then
 * overrides for dates, booked positions, Gebinde positions, follow-up quantities and proforma
 * invoices. Finally the IsProtected setter can lock everything. That setter shares _isProtected
 * with the getter and calls ButtonsAktualisieren, which reads buOK.Enabled. CobEinheitFestlegen
 * and EinzelpreisMitRabattberechnen keep the unit picker lock and the discounted unit price
 * consistent with the position.
 */
using System;
using System.Data.SqlTypes;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Web.Services;

using DatabaseLibrary.Base;
using DatabaseLibrary.Misc;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;




using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Artikel.Gebindeverwaltung;


using static WindowsControlLibrary.Globalization.Sprachtools;

namespace WaWi.Belege.BaseGUI
{
    public partial class BaseAuswahlDialog : ZephirBaseDialog
    {
        /// <summary>
        /// Locks or unlocks the whole dialog. Setting it to true makes every control non-editable
        /// through SetEditable(this, false) and protects the OK buttons, the condition-article
        /// button, the objects, print-parameter and subtotal controls, then recomputes the
        /// navigation buttons.
        /// </summary>
        public bool IsProtected
        {
            get { return _isProtected; }

            set
            {
                // Assigning the value already held does nothing, so the per-control editable
                // states set earlier in the constructor are only overwritten when the flag
                // actually flips.
                if (_isProtected != value)
                {
                    _isProtected = value;

                    ZephirDialogHelper.SetEditable(this, !value);

                    buOK.Protected = value;
                    buOK2.Protected = value;
                    buOK3.Protected = value;
                    buOK4.Protected = value;

                    buKonditionsArtikel.Protected = value;
                    ucObjekte.Protected = value;

                    ucArtikelDruckParameter.Protected = value;
                    ucTeilsummenzugehörigkeit.Protected = value;

                    // Must run after the protection change because ButtonsAktualisieren derives
                    // Vor/Zurück from buOK.Enabled.
                    ButtonsAktualisieren();
                }
            }
        }
        /// <summary>
        /// True for follow-up article positions, for positions that have a follow-up or a
        /// predecessor, and for any sales document unless the position type is
        /// ZusatzkostenVorposition. Example: a plain sales position gives true, while the same
        /// position on a purchase document gives false. CobEinheitFestlegen reads this.
        /// </summary>
        public bool CobEinheitSperren { get { return pos is FolgeArtikelPosition || pos.HatFolgeposition || pos.VorgängerPosition != null || (BelegTypen.IsVerkaufbeleg(belegTyp) && pos.PositionsTyp != PositionsTyp.ZusatzkostenVorposition); } }

        /// <summary>
        /// OK is accepted exactly when the first OK button is enabled.
        /// </summary>
        protected override bool DialogResultOKAllowed { get { return buOK.Enabled; } }

        public bool Nächster { get { return nächster; } }

        /// <summary>
        /// True only when the article's purchase and sales units differ and the picker currently
        /// shows the unit whose ID matches the article's sales unit.
        /// </summary>
        protected bool VerkaufsEinheitAusgewählt { get { return pos.bEkVkEinheitenUnterschiedlich && ucEinheitenPicker.WaWiEinheit.ID == pos.BasisArtikel.VkEinheit.ID; } }

        public decimal BruttoGesamtwert { get; set; }
        public decimal NettoGesamtwert { get; set; }

        /// <summary>
        /// Builds a parenthesised list from the six credit-note and complaint document type
        /// numbers, using Util.Tuple2String with a comma separator. The result is cached in
        /// gu_re_pr, so the string is built on the first read only.
        /// </summary>
        private string GU_RE_PR { get { if (gu_re_pr == null) { gu_re_pr = "(" + Util.Tuple2String(new List<int>() { (int)BelegTyp.GutschriftRechnungskopie, (int)BelegTyp.Gutschriftanforderung, (int)BelegTyp.GutschriftForm, (int)BelegTyp.Gutschrift, (int)BelegTyp.ReklamationsrechnungForm, (int)BelegTyp.Reklamationsrechnung }, ",") + ")"; } return gu_re_pr; } }

        protected string StatusText
        {
            get
            {
                return lbStatusText.Text;
            }
            set
            {
                lbStatusText.Text = value;
            }
        }

        /// <summary>
        /// Initialisiert die Maske.
        /// </summary>
        /// <param name="Pos">Zu bearbeitende Position</param>
        /// <param name="Isnew">True wenn es sich um die Neuanlage einer Position handelt, False bei einer Bearbeitung</param>
        public BaseAuswahlDialog(IArtikelPosition Pos, bool Isnew, BelegEditFormularBase.VorundZurückzuStände Zustand, bool IstVerkaufsbelegeAufrufer, decimal Kurs, bool GaebMöglich)
        {
            InitializeComponent();

            if (User.Current == null) { return; /*Abbruch im Konstruktor, ist aber OK, da durch Rückgabe von null kein Fehler gemeldet wird*/ }
            // The user and the three setup objects fetched here are read throughout the rest of
            // the constructor (decimal places, source-tax availability, the Colombian chart
            // setting), so they must be loaded before any control is configured.
            user = User.Current;
            einrichtung = ZephirEinrichtung.GetEinrichtung();
            WawiEinrichtung = WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();
            fibuParam = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter();

            this.GaebMöglich = GaebMöglich;

            this.IstVerkaufsbelegeAufrufer = IstVerkaufsbelegeAufrufer;

            cobVerwSchl.Items.AddRange(VDAverwendungsschlüssel.GetValues());

            pos = Pos;
            buttonzustand = Zustand;
            blinkTimer = new Timer();

            // The condition-article view is offered through the dialog's context menu only when
            // GAEB is possible. The Alt+7 text is only appended to the menu caption after a tab.
            if (GaebMöglich)
            {
                ContextMenu = new ContextMenu();
                ContextMenu.MenuItems.Add(new MenuItem(Translate("Ansicht Konditionsartikel") + "\t" + Translate("Alt+7"), new EventHandler(miKonditionsArtikel_Click)));
            }

            // New positions get no previous/next navigation. Existing ones compute the enabled
            // state now, and it is recomputed later if IsProtected changes.
            if (Isnew)
            {
                buZurück.Visible = false;
                buVor.Visible = false;
            }
            else
            {
                ButtonsAktualisieren();
            }

            // Set before the controls are filled below. This constructor does not reset it.
            loading = true;

            // Raw-material surcharge positions get the empty unit and no search handler. Other
            // base-article positions subscribe to Suchen2. Other position kinds get neither.
            if (pos is BasisArtikelPosition basispos)
            {
                if (basispos.FolgeverarbeitungsTyp == FolgeverarbeitungsTyp.Rohstoffaufpreis)
                {
                    ucEinheitenPicker.SetzeEinheit(WaWiEinheit.LeereEinheit);
                }
                else
                {
                    ucEinheitenPicker.Suchen2 += new EinheitenPicker2.SuchenEventHandler(ucEinheitenPicker_Suchen2);
                }
            }

            #region Steuergruppe
            // Without source tax the whole tax tab is removed. Otherwise the three pickers receive
            // their key kind and the position's stored keys.
            if (!fibuParam.Quellensteuermöglich)
            {
                tabControl.TabPages.Remove(tabPageSteuern);
            }
            else
            {
                //Schlüsselarten setzen
                ucQStGewinn.QuellenSchlüsselart = SchlüsselArt.QuellensteuerGewinn;
                ucQStMwSt.QuellenSchlüsselart = SchlüsselArt.QuellensteuerMwSt;
                ucQStGwSt.QuellenSchlüsselart = SchlüsselArt.QuellensteuerGwSt;

                ucQStGewinn.QuellenSteuerschlüssel = pos.QStSchlüsselGewinn;
                ucQStMwSt.QuellenSteuerschlüssel = pos.QStSchlüsselMwSt;
                ucQStGwSt.QuellenSteuerschlüssel = pos.QStSchlüsselGwSt;

                // The list view shows only the accounts for the caller's side. Sales hides the
                // purchase account. Purchase hides the sales account and the exemption account.
                // Each hidden column is also marked as protected at its index.
                if (IstVerkaufsbelegeAufrufer)
                {
                    lvQuellensteuer.HideColumn(chEinkaufskonto);
                    lvQuellensteuer.SpaltenGeschützt[chEinkaufskonto.Index] = 1;
                }
                else
                {
                    lvQuellensteuer.HideColumn(chVerkaufskonto);

                    lvQuellensteuer.SpaltenGeschützt[chVerkaufskonto.Index] = 1;

                    lvQuellensteuer.HideColumn(chBefreiungskonto);

                    lvQuellensteuer.SpaltenGeschützt[chBefreiungskonto.Index] = 1;
                }
            }
            #endregion

            // The collective-account picker and its label exist only for the Colombian chart
            // setting. The label text then depends on whether the document is a purchase or a
            // sales document.
            ucSammelkonto.Visible = laSammelkonto.Visible = fibuParam.SKRKolumbienEingestellt;

            // The document and its type are taken from the position here. All document-type
            // decisions below depend on these two fields.
            beleg = pos.Beleg;
            belegTyp = beleg.BelegTyp;
            ucSachkonto.User = user;
            if (fibuParam.SKRKolumbienEingestellt)
            {
                ucSammelkonto.User = user;
                ucSammelkonto.Funktion = FiBuModul.Base.KontoFunktion.Sammelkonto;
                laSammelkonto.Text = BelegTypen.IsEinkaufbeleg(belegTyp) ? Translate("SK Verbindlichkeiten") : Translate("SK Forderungen");
            }

            // Purchase documents post to an input-tax function. Every other type posts to an
            // output-tax function.
            if (BelegTypen.IsEinkaufbeleg(belegTyp))
                ucSachkonto.Funktion = FiBuModul.Base.KontoFunktion.Vorst;
            else
                ucSachkonto.Funktion = FiBuModul.Base.KontoFunktion.Mehrwertst;

            ucLagerPicker.User = user;
            ucLagerPicker.LagerplatzCombo = cobLagerplatz;
            ucKostenstelle.user = user;
            ucKostenstelle.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle;
            ucKostenträger.user = user;
            ucKostenträger.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenträger;

            ucVertreter1.User = user;
            ucVertreter2.User = user;
            ucArtikelDruckParameter.FillArtikelDruckAnsicht(belegTyp);
            ucTeilsummenzugehörigkeit.FillTeilsummen();
            cobAlternativ.Items.AddRange(AlternativPosition.GetValues());

            // Formats are "n" plus a digit count. For example, 3 quantity decimals give "n3",
            // three decimal places. Prices use the document's price precision and the total uses
            // the document currency precision.
            tbMenge.Format = "n" + einrichtung.MengenangabenNKS;
            tbEinzelpreis.Format = "n" + beleg.NksPreise;
            tbGesamtpreis.Format = "n" + beleg.NksBelegwährung;

            if (!IstVerkaufsbelegeAufrufer)
                ucObjekte.IstEinkauf = true;

            lGeschäftspartner.Text = ArtikelDruckAnsicht.ZugeordneterGeschäftspartner.BelegSpezifischeBezeichnung(belegTyp);

            if (BelegTypen.IsEinkaufbeleg(belegTyp))
                ucGeschäftspartnerDirektartikel.GeschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.Kunde;
            else
                ucGeschäftspartnerDirektartikel.GeschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.Lieferant;
            ucGeschäftspartnerDirektartikel.Geschäftspartner = pos.ZugeordneterGeschäftspartner;

            tbSelbstkostenPreis.Format = "n" + beleg.NksPreise;
            tbEinzelpreisRabattiert.Format = "n" + beleg.NksPreise;

            pictureHolder.Protected = true;

            // The discounted price box starts from the position's VKpreis. On the purchase side it
            // is relabelled, and the manufacturer discount is shown only for sales callers.
            tbEinzelpreisRabattiert.Value = pos.VKpreis;

            if (IstVerkaufsbelegeAufrufer)
            {
                tbHerstellerrabatt.Value = pos.Lieferantenrabatt;
            }
            else
            {
                lEinzelPreisRabattiert.Text = Translate("Einkaufspreis");

                lHerstellerrabatt.Visible = false;
                tbHerstellerrabatt.Visible = false;
                zephirLabel7.Visible = false;
            }

            // Cost-centre and cost-unit validation is switched off only for the duration of
            // Maskenladen and switched back on immediately afterwards.
            ucKostenstelle.KSTValidieren = false;
            ucKostenträger.KSTValidieren = false;
            Maskenladen();
            ucKostenstelle.KSTValidieren = true;
            ucKostenträger.KSTValidieren = true;

            // On sales documents the delivery date gets a context menu that toggles the fixed
            // flag. Its caption names the state it would switch to.
            if (BelegTypen.IsVerkaufbeleg(belegTyp))
            {
                ContextMenu cm = new ContextMenu();
                miLieferFix.Text = pos.IstFix ? Translate("Liefertermin normal") : Translate("Liefertermin fix");
                miLieferFix.Click += new EventHandler(miLieferFix_Click);
                cm.MenuItems.Add(miLieferFix);
                dateLieferfrist.ContextMenu = cm;
            }

            // Exactly one of three branches applies. If invoice values are protected, everything
            // is read-only except groupBox2, which follows the document's edit mode, and both
            // dates are locked. Follow-up and freight positions get a read-only general tab with
            // selected price, storage, project and discount fields reopened. All other positions
            // are made fully editable.
            if (beleg.FakturawerteGeschützt)
            {
                ZephirDialogHelper.SetEditable(this, false);
                ZephirDialogHelper.SetEditable(groupBox2, beleg.Editiermodus);
                dateLieferfrist.Protected = true;
                dateFällig2.Protected = true;
            }
            else if (pos is FolgeArtikelPosition || pos.PositionsTyp == PositionsTyp.Frachtforderung)
            {
                ZephirDialogHelper.SetEditable(tabPageAllgemein, false);

                tbKundenposition.Protected = true;
                tbPosition.Protected = true;

                cobSteuerSchlüssel.Protected = true;
                ucQStGewinn.Protected = true;
                ucQStMwSt.Protected = true;
                ucQStGwSt.Protected = true;

                ucLagerPicker.Protected = false;
                tbEinzelpreis.Protected = false;
                tbGesamtpreis.Protected = false;
                tbEinzelpreisRabattiert.Protected = false;
                ucProjekt.Protected = false;
                tbSelbstkostenPreis.Protected = false;

                // Example: on a normal invoice both dates become protected. On an
                // Abschlagsrechnung or Form they stay editable.
                dateLieferfrist.Protected = dateFällig2.Protected = pos.Beleg.BelegTyp != BelegTyp.Abschlagsrechnung && pos.Beleg.BelegTyp != BelegTyp.Form;

                tbRabatt.Protected = false || (pos.BasisArtikel != null && pos.BasisArtikel.PositionsRabatt == false);
                tbHerstellerrabatt.Protected = false || (pos.BasisArtikel != null && pos.BasisArtikel.PositionsRabatt == false);
            }
            else
            {
                ZephirDialogHelper.SetEditable(this, true);
            }

            // Runs after the branch above, so for these three types the dates are unlocked even
            // when the invoice-values branch locked them.
            if (pos.Beleg.BelegTyp == BelegTyp.Abschlagsrechnung ||
                pos.Beleg.BelegTyp == BelegTyp.Form ||
                pos.Beleg.BelegTyp == BelegTyp.GutschriftForm)
            {
                dateLieferfrist.Protected = false;
                dateFällig2.Protected = false;
            }

            // A fixed delivery date is shown in red on both the date field and its label.
            if (pos.IstFix)
            {
                dateLieferfrist.ForeColor = Color.Red;
                laFälligkeitsdatum.ForeColor = Color.Red;
            }
            else
            {
                dateLieferfrist.ForeColor = Control.DefaultForeColor;
                laFälligkeitsdatum.ForeColor = Control.DefaultForeColor;
            }

            var istBisherVerbucht = false;
            var sachkontoAngepasst = false;

            // The booked check runs only for positions already in an invoice and only if at least
            // one account picker is still editable. Its result locks the cost centre and cost
            // unit.
            if (pos.InRechnung != 0)
            {
                if (!ucKostenstelle.Protected || !ucKostenträger.Protected || !ucSachkonto.Protected)
                {
                    istBisherVerbucht = sachkontoAngepasst = BelegEditFormularBase.CheckPos4Verbucht(pos.BestellungsPositionID, this.beleg);
                    ucKostenstelle.Protected = sachkontoAngepasst;
                    ucKostenträger.Protected = sachkontoAngepasst;
                }
            }

            if (fibuParam.SKRKolumbienEingestellt)
            {
                ucSammelkonto.Protected = istBisherVerbucht;
            }

            // The account and the tax key take the booked flag in every case. When the check above
            // was skipped the flag is false, so these become editable even if a branch above had
            // protected them.
            ucSachkonto.Protected = istBisherVerbucht;
            cobSteuerSchlüssel.Protected = istBisherVerbucht;

            // The alternative-position selection is kept only for Anfrage and Bestellung.
            if(belegTyp != BelegTyp.Anfrage && belegTyp != BelegTyp.Bestellung)
            {
                laAlternativ.Visible = false;
                cobAlternativ.Visible = false;
            }

            // Gebinde-assignment positions get quantity, unit and storage locked. Both Gebinde
            // controls are initialised with the linked position, and a selection change in the
            // carrier control is wired up. The edit button is visible only on main documents.
            // Other positions hide the Gebinde area.
            if (pos.PositionsTyp != PositionsTyp.GebindeZuordnung)
                ShowGebinde(false);
            else
            {
                tbMenge.Protected = true;
                ucEinheitenPicker.Protected = true;
                ucLagerPicker.Protected = true;
                cobLagerplatz.Protected = true;

                if (pos != null)
                {
                    ctrlGebindeTrägerObjekte.GebindeObjektAuswahlGeändert += ctrlGebindeTrägerObjekte_GebindeObjektAuswahlGeändert;

                    var verknüpftePosition = beleg.GetVerknüpftePosition(pos);
                    ctrlGebindeTrägerObjekte.Init(verknüpftePosition, pos, GebindeModus.Gebinde, false);
                    ctrlGebindeArtikelObjekte.Init(verknüpftePosition, pos, GebindeModus.GebindeArtikel, false);

                    buGebindeZuordnungBearbeiten.Visible = BelegTypen.IsHauptbeleg(belegTyp);
                }
            }

            // The notes button appears only on purchase documents whose position references a
            // third-party service or a third-party price request.
            buFlNotiz.Visible = BelegTypen.IsEinkaufbeleg(belegTyp) && (pos.ConstraintFremdleistungID() != 0 || pos.ConstraintPreisanfrageFremdleistungID() != 0);

            // The quantity may not cross the amount already called off. Example: Menge 10 with 4
            // called off gives sign 1, so MinValue becomes 4. Menge −10 with 4 called off gives
            // −4, so MaxValue becomes −4. Menge 0 gives sign 0, so MinValue becomes 0.
            if (pos.HatFolgeposition)
            {
                ucQStGewinn.Protected = true;
                ucQStMwSt.Protected = true;
                ucQStGwSt.Protected = true;

                //Nur die verbliebene Menge verwenden
                decimal mengenvorzeichen = Math.Sign(pos.Menge);
                decimal mengensalden = Math.Abs(pos.AbgerufeneMenge) * mengenvorzeichen;

                //Position schon teilweise abgerufen. Kein Abruf in der anderen Richtung erlaubt.
                if (mengensalden < 0)
                {
                    tbMenge.MaxValue = mengensalden;
                }
                else
                {
                    tbMenge.MinValue = mengensalden;
                }
            }

            // The quantity is locked when a proforma invoice exists for this position, unless the
            // document is itself a proforma invoice.
            if (!BelegTypen.IsProformarechnung(belegTyp) && beleg.ProformarechnungFinden(out bool proformaBezahlt, out _, pos.ID))
            {
                tbMenge.Protected = true;
            }

            // Purchase documents label the account as a cost account, hide cost price and sales
            // reps, lock drop shipment and pick customers as assigned partners. Sales documents
            // pick suppliers.
            if (BelegTypen.IsEinkaufbeleg(belegTyp))
            {
                lbSelbstkostenPreis.Visible = false;
                tbSelbstkostenPreis.Visible = false;

                lbFiBuKonto.Text = Translate("Kostenkonto");

                gbVertreter.Hide();

                cbDirektlieferung.Protected = true;

                ucZugeordneterGeschäftspartner.GeschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.Kunde;
            }
            else
            {
                lbFiBuKonto.Text = Translate("Erlöskonto");

                ucZugeordneterGeschäftspartner.GeschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.Lieferant;
            }

            // Reserving a position is offered only for Auftrag and Anfrage.
            if (belegTyp != BelegTyp.Auftrag && belegTyp != BelegTyp.Anfrage)
            {
                cbPositionReservieren.Visible = false;
            }

            // Shows the currency code, falling back to the short name when the code is an empty
            // string.
            laWährung.Text = beleg.AnzeigeWährung.WKZ != "" ? beleg.AnzeigeWährung.WKZ : beleg.AnzeigeWährung.Kurzbez;
            laArtikel.Text = ArtikelPickerLabel();
            laZugeordneterGeschäftspartner.Text = ArtikelDruckAnsicht.ZugeordneterGeschäftspartner.BelegSpezifischeBezeichnung(belegTyp);
            laFälligkeitsdatum.Text = ArtikelDruckAnsicht.Fälligkeitsdatum.BelegSpezifischeBezeichnung(belegTyp);
            // The second due date is hidden when the document type has no specific label for it,
            // and for both purchase down-payment types.
            var tmp = ArtikelDruckAnsicht.Fälligkeitsdatum2.BelegSpezifischeBezeichnung(belegTyp);
            if (tmp != null &&
                belegTyp != BelegTyp.EinkaufAbschlagsrechnung &&
                belegTyp != BelegTyp.EinkaufAbschlagsrechnungVordruck)
                laFälligkeitsdatum2.Text = tmp;
            else
            {
                laFälligkeitsdatum2.Visible = false;
                dateFällig2.Visible = false;
            }

            isnew = Isnew;

            // All OK buttons share one shortcut hint and all cancel buttons share another.
            string f = Translate("F2 oder Strg+Enter");
            string h = Translate("Escape");
            toolTip.SetToolTip(buOK, f);
            toolTip.SetToolTip(buOK2, f);
            toolTip.SetToolTip(buOK3, f);
            toolTip.SetToolTip(buOK4, f);
            toolTip.SetToolTip(buOK6, f);
            toolTip.SetToolTip(buAbbrechen, h);
            toolTip.SetToolTip(buAbbrechen2, h);
            toolTip.SetToolTip(buAbbrechen3, h);
            toolTip.SetToolTip(buAbbrechen4, h);
            toolTip.SetToolTip(buAbbrechen6, h);

            // For a new position the OK buttons read "Weiter" instead of their designer text.
            if (isnew)
            {
                string s = Translate("Weiter");
                buOK.Text = s;
                buOK2.Text = s;
                buOK3.Text = s;
                buOK4.Text = s;
            }

            buRabattAuswahl.SetCompanion(tbEinzelpreis);

            // On third-party service orders the total-price label is replaced by a link label
            // placed at the same location and size. It is kept aligned through the label's
            // LocationChanged and SizeChanged events, and the original label is hidden.
            if (belegTyp == BelegTyp.Bestellung)
            {
                if (beleg.TypSchlüssel == TypSchlüssel.Fremdleistung ||
                    beleg.TypSchlüssel == TypSchlüssel.FremdleistungAngebot)
                {
                    zlk = new LinkLabel();
                    tabPageAllgemein.Controls.Add(zlk);
                    zlk.TextAlign = ContentAlignment.MiddleRight;
                    zlk.Text = Translate("Gesamtpreis");
                    zlk.Location = lbGesamtpreis.Location;
                    zlk.Size = lbGesamtpreis.Size;
                    zlk.LinkClicked += new LinkLabelLinkClickedEventHandler(zlk_LinkClicked);
                    lbGesamtpreis.LocationChanged += new EventHandler(lbGesamtpreis_LocationChanged);
                    lbGesamtpreis.SizeChanged += new EventHandler(lbGesamtpreis_SizeChanged);
                    lbGesamtpreis.Hide();
                }
            }

            // Locks the dialog if it is already locked, or if the document is not in edit mode, is
            // booked or is closed. Through the setter this overrides every editable state chosen
            // above.
            IsProtected = IsProtected || !pos.Beleg.Editiermodus || pos.Beleg.Verbucht || pos.Beleg.Abgeschlossen;

            // Assigned last, after the protection step, so both text buttons end up enabled
            // whatever that step did to them.
            buKurztext.Enabled = true;
            buLangtext.Enabled = true;
        } // BaseAuswahlDialog

        #region Override

        /// <summary>
        /// Raises Picker_ContentChanged once with empty arguments so dependent fields are
        /// refreshed. Subclasses may override it.
        /// </summary>
        protected virtual void AfterInit()
        {
            Picker_ContentChanged(this, EventArgs.Empty);
        }

        protected Panel ArtikelNummerPanel()
        {
            return artikelnummerPanel;
        }

        /// <summary>
        /// Reloads the article objects for the Gebinde object currently selected in the carrier
        /// control.
        /// </summary>
        private void ArtikelObjekteFürGebindeArtikelLaden()
        {
            var verknüpftePosition = beleg.GetVerknüpftePosition(pos);
            ctrlGebindeArtikelObjekte.LadeArtikelObjekteFürGebindeObjekt(ctrlGebindeTrägerObjekte.AusgewähltesEinzelObjekt);
        }

        #endregion

        /// <summary>
        /// Vor is enabled in the NichtsGeschützt or GeschütztZurück state, and Zurück in the
        /// NichtsGeschützt or GeschütztVor state, and both also require buOK to be enabled.
        /// Example: in GeschütztVor with OK enabled, only Zurück is active.
        /// </summary>
        private void ButtonsAktualisieren()
        {
            buVor.Enabled = ((buttonzustand == BelegEditFormularBase.VorundZurückzuStände.NichtsGeschützt || buttonzustand == BelegEditFormularBase.VorundZurückzuStände.GeschütztZurück)) && buOK.Enabled;

            buZurück.Enabled = ((buttonzustand == BelegEditFormularBase.VorundZurückzuStände.NichtsGeschützt || buttonzustand == BelegEditFormularBase.VorundZurückzuStände.GeschütztVor)) && buOK.Enabled;
        }

        public void cbEinkaufsichtbarSetzen()
        {
            // The purchase checkbox is visible only for order-type purchase documents and
            // down-payment documents, and only for a base-article position with no article set.
            cbEinkauf.Visible = (BelegTyp.Bestellung == beleg.BelegTyp || BelegTyp.Angebotsbestellung == beleg.BelegTyp || BelegTyp.EinkaufAbschlagsrechnung == beleg.BelegTyp || BelegTyp.EinkaufAbschlagsrechnungVordruck == beleg.BelegTyp) && pos != null && pos is BasisArtikelPosition && pos.Artikel == null;
        }

        /// <summary>
        /// Legt die Einheit der Position im Einheitenpicker fest und sperrt die Auswahl,
        /// wenn Einkaufs- und Verkaufseinheit des Artikels unterschiedlich sind.
        /// </summary>
        /// <param name="Sperren234"></param>
        protected void CobEinheitFestlegen(bool Sperren234)
        {
            // Without an article or a supplier article there is no unit to set, so the picker is
            // left untouched.
            if (pos.Artikel == null && pos.Lieferantenartikel == null) return;

            WaWi.Artikel.Artikelstamm.BasisArtikel a = pos.BasisArtikel;

            //Auswahl der Einheit wird auf die bezugnehmende Artikeleinheit festgelegt!
            ucEinheitenPicker.SetzeEinheit(pos.WaWiEinheit);

            // Base-article positions get verkaufsbelegberücksichtigen set before the lock decision
            // below.
            if (pos is BasisArtikelPosition)
                (pos as BasisArtikelPosition).verkaufsbelegberücksichtigen = true;

            // The lock is changed only when purchase and sales units differ. A base-article
            // position opened from a sales caller stays selectable. Otherwise CobEinheitSperren
            // decides.
            if (pos.bEkVkEinheitenUnterschiedlich)
            {
                if (pos is BasisArtikelPosition && IstVerkaufsbelegeAufrufer)
                {
                    ucEinheitenPicker.Protected = false;
                }
                else
                {
                    ucEinheitenPicker.Protected = CobEinheitSperren;
                }
            }
        }

        protected void EinzelpreisMitRabattberechnen()
        {
            // Skipped when the total price is protected, and while the discounted price box has
            // focus, so a value being typed there is not replaced.
            if (!tbGesamtpreis.Protected && !tbEinzelpreisRabattiert.Focused)
            {
                // The discount counts as 0 when an article exists and its base article disallows
                // position discounts. Quantity 1 and vpe 1 make the result the price of a single
                // unit, rounded to the document's price precision.
                decimal ep = tbEinzelpreis.Value,
                    rabatt = pos.Artikel != null && pos.BasisArtikel.PositionsRabatt == false ? 0 : tbRabatt.Value,
                    vpe = 1;
                tbEinzelpreisRabattiert.Value = Base.Belege.PositionsGesamtpreisBerechnen(ep, 1, vpe, rabatt, beleg.NksPreise, pos.bVerkaufseinheitAusgewählt);
            }
        }
    }
}
