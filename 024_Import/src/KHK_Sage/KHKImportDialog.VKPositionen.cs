/*
 * Imports positions of sales documents read from the KHK tables into the application's own
 * document and position objects, and records each mapping in dtBelegPos. Create_BAP_VK turns a KHK
 * position row into a new base article position: it resolves the article through dtLfArtikel or
 * dtArtikel, the tax key through the dictSteuerschlüssel cache, corrects the price unit when
 * totals disagree, sets the storage place and saves. Create_FAP_VK derives a follow-up position
 * from an existing earlier position, absorbs over-delivered quantities, aligns prices and discount
 * with the imported totals and, for order-type documents, writes stock movement rows.
 * Lonely_Lieferschein_2 collects referenced positions of 'VLL' documents, passes the matching
 * queries to Lonely_LS_Helper, then handles documents with no references, and finally writes both
 * datasets to XML.
 */
namespace Import.KHK_Sage
{
    using WindowsControlLibrary;
    using DatabaseLibrary;
    using FiBuModul.Steuerschlüssel;
    using Import.KHK_Sage;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
    using System.Windows.Forms;
    using WaWi.Artikel.Lagerverwaltung;
    using WaWi.Artikel.Lieferantenkatalog;
    using WaWi.Belege.Allgemein;
    using WaWi.Belege.Base;
    using WaWi.Belege.Interfaces;
    using WindowsControlLibrary.AnschriftControls;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Base.Helper;
    using WindowsControlLibrary.Belege;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Misc;
    using WindowsControlLibrary.SpecialControls.Einheiten;
    using WindowsControlLibrary.ZephirEinrichtung;
    public partial class KHKImportDialog : Form
    {
        /// <summary>
        /// Only rows with PosType 1 produce a position; for any other type nothing is created,
        /// saved or mapped, and null is returned.
        /// </summary>
        private BasisArtikelPosition Create_BAP_VK(BelegBase Beleg, privoTor.KHKVKBelegeRow vkBeleg, privoTor.KHKVKBelegePositionenRow vkBelegPos)
        {
            BasisArtikelPosition position = null;
            if (vkBelegPos.PosType == 1)
            {
                // Looks up a supplier article by the pair (A0Empfaenger, Artikelnummer), so
                // dtLfArtikel must have a two-column primary key in exactly that order.
                DataRow lfArtikelRow = dtLfArtikel.Rows.Find(new object[] { vkBeleg.A0Empfaenger, vkBelegPos.Artikelnummer });
                if (lfArtikelRow == null)
                {
                    // Without a supplier article the position becomes free text; it is linked to
                    // an article variant only when dtArtikel knows the number, while the KHK
                    // article number is always copied.
                    position = new BasisArtikelPosition(Beleg, PositionsTyp.Freitext);
                    DataRow artikelRow = dtArtikel.Rows.Find(vkBelegPos.Artikelnummer);
                    if (artikelRow != null)
                    {
                        position.ArtikelID = (int)artikelRow["ZpAvVariantenID"];
                    }
                    position.ArtikelNummer = vkBelegPos.Artikelnummer;
                }
                else
                {
                    position = new BasisArtikelPosition(Beleg, PositionsTyp.Lieferantenartikel);
                    position.Lieferantenartikel = new Lieferantenkatalog((int)lfArtikelRow["ZpAvLfArtikelID"]);
                    // The supplier catalog entry may already supply an article number; the
                    // imported number is used only when that one is blank after trimming.
                    if (position.ArtikelNummer.Trim() == "")
                    {
                        position.ArtikelNummer = vkBelegPos.Artikelnummer;
                    }
                }
                position.Bezeichnung1 = vkBelegPos.Bezeichnung1;
                if (!vkBelegPos.IsBezeichnung2Null())
                {
                    position.Bezeichnung2 = vkBelegPos.Bezeichnung2;
                }
                // The ready RTF text takes precedence; plain Dimensionstext is used only when no
                // RTF exists and is converted with the document text-line font preset.
                if (!vkBelegPos.IsDimensionstextRTFNull())
                {
                    position.KurzText = vkBelegPos.DimensionstextRTF;
                }
                else if (!vkBelegPos.IsDimensionstextNull())
                {
                    position.KurzText = Converter.ConvertTextToRtf(vkBelegPos.Dimensionstext, SchriftartVoreinstellungen.BelegTextzeilen);
                }
                position.BelegPosition = vkBelegPos.Index;
                position.BelegPositionsNummer = vkBelegPos.Position;
                position.Menge = vkBelegPos.Menge;
                position.WaWiEinheit = new WaWiEinheit(vkBelegPos.Mengeneinheit);
                position.Rabatt = vkBelegPos.Rabatt;
                position.EinzelPreis = vkBelegPos.Einzelpreis;
                Steuerschlüssel schlüssel;
                // Tax keys are cached per Steuercode, so the database lookup runs once per code.
                // Codes 0 and 10 share the first active zero-rate key of type 1 with a VAT
                // account, 0x65 uses the standard sales key, and any other code throws before the
                // position is saved or mapped.
                if (!this.dictSteuerschlüssel.TryGetValue(vkBelegPos.Steuercode, out schlüssel))
                {
                    if ((vkBelegPos.Steuercode == 0) || (vkBelegPos.Steuercode == 10))
                    {
                        object steuerschlüsselID = this.dbConn.getScalar("SELECT SteuerschluesselID FROM steuerschluessel WHERE bAktiv=1 AND fpSteuersatz=0 AND eSchluesselart=1 AND MwStKonto IS NOT NULL", new Parameter[0]);
                        schlüssel = new Steuerschlüssel(User.Current, Convert.ToInt32(steuerschlüsselID));
                    }
                    else if (vkBelegPos.Steuercode == 0x65)
                    {
                        schlüssel = Steuerschlüssel.GetStandardSchlüsselVK(User.Current);
                    }
                    else
                    {
                        throw new ArgumentException("Create_BAP_VK: Steuercode=" + vkBelegPos.Steuercode.ToString());
                    }
                    this.dictSteuerschlüssel.Add(vkBelegPos.Steuercode, schlüssel);
                }
                // The tax key is assigned first because the price checks below read GesamtPreis,
                // which is computed from the position's current values.
                position.Steuerschlüssel = schlüssel;
                Beleg.SteuerschlüsselTest(schlüssel.ID);
                // A correction runs only when the computed total matches neither imported total.
                // preisFaktor is computed over imported total, e.g. 500 / 5 gives 100, which
                // becomes MengeProPreis. preisEinheitFaktor is 10 to the power Preiseinheit−1, so
                // Preiseinheit 3 gives 100 and 1 gives 1.
                if ((position.GesamtPreis != vkBelegPos.GesamtpreisIntern) && (position.GesamtPreis != vkBelegPos.Gesamtpreis))
                {
                    short preiseinheit = vkBelegPos.Preiseinheit;
                    decimal preisFaktor = (vkBelegPos.Gesamtpreis != decimal.Zero) ? position.GesamtPreis / vkBelegPos.Gesamtpreis : decimal.Zero;
                    decimal preisEinheitFaktor = Convert.ToDecimal(Math.Pow(10.0, Convert.ToDouble(preiseinheit - 1)));
                    if (vkBelegPos.Gesamtpreis != decimal.Zero)
                    {
                        position.MengeProPreis = Math.Round(preisFaktor);
                    }
                    // The totals are compared again after MengeProPreis was changed, so when that
                    // alone brings the total in line the unit price stays untouched.
                    if ((position.GesamtPreis != vkBelegPos.GesamtpreisIntern) && (position.GesamtPreis != vkBelegPos.Gesamtpreis))
                    {
                        // Supplier-article positions take MengeProPreis from the catalog and scale
                        // the unit price by the rounded ratio of imported to computed total, e.g.
                        // 50 / 0.5 gives 100; other positions divide the unit price by the
                        // price-unit factor instead.
                        if (position.LieferantenartikelID != 0)
                        {
                            position.MengeProPreis = position.Lieferantenartikel.MengeProPreis;
                            decimal faktor = Math.Round(vkBelegPos.Gesamtpreis / position.GesamtPreis);
                            position.EinzelPreis *= faktor;
                        }
                        else
                        {
                            position.EinzelPreis /= preisEinheitFaktor;
                        }
                    }
                }
                // PlatzID 0 leaves storage unset; 3 and 4 each select their own fixed place ID and
                // every other value selects a third one. Source and target storage are set to the
                // same place.
                int id = vkBelegPos.PlatzID;
                if (id != 0)
                {
                    if (vkBelegPos.PlatzID == 3)
                    {
                        id = 0xcc;
                    }
                    else if (vkBelegPos.PlatzID == 4)
                    {
                        id = 0xcd;
                    }
                    else
                    {
                        id = 0x1e1d1;
                    }
                    position.Ausgangslager = LagerManager.GetLagerPlatz(id);
                    position.ZielLager = position.Ausgangslager;
                }
                if (!vkBelegPos.IsArtikelmemoNull())
                {
                    position.Notizen = vkBelegPos.Artikelmemo;
                }
                position.FälligkeitsDatum = (ZephirDate)vkBelegPos.Liefertermin;
                // OR keeps any print flags already set and adds the two delivery-related ones.
                position.ArtikelDruckAnsicht |= ArtikelDruckAnsicht.Lieferanschrift | ArtikelDruckAnsicht.Versand;
                // Saving first gives the position its ID, which the mapping row below stores.
                position.Save();
                // Each KHK position ID is mapped only once; 'B' marks the mapping as a base
                // position.
                if (!this.dtBelegPos.Rows.Contains(vkBelegPos.BelPosID))
                {
                    DataRow posRow = this.dtBelegPos.NewRow();
                    posRow["KHKBelegID"] = vkBeleg.BelID;
                    posRow["KHKBelegPosID"] = vkBelegPos.BelPosID;
                    posRow["ZpAvBelegID"] = Beleg.ID;
                    posRow["ZpAvBelegPosID"] = position.ID;
                    posRow["ZpAvBelegPosTyp"] = 'B';
                    this.dtBelegPos.Rows.Add(posRow);
                }
            }
            return position;
        }

        /// <summary>
        /// Creates a follow-up position in Beleg for vorBelegPos from the KHK row ekBelegPos, first
        /// adjusting the earlier position, then matching prices, then updating delivery address,
        /// stock movements and the mapping table.
        /// </summary>
        private FolgeArtikelPosition Create_FAP_VK(BelegController bc, BelegBase Beleg, IArtikelPosition vorBelegPos, privoTor.KHKVKBelegePositionenRow ekBelegPos)
        {
            // For every document type except pro-forma invoices, the earlier position is flagged
            // through Only4Import_SetData, whichever of the two position classes it is.
            if (!BelegTypen.IsProformarechnung(Beleg.BelegTyp))
            {
                if (vorBelegPos is BasisArtikelPosition)
                {
                    (vorBelegPos as BasisArtikelPosition).Only4Import_SetData(true, null, null, null, null);
                }
                else if (vorBelegPos is FolgeArtikelPosition)
                {
                    (vorBelegPos as FolgeArtikelPosition).Only4Import_SetData(true, null, null, null, null);
                }
            }
            // For an order the document's address is captured now and copied into the first
            // delivery address after the follow-up position is saved.
            Anschrift einsender = null;
            if (Beleg.BelegTyp == BelegTyp.Bestellung)
            {
                einsender = Beleg.Anschrift;
            }
            if (vorBelegPos is BasisArtikelPosition)
            {
                BasisArtikelPosition position = vorBelegPos as BasisArtikelPosition;
                // Over-delivery is the imported quantity minus the open rest of the earlier
                // position; e.g. ordered 10, 4 already called off, 6 open, 8 imported gives 2.
                decimal überlieferung = ekBelegPos.Menge - (vorBelegPos.Menge - vorBelegPos.AbgerufeneMenge);
                if (überlieferung > decimal.Zero)
                {
                    // A text position documenting quantity, article number and position is saved
                    // in the earlier position's document before its quantity is raised.
                    new BestellungTextPosition(position.Beleg) { Rtf = Converter.ConvertTextToRtf(string.Format("Überlieferung: Menge {0}; Art.Nr. {1}; Pos. {2}", überlieferung, position.ArtikelNummer, position.BelegPosition), SchriftartVoreinstellungen.BelegTextzeilen) }.Save();
                    decimal gesamtPreisNetto = position.GesamtPreisNetto;
                    // Raising the quantity would raise the net total, so the discount is set to
                    // keep the old net total: old 100, new 120 gives 100 − 10000 / 120 ≈ 16.6667
                    // percent.
                    position.Menge += überlieferung;
                    decimal neuerPreisNetto = position.GesamtPreisNetto;
                    if (neuerPreisNetto != decimal.Zero)
                    {
                        position.Rabatt = FMath.Round(100M - ((gesamtPreisNetto * 100M) / neuerPreisNetto), 4);
                    }
                    // If the rounded discount still misses the old net total, it is recalculated
                    // directly from unit net price times the new quantity, without rounding.
                    if (position.GesamtPreisNetto != gesamtPreisNetto)
                    {
                        position.Rabatt = (1M - (gesamtPreisNetto / (position.EinzelPreisNetto * position.Menge))) * 100M;
                    }
                }
                position.Only4Import_SetData(true, null, null, null, null);
                position.Save();
            }
            // The follow-up quantity is capped at the earlier position's quantity, e.g. earlier 5
            // and imported 7 gives 5 with 2 left in restMenge; a base earlier position already
            // raised above normally covers the imported quantity.
            decimal restMenge = 0M;
            decimal menge = ekBelegPos.Menge;
            if (vorBelegPos.Menge < ekBelegPos.Menge)
            {
                restMenge = menge - vorBelegPos.Menge;
                menge = vorBelegPos.Menge;
            }
            FolgeArtikelPosition folgePosition = new FolgeArtikelPosition(Beleg, vorBelegPos, menge);
            // A null KHK position number becomes an empty string.
            folgePosition.BelegPositionsNummer = ekBelegPos.IsPositionNull() ? "" : ekBelegPos.Position;
            folgePosition.Rabatt = ekBelegPos.Rabatt;
            // In gross documents the unit price is the internal gross total divided by quantity,
            // rounded to four places; if the rounded product differs from that total, the
            // difference is shown to the user but the import continues.
            if (((BelegBase)Beleg).BruttoNetto == BruttoNetto.Brutto)
            {
                if (ekBelegPos.Menge != decimal.Zero)
                {
                    decimal einzelPreisBrutto = ekBelegPos.GesamtpreisInternBrutto / ekBelegPos.Menge;
                    folgePosition.EinzelPreis = FMath.Round(einzelPreisBrutto, 4);
                    decimal gerundeterPreis = FMath.Round_1c(folgePosition.EinzelPreis * folgePosition.Menge);
                    if (ekBelegPos.GesamtpreisInternBrutto != gerundeterPreis)
                    {
                        MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Wertdifferenz {0} gefunden", new object[] { ekBelegPos.GesamtpreisInternBrutto - gerundeterPreis }), Sprachtools.Translate("Import", new object[0]));
                    }
                }
            }
            // In net documents the imported unit price replaces the derived net price whenever
            // they differ.
            if ((((BelegBase)Beleg).BruttoNetto != BruttoNetto.Brutto) && (folgePosition.EinzelPreisNetto != ekBelegPos.Einzelpreis))
            {
                folgePosition.EinzelPreis = ekBelegPos.Einzelpreis;
            }
            // With equal quantities, a zero discount is tried; it is kept only if it makes the
            // gross totals match, otherwise the earlier discount is restored.
            if (folgePosition.GesamtPreisBrutto != ekBelegPos.GesamtpreisInternBrutto)
            {
                decimal folgeMenge = folgePosition.Menge;
                decimal importMenge = ekBelegPos.Menge;
                if (folgeMenge == importMenge)
                {
                    decimal rabatt = folgePosition.Rabatt;
                    folgePosition.Rabatt = decimal.Zero;
                    if (folgePosition.GesamtPreisBrutto != ekBelegPos.GesamtpreisInternBrutto)
                    {
                        folgePosition.Rabatt = rabatt;
                    }
                }
            }
            folgePosition.ArtikelDruckAnsicht |= ArtikelDruckAnsicht.Lieferanschrift | ArtikelDruckAnsicht.Versand;
            // Saved before the order-specific steps so the position has its ID for the stock
            // movement and the mapping.
            folgePosition.Save();
            // Orders get their stock flagged as booked, and the first delivery address is brought
            // in line with the document's business partner and contact person; this needs at least
            // one delivery address.
            if (Beleg.BelegTyp == BelegTyp.Bestellung)
            {
                folgePosition.Only4Import_SetLagerBebucht(true);
                Lieferanschrift lieferanschrift = Beleg.Lieferanschriften[0];
                if (lieferanschrift.GeschäftspartnerID != Beleg.GeschäftspartnerID)
                {
                    lieferanschrift.SetGeschäftspartner(Beleg.Geschäftspartner, false);
                }
                if ((Beleg.Ansprechpartner != null) && (lieferanschrift.AnsprechpartnerID != Beleg.Ansprechpartner.ID))
                {
                    lieferanschrift.Ansprechpartner = Beleg.Ansprechpartner;
                }
                lieferanschrift.Anschrift.Übernehmen(einsender);
            }
            // The document is saved after the address changes so they are stored together with the
            // new position.
            Beleg.Save();
            // Orders write a stock movement row when PlatzID is set; PlatzID 3 picks one fixed
            // place and any other non-zero value the other. A positive quantity gives movement
            // type 0, and the amount is always stored as an absolute value.
            if ((Beleg.BelegTyp == BelegTyp.Bestellung) && (ekBelegPos.PlatzID != 0))
            {
                decimal bewegungsMenge = folgePosition.Menge;
                int lagerplatzID = (ekBelegPos.PlatzID == 3) ? 0xcc : 0xcd;
                this.dbConn.InsertValues("lagerbewegung", new Parameter[] { new Parameter("aArtikelnummer", folgePosition.ArtikelNummer), new Parameter("VariantenID", folgePosition.ArtikelID), new Parameter("LagerplatzID", lagerplatzID), new Parameter("aLagerBez", LagerManager.GetLagerPlatz(lagerplatzID).FullName), new Parameter("aText", ""), new Parameter("bBewegungTyp", (bewegungsMenge > decimal.Zero) ? 0 : 1), new Parameter("fpMenge", Math.Abs(bewegungsMenge)), new Parameter("eBewegungsBereich", 0), new Parameter("BelegID", Beleg.ID), new Parameter("aBelegNr", Beleg.BelegNummer), new Parameter("aBelegTyp", Beleg.BelegTyp.TypName()), new Parameter("aUsername", User.Current.Username) });
            }
            else if ((Beleg.BelegTyp == BelegTyp.Retourbestellung) && (ekBelegPos.PlatzID != 0))
            {
                // Return orders use the same row layout but the opposite movement type: a positive
                // quantity gives type 1.
                decimal bewegungsMenge = folgePosition.Menge;
                int lagerplatzID = (ekBelegPos.PlatzID == 3) ? 0xcc : 0xcd;
                this.dbConn.InsertValues("lagerbewegung", new Parameter[] { new Parameter("aArtikelnummer", folgePosition.ArtikelNummer), new Parameter("VariantenID", folgePosition.ArtikelID), new Parameter("LagerplatzID", lagerplatzID), new Parameter("aLagerBez", LagerManager.GetLagerPlatz(lagerplatzID).FullName), new Parameter("aText", ""), new Parameter("bBewegungTyp", (bewegungsMenge > decimal.Zero) ? 1 : 0), new Parameter("fpMenge", Math.Abs(bewegungsMenge)), new Parameter("eBewegungsBereich", 0), new Parameter("BelegID", Beleg.ID), new Parameter("aBelegNr", Beleg.BelegNummer), new Parameter("aBelegTyp", Beleg.BelegTyp.TypName()), new Parameter("aUsername", User.Current.Username) });
            }
            if (!this.dtBelegPos.Rows.Contains(ekBelegPos.BelPosID))
            {
                DataRow row = this.dtBelegPos.NewRow();
                row["KHKBelegID"] = ekBelegPos.BelID;
                row["KHKBelegPosID"] = ekBelegPos.BelPosID;
                row["ZpAvBelegID"] = Beleg.ID;
                row["ZpAvBelegPosID"] = folgePosition.ID;
                // 'F' marks the mapping as a follow-up position; like base positions, each KHK
                // position ID is mapped only once.
                row["ZpAvBelegPosTyp"] = 'F';
                this.dtBelegPos.Rows.Add(row);
            }
            return folgePosition;
        }

        /// <summary>
        /// Builds the article and document data first; the two returned file names decide at the
        /// end whether the datasets are written to XML, and a null name skips that file.
        /// </summary>
        private void Lonely_Lieferschein_2()
        {
            this.Create_DS_Artikel();
            string dateiBelege = this.Create_DS_Belege(false);
            string dateiBelegPos = this.Create_DS_BelegPos(false);
            // Finds reference rows whose Referenz1 points at a position of a 'VLL' document;
            // HAVING COUNT(*)=1 keeps only groups that match exactly one joined row.
            string cmdText = "SELECT r.BelPosID,r.Referenz1,r.BelID,b.BelID AS VBelID\r\n FROM KHKVKBelegePositionenReferenz r\r\n JOIN KHKVKBelegePositionen p on r.Referenz1=p.BelPosID\r\n JOIN KHKVKBelege b ON p.BelID=b.BelID AND b.Belegjahr>=2013 AND b.Belegkennzeichen='VLL'\r\n JOIN KHKVKBelege b2 ON r.BelID=b2.BelID\r\n WHERE p.BelPosID IN (r.BelPosID,r.Referenz1,r.Referenz2,r.Referenz3)\r\n GROUP BY r.BelPosID,r.Referenz1,r.BelID,b.BelID\r\n HAVING COUNT(*)=1";
            // Maps each referenced document's BelID to a sorted list of its referenced position
            // IDs; documents not present in dtBelege are skipped.
            Dictionary<int, ZSortedList<int>> dictReferenzen = new Dictionary<int, ZSortedList<int>>();
            SqlCommand command = GetCommand(this.kHKVKBelegeTableAdapter.Connection, cmdText);
            using (SqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    int vBelID = reader.GetInt32(reader.GetOrdinal("VBelID"));
                    if (this.dtBelege.Rows.Find(vBelID) != null)
                    {
                        ZSortedList<int> referenzen;
                        if (!dictReferenzen.TryGetValue(vBelID, out referenzen))
                        {
                            referenzen = new ZSortedList<int>();
                            dictReferenzen.Add(vBelID, referenzen);
                        }
                        referenzen.Add(reader.GetInt32(reader.GetOrdinal("Referenz1")));
                    }
                }
            }
            // {0} takes the document ID and {1} the comma-separated list of position IDs.
            string format = "SELECT b.BelID,b.Belegnummer,b.Belegjahr,p.*\r\n FROM KHKVKVorgaengePositionen vp\r\n JOIN KHKVKBelegePositionen p ON vp.VorPosID=p.VorPosID\r\n JOIN KHKVKBelege b ON p.BelID=b.BelID AND b.Belegkennzeichen='VLL'\r\n LEFT JOIN KHKVKBelegePositionenReferenz bpr ON vp.VorPosID=bpr.VorPosID\r\n WHERE b.BelID={0} AND p.BelPosID IN({1})";
            // The token, controller and document dictionary are shared by every helper call in
            // this method.
            Token hmToken = new Token();
            BelegController belegController = BelegController.CreateBelegControllerStrong("Lonely_Lieferschein");
            Dictionary<int, BelegBase> dictBelege = new Dictionary<int, BelegBase>();
            foreach (int belID in dictReferenzen.Keys)
            {
                ZSortedList<int> referenzListe = dictReferenzen[belID];
                int anzahl = 0;
                // Joins the sorted IDs with commas and no trailing separator, e.g. 12, 15, 20
                // gives "12,15,20".
                StringBuilder builder = new StringBuilder();
                foreach (int referenz in referenzListe.Keys)
                {
                    if (anzahl > 0)
                    {
                        builder.Append(',').Append(referenz);
                    }
                    else
                    {
                        builder.Append(referenz);
                    }
                    anzahl++;
                }
                command = GetCommand(this.kHKVKBelegeTableAdapter.Connection, string.Format(format, belID, builder.ToString()));
                this.Lonely_LS_Helper(hmToken, belegController, dictBelege, command, dateiBelege, dateiBelegPos, false);
            }
            // For the second pass, sqlReferenz finds any reference row in which the document is
            // source or target, and sqlPositionen selects all positions of one document.
            string sqlReferenz = "SELECT r.*\r\n  FROM KHKVKBelegePositionenReferenz r\r\n  LEFT JOIN KHKVKBelegePositionen p ON r.Referenz1=p.BelPosID\r\n  LEFT JOIN KHKVKBelegePositionen p1 ON r.BelPosID=p1.BelPosID\r\n  LEFT JOIN KHKVKBelege b ON p.BelID=b.BelID\r\n  LEFT JOIN KHKVKBelege b1 ON p1.BelID=b1.BelID\r\n  WHERE {0} IN (b.BelID,b1.BelID)";
            string sqlPositionen = "SELECT b.BelID,b.Belegnummer,b.Belegjahr,p.*\r\n  FROM KHKVKBelegePositionen p\r\n  JOIN KHKVKBelege b ON p.BelID=b.BelID\r\n  WHERE p.BelID={0}";
            IList einkaufBelegIDs = this.dbConn.getSingleColumn_Raw("SELECT BelegID FROM einkaufbeleg WHERE BelegTyp=4", new Parameter[0]);
            Dictionary<int, int> dictLieferscheine = new Dictionary<int, int>();
            // Maps the application document ID back to the KHK document ID for every 'VLL' row in
            // dtBelege.
            foreach (System.Data.DataRow row in this.dtBelege.Rows)
            {
                if (((string)row["KHKBelegTyp"]) == "VLL")
                {
                    dictLieferscheine.Add((int)row["ZpAvBelegID"], (int)row["KHKBelegID"]);
                }
            }
            foreach (object belegIDWert in einkaufBelegIDs)
            {
                int belegID = Convert.ToInt32(belegIDWert);
                int khkBelegID = dictLieferscheine[belegID];
                command = GetCommand(this.kHKVKBelegeTableAdapter.Connection, string.Format(sqlReferenz, khkBelegID));
                using (SqlDataReader referenzReader = command.ExecuteReader())
                {
                    // Only documents without any reference row are imported here, using all of
                    // their positions.
                    if (!referenzReader.Read())
                    {
                        command = GetCommand(this.kHKVKBelegeTableAdapter.Connection, string.Format(sqlPositionen, khkBelegID));
                        // An exception from the helper is discarded, so the loop continues with
                        // the next document.
                        try
                        {
                            this.Lonely_LS_Helper(hmToken, belegController, dictBelege, command, dateiBelege, dateiBelegPos, false);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            // Both datasets are written with their schema included.
            if ((this.dsBelege != null) && (dateiBelege != null))
            {
                this.dsBelege.WriteXml(dateiBelege, XmlWriteMode.WriteSchema);
            }
            if ((this.dsBelegPos != null) && (dateiBelegPos != null))
            {
                this.dsBelegPos.WriteXml(dateiBelegPos, XmlWriteMode.WriteSchema);
            }
        }
    }
}
