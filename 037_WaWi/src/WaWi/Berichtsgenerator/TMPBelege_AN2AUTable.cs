using Fenvito.Dal.Schema;

namespace WaWi.Berichtsgenerator
{
    /// <summary>
    /// class TMPBelege_AN2AUTable.
    /// </summary>
    public sealed class TMPBelege_AN2AUTable : TmpTable
    {
        // Columns
        public readonly DatabaseLibrary.Dal.TableColumn CountAN;
        public readonly DatabaseLibrary.Dal.TableColumn CountAU;
        public readonly DatabaseLibrary.Dal.TableColumn KundenID;
        public readonly DatabaseLibrary.Dal.TableColumn CountAUall;
        public readonly DatabaseLibrary.Dal.TableColumn dateErstellungAN;
        public readonly DatabaseLibrary.Dal.TableColumn dateErstellungAU;
        public readonly DatabaseLibrary.Dal.TableColumn fpBelegPreisAN;
        public readonly DatabaseLibrary.Dal.TableColumn fpBelegPreisAU;
        public readonly DatabaseLibrary.Dal.TableColumn fpGesamtPreisAN;
        public readonly DatabaseLibrary.Dal.TableColumn fpGesamtPreisAU;
        public readonly DatabaseLibrary.Dal.TableColumn fpRohertragAN;
        public readonly DatabaseLibrary.Dal.TableColumn fpRohertragAU;
        public readonly DatabaseLibrary.Dal.TableColumn fpRatio;

        static TMPBelege_AN2AUTable()
        {
            l1.Add("fpBelegPreisAU");
            l1.Add("fpBelegPreisAN");
            l2.Add("dateErstellungAU");
            l2.Add("dateErstellungAN");
            lExclude.Add("fpRatio");
            lExclude.Add("CountAN");
            lExclude.Add("CountAU");
            lExclude.Add("CountAUall");
            lExclude.Add("fpGesamtPreisAN");
            lExclude.Add("fpGesamtPreisAU");
            lExclude.Add("fpRohertragAN");
            lExclude.Add("fpRohertragAU");
        }

        /// <param name="Alias">Tabellenalias für Abfrage, TMP_ bzw. TMP_0 + Alias in DB.</param>
        public TMPBelege_AN2AUTable(string Alias) : base("tmp_belege_an_au", Alias)
        {
            CountAN = new DatabaseLibrary.Dal.TableColumn(this, "CountAN");
            CountAU = new DatabaseLibrary.Dal.TableColumn(this, "CountAU");
            CountAUall = new DatabaseLibrary.Dal.TableColumn(this, "CountAUall");
            fpRatio = new DatabaseLibrary.Dal.TableColumn(this, "fpRatio");
            KundenID = new DatabaseLibrary.Dal.TableColumn(this, "KundenID");
            fpRohertragAN = new DatabaseLibrary.Dal.TableColumn(this, "fpRohertragAN");
            fpRohertragAU = new DatabaseLibrary.Dal.TableColumn(this, "fpRohertragAU");
            fpBelegPreisAN = new DatabaseLibrary.Dal.TableColumn(this, "fpBelegPreisAN");
            fpBelegPreisAU = new DatabaseLibrary.Dal.TableColumn(this, "fpBelegPreisAU");
            fpGesamtPreisAN = new DatabaseLibrary.Dal.TableColumn(this, "fpGesamtPreisAN");
            fpGesamtPreisAU = new DatabaseLibrary.Dal.TableColumn(this, "fpGesamtPreisAU");
            dateErstellungAN = new DatabaseLibrary.Dal.TableColumn(this, "dateErstellungAN");
            dateErstellungAU = new DatabaseLibrary.Dal.TableColumn(this, "dateErstellungAU");

            foreach (System.Reflection.FieldInfo f in this.GetType().GetFields())
            {
                if (f.FieldType == typeof(DatabaseLibrary.Dal.TableColumn))
                {
                    fields.Add(f.Name);
                }
            }

            primaryKey = KundenID;
            internalAlias = "b";
        }

        /// <summary>
        /// Wird aufgerufen vor dem Exportieren in DB.
        /// </summary>
        protected override bool Create(DatabaseLibrary.DB_Connection DbConn, string Where, string Where2)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(Where);
            sb.Replace("b.KundenID", "b.GeschaeftspartnerID");
            sb.Replace("b.fpBelegPreisAN", "b.fpGesamtwert");
            sb.Replace("b.dateErstellungAN", "b.dateErstellung");
            System.Text.StringBuilder sb2 = new System.Text.StringBuilder(Where2);
            sb2.Replace("b.fpBelegPreisAU", "b2.fpGesamtwert");
            sb2.Replace("b.dateErstellungAU", "b2.dateErstellung");

            if (sb.ToString().Trim() != "") { sb.Append(" AND"); }
            if (sb2.ToString().Trim() != "") { sb2.Append(" AND"); }

            try
            {
#if DEBUG
                System.Diagnostics.Stopwatch SW = new System.Diagnostics.Stopwatch();
                SW.Reset();
                SW.Start();
#endif

                // Tempoäre Tabelle für Angebot (AN)
                DbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmp_angebot");
                DbConn.nonquery(@"CREATE TEMPORARY TABLE tmp_angebot ( KundenID INT NOT NULL DEFAULT 0, BestellungID INT NOT NULL DEFAULT 0, BestellungArtikelPositionenID INT NOT NULL DEFAULT 0, fpMenge DECIMAL(12,4) NOT NULL DEFAULT 0, ANNr INT NOT NULL DEFAULT 0, AUNr INT NOT NULL DEFAULT 0, fpGesamtPreis DECIMAL(15,4) NOT NULL DEFAULT 0, fpRohertrag DECIMAL(15,4) NOT NULL DEFAULT 0, KEY(KundenID),KEY(BestellungID))");

                DbConn.nonquery($@"INSERT INTO tmp_angebot SELECT b.GeschaeftspartnerID AS KundenID,p.BestellungID,p.BestellungArtikelPositionenID,fpMenge,b.BelegNummer AS ANNr,0 AS AUNr,p.fpGesamtPreis,p.fpRohertrag FROM bestellungartikelpositionen p JOIN einkaufbeleg b ON b.BelegID=p.BestellungID WHERE {sb} b.BelegTyp=-2147483647");

#if DEBUG
                System.Diagnostics.Debug.WriteLine("Angebot " + SW.Elapsed.TotalSeconds); SW.Restart();
                System.Diagnostics.Debug.WriteLine(DbConn.scalar($"SELECT COUNT(1) FROM tmp_angebot").ToString());
#endif

                // Tempoäre Tabelle für Auftrag (AU)
                DbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmp_auftrag");
                DbConn.nonquery("CREATE TEMPORARY TABLE tmp_auftrag LIKE tmp_angebot");

                DbConn.nonquery($"INSERT INTO tmp_auftrag SELECT b2.GeschaeftspartnerID AS KundenID,p2.BestellungID,MIN(p2.BestellungArtikelPositionenID),SUM(p2.fpMenge) AS fpMenge,MIN(b.ANNr),b2.BelegNummer AS AUNr,SUM(p2.fpGesamtPreis) AS fpGesamtPreis,SUM(p2.fpRohertrag) AS fpRohertrag FROM bestellungartikelpositionen p2 JOIN einkaufbeleg b2 ON b2.BelegID=p2.BestellungID JOIN tmp_angebot b ON b.BestellungArtikelPositionenID=p2.VorgaengerArtikelPositionenID WHERE {sb2} b2.GeschaeftspartnerID=b.KundenID AND b2.BelegTyp=-2147483646 GROUP BY p2.BestellungID,p2.ArtikelID");

#if DEBUG
                System.Diagnostics.Debug.WriteLine("Auftrag " + SW.Elapsed.TotalSeconds); SW.Restart();
                System.Diagnostics.Debug.WriteLine(DbConn.scalar($"SELECT COUNT(1) FROM tmp_auftrag").ToString());
#endif

                DbConn.nonquery($"DROP TEMPORARY TABLE IF EXISTS {internalName}");
                DbConn.nonquery($@"CREATE TEMPORARY TABLE {internalName} ( KundenID INT NOT NULL DEFAULT 0, CountAN INT NOT NULL DEFAULT 0, CountAU INT NOT NULL DEFAULT 0, CountAUall INT NOT NULL DEFAULT 0, fpRatio DECIMAL(10,2) NOT NULL DEFAULT 0, fpGesamtPreisAN DECIMAL(15,4) NOT NULL DEFAULT 0, fpRohertragAN DECIMAL(15,4) NOT NULL DEFAULT 0, fpGesamtPreisAU DECIMAL(15,4) NOT NULL DEFAULT 0, fpRohertragAU DECIMAL(15,4) NOT NULL DEFAULT 0, dateErstellungAN DATE NOT NULL, KEY (KundenID))");

                DbConn.nonquery($"INSERT INTO {internalName} SELECT b.KundenID, b.AN,IFNULL(a.AU,0), IFNULL(z.CountAUall,0), ROUND((IFNULL(a.AU,0)*100 / (b.AN+1E-20)),2), b.GP, b.RE, IFNULL(a.GP,0), IFNULL(a.RE,0), IFNULL(b.dateAN,'0001-01-01') FROM (SELECT COUNT(DISTINCT t.BestellungID) AS AN,t.KundenID,SUM(t.fpGesamtPreis) AS GP,SUM(t.fpRohertrag) AS RE,MAX(e2.dateErstellung) AS dateAN FROM tmp_angebot t JOIN einkaufbeleg e2 ON e2.BelegID=t.BestellungID GROUP BY t.KundenID) b LEFT JOIN (SELECT IFNULL(COUNT(e.BelegID),0) AS CountAUall, e.GeschaeftspartnerID, e.dateErstellung FROM einkaufbeleg e WHERE e.BelegTyp=-2147483646 GROUP BY GeschaeftspartnerID) z ON z.GeschaeftspartnerID=b.KundenID LEFT JOIN (SELECT COUNT(DISTINCT BestellungID) AS AU,KundenID,SUM(fpGesamtPreis) AS GP,SUM(fpRohertrag) AS RE FROM tmp_auftrag WHERE fpMenge>0 GROUP BY KundenID) a ON a.KundenID=b.KundenID");

#if DEBUG
                System.Diagnostics.Debug.WriteLine("Fertig " + SW.Elapsed.TotalSeconds);
                System.Diagnostics.Debug.WriteLine(DbConn.scalar($"SELECT COUNT(1) FROM {internalName}").ToString());
#endif

                return true;
            }
            catch (System.Exception ex)
            {
#if !DEBUG
                System.Diagnostics.Trace.WriteLine(ex.Message, "Query_Beleg_AN_AU");
#endif
#if DEBUG
                throw ex;
#endif
                return false;
            }
            finally
            {
                // lösche temporäre Tabelle
                try
                {
                    DbConn.nonquery($"DROP TEMPORARY TABLE IF EXISTS tmp_angebot");
                    DbConn.nonquery($"DROP TEMPORARY TABLE IF EXISTS tmp_auftrag");
#if DEBUG
                    System.Diagnostics.Debug.WriteLine("Tables drop");
#endif
                }
                catch
                {
#if DEBUG
                    System.Diagnostics.Debug.WriteLine("Tables drop fail");
#endif
                }
            }
        }
    }
}
