/*
 * Builds and previews a goods accompanying note (Warenbegleitschein) for one shipment. It reads
 * the shipment's article positions and fills two DataTables. One holds a single header row with
 * sender and receiver data, taken from the tenant and from the first delivery note that has a VDA
 * plant. The other holds the line rows. Positions with the same delivery note, follow-up position
 * and batch number are grouped next to each other, then flattened into rows tagged 0 (article
 * head), 1 (packaging line) or 2 (batch separator). Both tables go into a DataSet, which is opened
 * in a print preview window.
 */
using System;
using System.Collections.Generic;
using Textmodul;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using FormularModul;
using System.Data;


namespace WaWi.Pakete
{
    public class Druck_Warenbegleitschein
    {
        /// <summary>
        /// Runs in one pass with no return value: the header table, then grouping into alData, then
        /// row output, then the preview. The static lists on WarenbegleitscheinArtikelPosition are
        /// reset midway, so they hold only this call's data.
        /// </summary>
        public static void Drucken(Sendung3 Sendung)
        {
            // Header table; it always receives exactly one row, built below.
            DataTable dtDatenEinzeln = new DataTable("Warenbegleitschein");
            DataColumn dchID = dtDatenEinzeln.Columns.Add("dchID", typeof(int));
            DataColumn dchSendungsNr = dtDatenEinzeln.Columns.Add("dchSendungsNr", typeof(string));
            DataColumn dchDatum = dtDatenEinzeln.Columns.Add("dchDatum", typeof(string));
            DataColumn dchUhrzeit = dtDatenEinzeln.Columns.Add("dchUhrzeit", typeof(string));
            DataColumn dchLiefWerk = dtDatenEinzeln.Columns.Add("dchLiefWerk", typeof(string));
            DataColumn dchLiefNr = dtDatenEinzeln.Columns.Add("dchLiefNr", typeof(string));
            DataColumn dchEmpfWerk = dtDatenEinzeln.Columns.Add("dchEmpfWerk", typeof(string));
            DataColumn dchEmpfNr = dtDatenEinzeln.Columns.Add("dchEmpfNr", typeof(string));
            DataColumn dchEmpf = dtDatenEinzeln.Columns.Add("dchEmpf", typeof(string));
            DataColumn dchEmpf2 = dtDatenEinzeln.Columns.Add("dchEmpf2", typeof(string));
            DataColumn dchEmpf3 = dtDatenEinzeln.Columns.Add("dchEmpf3", typeof(string));
            DataColumn dchAbl = dtDatenEinzeln.Columns.Add("dchAbl", typeof(string));
            DataColumn dchLagerort = dtDatenEinzeln.Columns.Add("dchLagerort", typeof(string));
            DataColumn dchVersandart = dtDatenEinzeln.Columns.Add("dchVersandart", typeof(string));
            DataColumn dchFrF = dtDatenEinzeln.Columns.Add("dchFrF", typeof(string));
            DataColumn dchFrFNr = dtDatenEinzeln.Columns.Add("dchFrFNr", typeof(string));
            DataColumn dchGewicht = dtDatenEinzeln.Columns.Add("dchGewicht", typeof(string));
            DataColumn dchAnschr1 = dtDatenEinzeln.Columns.Add("dchAnschr1", typeof(string));
            DataColumn dchAnschr2 = dtDatenEinzeln.Columns.Add("dchAnschr2", typeof(string));
            DataColumn dchAnschr3 = dtDatenEinzeln.Columns.Add("dchAnschr3", typeof(string));

            // Line table; dcTag tells the form which kind of row it is: 0 = article head, 1 =
            // packaging line, 2 = batch separator.
            DataTable dtDaten = new DataTable("WarenbegleitscheinZeile");
            DataColumn dcID = dtDaten.Columns.Add("dcID", typeof(int));
            DataColumn dcTag = dtDaten.Columns.Add("dcTag", typeof(int));
            DataColumn dcLsNr = dtDaten.Columns.Add("dcLsNr", typeof(string));
            DataColumn dcLsDatum = dtDaten.Columns.Add("dcLsDatum", typeof(string));
            DataColumn dcMenge = dtDaten.Columns.Add("dcMenge", typeof(string));
            DataColumn dcEinheit = dtDaten.Columns.Add("dcEinheit", typeof(string));
            DataColumn dcArtBez = dtDaten.Columns.Add("dcArtBez", typeof(string));
            DataColumn dcBestNr = dtDaten.Columns.Add("dcBestNr", typeof(string));
            DataColumn dcSachNrKunde = dtDaten.Columns.Add("dcSachNrKunde", typeof(string));
            DataColumn dcSachNrLief = dtDaten.Columns.Add("dcSachNrLief", typeof(string));
            DataRow Zeile;
            DataColumn dcLsPos = dtDaten.Columns.Add("dcLsPos", typeof(string));
            DataColumn dcPackmittel = dtDaten.Columns.Add("dcPackmittel", typeof(string));
            DataColumn dcMengePack = dtDaten.Columns.Add("dcMengePack", typeof(string));
            DataColumn dcSachNrPM = dtDaten.Columns.Add("dcSachNrPM", typeof(string));
            DataColumn dcLabKennCode = dtDaten.Columns.Add("dcLabKennCode", typeof(string));
            DataColumn dcFuellmenge = dtDaten.Columns.Add("dcFuellmenge", typeof(string));
            DataColumn dcPSNvon = dtDaten.Columns.Add("dcPSNvon", typeof(string));
            DataColumn dcPSNbis = dtDaten.Columns.Add("dcPSNbis", typeof(string));
            DataColumn dcCharge = dtDaten.Columns.Add("dcCharge", typeof(string));

            // The list order of the positions sets both the header source (the first match wins)
            // and the grouping order below.
            List<Sendung3Position> apList = Sendung.ArtikelPositionen;
            //Variablen für den Kopf
            string VDAwerk = "";
            string VDAabladestelle = "";
            string LagerKunde = "";
            string Firma = User.Current.Mandant.Firma1;
            string Straße = "";
            string Ort = "";
            string LagerortBez = "";
            string Skz = "";
            string Straße2 = "";
            string Ort2 = "";
            // Without a tenant address, Straße and Ort stay empty strings. The country code and a
            // hyphen are put in front of the postcode only when LandID is greater than 0, giving
            // Ländercode-Plz Ort, otherwise just Plz Ort.
            if (User.Current.Mandant.Anschrift != null)
            {
                WindowsControlLibrary.AnschriftControls.Anschrift Anschr = User.Current.Mandant.Anschrift;
                Straße = Anschr.Straße;
                Ort = (Anschr.LandID > 0 ? Anschr.Ländercode + "-" : "") + Anschr.Plz + " " + Anschr.Ort;
            }
            //gibt es ein VDAwerk?
            foreach (Sendung3Position SendungPosition in apList)
            {
                // Only the first delivery note with a non-empty VDAwerk supplies the receiver
                // fields; the break stops the search. If none has one, these fields stay empty and
                // dchEmpf falls back to the shipment's customer text.
                if (SendungPosition.Lieferschein.VDAwerk != "")
                {
                    VDAwerk = SendungPosition.Lieferschein.VDAwerk;
                    VDAabladestelle = SendungPosition.Lieferschein.VDAabladestelle;
                    LagerKunde = SendungPosition.Lieferschein.LagerKunde;
                    // Skz is the second line of the customer number and description text, split on
                    // CR LF.
                    Skz = Sendung3Lieferschein.KundenNrBezAusLieferschein(SendungPosition.HauptbelegPositionID).Split(new string[] { "\r\n" }, StringSplitOptions.None)[1];
                    Straße2 = SendungPosition.Lieferschein.Straße;
                    Ort2 = SendungPosition.Lieferschein.PLZ + " " + SendungPosition.Lieferschein.Ort;
                    break;
                }
            }

            //Kopfdaten rein
            Zeile = dtDatenEinzeln.NewRow();
            Zeile[dchID] = 1;
            Zeile[dchSendungsNr] = Sendung.Nummer.ToString();
            Zeile[dchDatum] = Sendung.Übergabe.ToShortDateString();
            Zeile[dchUhrzeit] = Sendung.Übergabe.ToShortTimeString();
            Zeile[dchLiefWerk] = "1";
            Zeile[dchLiefNr] = Sendung.Verladung.Sendernummer;
            Zeile[dchEmpfWerk] = VDAwerk;
            Zeile[dchEmpfNr] = "";
            // A non-empty Skz from the VDA delivery note takes priority over the shipment's
            // customer description.
            Zeile[dchEmpf] = !string.IsNullOrEmpty(Skz) ? Skz : Sendung.SendungKundeBez;
            Zeile[dchEmpf2] = Straße2;
            Zeile[dchEmpf3] = Ort2;
            Zeile[dchAbl] = VDAabladestelle;
            Zeile[dchLagerort] = LagerKunde;
            Zeile[dchVersandart] = Sendung.Transportmittel;
            Zeile[dchFrF] = Sendung.Verladung.FrachtführerNr;
            Zeile[dchFrFNr] = Sendung.Frachtführernummer;
            // Mass formatted with one decimal place and group separators for the current culture,
            // e.g. 1234.56 gives "1,234.6" in English.
            Zeile[dchGewicht] = Sendung.RekursiveMasse.ToString("n1");
            Zeile[dchAnschr1] = Firma;
            Zeile[dchAnschr2] = Straße;
            Zeile[dchAnschr3] = Ort;
            dtDatenEinzeln.Rows.Add(Zeile);

            //positionen

            WarenbegleitscheinArtikelPosition.Einheiten_ = new SortedList<string, string>();
            // Together with Einheiten_ on the line above, this replaces the shared static lists
            // with empty ones. It must happen before any WarenbegleitscheinArtikelPosition is
            // built in the output loop, so nothing from an earlier print is left in them.
            WarenbegleitscheinArtikelPosition.Warenanhänger_ = new SortedList<int, Druck_Warenanhänger>();

            // Ordered list of grouped entries; an entry's position in this list is its print
            // order.
            List<PositionWrapper> alData = new List<PositionWrapper>();
            //Zeilen aufbauen.
            foreach (Sendung3Position SendungPosition in apList)
            {
                // Parent chain of the position, compared against the parent chains of entries that
                // are already grouped.
                List<Sendung3Position> Parents = SendungPosition.ParentTree(true, false);
                List<int> AlleAPIdx = new List<int>();
                // Collects the indexes of all entries with the same delivery note, follow-up
                // position and batch number. Only these entries can take the new position as a
                // follower.
                for (int ix = 0; ix < alData.Count; ix++)
                {
                    PositionWrapper oWrapper = alData[ix];
                    if (oWrapper.Position.LieferscheinID == SendungPosition.LieferscheinID
                        && oWrapper.Position.FolgebelegPositionID == SendungPosition.FolgebelegPositionID
                        && oWrapper.Position.ColChargennummer == SendungPosition.ColChargennummer
                        )
                    {
                        AlleAPIdx.Add(ix);
                    }
                }
                // The first position of a group starts a new entry, with its own single quantity
                // as fill quantity and its shipment quantity as total.
                if (AlleAPIdx.Count == 0)
                {
                    PositionWrapper oWrapper = new PositionWrapper();
                    oWrapper.Füllmenge = SendungPosition.Einzelmenge;
                    oWrapper.GesamtMenge = SendungPosition.MengeInSendungPosition;
                    oWrapper.Position = SendungPosition;
                    oWrapper.ParentTree = Parents;
                    alData.Add(oWrapper);
                }
                else
                {
                    // Defaults: append after the last matching entry, sharing no parents
                    // (RemoveParentIx -1, RemLvl 0).
                    PositionWrapper Prev = alData[AlleAPIdx[AlleAPIdx.Count - 1]];
                    int PrevIx = AlleAPIdx[AlleAPIdx.Count - 1] + 1;
                    int RemoveParentIx = -1;
                    int RemLvl = 0;
                    // Searches the matching entries from last to first, and within each one the
                    // new chain from its end to its start. The first shared parent ID picks the
                    // entry to follow, how much of the chain is shared, and that parent's level.
                    for (int ix = AlleAPIdx.Count - 1; ix >= 0; ix--)
                    {
                        bool Found = false;
                        for (int iy = Parents.Count - 1; iy >= 0; iy--)
                        {
                            foreach (Sendung3Position o in alData[AlleAPIdx[ix]].ParentTree)
                            {
                                if (o.ID == Parents[iy].ID)
                                {
                                    Prev = alData[AlleAPIdx[ix]];
                                    PrevIx = AlleAPIdx[ix] + 1;
                                    RemoveParentIx = iy;
                                    RemLvl = Parents[iy].Level;
                                    Found = true;
                                    break;
                                }
                            }
                            if (Found)
                                break;
                        }
                        if (Found)
                            break;
                    }
                    // Drops the shared part Parents[0..RemoveParentIx] from the front of the
                    // chain, so the new entry keeps only the parents it does not share. With
                    // RemoveParentIx -1 nothing is removed.
                    for (int ix = 0; ix <= RemoveParentIx; ix++)
                        Parents.RemoveAt(0);
                    // Moves the insertion point past the following entries whose chain is empty or
                    // whose first parent is above level RemLvl. It stops at the first one at or
                    // below that level, or at the end of the list.
                    for (; PrevIx < alData.Count; PrevIx++)
                    {
                        PositionWrapper oW = alData[PrevIx];
                        if (oW.ParentTree.Count > 0 && oW.ParentTree[0].Level >= RemLvl)
                            break;
                    }
                    // The follower entry is created from Prev. The new shipment quantity is then
                    // added to the GesamtMenge it holds after construction.
                    PositionWrapper Next = new PositionWrapper(Prev);
                    if (Prev != null)
                        Prev.ShowLastRow = false;
                    Next.GesamtMenge += SendungPosition.MengeInSendungPosition;
                    Next.Position = SendungPosition;
                    Next.ParentTree = Parents;
                    // If the whole chain was shared, the new entry gets fill quantity 0 and its
                    // single quantity is added to Prev instead. For example, Prev with 5 and a new
                    // position with 3 gives Prev 8 and Next 0.
                    if (Parents.Count == 0)
                    {
                        Next.Füllmenge = 0;
                        Prev.Füllmenge += SendungPosition.Einzelmenge;
                    }
                    else
                    {
                        Next.Füllmenge = SendungPosition.Einzelmenge;
                    }
                    // The entry just before the insertion point prints no batch separator row, so
                    // a separator never appears between an entry and the follower placed right
                    // after it.
                    alData[PrevIx - 1].ShowLastRow = false;
                    alData.Insert(PrevIx, Next);
                }
            }


            //Packmittel rechnen
            SortedList<int, int> alPacks = new SortedList<int, int>();
            // alPacks records every packaging posID already printed, across all entries of this
            // note.
            foreach (PositionWrapper oWrapper in alData)
            {
                // Converts the grouped entry into printable values; its Zeilen give the packaging
                // lines.
                WarenbegleitscheinArtikelPosition Position = new WarenbegleitscheinArtikelPosition(oWrapper);

                //erste Zeile
                if (oWrapper.ShowFirstRow)
                {
                    // Article head row; only the article columns are filled, and the date is the
                    // shipment's handover date.
                    Zeile = dtDaten.NewRow();
                    Zeile[dcID] = 1;
                    Zeile[dcTag] = 0;
                    Zeile[dcLsNr] = Position.LsNr;
                    Zeile[dcLsDatum] = Sendung.Übergabe.ToShortDateString();
                    Zeile[dcMenge] = Position.Menge;
                    Zeile[dcEinheit] = Position.Einheit_;
                    Zeile[dcArtBez] = Position.ArtBez;
                    Zeile[dcBestNr] = Position.BestNr;
                    Zeile[dcSachNrKunde] = Position.SachNrKunde;
                    Zeile[dcSachNrLief] = Position.SachNrLief;
                    Zeile[dcLsPos] = "";
                    Zeile[dcPackmittel] = "";
                    Zeile[dcMengePack] = "";
                    Zeile[dcSachNrPM] = "";
                    Zeile[dcLabKennCode] = "";
                    Zeile[dcFuellmenge] = "";
                    Zeile[dcPSNvon] = "";
                    Zeile[dcPSNbis] = "";
                    Zeile[dcCharge] = "";
                    dtDaten.Rows.Add(Zeile);
                }

                //Zeilen
                foreach (WarenbegleitscheinArtikelPositionZeile Zeile_ in Position.Zeilen)
                {
                    // Packaging line row; only the packaging columns are filled, and the delivery
                    // note position appears only under an entry that printed a head row.
                    Zeile = dtDaten.NewRow();
                    Zeile[dcID] = 1;
                    Zeile[dcTag] = 1;
                    Zeile[dcLsNr] = "";
                    Zeile[dcLsDatum] = "";
                    Zeile[dcMenge] = "";
                    Zeile[dcEinheit] = "";
                    Zeile[dcArtBez] = "";
                    Zeile[dcBestNr] = "";
                    Zeile[dcSachNrKunde] = "";
                    Zeile[dcSachNrLief] = "";
                    Zeile[dcLsPos] = oWrapper.ShowFirstRow ? Zeile_.LsPos : "";
                    Zeile[dcPackmittel] = Zeile_.Packmittel;
                    // A posID prints its pack quantity only the first time; each repeat shows "0",
                    // so the same pack is not counted twice on the note.
                    if (alPacks.ContainsKey(Zeile_.posID))
                        Zeile[dcMengePack] = "0";
                    else
                    {
                        alPacks.Add(Zeile_.posID, 0);
                        Zeile[dcMengePack] = Zeile_.MengePack;
                    }
                    Zeile[dcSachNrPM] = Zeile_.SachNrPM;
                    Zeile[dcLabKennCode] = Zeile_.LabKennCode;
                    Zeile[dcFuellmenge] = Zeile_.Fuellmenge;
                    Zeile[dcPSNvon] = Zeile_.PSNvon;
                    Zeile[dcPSNbis] = Zeile_.PSNbis;
                    Zeile[dcCharge] = "";
                    dtDaten.Rows.Add(Zeile);
                }

                //Chargentrenner
                if (oWrapper.ShowLastRow)
                {
                    // Batch separator row carrying only the batch number; written only for entries
                    // whose ShowLastRow stayed true.
                    Zeile = dtDaten.NewRow();
                    Zeile[dcID] = 1;
                    Zeile[dcTag] = 2;
                    Zeile[dcLsNr] = "";
                    Zeile[dcLsDatum] = "";
                    Zeile[dcMenge] = "";
                    Zeile[dcEinheit] = "";
                    Zeile[dcArtBez] = "";
                    Zeile[dcBestNr] = "";
                    Zeile[dcSachNrKunde] = "";
                    Zeile[dcSachNrLief] = "";
                    Zeile[dcLsPos] = "";
                    Zeile[dcPackmittel] = "";
                    Zeile[dcMengePack] = "";
                    Zeile[dcSachNrPM] = "";
                    Zeile[dcLabKennCode] = "";
                    Zeile[dcFuellmenge] = "";
                    Zeile[dcPSNvon] = "";
                    Zeile[dcPSNbis] = "";
                    Zeile[dcCharge] = Position.Charge;
                    dtDaten.Rows.Add(Zeile);
                }
            }

            // The header table is added first and the line table second, each under the name given
            // when it was created.
            DataSet ds = new DataSet();
            ds.Tables.Add(dtDatenEinzeln);
            ds.Tables.Add(dtDaten);
            // Opens the preview for the textile variant of the goods accompanying note as an MDI
            // child of the main window, handing over the current user and the DataSet.
            WindowsControlLibrary.Base.MdiHelper.AddChild(new FormularModul.PreviewForm(User.Current, ModulNummer.LogistikModul, Formular.Maske.Druckjob, Formular.SubMaske.Warenbegleitschein_Textil, 0, true, null, -1, ds), ZephirBaseForm4.MainWindow);
        }
    }
}
