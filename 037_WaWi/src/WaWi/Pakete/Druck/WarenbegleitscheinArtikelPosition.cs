/*
 * Builds the print data for one article line of a goods accompanying note (Warenbegleitschein)
 * from a PositionWrapper: the article-level fields plus one row for each entry of the wrapper's
 * ParentTree. Unit short codes and Druck_Warenanhänger objects are cached in static SortedLists
 * that every instance shares. As a result, each unit and each pack position ID is resolved only
 * once while those lists keep their entries. The rows go into Zeilen, and there is always at least
 * one row.
 */
using System.Collections.Generic;
using VDA;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;


namespace WaWi.Pakete.Druck {
    class WarenbegleitscheinArtikelPosition {
        /// <summary>
        /// Maps a VKEinheit match code to its short code. Because the list is static, the lookup
        /// through EinheitenTabelle runs only for units not seen before by any instance.
        /// </summary>
        internal static SortedList<string,string> Einheiten_ = new SortedList<string,string>();
        /// <summary>
        /// Keyed by pack position ID, so a pack position that shows up in several article trees
        /// reuses one label instead of creating another.
        /// </summary>
        internal static SortedList<int,Druck_Warenanhänger> Warenanhänger_ = new SortedList<int,Druck_Warenanhänger>();

        internal List<WarenbegleitscheinArtikelPositionZeile> Zeilen = new List<WarenbegleitscheinArtikelPositionZeile>();

        internal string LsNr = "";
        internal string Menge = "";
        internal string Einheit_ = "";
        internal string ArtBez = "";
        internal string BestNr = "";
        internal string SachNrKunde = "";
        internal string SachNrLief = "";
        internal string Charge = "";

        internal WarenbegleitscheinArtikelPosition(PositionWrapper pptw) {
            Sendung3Position vpp = pptw.Position;
            List<Sendung3Position> PackPositionen = pptw.ParentTree;

            Sendung3Lieferschein vls = vpp.Lieferschein;
            if (vls != null)
                LsNr = vls.LieferscheinNr;

            ArtBez = vpp.ColBezeichnung;
            BestNr = vpp.ColKundenauftrag;
            SachNrKunde = vpp.Sachnummer;
            SachNrLief = vpp.Artikel.Artikelnummer;
            Charge = vpp.ColChargennummer;
            Menge = pptw.GesamtMenge.ToString("n3");
            // TryGetValue runs first, so the following Add never meets a key that is already
            // present.
            if (!WarenbegleitscheinArtikelPosition.Einheiten_.TryGetValue(vpp.Artikel.BasisArtikel.VKEinheit, out Einheit_)) {
                Einheit_ = VDAhelper.Einheit2Kurzzeichen(
                    EinheitenTabelle.GetEinheitByMatchCode(vpp.Artikel.BasisArtikel.VKEinheit));
                Einheiten_.Add(vpp.Artikel.BasisArtikel.VKEinheit, Einheit_);
            }

            for (int zn = 0; zn < PackPositionen.Count; ++zn) {
                Sendung3Position vpmpo = PackPositionen[zn];
                WarenbegleitscheinArtikelPositionZeile wapoz = new WarenbegleitscheinArtikelPositionZeile();
                wapoz.SachNrPM = vpmpo.Sachnummer;
                wapoz.MengePack = vpmpo.MengeInSendungPosition.ToString("n0");
                wapoz.Packmittel = vpmpo.ColBezeichnung;
                // Packhilfsmittel rows get a fixed zero fill quantity and no label code, package
                // number range or label lookup.
                if (vpmpo.PositionTyp == Sendung3PositionTyp.Packhilfsmittel)
                    wapoz.Fuellmenge = "0,000";
                else {
                    if (!WarenbegleitscheinArtikelPosition.Warenanhänger_.TryGetValue(vpmpo.ID, out Druck_Warenanhänger lw)) {
                        lw = vpmpo.WarenanhängerErstellen("", "");
                        WarenbegleitscheinArtikelPosition.Warenanhänger_.Add(vpmpo.ID, lw);
                    }
                    // Any LabelkennungCode other than S, M or keine leaves LabKennCode empty.
                    if (lw.LabelkennungCode == EnumLabelkennung.S)
                        wapoz.LabKennCode = "S";
                    else if (lw.LabelkennungCode == EnumLabelkennung.M)
                        wapoz.LabKennCode = "M";
                    else if (lw.LabelkennungCode == EnumLabelkennung.keine)
                        wapoz.LabKennCode = "G";
                    // The fill quantity is the Einzelmenge of the nearest later entry of type
                    // Verpackung. For example, with a tree of [A, B] where B is Verpackung, row A
                    // takes B's Einzelmenge. Row B has no later entry and falls back to
                    // pptw.Füllmenge.
                    bool fdv = false;
                    for (int zn2 = zn + 1; zn2 < PackPositionen.Count; ++zn2) {
                        if (PackPositionen[zn2].PositionTyp == Sendung3PositionTyp.Verpackung) {
                            wapoz.Fuellmenge = PackPositionen[zn2].Einzelmenge.ToString("n3");
                            fdv = true;
                            break;
                        }
                    }
                    if (!fdv)
                        wapoz.Fuellmenge = pptw.Füllmenge.ToString("n3");
                    if (vpmpo.Labelkennung != VDAlabelkennung.keine) {
                        wapoz.PSNvon = vpmpo.PackstücknummerVon.ToString();
                        wapoz.PSNbis = vpmpo.PackstücknummerBis.ToString();
                    }
                }
                wapoz.posID = vpmpo.ID;
                Zeilen.Add(wapoz);
            }

            // An empty tree still yields one blank row, which keeps the Zeilen[0] access below
            // valid.
            if (Zeilen.Count == 0)
                Zeilen.Add(new WarenbegleitscheinArtikelPositionZeile());
            // The delivery note position is written only on the first row, and only when the total
            // quantity is positive.
            if (pptw.GesamtMenge > 0)
                Zeilen[0].LsPos = vpp.FolgebelegPositionNummer;
        }
    }

    class WarenbegleitscheinArtikelPositionZeile {
        internal int posID;
        internal string LsPos = "";
        internal string Packmittel = "";
        internal string MengePack = "";
        internal string SachNrPM = "";
        internal string LabKennCode = "";
        internal string Fuellmenge = "";
        internal string PSNvon = "";
        internal string PSNbis = "";
    }

}
