/*
 * Finds a business partner's posted purchase documents of type 4 that have no invoice recorded,
 * and sums the value of their positions that are not yet invoiced. ErrechneGesamtbetrag gets the
 * matching IDs from GetBelegIDs and adds ErrechneTeilbetrag for each one. GetBelegIDs filters by
 * DatumVon and DatumBis, so these must be set before the calculation runs, or left null for no
 * bound. HatLieferschein counts the same documents by SQL alone. All queries use the current
 * user's database connection, and errors reach callers as ApplicationException carrying only the
 * original message.
 */
using System;

using System.Windows.Forms;

using WindowsControlLibrary.BaseControls.ListViewControl;

using DatabaseLibrary;


using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;






namespace WaWi.Belege.Belegautomation
{
    /// <summary>
    /// Klasse enthält Methoden zur Suche von Belegen ohne erhaltene Rechnung
    /// </summary>
    internal class Belegautomation
    {
        private FenvitoDate datumVon, datumBis;
        private bool autoDruck, autoSuche, mindestbetrag;
        private decimal mindestbetragAkt, mindestbetragAlt;

        public Belegautomation()
        {
     
        }

        #region Properties
        public FenvitoDate DatumBis
        {
            get
            {
                return this.datumBis;
            }
            set
            {
                this.datumBis = value;
            }
        }
        public FenvitoDate DatumVon
        {
            get
            {
                return this.datumVon;
            }
            set
            {
                this.datumVon = value;
            }
        }            
        public bool AutoDruckAktiv
        {
            get
            {
                return this.autoDruck;
            }
            set
            {
                this.autoDruck = value;
            }
        }
        public bool AutoSucheAktiv
        {
            get
            {
                return this.autoSuche;
            }
            set
            {
                this.autoSuche = value;
            }
        }
        public bool MindestbetragAktiv
        {
            get
            {
                return this.mindestbetrag;
            }
            set
            {
                this.mindestbetrag = value;
            }
        }
        public decimal MindestbetragAkt
        {
            get
            {
                return this.mindestbetragAkt;
            }
            set
            {
                this.mindestbetragAkt = value;
            }
        }
        public decimal MindestbetragAlt
        {
            get
            {
                return this.mindestbetragAlt;
            }
            set
            {
                this.mindestbetragAlt = value;
            }
        }
        #endregion

        #region Methoden        
        /// <summary>
        /// Returns 0 when GetBelegIDs finds no document; otherwise it adds ErrechneTeilbetrag for
        /// each ID, and each call runs its own query.
        /// </summary>
        public decimal ErrechneGesamtbetrag(int KundenID)
        {
            try
            {
                decimal betrag = 0;
                List <int> belegIDs = new List <int>();

                belegIDs = GetBelegIDs(KundenID);
                int anzahl = belegIDs.Count;

                if (anzahl > 0)
                {
                    for (int i = 0; i < anzahl; i++)
                    {
                        betrag = betrag + ErrechneTeilbetrag(belegIDs[i]);
                    }
                }   
                
                return betrag;

            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message);
            }
        }
        /// <summary>
        /// Reads only the document's positions whose invoiced quantity fpInRechnung has not reached
        /// fpMenge, in either sign direction, so fully invoiced positions add nothing.
        /// </summary>
        public decimal ErrechneTeilbetrag(int BelegID)
        {
            decimal betrag = 0;

            string sql = "SELECT BelegID,fpInRechnung,fpGesamtPreis,fpMenge,fpEinzelPreis" +
                string.Format(" FROM einkaufartikelpositionen WHERE BelegID={0}", BelegID) +
                " AND ((fpMenge>0 AND fpInRechnung<fpMenge)OR(fpMenge<0 AND fpInRechnung>fpMenge))";

            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (reader.Read())
                {
                    // Summe über nicht fakturierte Artikelpositionen berechnen
                    decimal inRechnung = 0;
                    decimal menge = 0;
                    decimal einzel = 0;
                    decimal gesamt = 0;

                    inRechnung = reader.GetDecimal("fpInRechnung");
                    menge = reader.GetDecimal("fpMenge");
                    einzel = reader.GetDecimal("fpEinzelPreis");
                    gesamt = reader.GetDecimal("fpGesamtPreis");

                    // Partly invoiced positions are priced in steps of one unit price: with menge
                    // 10, einzel 5, gesamt 50 and inRechnung 4, teilmenge is 6 and teilgesamt is
                    // 1, so the loop runs 6 times and adds 30.
                    if (inRechnung > 0)
                    {
                        decimal teilmenge = menge - inRechnung;
                        // teilgesamt is the quantity counted per step, and it is 1 whenever gesamt
                        // equals menge times einzel; a fractional teilmenge of 2.5 with step 1
                        // still adds einzel three times.
                        decimal teilgesamt = (menge * einzel) / gesamt;
                        decimal zaehler = 0;

                        while (zaehler < teilmenge)
                        {
                            betrag = betrag + einzel;
                            zaehler = zaehler + teilgesamt;
                        }                                        
                    }
                    else
                    {
                        // Here inRechnung is zero or negative, and the open share of gesamt is
                        // taken in proportion: menge 10, inRechnung 0, gesamt 50 gives 50, while
                        // menge -3 and inRechnung -1 give two thirds of gesamt.
                        betrag = betrag + gesamt * (menge - inRechnung) / menge;
                    }
                }
            }

            return betrag;
        }
        /// <summary>
        /// Keeps a document only if it passes the date bounds, still has an open position, and has
        /// at least one position with a predecessor, with no Preisanfrage found behind any of them.
        /// </summary>
        public List <int> GetBelegIDs(int KundenID)
        {
            try
            {
                List <int> belegIDs = new List <int>();
                int Beleg = 0;
                bool Wahr1 = false, Wahr2 = false;

                // The query reads only posted documents of type 4 with no invoice received and a
                // non-zero total; the remaining checks run for each row.
                string sql = "SELECT GeschaeftspartnerID,BelegTyp,bGebucht,BelegID,dateErstellung,dateFaellig FROM einkaufbeleg " +
                    string.Format(" WHERE bGebucht=1 AND BelegTyp=4 AND bRechnungErhalten=0 AND fpGesamtwert<>0 AND GeschaeftspartnerID={0}", KundenID);

                DB_Connection myDB = User.Current.Datenbankverbindung;
                using (IDataReaderEx reader = myDB.getResultReaderEx(sql))
                {
                    while (reader.Read())
                    {
                        Beleg = reader.GetInt32("BelegID");

                        // Wahr1 holds when DatumVon is null or not later than the creation date,
                        // and Wahr2 holds when DatumBis is null or not earlier than the due date;
                        // both must hold.
                        Wahr1 = (datumVon==null || datumVon <= reader.GetFenvitoDate("dateErstellung") ? true : false);
                        Wahr2 = (datumBis==null || datumBis >= reader.GetFenvitoDate("dateFaellig") ? true : false);
                        

                        try
                        {
                            if (Wahr1==true && Wahr2==true)
                            {
                                // A count query for each document skips loading documents whose
                                // positions are all fully invoiced.
                                if (Convert.ToInt32(myDB.getScalar("SELECT COUNT(*) FROM einkaufartikelpositionen WHERE " +
                                    string.Format("((fpMenge>0 AND fpInRechnung<fpMenge)OR(fpMenge<0 AND fpInRechnung>fpMenge)) AND BelegID={0}", Beleg))) > 0)
                                {
                                    bool istBestellung = false, freigeben = true;
                                    IBeleg myBeleg = BelegController.BelegLaden(Beleg);

                                    // istBestellung turns true at the first position that has a
                                    // predecessor; positions without one are ignored.
                                    foreach (IArtikelPosition pos in myBeleg.ArtikelPositionen)
                                    {
                                        if (pos.VorgängerPosition != null)
                                        {
                                            istBestellung = true;

                                            //schließende Preis-Anfrage?
                                            if (pos.VorgängerPosition.Beleg.BelegTyp == BelegTyp.Preisanfrage || freigeben == false)
                                            {
                                                // A Preisanfrage predecessor blocks the document.
                                                // After an inner break from the offer check, the
                                                // next position with a predecessor also ends the
                                                // outer loop here, because freigeben is already
                                                // false.
                                                freigeben = false;
                                                break;
                                            }
                                            else if (pos.VorgängerPosition.Beleg.BelegTyp == BelegTyp.EK_Angebot)
                                            {
                                                // For an EK_Angebot predecessor, the offer's own
                                                // positions are searched one level further back, and
                                                // a Preisanfrage behind any of them blocks the
                                                // document.
                                                foreach (IArtikelPosition posBest in pos.VorgängerPosition.Beleg.ArtikelPositionen)
                                                {
                                                    //schließende Preis-Anfrage?
                                                    if (posBest.VorgängerPosition != null && posBest.VorgängerPosition.Beleg.BelegTyp == BelegTyp.Preisanfrage)
                                                    {
                                                        freigeben = false;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Both flags are needed, so a document whose positions have no
                                    // predecessors is left out even though nothing blocked it.
                                    if (freigeben == true && istBestellung == true)
                                    {
                                        belegIDs.Add(Beleg);//ID speichern
                                    }
                                }
                            }                            
                        }
                        catch (NullReferenceException f)
                        {
                            throw new ApplicationException(f.Message);
                        }
                        catch (Exception f)
                        {
                            throw new ApplicationException(f.Message);
                        }
                    }
                }

                return belegIDs;
            }
            catch (Exception g)
            {
                throw new ApplicationException(g.Message);
            }
        }        
        /// <summary>
        /// Counts the same documents as the SQL in GetBelegIDs, but without the date, open-position
        /// or predecessor checks, so the count can exceed that method's list.
        /// </summary>
        public int HatLieferschein(int KundenID)
        {
            try
            {
                int anzahl = -1;

                anzahl = Convert.ToInt32(User.Current.Datenbankverbindung.getScalar(
                    string.Format("SELECT COUNT(*) FROM einkaufbeleg WHERE bGebucht=1 AND BelegTyp=4 AND fpGesamtwert<>0 AND bRechnungErhalten=0 AND GeschaeftspartnerID={0}", KundenID)));

                return anzahl;
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message);
            }
        }

        #endregion
    }
}
