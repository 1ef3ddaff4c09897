/*
 * Builds a temporary table with one row per customer that combines open-item sums from
 * offene_Posten, the credit limit from bonitaet and an outstanding amount collected from
 * einkaufbeleg documents. Create_W2 is the public entry and runs Create only while opmode is
 * Query. Create first fills tmp_dummy1 with signed amounts from four kinds of purchase documents
 * and folds them per partner into tmp_dummy2. It then selects the final rows from kunden joined to
 * both sources, applies the optional outer filter and deletes rows where both sums are zero.
 */
namespace WaWi.Berichtsgenerator

{
    using DatabaseLibrary;
    using DatabaseLibrary.Dal;
    using Fenvito.Dal.Schema;

    public sealed class TMPBonitaetOPsTable : TmpTable
    {
        public readonly TableColumn GpNummer;

        public readonly TableColumn KundenID;

        public readonly TableColumn OPbetrag;

        public readonly TableColumn Restbetrag;

        public readonly TableColumn KreditLimit;

        public readonly TableColumn RestGesamtpreis;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="TMPBonitaetOPsTable"/> Klasse.
        /// </summary>
        /// <param name="Alias">The alias.</param>
        public TMPBonitaetOPsTable(string Alias)
          : base("tmp_bonitaetops", Alias)
        {
            this.GpNummer = new TableColumn(this, "GpNummer");
            this.KundenID = new TableColumn(this, "KundenID");
            this.OPbetrag = new TableColumn(this, "OPbetrag");
            this.Restbetrag = new TableColumn(this, "Restbetrag");
            this.KreditLimit = new TableColumn(this, "KreditLimit");
            this.RestGesamtpreis = new TableColumn(this, "RestGesamtpreis");

            // KundenID works as the key because the final SELECT groups by KundenID, which gives
            // one row per customer.
            this.primaryKey = this.KundenID;
            this.internalAlias = "bop";
        }

        /// <param name="DbConn">The database connection.</param>
        /// <param name="Where1">The where1.</param>
        /// <param name="Where2">The where2.</param>
        public bool Create_W2(DB_Connection DbConn, string Where1, string Where2)
        {
            // Outside query mode nothing is sent to the database and the call reports false.
            if (this.opmode != OpMode.Query)
            {
                return false;
            }
            return this.Create(DbConn, Where1, Where2);
        }

        /// <summary>
        /// Creates the specified database connection.
        /// </summary>
        /// <param name="DbConn">The database connection.</param>
        /// <param name="Where">The where.</param>
        /// <param name="Where2">The where2.</param>
        protected override bool Create(DB_Connection DbConn, string Where, string Where2)
        {
            // where2 : where-Bedingung für alle Unterabfragen

            if (Where2 == null)
            {
                // Where2 is concatenated directly after existing conditions in every subquery, so
                // a non-empty value must begin with a connector such as " AND ". Null becomes
                // empty, which leaves the subqueries unfiltered.
                Where2 = "";
            }
            try
            {
                TmpTable tmp_dummy1 = new TmpTable("tmp_dummy1", "d1");
                tmp_dummy1.opmode = OpMode.Query;
                DbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS " + tmp_dummy1.TableName);
                DbConn.nonquery("CREATE TEMPORARY TABLE " + tmp_dummy1.TableName + " (GeschaeftspartnerID INT NOT NULL,fpRestGesamtpreis DECIMAL(15,2),KEY `GPID` (GeschaeftspartnerID))");
                // Stores the value of ordered quantity not yet invoiced as a negative number: the
                // unbilled share times the total price, less the discount, plus the surcharge and
                // plus tax for gross documents with a nonzero rate, rounded to cents. For example,
                // Menge 10, InRechnung 4, Gesamtpreis 200 and Rabatt 10 give 6/10*200*0.9 = 108,
                // stored as -108. The fpMenge<>0 test keeps the division defined.
                DbConn.nonquery("INSERT INTO " + tmp_dummy1.TableName + " SELECT eb.GeschaeftspartnerID,-ROUND((eap.fpMenge-eap.fpInRechnung)/eap.fpMenge*eap.fpGesamtpreis*(1-0.01*eb.fpRabatt)*(1+0.01*eb.fpEnergieZuschlag)*IF(eb.eBruttoNetto=1 AND s.fpsteuersatz<>0,1+0.01*s.fpSteuersatz,1),2) AS fpRestGesamtpreis FROM einkaufartikelpositionen eap JOIN bestellungartikelpositionen bap ON eap.BestellungartikelpositionenID=bap.BestellungartikelpositionenID JOIN einkaufbeleg eb ON eb.BelegTyp=" + 4.ToString() + " AND eap.BelegID=eb.BelegID JOIN steuerschluessel s ON bap.SteuerschluesselID=s.SteuerschluesselID WHERE eap.bRetourePos=0 AND eap.fpMenge<>0 AND eap.fpMenge<>eap.fpInRechnung" + Where2 + " HAVING fpRestGesamtpreis<>0");
                DbConn.nonquery("INSERT INTO " + tmp_dummy1.TableName + " SELECT GeschaeftspartnerID,-(fpGesamtwert+fpSteuerBetrag-IFNULL(fpBezahlt,0)) AS fpRestGesamtpreis FROM einkaufbeleg eb WHERE bVerbucht=0 AND bBezahlt=0 AND BelegTyp=" + 536870917.ToString() + Where2 + " HAVING fpRestGesamtpreis<>0");
                // Unlike the other three inserts, this document type is stored with a positive
                // sign, so after the second negation in tmp_dummy2 it lowers the total.
                DbConn.nonquery("INSERT INTO " + tmp_dummy1.TableName + " SELECT GeschaeftspartnerID,(fpGesamtwert+fpSteuerBetrag) AS fpRestGesamtpreis FROM einkaufbeleg eb WHERE bVerbucht=0 AND bBezahlt=0 AND BelegTyp=" + 7.ToString() + Where2 + " HAVING fpRestGesamtpreis<>0");
                // Only documents whose paid amount does not exceed the proforma amount are taken,
                // so the stored value is never positive.
                DbConn.nonquery("INSERT INTO " + tmp_dummy1.TableName + " SELECT GeschaeftspartnerID,-(fpProformarechnungsbetrag-IFNULL(fpBezahlt,0)) AS fpRestGesamtpreis FROM einkaufbeleg eb WHERE bVorgangAbgeschlossen=0" + Where2 + " AND BelegTyp=" + 536870920.ToString() + " AND fpProformarechnungsbetrag>=IFNULL(fpBezahlt,0) HAVING fpRestGesamtpreis<>0");
                TmpTable tmp_dummy2 = new TmpTable("tmp_dummy2", "d2");
                tmp_dummy2.opmode = OpMode.Query;
                DbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS " + tmp_dummy2.TableName);
                DbConn.nonquery("CREATE TEMPORARY TABLE " + tmp_dummy2.TableName + " (GeschaeftspartnerID INT NOT NULL,fpRestGesamtpreis DECIMAL(15,2),KEY `GPID` (GeschaeftspartnerID))");
                // Sums the amounts per partner and negates them again. For example, -108 and +30
                // for one partner sum to -78 and are stored as 78.
                DbConn.nonquery("INSERT INTO " + tmp_dummy2.TableName + " SELECT GeschaeftspartnerID,-SUM(fpRestGesamtpreis) AS fpRestGesamtpreis FROM " + tmp_dummy1.TableName + " GROUP BY GeschaeftspartnerID");
                DbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS " + tmp_dummy1.TableName);
                DbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS " + this.internalName);
                // OPbetrag and Restbetrag are Soll minus Haben over the customer's open items with
                // a status other than 0. IFNULL turns customers without such items, or without a
                // tmp_dummy2 row, into zeros instead of NULL.
                System.Text.StringBuilder sb = new System.Text.StringBuilder("CREATE TEMPORARY TABLE " + this.internalName + " SELECT * FROM (SELECT k.KundenID,k.Nummer AS GpNummer,bn.fpKreditLimit AS KreditLimit,-SUM(IFNULL(op.fpUmsatzHaben-op.fpUmsatzSoll,0)) AS OPbetrag,-SUM(IFNULL(op.fpRestbetragHaben-op.fpRestbetragSoll,0)) AS Restbetrag,IFNULL(t2.fpRestGesamtpreis,0) AS RestGesamtpreis FROM kunden k LEFT JOIN bonitaet bn ON k.BoniID=bn.BoniID LEFT JOIN offene_Posten op ON k.KundenID=op.KundenID AND op.eStatus<>0 LEFT JOIN " + tmp_dummy2.TableName + " t2 ON k.KundenID=t2.GeschaeftspartnerID WHERE k.eTyp=" + ((int)FiBuModul.Base.GeschäftspartnerTyp.Kunde).ToString() + " GROUP BY KundenID ORDER BY Nummer) " + this.internalAlias);
                // The filter applies to the outer table aliased bop, so it can use result column
                // names such as GpNummer and KreditLimit.
                if (!string.IsNullOrEmpty(Where))
                {
                    sb.Append(" WHERE ").Append(Where);
                }
                DbConn.nonquery(sb.ToString());
                // Removes customers without an open-item sum and without an outstanding document
                // total; Restbetrag is not checked here.
                DbConn.nonquery("DELETE FROM " + this.internalName + " WHERE OPbetrag=0 AND RestGesamtpreis=0");
                DbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS " + tmp_dummy2.TableName);
                return true;
            }
            catch (System.Exception ex)
            {
                // Statements that ran before the failure stay in effect; leftover helper tables
                // are dropped at the start of the next run.
                System.Diagnostics.Trace.WriteLine(ex.Message, "Query_BonitaetOPs");
                return false;
            }
        }
    }
}
