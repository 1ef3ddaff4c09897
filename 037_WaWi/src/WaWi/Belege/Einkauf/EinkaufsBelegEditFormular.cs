/*
 * Purchase-document edit form: it configures the shared document editor for the supplier side and
 * builds a conversion menu that turns the current document into a follow-up document. Menu clicks
 * and keyboard shortcuts both end in überführungsMenu_Click. That method first reruns
 * ÜberführungsMenu_Popup, so Enabled states match the current positions. It then maps the item to
 * a BelegTyp through GetBelegTyp and passes it to the base class's Überführung. ProcessCmdKey
 * translates configured keys into the same handler through SelectMenuItemCase, but only when the
 * document has positions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FiBuModul.Base;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.Einkauf
{
    public partial class EinkaufsBelegEditFormular: BelegEditFormularBase
    {
        #region Constructor

        /// <summary>
        /// Chains to the full constructor with no document list form and false for the token flag,
        /// then sets überfuehrtzumweiterverwenden after all of that set-up has run.
        /// </summary>
        public EinkaufsBelegEditFormular(BelegBase Beleg)
            : this(Beleg, null, false)
        {
        	überfuehrtzumweiterverwenden = true;
		}

        /// <summary>
        /// Passes the two license types, the code "0B", the list form and the token flag to the
        /// base editor; the false argument is fixed for every purchase form.
        /// </summary>
        public EinkaufsBelegEditFormular(BelegBase Beleg,
                                         BelegeFormularBase BelegeFormular,
                                         bool ÜbernehmeBelegToken)
            :
            base(Beleg, new[] { CallaTia.LizenzTyp.EinkaufsBelegeERP, CallaTia.LizenzTyp.VerkaufsBelegeProjekt }, "0B", BelegeFormular, false, ÜbernehmeBelegToken)
        {
            InitializeComponent();

            // Without a current user the constructor stops right after InitializeComponent, so the
            // list view, the conversion menu items and the menu labels below stay unconfigured.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
            {
                return;
            }

            lvPositionen.IsVerkaufsbelegelistview = false;

            // Purchase documents hide the customer article number column.
            lvPositionen.HideColumn(lvPositionen.chKundenartikelnummer);

            // Fills the conversion menu and hooks its Opening event; ÜberführungsMenuAnpassen at
            // the end runs only after the items are in the menu.
            InitÜberführungsMenu();
            ShowErträge(false);
            ShowVertreter(false);
            ShowPreisliste(false);
            SetSchlüsselart(SchlüsselArt.Vorsteuer);

            miArtikelEKPaktualisieren.Text =
                WindowsControlLibrary.Globalization.Sprachtools.Translate("Einzelpreis aktualisieren");
            miArtikelEKPaktualisieren2.Text =
                WindowsControlLibrary.Globalization.Sprachtools.Translate("Einzelpreis aktualisieren");
            ÜberführungsMenuAnpassen();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Hides the base ClientSize: reads return the base value, and every assignment through
        /// this type is discarded, so the size set by the designer cannot be changed through this
        /// property.
        /// </summary>
        public new Size ClientSize
        {
            get { return base.ClientSize; }
            set { }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Opens the purchase document list with advanced search off; it matches the overload below
        /// with false.
        /// </summary>
        internal override BelegeFormularBase GetBelegeFormular(Action<BelegeFormularBase> ÜberführungsProlog,
                                                               BelegController BC4Übernahme)
        {
            return new EinkaufsBelegeFormular(beleg, true, ÜberführungsProlog, BC4Übernahme, false);
        }

        internal override BelegeFormularBase GetBelegeFormular(Action<BelegeFormularBase> ÜberführungsProlog,
                                                               BelegController BC4Übernahme,
                                                               bool enableSuchAdvanced)
        {
            return new EinkaufsBelegeFormular(beleg, true, ÜberführungsProlog, BC4Übernahme, enableSuchAdvanced);
        }

        /// <summary>
        /// Menu items are compared by reference, so only the exact instances from the designer
        /// match; any other item, separators included, reaches the InvalidOperationException.
        /// </summary>
        protected override BelegTyp GetBelegTyp(ToolStripItem Item)
        {
            if (Item == miPreisanfrage)
            {
                return BelegTyp.Preisanfrage;
            }
            else if (Item == miBestellung)
            {
                return BelegTyp.Bestellung;
            }
            else if (Item == miWareneingang)
            {
                return BelegTyp.Wareneingang;
            }
            else if (Item == miEinlagerung)
            {
                return BelegTyp.Einlagerung;
            }
            else if (Item == miProformarechnung)
            {
                return BelegTyp.Proforma_Rechnung;
            }
            else if (Item == miEingangsrechnung)
            {
                return BelegTyp.Eingangsrechnung;
            }
            else if (Item == miRückgabeauftrag)
            {
                return BelegTyp.Rückgabeauftrag;
            }
            else if (Item == miRüstscheinWR)
            {
                return BelegTyp.Rüstschein_WR;
            }
            else if (Item == miRüstscheinLBS)
            {
                return BelegTyp.Rüstschein_LBS;
            }
            else if (Item == miWarenrückgabe)
            {
                return BelegTyp.Warenrückgabe;
            }
            else if (Item == miGutschrift)
            {
                return BelegTyp.Gutschrift;
            }
            else if (Item == miAbrufbestellung)
            {
                return BelegTyp.Bestellabruf;
            }
            else if (Item == miBeistelllieferschein)
            {
                return BelegTyp.Beistelllieferschein;
            }
            else if (Item == miVerbrauchsmeldungLBS)
            {
                return BelegTyp.Verbrauchsmeldung;
            }
            else if (Item == miStornierungEK)
            {
                return BelegTyp.Stornierung;
            }
            else if (Item == miVerbrauchsmeldungLKL)
                return BelegTyp.Lager_Konsignationsverbrauch_Lieferant;

            throw new InvalidOperationException();
        }

        /// <summary>
        /// The business partner on every purchase document here is a supplier.
        /// </summary>
        protected override GeschäftspartnerTyp GetGeschäftspartnerTyp()
        {
            return GeschäftspartnerTyp.Lieferant;
        }

        /// <summary>
        /// Sets the professional render mode before assigning ColorRenderer, then adds the items.
        /// </summary>
        private void InitÜberführungsMenu()
        {
            ÜberführungsMenu.RenderMode = ToolStripRenderMode.Professional;
            ÜberführungsMenu.Renderer = new ColorRenderer();
            // The order of this array sets the display order. It differs from the field order, and
            // the four separators split the items into groups, e.g. Proformarechnung and Rechnung
            // sit between separator2 and separator3.
            ÜberführungsMenu.Items.AddRange(new ToolStripItem[]
            {
                miPreisanfrage,
                separator1,
                miBestellung,
                miRüstscheinLBS,
                miBeistelllieferschein,
                miWareneingang,
                miEinlagerung,
                separator2,
                miProformarechnung,
                miEingangsrechnung,
                separator3,
                miRückgabeauftrag,
                miRüstscheinWR,
                miWarenrückgabe,
                miGutschrift,
                separator4,
                miAbrufbestellung,
                miStornierungEK,
                miVerbrauchsmeldungLBS,
                miVerbrauchsmeldungLKL
            });

            // Recomputes Enabled states each time the menu opens.
            ÜberführungsMenu.Opening += ÜberführungsMenu_Popup;
        }


        //  subclass overridden to process the accelerators for the
        //  conversion menu items we defined
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // A document with no positions handles no conversion shortcut; every key goes straight
            // to the base form.
            if (beleg.Positionen.Count == 0)
                return base.ProcessCmdKey(ref msg, keyData);

            // Returning true marks the key as handled so the base form does not process it again;
            // None and e0 break out and fall through to the base.
            switch (SelectMenuItemCase(keyData))
            {
                case eKCO_EBEF.None:
                    break;
                case eKCO_EBEF.e0:
                    break;
                case eKCO_EBEF.miPreisanfrage:
                    überführungsMenu_Click(miPreisanfrage, EventArgs.Empty);
                    return true;
                case eKCO_EBEF.miBestellung:
                    überführungsMenu_Click(miBestellung, EventArgs.Empty);
                    return true;
                case eKCO_EBEF.miEinlagerung:
                // Both the plain and the LBS storage key open the same Einlagerung conversion.
                case eKCO_EBEF.miEinlagerungUbL:
                    überführungsMenu_Click(miEinlagerung, EventArgs.Empty);
                    return true;
                case eKCO_EBEF.miEingangsrechnung:
                    überführungsMenu_Click(miEingangsrechnung, EventArgs.Empty);
                    return true;
                case eKCO_EBEF.miProformarechnung:
                    überführungsMenu_Click(miProformarechnung, EventArgs.Empty);
                    return true;
                case eKCO_EBEF.miWareneingang:
                    überführungsMenu_Click(miWareneingang, EventArgs.Empty);
                    return true;
                case eKCO_EBEF.miRückgabeauftrag:
                    überführungsMenu_Click(miRückgabeauftrag, EventArgs.Empty);
                    return true;
                case eKCO_EBEF.miVerbrauchsmeldungLBS:
                    überführungsMenu_Click(miVerbrauchsmeldungLBS, EventArgs.Empty);
                    return true;
                case eKCO_EBEF.miRüstscheinWR:
                    überführungsMenu_Click(miRüstscheinWR, EventArgs.Empty);
                    return true;
                case eKCO_EBEF.miWarenrückgabe:
                    überführungsMenu_Click(miWarenrückgabe, EventArgs.Empty);
                    return true;
                case eKCO_EBEF.miGutschrift:
                    überführungsMenu_Click(miGutschrift, EventArgs.Empty);
                    return true;
                case eKCO_EBEF.miAbrufbestellung:
                    überführungsMenu_Click(miAbrufbestellung, EventArgs.Empty);
                    return true;
                case eKCO_EBEF.miStornierungEK:
                    überführungsMenu_Click(miStornierungEK, EventArgs.Empty);
                    return true;

            }

            return base.ProcessCmdKey(ref msg, keyData);

        }

        /// <summary>
        /// Compares the full keyData, including modifier bits, with each configured key in this
        /// order, and the first match wins. If Preisanfrage and Bestellung were both set to
        /// Ctrl+Shift+P, Preisanfrage would be returned. There are no branches for Rüstschein LB,
        /// Beistelllieferschein or Konsignationsverbrauch, so those keys give None.
        /// </summary>
        private eKCO_EBEF SelectMenuItemCase(Keys keyData)
        {
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Preisanfrage))
            {
                return eKCO_EBEF.miPreisanfrage;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Bestellung))
            {
                return eKCO_EBEF.miBestellung;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Einlagerung))
            {
                return eKCO_EBEF.miEinlagerung;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Eingangsrechnung))
            {
                return eKCO_EBEF.miEingangsrechnung;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Proformarechnung))
            {
                return eKCO_EBEF.miProformarechnung;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.EinlagerungÜberLBS))
            {
                return eKCO_EBEF.miEinlagerungUbL;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Wareneingang))
            {
                return eKCO_EBEF.miWareneingang;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Rückgabeauftrag))
            {
                return eKCO_EBEF.miRückgabeauftrag;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Verbrauchsmeldung))
            {
                return eKCO_EBEF.miVerbrauchsmeldungLBS;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Rüstscheinzuretoure))
            {
                return eKCO_EBEF.miRüstscheinWR;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Retoure))
            {
                return eKCO_EBEF.miWarenrückgabe;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Gutschrift))
            {
                return eKCO_EBEF.miGutschrift;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Abruf))
            {
                return eKCO_EBEF.miAbrufbestellung;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.StornoEK))
            {
                return eKCO_EBEF.miStornierungEK;
            }

            return eKCO_EBEF.None;

        }

        /// <summary>
        /// Clicks and shortcuts both arrive here; the sender must be a ToolStripMenuItem, otherwise
        /// the cast throws.
        /// </summary>
        private void überführungsMenu_Click(object sender, EventArgs e)
        {
            var mi = (ToolStripMenuItem)sender;
            // A shortcut does not open the menu, so Opening has not fired; calling the popup logic
            // here refreshes Enabled from the current positions before the checks below.
            ÜberführungsMenu_Popup(ÜberführungsMenu, EventArgs.Empty);
            if (!mi.Enabled)
            {
                return;
            }

            // An item that is hidden, with Available false, is not converted even if it is
            // enabled.
            if (!mi.Available)
            {
                return;
            }

            BelegTyp Ziel = GetBelegTyp(mi);
            // The Rückgabeauftrag item is converted as WarenrückgabeAuftrag, while GetBelegTyp
            // itself still returns Rückgabeauftrag for it.
            Ziel = Ziel == BelegTyp.Rückgabeauftrag ? BelegTyp.WarenrückgabeAuftrag : Ziel;

            Überführung(Ziel);
        }

        /// <summary>
        /// This runs on every Opening of the conversion menu and before every conversion, so a
        /// shortcut sees the Enabled states of the current positions.
        /// </summary>
        private void ÜberführungsMenu_Popup(object sender, EventArgs e)
        {
            var AL = false; //Artikeleinlagerung
            var AR = false; //Artikelrüstscheine
            // A null position list or null entries count as no requests; the loop stops once both
            // flags are true.
            if (beleg.ArtikelPositionen != null)
            {
                foreach (IArtikelPosition p in beleg.ArtikelPositionen)
                {
                    if (p != null)
                    {
                        if (p.EinlagerungErzeugen)
                        {
                            AL = true;
                        }

                        if (p.RüstscheinErzeugen)
                        {
                            AR = true;
                        }
                        if (AL && AR)
                        {
                            break;
                        }
                    }
                }
            }
            // Enabled if we.EinlagerungErzeugen is set or any position requests storage; only this
            // item and the two Rüstschein items are changed here.
            miEinlagerung.Enabled = we.EinlagerungErzeugen || AL;
            // Both Rüstschein items share one state. A Rüstschein_LBS, Beistelllieferschein or
            // Verbrauchsmeldung document always disables them, whatever the flags. A Bestellung
            // with one position that has RüstscheinErzeugen set enables both.
            if (beleg.BelegTyp != BelegTyp.Rüstschein_LBS && beleg.BelegTyp != BelegTyp.Beistelllieferschein &&
                beleg.BelegTyp != BelegTyp.Verbrauchsmeldung && (we.RüstscheinErzeugen || AR))
            {
                miRüstscheinWR.Enabled = true;
                miRüstscheinLBS.Enabled = true;
            }
            else
            {
                miRüstscheinWR.Enabled = false;
                miRüstscheinLBS.Enabled = false;
            }
        }

        #endregion
    }
}
