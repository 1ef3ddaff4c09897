/*
 * Manages one count list of a stock inventory: its header row in the zaehlliste table (inventory,
 * counter, article, storage location, selection mode, position count) and the inventory variants
 * assigned to it. ErmittleAlleArtikelpositionen2 groups the variants into position tags, and
 * UpdateLEOIstMenge spreads a counted quantity for one tag over that tag's variants, creating new
 * variants and storage single objects when the count exceeds what already exists. Abschliessen
 * writes all variants of the list in one transaction after locking their variant rows. The
 * Auswahlart column packs aufzählart above the low four bits and the selection kind into the low
 * four bits. Insert, Laden and AlleZähllisten rely on this packing, and Update and
 * CreateStandardStartZählliste write it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace WaWi.Artikel.Inventur
{
    /// <summary>
    /// Keeps the header values in private fields and the variants in inventurVarianten. Variants
    /// are loaded lazily through InventurVariante.Auflisten whenever that list is empty.
    /// </summary>
    public class Zählliste
    {
        /// <summary>
        /// Supplies the database connection and is passed on to static helpers that need the
        /// current user.
        /// </summary>
        public User user;
        /// <summary>
        /// Storage settings. Its Lagerplatzprüfung flag picks the distribution path in
        /// UpdateLEOIstMenge and is handed to every InventurVariante cloned there.
        /// </summary>
        private WaWi.Artikel.Lagerverwaltung.LagerEinrichtung lagerEinrichtung;
        public bool ChargenNrKopiern;
        /// <summary>
        /// Same role as ChargenNrKopiern, but for drawing numbers.
        /// </summary>
        public bool ZeichnungsNrKopiern;
        /// <summary>
        /// Set by ResetToRelode so callers can see that the variant list was dropped.
        /// </summary>
        public bool modified;
        private int artikelID;
        private string artikelNummer;
        private DatabaseLibrary.DB_Connection dbConn;
        /// <summary>
        /// Read only by BestimmeEKPs. With Chronologisch the price-sorted arrays are reversed, so
        /// the highest purchase price comes first.
        /// </summary>
        public Fehlmengenbasis fehler;
        private int InventurID;
        /// <summary>
        /// Parallel to leoekps: entry i is the storage single object whose purchase price is
        /// leoekps[i]. Both arrays are rebuilt on every BestimmeEKPs call.
        /// </summary>
        private int[] leoIds;
        private decimal[] leoekps;
        private int lagerbereichID;
        private int lagerID;
        private int lagerplatzID;
        /// <summary>
        /// Selection kind. Its numeric value occupies the low four bits of Auswahlart, so it must
        /// stay below 16.
        /// </summary>
        private ZähllistenAuswahlArt art;
        /// <summary>
        /// Decides how Aufteilung2 builds grouping keys. It is stored in the bits of Auswahlart
        /// above the low four.
        /// </summary>
        public AufzählungsArt aufzählart;
        /// <summary>
        /// Number of positions stored with the header. AddPosition increments it, and
        /// ErmittleAlleArtikelpositionen2 resets it to the loaded count.
        /// </summary>
        private int positionen;
        /// <summary>
        /// Static, so it is shared by every count list. UpdateLEOIstMenge sets it when a newly
        /// created variant carries an empty object name and the view should be reloaded.
        /// </summary>
        public static bool Neuladen;
        private string nummer;
        private DatabaseLibrary.ZephirDate zähldatum;
        private int zähllisteID;
        private int zählerID;
        /// <summary>
        /// Backing list for Inventurvarianten. Abschliessen and ErmittleAlleArtikelpositionen2 fill
        /// it from the database only when it is empty.
        /// </summary>
        private List<InventurVariante> inventurVarianten = new();
        /// <summary>
        /// Position tags built by ErmittleAlleArtikelpositionen2. Each tag bundles the variants
        /// that are counted together.
        /// </summary>
        private List<ZähllistenPositionsTag> zpositionen = new();

        /// <summary>
        /// Base constructor. Every other constructor chains here, so dbConn and lagerEinrichtung
        /// are always set before any loading.
        /// </summary>
        public Zählliste(User User)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
            lagerEinrichtung = WaWi.Artikel.Lagerverwaltung.LagerEinrichtung.GetEinrichtung();
        }

        /// <summary>
        /// Loads the header of an existing list. Laden throws ApplicationException if no row with
        /// this id exists.
        /// </summary>
        public Zählliste(User User, int ZähllisteID)
            : this(User)
        {
            Laden(ZähllisteID);
            lagerEinrichtung = WaWi.Artikel.Lagerverwaltung.LagerEinrichtung.GetEinrichtung();
        }

        /// <summary>
        /// Starts an unsaved list around one variant and takes the location ids from that variant.
        /// No database row exists until Insert is called, and the variant is counted as the first
        /// position.
        /// </summary>
        public Zählliste(User User, ZähllistenOption Option, InventurVariante IV, int InventurID)
            : this(User)
        {
            art = Option.art;
            this.InventurID = InventurID;
            lagerID = IV.LagerOrtID;
            lagerbereichID = IV.LagerBereichID;
            lagerplatzID = IV.LagerplatzID;
            zählerID = Option.zählerID;
            // Fills artikelID and artikelNummer from the variant's base article. If no row
            // matches, both stay at their defaults.
            BestimmeArtikelDaten(IV.VariantenID);
            AddPosition(IV);
            lagerEinrichtung = WaWi.Artikel.Lagerverwaltung.LagerEinrichtung.GetEinrichtung();
        }

        public List<InventurVariante> Inventurvarianten
        {
            get => inventurVarianten;
            set => inventurVarianten = value;
        }

        public List<ZähllistenPositionsTag> ZPositionen => zpositionen;

        public DatabaseLibrary.ZephirDate Zähldatum
        {
            get => zähldatum;
            set => zähldatum = value;
        }
        public ZähllistenAuswahlArt Art => art;
        public int ArtikelID => artikelID;
        public int LagerbereichID => lagerbereichID;
        public int LagerID => lagerID;
        public int LagerplatzID => lagerplatzID;
        public int Positionen => positionen;
        public int ZählerID
        {
            get => zählerID;
            set => zählerID = value;
        }
        public int ZähllisteID => zähllisteID;
        /// <summary>
        /// Resolves the article number lazily. Id 0 always yields an empty string. Otherwise the
        /// first non-null result is cached and is not re-read later.
        /// </summary>
        public string ArtikelNummer
        {
            get
            {
                if (artikelID == 0)
                {
                    artikelNummer = "";
                }
                else if (artikelNummer == null)
                {
                    // Looks the number up through the base article id, not a variant id.
                    artikelNummer = dbConn.gettext(string.Format("SELECT aArtikelnummer FROM Varianten WHERE BasisartikelID={0}", artikelID));
                }
                return artikelNummer;
            }
        }
        public string Nummer
        {
            get => nummer;
            set => nummer = value;
        }
        /// <summary>
        /// Closes the list. It locks the affected variant rows and processes the variants grouped
        /// by variant and storage place, refreshing each one's storage single objects and saving it
        /// if modified. It then deletes unused objects and can copy counted values into the
        /// variant's inventory value, all inside one transaction. An abort through the dialog rolls
        /// back and returns without an exception. Any other failure rolls back and is rethrown as
        /// ApplicationException carrying the same message.
        /// </summary>
        public void Abschliessen(IProgressDialog IPD, bool Updateinventurwert)
        {
            try
            {
                // Loads the variants from the database when none are held in memory, for example
                // after ResetToRelode.
                if (inventurVarianten.Count == 0)
                {
                    inventurVarianten = InventurVariante.Auflisten(user, this);
                }
                var num = 0;
                // Stays -1 until the first variant is processed. It then holds that variant's
                // inventory id, which the final UPDATE uses.
                var inventurID = -1;
                var count = inventurVarianten.Count;
                var dictionary = new Dictionary<int, ArtikelStruct>(inventurVarianten.Count);
                new Dictionary<ulong, decimal>(inventurVarianten.Count);
                IPD.SetMinimum(0);
                IPD.SetMaximum(count);
                dbConn.BeginTransaction();
                var variantenIDs = new Dictionary<int, int>();
                var stringBuilder = new StringBuilder();
                // Builds the distinct variant id list for locking. For variants with ids 5, 7, 5
                // the builder ends as "5,7,".
                foreach (var inventurVariante in inventurVarianten)
                {
                    var variantenID = inventurVariante.VariantenID;
                    if (!variantenIDs.ContainsKey(variantenID))
                    {
                        variantenIDs.Add(variantenID, 0);
                        _ = stringBuilder.Append(variantenID.ToString());
                        _ = stringBuilder.Append(',');
                    }
                }
                if (stringBuilder.Length > 0)
                {
                    // Turns the trailing comma into ')' and prepends '('. The example becomes
                    // "(5,7)". An empty variant list skips locking entirely.
                    stringBuilder[stringBuilder.Length - 1] = ')';
                    _ = stringBuilder.Insert(0, '(');
                    FIXIt.LockRows(dbConn, stringBuilder.ToString());
                }
                // Groups the variants by variant id and then storage place. Sorted dictionaries
                // make the processing order ascending by both keys, while the original order is
                // kept within one group.
                var dictionary2 = new SortedDictionary<int, SortedDictionary<int, List<InventurVariante>>>();
                foreach (var inventurVariante2 in inventurVarianten)
                {
                    if (dictionary2.ContainsKey(inventurVariante2.VariantenID))
                    {
                        var sortedDictionary = dictionary2[inventurVariante2.VariantenID];
                        if (sortedDictionary.ContainsKey(inventurVariante2.LagerplatzID))
                        {
                            // Clears the flag on the group's previous last variant before the new
                            // one takes it. This way only the last variant of each variant/place
                            // group checks for negative stock. For three variants A, B, C of one
                            // group: A gets true, B clears A, and C clears B, leaving only C true.
                            sortedDictionary[inventurVariante2.LagerplatzID][sortedDictionary[inventurVariante2.LagerplatzID].Count - 1].NegativbestandPrüfen = false;
                            inventurVariante2.NegativbestandPrüfen = true;
                            sortedDictionary[inventurVariante2.LagerplatzID].Add(inventurVariante2);
                        }
                        else
                        {
                            var list = new List<InventurVariante>();
                            inventurVariante2.NegativbestandPrüfen = true;
                            list.Add(inventurVariante2);
                            sortedDictionary.Add(inventurVariante2.LagerplatzID, list);
                        }
                    }
                    else
                    {
                        var sortedDictionary2 = new SortedDictionary<int, List<InventurVariante>>();
                        var list2 = new List<InventurVariante>();
                        inventurVariante2.NegativbestandPrüfen = true;
                        list2.Add(inventurVariante2);
                        sortedDictionary2.Add(inventurVariante2.LagerplatzID, list2);
                        dictionary2.Add(inventurVariante2.VariantenID, sortedDictionary2);
                    }
                }
                foreach (var keyValuePair in dictionary2)
                {
                    foreach (var keyValuePair2 in keyValuePair.Value)
                    {
                        foreach (var inventurVariante3 in keyValuePair2.Value)
                        {
                            // Remembers the inventory id of the first variant processed. That id
                            // is used for the inventory value update.
                            if (inventurID == -1)
                            {
                                inventurID = inventurVariante3.InventurID;
                            }
                            try
                            {
                                // Refreshes the storage single objects of the variant. Any failure
                                // is wrapped here and wrapped again by the outer catch after the
                                // rollback.
                                inventurVariante3.AktualisiereLEO();
                                if (IPD.Aborted)
                                {
                                    dbConn.Rollback();
                                    return;
                                }
                            }
                            catch (Exception ex)
                            {
                                throw new ApplicationException(ex.Message, ex);
                            }
                            if (inventurVariante3.Modified)
                            {
                                inventurVariante3.Save(false);
                            }
                            // Sums the counted quantity per variant id across all storage places.
                            if (dictionary.TryGetValue(inventurVariante3.VariantenID, out var value))
                            {
                                value.Menge += inventurVariante3.IstMenge;
                                dictionary[inventurVariante3.VariantenID] = value;
                            }
                            else
                            {
                                value = new ArtikelStruct
                                {
                                    Nummer = inventurVariante3.VariantenNummer,
                                    Menge = inventurVariante3.IstMenge
                                };
                                dictionary.Add(inventurVariante3.VariantenID, value);
                            }
                            num++;
                            IPD.SetText(Sprachtools.Translate("{0} von {1} Positionen bearbeitet.", num, count));
                            IPD.Increment(1);
                            // Checked after each position, so an abort discards even the positions
                            // already written in this transaction.
                            if (IPD.Aborted)
                            {
                                dbConn.Rollback();
                                return;
                            }
                        }
                    }
                }
                // Runs inside the open transaction, so a later failure also rolls back this
                // cleanup.
                LagerEinzelobjekt.LöscheUnbenutzteObjekte();
                if (Updateinventurwert)
                {
                    // Copies fpIstWert into fpInventurWert for every variant row of the inventory,
                    // not only for this list. With no variants, inventurID is still -1.
                    _ = dbConn.nonquery("UPDATE varianten v,inventurvariante iv SET v.fpInventurWert=iv.fpIstWert WHERE v.VariantenID=iv.VariantenID AND iv.InventurID=" + inventurID.ToString());
                }
                dbConn.Commit();
            }
            catch (Exception ex2)
            {
                dbConn.Rollback();
                throw new ApplicationException(ex2.Message, ex2);
            }
        }
        /// <summary>
        /// Appends without a duplicate check and counts the position. Nothing is written to the
        /// database.
        /// </summary>
        public void AddPosition(InventurVariante IV)
        {
            inventurVarianten.Add(IV);
            positionen++;
        }

        /// <summary>
        /// Puts one variant into a position tag according to aufzählart. Keys join variant id,
        /// storage place and, depending on the mode, charge or drawing number with '•', for example
        /// "12•3•CH7". Serial-managed variants in the serial modes get a tag of their own that goes
        /// straight into zpositionen. Those tags therefore appear before all grouped tags. An
        /// unknown mode drops the variant.
        /// </summary>
        private void Aufteilung2(InventurVariante IV, Dictionary<string, ZähllistenPositionsTag> dictionary)
        {
            switch (aufzählart)
            {
                case AufzählungsArt.Keine:
                    AddZähllistenPositionsTag(string.Format("{0}•{1}", IV.VariantenID, IV.LagerplatzID), IV, dictionary);
                    return;
                case AufzählungsArt.Chargen:
                    AddZähllistenPositionsTag(string.Format("{0}•{1}•{2}", IV.VariantenID, IV.LagerplatzID, IV.Chargennummer), IV, dictionary);
                    return;
                case AufzählungsArt.Zeichnung:
                    AddZähllistenPositionsTag(string.Format("{0}•{1}•{2}", IV.VariantenID, IV.LagerplatzID, IV.Zeichnungsnummer), IV, dictionary);
                    return;
                case AufzählungsArt.Serien:
                    if (IV.SeriennrVerw)
                    {
                        var item = new ZähllistenPositionsTag(IV);
                        zpositionen.Add(item);
                        return;
                    }
                    AddZähllistenPositionsTag(string.Format("{0}•{1}", IV.VariantenID, IV.LagerplatzID), IV, dictionary);
                    return;
                case AufzählungsArt.SerieCharge:
                    if (IV.SeriennrVerw)
                    {
                        var item2 = new ZähllistenPositionsTag(IV);
                        zpositionen.Add(item2);
                        return;
                    }
                    AddZähllistenPositionsTag(string.Format("{0}•{1}•{2}", IV.VariantenID, IV.LagerplatzID, IV.Chargennummer), IV, dictionary);
                    return;
                case AufzählungsArt.SerieZeichnung:
                    if (IV.SeriennrVerw)
                    {
                        var item3 = new ZähllistenPositionsTag(IV);
                        zpositionen.Add(item3);
                        return;
                    }
                    AddZähllistenPositionsTag(string.Format("{0}•{1}•{2}", IV.VariantenID, IV.LagerplatzID, IV.Zeichnungsnummer), IV, dictionary);
                    return;
                // Groups by charge number when the variant is charge-managed. Otherwise it groups
                // by drawing number, whether or not drawing numbers are managed.
                case AufzählungsArt.ChargeZeichnung:
                    if (IV.ChargennrVerw)
                    {
                        AddZähllistenPositionsTag(string.Format("{0}•{1}•{2}", IV.VariantenID, IV.LagerplatzID, IV.Chargennummer), IV, dictionary);
                        return;
                    }
                    AddZähllistenPositionsTag(string.Format("{0}•{1}•{2}", IV.VariantenID, IV.LagerplatzID, IV.Zeichnungsnummer), IV, dictionary);
                    return;
                case AufzählungsArt.SerieChargeZeichnung:
                    if (IV.SeriennrVerw)
                    {
                        var item4 = new ZähllistenPositionsTag(IV);
                        zpositionen.Add(item4);
                        return;
                    }
                    // Among non-serial variants, both numbers are used when both are managed,
                    // otherwise only the charge. When neither is managed, the drawing number is
                    // used.
                    if (IV.ChargennrVerw && IV.ZeichnungsnrVerw)
                    {
                        AddZähllistenPositionsTag(string.Format("{0}•{1}•{2}•{3}", IV.VariantenID, IV.LagerplatzID, IV.Chargennummer, IV.Zeichnungsnummer), IV, dictionary);
                        return;
                    }
                    if (IV.ChargennrVerw)
                    {
                        AddZähllistenPositionsTag(string.Format("{0}•{1}•{2}", IV.VariantenID, IV.LagerplatzID, IV.Chargennummer), IV, dictionary);
                        return;
                    }
                    AddZähllistenPositionsTag(string.Format("{0}•{1}•{2}", IV.VariantenID, IV.LagerplatzID, IV.Zeichnungsnummer), IV, dictionary);
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Adds the variant to the tag for this key, or starts a new tag with it. On the customer
        /// consignment place the customer id is appended, so "12•3" becomes "12•3•45" and stock of
        /// different customers stays separate.
        /// </summary>
        private void AddZähllistenPositionsTag(string key, InventurVariante IV, Dictionary<string, ZähllistenPositionsTag> dictionary)
        {
            if (IV.LagerplatzID == InventurVariante.Kundenkonsignationslagerplatz.ID)
            {
                key += "•" + IV.KundenID.ToString();
            }
            if (dictionary.ContainsKey(key))
            {
                dictionary[key].AddIV(IV);
                return;
            }
            dictionary.Add(key, new ZähllistenPositionsTag(IV));
        }
        /// <summary>
        /// Reads the base article id and the article number for one variant. When no row matches,
        /// both fields keep their previous values. Any database error is replaced by an
        /// ApplicationException without the inner exception.
        /// </summary>
        private void BestimmeArtikelDaten(int VariantenID)
        {
            try
            {
                var str = "SELECT b.BasisArtikelID,v.aArtikelNummer FROM varianten v, basisartikel b WHERE b.BasisArtikelID=v.BasisArtikelID AND v.VariantenID=" + VariantenID.ToString();
                using var iDataReaderEx = dbConn.getResultReaderEx(str);
                if (iDataReaderEx.Read())
                {
                    artikelID = iDataReaderEx.GetInt32("BasisArtikelID");
                    artikelNummer = iDataReaderEx.GetString("aArtikelNummer");
                }
            }
            catch (Exception)
            {
                throw new ApplicationException("");
            }
        }
        /// <summary>
        /// Fills leoIds and leoekps with one entry per variant of the tag. Each entry holds the
        /// purchase price of the variant's storage single object, or 0 when the variant has no
        /// object id above zero or its object row is missing. Both arrays are then sorted together
        /// by price.
        /// </summary>
        private void BestimmeEKPs(ZähllistenPositionsTag Ztag)
        {
            leoIds = new int[Ztag.IVs.Count];
            leoekps = new decimal[Ztag.IVs.Count];
            var num = 0;
            foreach (var inventurVariante in Ztag.IVs)
            {
                if (inventurVariante.LEOID > 0)
                {
                    try
                    {
                        using var iDataReaderEx = dbConn.getResultReaderEx(string.Format("SELECT fpEKP FROM LagerEinzelObjekte WHERE LagerObjektID={0}", inventurVariante.LEOID));
                        if (iDataReaderEx.Read())
                        {
                            leoekps[num] = iDataReaderEx.GetDecimal("fpEKP");
                        }
                        else
                        {
                            leoekps[num] = 0m;
                        }

                        leoIds[num] = inventurVariante.LEOID;
                        // The index advances in both branches, so every slot of the arrays gets a
                        // value.
                        num++;
                    }
                    catch (Exception)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des fpEKP aus dem Lagereinzelobjekt ID={0} aufgetreten", inventurVariante.LEOID));
                    }
                }
                else
                {
                    leoekps[num] = 0m;
                    leoIds[num] = inventurVariante.LEOID;
                    num++;
                }
            }
            // Sorts the prices ascending and moves the ids with them. Prices 5, 2, 9 with ids 10,
            // 11, 12 become 2, 5, 9 with ids 11, 10, 12. Chronologisch then turns this into 9, 5,
            // 2 with ids 12, 10, 11.
            Array.Sort(leoekps, leoIds);
            if (fehler == Fehlmengenbasis.Chronologisch)
            {
                Array.Reverse(leoekps);
                Array.Reverse(leoIds);
            }
        }
        public bool ContainsLagerVariante(InventurVariante IV) => inventurVarianten.Contains(IV);

        /// <summary>
        /// Removes a tag and deletes each of its variants from memory and from the database. The
        /// single flag of the selection is cleared only when no other remaining variant shares the
        /// same variant and storage place.
        /// </summary>
        public void Delete(ZähllistenPositionsTag Ztag)
        {
            foreach (var item in Ztag.IVs)
            {
                var flag = false;
                _ = inventurVarianten.Remove(item);
                foreach (var item2 in inventurVarianten)
                {
                    if (item2.VariantenID == item.VariantenID && item2.LagerplatzID == item.LagerplatzID)
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    // Reached only when the removed variant was the last one for its variant and
                    // storage place.
                    InventurAuswahl.LöscheEinzelFlag(user, item.InventurVarianteID);
                }

                item.Delete();
            }
            _ = zpositionen.Remove(Ztag);
        }
        private void Delete(InventurVariante IV) => inventurVarianten.Remove(IV);

        /// <summary>
        /// Rebuilds zpositionen from the variants, loading them first when none are held. The
        /// dialog is optional. On abort the method returns at once, leaving only the serial tags
        /// added so far and leaving the dialog open.
        /// </summary>
        public void ErmittleAlleArtikelpositionen2(IProgressDialog IPD)
        {
            if (inventurVarianten.Count == 0)
            {
                if (IPD != null)
                {
                    Trace.WriteLine("=== Artikel werden geladen ===", "ZÄHLLISTE");
                    IPD.SetText(Sprachtools.Translate("Artikel werden geladen."));
                }
                inventurVarianten = InventurVariante.Auflisten(user, this);
                // Takes the loaded count as the position count, replacing the stored header value.
                positionen = inventurVarianten.Count;
            }
            var num = 0;
            if (IPD != null)
            {
                IPD.SetText(Sprachtools.Translate("Zählliste wird generiert."));
                IPD.SetStep(1);
                IPD.SetMaximum(positionen);
            }
            zpositionen.Clear();
            var dictionary = new Dictionary<string, ZähllistenPositionsTag>();
            foreach (var iv in inventurVarianten)
            {
                Aufteilung2(iv, dictionary);
                if (IPD != null)
                {
                    if (IPD.Aborted)
                    {
                        return;
                    }

                    num++;
                    IPD.PerformStep();
                }
            }
            // Grouped tags are appended only after all variants have been seen, because a later
            // variant can still join an existing key.
            foreach (var item in dictionary.Values)
            {
                zpositionen.Add(item);
            }
            if (IPD != null)
            {
                IPD.CloseDialog(false);
            }
        }
        /// <summary>
        /// Writes a new header row in its own transaction and keeps the generated id. Auswahlart
        /// packs aufzählart above the selection kind: values 2 and 5 give 2 &lt;&lt; 4 | 5 = 37.
        /// The count date is not written here. Update writes it.
        /// </summary>
        public void Insert()
        {
            try
            {
                dbConn.BeginTransaction();
                zähllisteID = dbConn.InsertValues_ID("zaehlliste", new Parameter("InventurID", InventurID), new Parameter("aNummer", nummer), new Parameter("ZaehlerID", zählerID), new Parameter("Auswahlart", (int)aufzählart << 4 | (int)(EnumWrapper)art), new Parameter("ArtikelID", artikelID), new Parameter("LagerID", lagerID), new Parameter("LagerbereichID", lagerbereichID), new Parameter("LagerplatzID", lagerplatzID), new Parameter("Positionen", positionen));
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }
        /// <summary>
        /// Reads the header row and decodes Auswahlart. The low four bits give the selection kind,
        /// the higher bits give aufzählart. For 37 this gives 37 &amp; 15 = 5 and 37 &gt;&gt; 4 =
        /// 2. Any failure ends in an ApplicationException with the same translated message, and the
        /// inner error is not kept.
        /// </summary>
        private void Laden(int ZähllisteID)
        {
            zähllisteID = ZähllisteID;
            try
            {
                var str = $"select * from Zaehlliste where zaehllisteID ={zähllisteID}";
                using var iDataReaderEx = dbConn.getResultReaderEx(str);
                if (!iDataReaderEx.Read())
                {
                    throw new ApplicationException(Sprachtools.Translate("Die Daten der Zählliste #{0} konnten nicht gelesen werden!", zähllisteID));
                }

                InventurID = iDataReaderEx.GetInt32("InventurID");
                nummer = iDataReaderEx.GetString("aNummer");
                zählerID = iDataReaderEx.GetInt32("ZaehlerID");
                // Nullable columns: a list not restricted to an article or location reads these as
                // integers through GetNullsafeInt.
                artikelID = iDataReaderEx.GetNullsafeInt("ArtikelID");
                lagerID = iDataReaderEx.GetNullsafeInt("LagerID");
                lagerbereichID = iDataReaderEx.GetNullsafeInt("LagerbereichID");
                lagerplatzID = iDataReaderEx.GetNullsafeInt("LagerplatzID");
                zähldatum = iDataReaderEx.GetZephirDate("dateDatum");
                positionen = iDataReaderEx.GetInt32("Positionen");
                art = ZähllistenAuswahlArt.GetByID(iDataReaderEx.GetInt32("Auswahlart") & 15);
                aufzählart = (AufzählungsArt)(iDataReaderEx.GetInt32("Auswahlart") >> 4);
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Daten der Zählliste #{0} konnten nicht gelesen werden!", zähllisteID));
            }
        }
        /// <summary>
        /// Drops the in-memory variants, so the next ErmittleAlleArtikelpositionen2 or Abschliessen
        /// reloads them from the database.
        /// </summary>
        internal void ResetToRelode()
        {
            inventurVarianten.Clear();
            modified = true;
        }

        /// <summary>
        /// Assigns every held variant to this list in the database and in memory. Without a dialog
        /// the updates run in one transaction. With a dialog no transaction is opened here, and an
        /// abort stops the loop with earlier updates kept.
        /// </summary>
        public void SetZählistenID(IProgressDialog IPD)
        {
            if (IPD == null)
            {
                dbConn.BeginTransaction();
            }
            else
            {
                IPD.SetMaximum(inventurVarianten.Count);
            }
            foreach (var iv in inventurVarianten)
            {
                InventurVariante.UpdateZähllistenID(user, iv.InventurVarianteID, zähllisteID);
                iv.ZähllisteID = zähllisteID;
                if (IPD == null)
                {
                    continue;
                }

                IPD.Increment(1);
                if (IPD.Aborted)
                {
                    break;
                }
            }
            if (IPD == null)
            {
                dbConn.Commit();
            }
        }
        /// <summary>
        /// Saves every held variant in one transaction. On failure it rolls back and rethrows the
        /// original exception.
        /// </summary>
        public void SpeichernAlleArtikel()
        {
            dbConn.BeginTransaction();
            try
            {
                foreach (var iv in inventurVarianten)
                {
                    iv.Save(false);
                }
                dbConn.Commit();
            }
            catch (Exception)
            {
                dbConn.Rollback();
                throw;
            }
        }
        /// <summary>
        /// Saves only the modified variants in one transaction. An abort rolls back and returns
        /// without closing the dialog. The dialog is closed only after a commit.
        /// </summary>
        public void SpeichernModifiedArtikel(IProgressDialog IPD)
        {
            dbConn.BeginTransaction();
            var count = inventurVarianten.Count;
            int num = 0;
            try
            {
                if (IPD != null)
                {
                    IPD.SetMaximum(count);
                }
                foreach (var inventurVariante in inventurVarianten)
                {
                    if (inventurVariante.Modified)
                    {
                        inventurVariante.Save(false);
                    }

                    if (IPD != null)
                    {
                        num++;
                        IPD.SetText(Sprachtools.Translate("{0} von {1} Positionen gespeichert.", num, count));
                        IPD.Increment(1);
                        if (IPD.Aborted)
                        {
                            dbConn.Rollback();
                            return;
                        }
                    }

                }
                dbConn.Commit();
            }
            catch (Exception)
            {
                dbConn.Rollback();
                throw;
            }
            if (IPD != null)
            {
                IPD.CloseDialog(false);
            }
        }
        /// <summary>
        /// Writes the number, counter, packed Auswahlart and count date back to the existing row.
        /// Article and location ids are not updated, and no transaction is opened here.
        /// </summary>
        public void Update() => dbConn.UpdateValues("zaehlliste", "ZaehllisteID=" + zähllisteID.ToString(), new Parameter("aNummer", Nummer), new Parameter("ZaehlerID", zählerID), new Parameter("Auswahlart", (int)aufzählart << 4 | (int)(EnumWrapper)art), new Parameter("dateDatum", zähldatum.ToString()));

        /// <summary>
        /// Applies a counted quantity to one tag and returns a copy of deletedInventurVarianten
        /// extended by every variant created here. The exception is the first branch, which returns
        /// the passed list itself. New variants get fresh storage single objects and are added to
        /// inventurVarianten and assigned to this list. Each path first resets variants to
        /// SollMenge where it distributes, then shifts the difference.
        /// </summary>
        public List<InventurVariante> UpdateLEOIstMenge(ZähllistenPositionsTag zTag, decimal istMenge, List<InventurVariante> deletedInventurVarianten)
        {
            var deletedList = new List<InventurVariante>(deletedInventurVarianten);

            //Normale Verteilung 
            if (!lagerEinrichtung.Lagerplatzprüfung && zTag.IVCount > 0)
            {
                //Bestimmung der Differenz
                var differenz = istMenge - zTag.Menge;
                // Walks the variants in tag order until the difference is used up. A variant that
                // would go negative is zeroed and its quantity offsets the difference. For
                // variants holding 3 and 7 (IstMenge equal to SollMenge) and a count of 4, the
                // difference is -6. The first becomes 0, leaving -3, and the second becomes 7 - 3
                // = 4.
                for (var i = 0; i < zTag.IVs.Count && Math.Abs(differenz) > 0; i++)
                {
                    var iv = zTag.IVs[i];
                    if (iv.IstMenge + differenz < 0)
                    {
                        differenz += iv.IstMenge;
                        iv.IstMenge = 0;
                    }
                    else
                    {
                        iv.IstMenge = iv.SollMenge + differenz;
                        differenz = 0;
                    }
                }
                return deletedInventurVarianten;
            }

            //Abbruch sollte Menge 0 sein.
            if (istMenge == 0)
            {
                zTag.IstMenge = 0;
                zTag.IVs.ForEach(iv => iv.IstMenge = 0);
                return deletedList;
            }

            //Abfrage ob der Lagerplatz eine maximale Kapazität hat.
            var kapazität = decimal.MaxValue;
            // Capacity defaults to no limit. It is only looked up for a place-managed tag on a
            // real, non-default storage place.
            if (IsKapazitätInStandardlagerAusreichend(zTag))
            {
                kapazität = BerechneMaximaleKapazitätFürLagervariante(zTag, istMenge, kapazität);
            }

            if (zTag.Menge == istMenge)
            {
                zTag.IVs.ForEach(iv => iv.IstMenge = iv.SollMenge);
            }

            //Bestehende Menge ist Größer als der Ist-Wert.
            else if (zTag.Menge > istMenge)
            {
                // Reduction case. BestimmeEKPs is needed because leotag is filtered by leoIds,
                // which it fills for this tag. leotag keeps the order of zTag.IVs.
                BestimmeEKPs(zTag);
                zTag.IVs.ForEach(iv => iv.geändert = false);
                var differenz = zTag.Menge - istMenge; //Muss dann positiv sein.
                var leotag = zTag.IVs.Where(iv => leoIds.Contains(iv.LEOID) && !iv.geändert).ToArray();
                for (var i = 0; i < leotag.Length; i++)
                {
                    var iv = leotag[i];
                    iv.geändert = true;
                    iv.IstMenge = iv.SollMenge;
                    if (differenz > 0)
                    {
                        if (iv.IstMenge >= 0)
                        {
                            differenz -= iv.IstMenge;
                            iv.IstMenge = 0;
                        }
                        else
                        {
                            differenz += iv.IstMenge;
                            iv.IstMenge += iv.IstMenge;
                        }
                    }
                    else if (differenz < 0)
                    {
                        if (iv.IstMenge >= 0)
                        {
                            differenz += iv.IstMenge;
                            iv.IstMenge += iv.IstMenge;
                        }
                        else
                        {
                            differenz -= iv.IstMenge;
                            iv.IstMenge = 0;
                        }
                    }

                    // Puts any remainder on the last variant. For a stock of 10 (variants 4 and 6)
                    // counted as 4, the difference 6 becomes 2 after the first variant and -4
                    // after the second. The last variant ends at 0 - (-4) = 4.
                    if (i == leoIds.Length - 1 && differenz != 0)
                    {
                        iv.IstMenge -= differenz;
                        differenz = 0;
                    }
                }
            }
            else if (zTag.Menge < istMenge)
            {
                var num = 0;
                var flag = false;
                var differenz = istMenge - zTag.Menge;
                var gesamtIstMenge = 0m;
                var verwendeteKapazität = 0m;
                foreach (var s in zTag.IVs)
                {
                    s.IstMenge = s.SollMenge;
                    gesamtIstMenge += s.IstMenge;
                    // A serial-managed variant holding nothing takes one unit if capacity allows,
                    // since each serial number stands for one piece.
                    if (s.SeriennrVerw)
                    {
                        if (differenz != 0 && s.IstMenge == 0 && s.IstMenge + 1 <= kapazität)
                        {
                            s.IstMenge++;
                            differenz--;
                        }
                    }
                    else if (!flag)
                    {
                        // The first non-serial variant absorbs the whole difference if it fits.
                        // Otherwise it is filled to capacity and the rest is carried on. Capacity
                        // 10, SollMenge 8 and difference 5 give IstMenge 10 and a remaining
                        // difference of 5 - (10 - 8) = 3.
                        if (s.SollMenge + differenz <= kapazität)
                        {
                            verwendeteKapazität += differenz;
                            s.IstMenge = s.SollMenge + differenz;
                            differenz = 0;
                        }
                        else
                        {
                            verwendeteKapazität += kapazität - s.IstMenge;
                            differenz -= kapazität - s.SollMenge;
                            s.IstMenge = kapazität;
                            flag = true;
                        }
                    }
                    else
                    {
                        // Once capacity was hit, later non-serial variants are emptied and their
                        // quantity joins the difference still to be placed.
                        differenz += s.IstMenge;
                        s.IstMenge = 0;
                    }
                }

                // Nicht verteilte Mengen hinzufügen
                if (zTag.SerienNrVerw)
                {
                    // Each remaining serial unit becomes its own new variant of quantity 1, cloned
                    // from the tag's first variant.
                    if (differenz > 0)
                    {
                        var inventurVariante = zTag.IVs[0];
                        num = 0;
                        while (differenz > 0)
                        {
                            gesamtIstMenge += 1;
                            // The last argument is true only when the running total exceeds
                            // capacity and storage place checking is on.
                            var inventurVariante2 = new InventurVariante(inventurVariante, ChargenNrKopiern, ZeichnungsNrKopiern, gesamtIstMenge > kapazität && lagerEinrichtung.Lagerplatzprüfung)
                            {
                                SollMenge = 0,
                                IstMenge = 1
                            };
                            var leo = new LagerEinzelobjekt(inventurVariante2.Artikel, inventurVariante2.Lagerplatz, 0, 0, true, true)
                            {
                                EKP = inventurVariante2.SollWert
                            };
                            // Links the variant to the new single object before inserting it, so
                            // the stored row carries the object id.
                            inventurVariante2.leoID = leo.ID;
                            inventurVariante2.Insert(true);
                            if (leo != null)
                            {
                                if (inventurVariante2.SeriennrVerw)
                                {
                                    leo.Serial = inventurVariante2.Seriennummer;
                                }

                                if (inventurVariante2.ChargennrVerw)
                                {
                                    leo.Charge = inventurVariante2.Chargennummer;
                                }

                                if (inventurVariante2.ZeichnungsnrVerw)
                                {
                                    leo.Zeichnungsnummer = inventurVariante2.Zeichnungsnummer;
                                }

                                leo.Save();
                            }
                            inventurVarianten.Add(inventurVariante2);
                            deletedList.Add(inventurVariante2);
                            InventurVariante.UpdateZähllistenID(user, inventurVariante2.InventurVarianteID, zähllisteID);
                            num++;
                            differenz--;
                            // Reflects only the variant created last: true when its serial number
                            // is the empty object name.
                            Neuladen = inventurVariante2.Seriennummer == Inventur.LeerObjektBezeichnung;
                            // Stops after more units than the capacity have been created. The loop
                            // below creates the rest with the storage place checking flag passed
                            // directly.
                            if (((decimal)num) > kapazität)
                            {
                                break;
                            }
                        }
                        for (var j = 0; j < differenz; j++)
                        {
                            var inventurVariante3 = new InventurVariante(inventurVariante, ChargenNrKopiern, ZeichnungsNrKopiern, lagerEinrichtung.Lagerplatzprüfung)
                            {
                                leoID = zTag.IVs[0].leoID,
                                SollMenge = 0,
                                IstMenge = 1
                            };
                            var lagerEinzelobjekt = new LagerEinzelobjekt(inventurVariante3.Artikel, inventurVariante3.Lagerplatz, 0, 0, true, true)
                            {
                                EKP = inventurVariante3.SollWert
                            };
                            inventurVariante3.leoID = lagerEinzelobjekt.ID;
                            inventurVariante3.Insert(true);
                            if (lagerEinzelobjekt != null)
                            {
                                if (inventurVariante3.SeriennrVerw)
                                {
                                    lagerEinzelobjekt.Serial = inventurVariante3.Seriennummer;
                                }

                                if (inventurVariante3.ChargennrVerw)
                                {
                                    lagerEinzelobjekt.Charge = inventurVariante3.Chargennummer;
                                }

                                if (inventurVariante3.ZeichnungsnrVerw)
                                {
                                    lagerEinzelobjekt.Zeichnungsnummer = inventurVariante3.Zeichnungsnummer;
                                }

                                lagerEinzelobjekt.Save();
                            }
                            deletedList.Add(inventurVariante3);
                            inventurVarianten.Add(inventurVariante3);
                            InventurVariante.UpdateZähllistenID(user, inventurVariante3.InventurVarianteID, zähllisteID);
                            Neuladen = inventurVariante3.Seriennummer == Inventur.LeerObjektBezeichnung;
                        }
                    }
                }
                else if (zTag.ChargenNrVerw || zTag.ZeichnungsNrVerw)
                {
                    // Charge or drawing managed: the remainder is split into new variants of at
                    // most the capacity each. A difference of 25 with capacity 10 gives 10, 10 and
                    // 5. A capacity of 0 creates none.
                    while (differenz > 0 && kapazität != 0)
                    {
                        var inventurVariante4 = new InventurVariante(zTag.IVs[0], ChargenNrKopiern, ZeichnungsNrKopiern, lagerEinrichtung.Lagerplatzprüfung);
                        if (differenz > kapazität)
                        {
                            differenz -= kapazität;
                            inventurVariante4.IstMenge = kapazität;
                        }
                        else
                        {
                            inventurVariante4.IstMenge = differenz;
                            differenz = 0;
                        }
                        var leo = new LagerEinzelobjekt(inventurVariante4.Artikel, inventurVariante4.Lagerplatz, 0, 0, true, true)
                        {
                            EKP = inventurVariante4.SollWert
                        };
                        inventurVariante4.leoID = leo.ID;
                        inventurVariante4.SollMenge = 0;
                        inventurVariante4.Insert(true);
                        if (leo != null)
                        {
                            if (inventurVariante4.SeriennrVerw)
                            {
                                leo.Serial = inventurVariante4.Seriennummer;
                            }

                            if (inventurVariante4.ChargennrVerw)
                            {
                                leo.Charge = inventurVariante4.Chargennummer;
                            }

                            if (inventurVariante4.ZeichnungsnrVerw)
                            {
                                leo.Zeichnungsnummer = inventurVariante4.Zeichnungsnummer;
                            }

                            leo.Save();
                        }
                        deletedList.Add(inventurVariante4);
                        inventurVarianten.Add(inventurVariante4);
                        InventurVariante.UpdateZähllistenID(user, inventurVariante4.InventurVarianteID, zähllisteID);
                        // Requests a reload when a managed number that is not copied came out as
                        // the empty object name on the new variant.
                        Neuladen = (zTag.ZeichnungsNrVerw && !ZeichnungsNrKopiern && inventurVariante4.Zeichnungsnummer == Inventur.LeerObjektBezeichnung) || (zTag.ChargenNrVerw && !ChargenNrKopiern && inventurVariante4.Chargennummer == Inventur.LeerObjektBezeichnung);
                    }
                }
                else
                {
                    // Plain articles: the first variant takes as much as capacity allows, and any
                    // rest goes into one new variant that always triggers a reload.
                    if (kapazität != 0 && zTag.IstMenge + differenz > kapazität)
                    {
                        differenz -= kapazität - zTag.IstMenge + verwendeteKapazität;
                        zTag.IVs[0].IstMenge = kapazität;
                    }
                    else
                    {
                        zTag.IVs[0].IstMenge += differenz;
                        differenz = 0;
                    }
                    if (differenz > 0)
                    {
                        var inventurVariante5 = new InventurVariante(zTag.IVs[0], lagerEinrichtung.Lagerplatzprüfung)
                        {
                            SollMenge = 0,
                            IstMenge = differenz
                        };
                        var lagerEinzelobjekt = new LagerEinzelobjekt(inventurVariante5.Artikel, inventurVariante5.Lagerplatz, 0, 0, true, true)
                        {
                            EKP = inventurVariante5.SollWert
                        };
                        inventurVariante5.leoID = lagerEinzelobjekt.ID;
                        inventurVariante5.Insert(true);
                        if (lagerEinzelobjekt != null)
                        {
                            if (inventurVariante5.SeriennrVerw)
                            {
                                lagerEinzelobjekt.Serial = inventurVariante5.Seriennummer;
                            }

                            if (inventurVariante5.ChargennrVerw)
                            {
                                lagerEinzelobjekt.Charge = inventurVariante5.Chargennummer;
                            }

                            if (inventurVariante5.ZeichnungsnrVerw)
                            {
                                lagerEinzelobjekt.Zeichnungsnummer = inventurVariante5.Zeichnungsnummer;
                            }

                            lagerEinzelobjekt.Save();
                        }
                        deletedList.Add(inventurVariante5);
                        inventurVarianten.Add(inventurVariante5);
                        InventurVariante.UpdateZähllistenID(user, inventurVariante5.InventurVarianteID, zähllisteID);
                        Neuladen = true;
                    }
                }
            }
            return deletedList;
        }

        /// <summary>
        /// Returns the maximum of the tag's article on its storage place. It keeps the passed
        /// capacity when the lookup fails or the maximum is 0. It notifies the user when storage
        /// place checking is on and the entered quantity exceeds a nonzero capacity.
        /// </summary>
        private decimal BerechneMaximaleKapazitätFürLagervariante(ZähllistenPositionsTag zTag, decimal menge, decimal kapazität)
        {
            try
            {
                var lv = new LagerVariante(WaWi.Artikel.Artikelstamm.Artikel.Load(zTag.VariantenID), zTag.Lagerplatz);
                if (lv.Max != 0)
                {
                    kapazität = lv.Max;
                }
            }
            catch
            {
            }
            if (kapazität != 0 && kapazität < menge && lagerEinrichtung.Lagerplatzprüfung)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Die eingegebene Istmenge liegt über der maximalen Kapazität des Lagerplatzes.\r\nAlle Mengen die über dem Maximum des Lagerplatzes liegen, werden in den übergeordneten Lagerbereich gebucht."));
            }
            return kapazität;
        }

        private bool IsKapazitätInStandardlagerAusreichend(ZähllistenPositionsTag zTag)
        {
            // True for a place-managed tag whose storage place id is positive and which is not the
            // default place. Only then is a capacity looked up.
            return zTag.Lagerplatzverwaltung && zTag.LagerplatzID > 0 && !zTag.Lagerplatz.IsDefault;
        }

        /// <summary>
        /// Builds one object per header row of the inventory, decoding Auswahlart as Laden does.
        /// Variants are not loaded here. Any failure is replaced by a translated
        /// ApplicationException.
        /// </summary>
        public static List<Zählliste> AlleZähllisten(User User, int InventurID)
        {
            var list = new List<Zählliste>();
            try
            {
                using var iDataReaderEx = User.Datenbankverbindung.getResultReaderEx(string.Format("SELECT * FROM zaehlliste WHERE InventurID={0}", InventurID));
                while (iDataReaderEx.Read())
                {
                    var item = new Zählliste(User)
                    {
                        zähllisteID = iDataReaderEx.GetInt32("ZaehllisteID"),
                        InventurID = iDataReaderEx.GetInt32("InventurID"),
                        nummer = iDataReaderEx.GetString("aNummer"),
                        zählerID = iDataReaderEx.GetInt32("ZaehlerID"),
                        artikelID = iDataReaderEx.GetNullsafeInt("ArtikelID"),
                        lagerID = iDataReaderEx.GetNullsafeInt("LagerID"),
                        lagerbereichID = iDataReaderEx.GetNullsafeInt("LagerbereichID"),
                        lagerplatzID = iDataReaderEx.GetNullsafeInt("LagerplatzID"),
                        zähldatum = iDataReaderEx.GetZephirDate("dateDatum"),
                        positionen = iDataReaderEx.GetInt32("Positionen"),
                        art = ZähllistenAuswahlArt.GetByID(iDataReaderEx.GetInt32("Auswahlart") & 15),
                        aufzählart = (AufzählungsArt)(iDataReaderEx.GetInt32("Auswahlart") >> 4)
                    };
                    list.Add(item);
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Ermitteln der Zähllisten aufgetreten."));
            }
            return list;
        }

        /// <summary>
        /// Returns 0 when the variant does not exist.
        /// </summary>
        public static int BasisArtikelID(User User, int VariantenID)
        {
            var query = $"SELECT BasisArtikelID FROM varianten WHERE VariantenID={VariantenID}";
            using var iDataReaderEx = User.Datenbankverbindung.getResultReaderEx(query);
            if (iDataReaderEx.Read())
            {
                return iDataReaderEx.GetInt32("BasisArtikelID");
            }

            return 0;
        }

        /// <summary>
        /// Inserts a first list numbered 1 with no article or location restriction, committed on
        /// its own. It then assigns every inventory variant of the inventory to the new list,
        /// outside that transaction. Returns the new list id.
        /// </summary>
        public static int CreateStandardStartZählliste(User User, ZähllistenOption Option, Inventur Inventur,
            int Anzahlpositionen)
        {
            User.Datenbankverbindung.BeginTransaction();
            var neueZähllisteID = User.Datenbankverbindung.InsertValues_ID("zaehlliste",
                new Parameter("InventurID", Inventur.InventurID), new Parameter("aNummer", 1),
                new Parameter("ArtikelID", null), new Parameter("Auswahlart", ((int)Option.aufzählungsart << 4) | (int)(EnumWrapper)Option.art),
                new Parameter("LagerID", null), new Parameter("LagerbereichID", null),
                new Parameter("LagerplatzID", null), new Parameter("Positionen", Anzahlpositionen),
                new Parameter("ZaehlerID", Option.zählerID));
            User.Datenbankverbindung.Commit();
            var query = $"UPDATE inventurvariante SET ZaehllisteID={neueZähllisteID} WHERE InventurID={Inventur.InventurID}";
            _ = User.Datenbankverbindung.nonquery(query);
            return neueZähllisteID;
        }

        /// <summary>
        /// Deletes every count list header of the inventory. The ZaehllisteID values on the
        /// variants are not touched.
        /// </summary>
        public static void Delete(User User, int InventurID)
        {
            var query = string.Format("DELETE FROM zaehlliste WHERE InventurID={0}", InventurID);
            _ = User.Datenbankverbindung.nonquery(query);
        }
        /// <summary>
        /// Returns the sales unit text of a variant in the current user's language, or an empty
        /// string when no row matches.
        /// </summary>
        public static string VKEinheit(User User, int VariantenID)
        {
            var db = User.Datenbankverbindung;
            try
            {
                // ELT picks by eVkEinheitModus: 1 gives the unit symbol, 2 the name and 3 the
                // plural name. Any other value or NULL makes ELT return NULL, and IFNULL then
                // falls back to the symbol.
                var query = "SELECT IFNULL(ELT(b.eVkEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS aVkEinheit FROM varianten v JOIN basisartikel b ON v.BasisArtikelID=b.BasisArtikelID JOIN ppseinheit eh ON eh.EinheitID=b.VkEinheitID WHERE v.VariantenID=" + VariantenID.ToString();
                using var iDataReaderEx = db.getResultReaderEx(query);
                if (iDataReaderEx.Read())
                {
                    // The unit column holds JSON text. ZJson picks the entry for the user's
                    // language code.
                    return new ZJson(User.Current.ISO639_2B, iDataReaderEx.GetString("aVKEinheit")).GetString();
                }
            }
            catch (Exception)
            {
                throw new ApplicationException("");
            }
            return "";
        }
    }
}
