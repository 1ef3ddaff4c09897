using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PPS.Fertigungsaufträge.ProduktionbedarfListen
{
    /// <summary>
    /// Holds the links between sales document items and one production order. Add ignores entries
    /// already held, and Remove throws on entries that are missing.
    /// </summary>
    public class BelegZuordnungCollection
    {
        private List<BelegZuordnung> liste;

        /// <summary>
        /// Gibt die Anzahl der im Container enthaltenen Elemente zurück.
        /// </summary>
        public int Count
        {
            get
            {
                return this.liste.Count;
            }
        }

        /// <summary>
        /// Belegzuordnungsliste zur internen Verwaltung.
        /// </summary>
        private List<BelegZuordnung> ZuordnungListe
        {
            get { return this.liste; }
        }

        /// <summary>
        /// Liefert alle Belegzuordnungen zurück, die einem bestimmten Fertigungsauftrag zugeordnet sind.
        /// </summary>
        /// <param name="feauID"></param>
        /// <returns></returns>
        public static BelegZuordnungCollection GetBelegzuordnungenByFeAUID(int feauID)
        {
            BelegZuordnungCollection tmpBelegzuordnungenCollection = new BelegZuordnungCollection();
            StringBuilder sb = new StringBuilder();
            // DISTINCT removes rows that the joins would otherwise repeat. The LEFT JOINs keep
            // items that have no delivery address, and their address columns then come back empty.
            sb.Append("SELECT DISTINCT fabz.*,bap.dateLieferfrist,eb.belegnummer,kd.Nummer,kd.aFirm1,")
                .Append("a.aOrt AS kOrt,a.aPLZ AS kPLZ,a.aStrasse AS kStrasse, bla.aBez AS zuKuBezBeimLa  ")
				.Append("FROM feauftragbelegzuordnung fabz ")
				.Append("JOIN bestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID=fabz.BestellungArtikelPositionenID ")
				.Append("JOIN einkaufbeleg eb ON bap.bestellungID=eb.belegID ")
				.Append("JOIN kunden kd ON eb.geschaeftspartnerID=kd.kundenID ")
                .Append("LEFT JOIN bestellunglieferanschriften bla ON bla.BestellungLieferanschriftenID  = bap.LieferanschriftID ")
                .Append("LEFT JOIN Anschrift a ON a.AnschriftID=bla.AnschriftID ")
				.Append("WHERE fabz.FEAUftragID = ")
                .Append(feauID);
            
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sb.ToString()))
			{
				while (dr.Read())
				{
                    // The column names read here must match the aliases and table columns of the
                    // query above.
                    BelegZuordnung bz = new BelegZuordnung(dr.GetInt32("bestellungArtikelPositionenID"),
                        WE.GetWertEinheit(dr, "fpMenge"), WE.GetWertEinheit(dr, "fpMengeZusatz"), dr.GetInt64("belegnummer"),
										dr.GetInt32("wawiBelegID"), dr.GetInt32("variantenID"),
										dr.GetInt32("kundenID"), dr.GetInt32("nummer"),
										dr.GetString("aFirm1"), dr.GetInt32("FeAuftragID"),dr.GetZephirDate("dateLieferfrist"),
                                        dr.GetInt32("ZuordnungID"),dr.GetString("kOrt"),dr.GetString("kPLZ"),dr.GetString("kStrasse"),dr.GetString("zuKuBezBeimLa"));
					// Rows loaded from the database are marked as not new.
					bz.IsNew = false;

					tmpBelegzuordnungenCollection.Add(bz);
				}
			}

            // falls keine KuLa hinterlegt schauen ob eine im Beleg
		    foreach (BelegZuordnung bz in tmpBelegzuordnungenCollection)
		    {
                // The missing address is filled in after the reader has closed, so that
                // RepairLieferAdresse does not run while the reader is still open.
                if (string.IsNullOrEmpty(bz.KundenLieferAdresse))
                {
                    bz.RepairLieferAdresse();
                }
		    }
            return tmpBelegzuordnungenCollection;
        }

        /// <summary>
        /// Prüft ob bestimmte Belegnummer schon in der Belegzuordnung zum bestimmten FA existiert. Wenn ja soll die Belegnummer den
        /// Anwender angezeigt werden.
        /// </summary>
        /// <param name="faID">Fertigungsauftrag</param>
        /// <returns>Belegnummernliste</returns>
        public static List<string> BelegNummern(int faID)
        {
            List<string> tmpList = new List<string>();
            // The order filter sits in the join condition, which for an inner join limits the
            // result to that order just as a WHERE would.
            string sql = "SELECT DISTINCT b.belegnummer,b.belegtyp FROM feauftragbelegzuordnung bz JOIN einkaufbeleg b ON b.belegid=bz.WaWiBelegID AND bz.feauftragid=" + faID.ToString();

            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (dr.Read())
                {
                    // Entries combine the document type's short code with the document number,
                    // e.g. a type code followed by 4711. The same number can therefore appear once
                    // for each document type.
                    tmpList.Add(BelegeToolkit.BelegTypKurzzeichen((BelegTyp)dr.GetInt32("belegtyp")) + dr.GetInt64("belegnummer"));
                }
            }
            return tmpList;
        }

        /// <summary>
        /// Initiert eine <see cref="BelegZuordnungCollection"/>.
        /// </summary>
        public BelegZuordnungCollection()
        {
            this.liste = new List<BelegZuordnung>();
        }

        /// <summary>
        /// Liefert einen Enumerator-Objekt zurück.
        /// </summary>
        /// <returns>Enumerator-Objekt.</returns>
        public IEnumerator GetEnumerator()
        {
            return this.liste.GetEnumerator();
        }

        /// <summary>
        /// Fügt eine neue <see cref="BelegZuordnung"/> hinzu.
        /// </summary>
        /// <param name="bz">BelegZuordnung-Objekt.</param>
        public void Add(BelegZuordnung bz)
        {
            // Contains uses BelegZuordnung equality, so adding the same link twice leaves the list
            // unchanged.
            if (this.liste != null && !this.liste.Contains(bz))
                this.liste.Add(bz);
        }

        /// <summary>
        /// Entfernt eine BelegZuordnung.
        /// </summary>
        /// <param name="bz">Das zu entfernende BelegZuordnung-Objekt.</param>
        public void Remove(BelegZuordnung bz)
        {
            if (this.liste != null && this.liste.Contains(bz))
                this.liste.Remove(bz);
            else
                throw new System.ApplicationException(Sprachtools.Translate("Die Zuordnungsliste enthält diese Belegzuordnung nicht!"));
        }

        /// <summary>
        /// Liefert den BelegZuordnung am angegebenen Index zurück.
        /// </summary>
        public BelegZuordnung this[int index]
        {
            get
            {
                // Valid indices run from 0 to Count-1. With an empty list every index throws.
                if (index < 0 || index > this.Count - 1)
                    throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				return this.liste[index];
            }
        }

        /// <summary>
        /// Prüft ob der Beleg diesem Fertigungsauftrag zugeordnet ist.
        /// </summary>
        /// <param name="bz">BelegZuordnung.</param>
        /// <returns><b>true</b>wenn zugeordnet, sonst <b>false</b>.</returns>
        public bool BelegZugeordnet(BelegZuordnung bz)
        {
            foreach (BelegZuordnung tmpBZ in this.liste)
            {
                // Compares document and position IDs rather than object references, so a
                // separately loaded copy of a link still counts as assigned.
                if (bz.BelegID == tmpBZ.BelegID && bz.BestellungArtikelPositionenID == tmpBZ.BestellungArtikelPositionenID)
                    return true;
            }
            return false;
        }

    }
}
