/*
 * Builds the serial and batch number rows for a bill-of-materials report. Init reads the positions
 * of the given list whose SerialChargenType is non-zero and whose Art is 10 or 50, joined with
 * their stored objects. It blanks missing values and lets Checker fill three helper columns: Type,
 * Sum2 and Sum1. Type holds a bit for batch values and a bit for serial values seen in the
 * position. Sum2 is the row count of the position, and Sum1 the row count of the current
 * sub-group. Init then walks the rows group by group with those counts, emits one joined text row
 * per sub-group and one heading row per position, and merges the heading into the text row when
 * one short line suffices.
 */
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using WindowsControlLibrary.Globalization;
using Textmodul;

namespace StücklistenModul
{
    public class SerialDruck
    {
        public static DataTable Init(int ID)
        {
            DataTable dtAusgabe = new DataTable("Stklst_SerialSubReport");
            dtAusgabe.Columns.Add("StklstPosID", typeof(int));
            dtAusgabe.Columns.Add("aCharge", typeof(string));
            dtAusgabe.Columns.Add("aSerienNummern", typeof(string));
            dtAusgabe.Columns.Add("eType", typeof(int));

            // zusätzlich "Type" + Summe "Sum1" + Summe "Sum2"
            ColumnDescriptor[] cdInitschema = {
                    new ColumnDescriptor("Type", "Int"),
                    new ColumnDescriptor("Sum1", "Int"),
                    new ColumnDescriptor("Sum2", "Int")};

            // Rows come sorted by position, then batch, then serial; Checker and the report loop
            // both depend on the rows of one position, and of one batch, lying next to each other.
            // The LEFT JOIN yields one row with null batch and serial for a position that has no
            // stored objects.
            FenvitoDataTable zdt = new FenvitoDataTable(User.Current.Datenbankverbindung,
                "SELECT p.Stklst_PosID,o.aCharge,o.aSerial,p.SerialChargenType FROM Stklst_Positionen p"
                + " LEFT JOIN Stklst_PosObj o ON o.StklstPosID=p.Stklst_PosID"
                + " WHERE p.Art IN (10, 50) AND p.SerialChargenType<>0 AND p.StuecklistenID=" + ID
                + " ORDER BY p.Stklst_PosID,o.aCharge,o.aSerial", cdInitschema);

            // With no matching positions the empty output table with its four columns is returned.
            if (zdt.RowCount == 0)
                return dtAusgabe;

            int itype = 0;
            string sCH;
            string sSN;

            zdt.First();
            while (!zdt.EOF)
            {
                sCH = zdt.GetString(1);
                if (sCH == null)
                {
                    sCH = "";
                    // Nulls are written back as "" because Checker and the report loop read the
                    // row again and compare against "", not null.
                    zdt[1] = sCH;
                }
                sSN = zdt.GetString(2);
                if (sSN == null)
                {
                    sSN = "";
                    zdt[2] = sSN;
                }
                if (sCH == "" && sSN == "")
                {
                    // Mindestes eine Spalte im Report wird verfüllt
                    // wenn ungezählt ist, dürfen die Zählspalten nicht verschwinden
                    itype = zdt.GetInt32(3);
                    // For a row with neither value, the masks on SerialChargenType put a single
                    // space into the batch or serial column. Checker then sees a non-empty value
                    // and sets that column's bit in Type, so the report keeps the column.
                    if ((itype & 48) != 0)
                        zdt[1] = " ";
                    if ((itype & 3) != 0)
                        zdt[2] = " ";
                }
                zdt.Next();
            }
            // Haben wir null Datensätze, dann: fort damit
            if (zdt.RowCount == 0)
                return dtAusgabe;

            // jetzt die Summen setzen
            // Hier Summen als Zeiger auf die Summenspalten übergeben
            // == Prepare
            int iSum1 = zdt.GetOrdinal("Sum1");
            // Ordinals of the helper columns that Checker fills and the loop below reads.
            int iSum2 = zdt.GetOrdinal("Sum2");
            int iType = zdt.GetOrdinal("Type");

            // aufrufen
            Checker(ref zdt, iSum1, iSum2, iType);

            // jetzt gehts zum Report
            StringBuilder sbIstCH = new StringBuilder();
            StringBuilder sbIstSN = new StringBuilder();

            object[] drArr;
            DataRow dr;
            DataRow dr2 = null;

            int lStklstPosID;
            int cursorSum2;
            int cntrValue = 0;
            int countCH, countSN;
            int i, j;
            int lenSN = 0;

            // The while loop advances only through the Next calls in the inner loop, so a
            // position's Sum1 values must together cover its Sum2 rows; at the top of each pass
            // the cursor stands on the first row of a position.
            zdt.First();
            while (!zdt.EOF)
            {
                // es muessen verschiedene Fälle unterschieden werden
                // es können 0 bis n Einsatzmittel zu jeder Position sein
                // die Anzahl in der Position bezieht sich auf die letztendliche Bruttomenge
                // die Anzahl der Eimsatzmittel kann ein Vielfaches sein
                // die Output wird hier nur zeilenweise gedacht

                countCH = 0;
                countSN = 0;
                lStklstPosID = zdt.GetInt32(0);
                cursorSum2 = zdt.GetInt32(iSum2);
                itype = zdt.GetInt32(iType);
                // Heading row holding only the position ID; it receives labels and eType once the
                // position is consumed, or it is removed when merged.
                dr = dtAusgabe.Rows.Add(lStklstPosID);

                for (i = 0; i < cursorSum2; i++)
                {
                    // Sum1 on the first row of a sub-group is that sub-group's row count, and the
                    // inner loop consumes exactly that many rows.
                    cntrValue = zdt.GetInt32(iSum1);
                    for (j = 0; j < cntrValue; j++)
                    {
                        sCH = zdt.GetString(1);
                        sSN = zdt.GetString(2);

                        // Type 1 collects every batch and type 2 every serial. Type 3 takes the
                        // batch once per sub-group (j == 0) and every serial, writing a carriage
                        // return for a missing serial. Other values collect nothing but still
                        // consume the rows.
                        switch (itype)
                        {
                            case 1:
                                if (sCH != "")
                                {
                                    sbIstCH.Append(sCH);
                                    sbIstCH.Append(", ");
                                    countCH++;
                                }
                                break;
                            case 2:
                                if (sSN != "")
                                {
                                    sbIstSN.Append(sSN);
                                    sbIstSN.Append(", ");
                                    countSN++;
                                }
                                break;
                            case 3:
                                if (j == 0 && sCH != "")
                                {
                                    sbIstCH.Append(sCH);
                                    sbIstCH.Append(", ");
                                    countCH++;
                                }
                                if (sSN == "")
                                {
                                    sbIstSN.Append("\r");
                                }
                                else
                                {
                                    sbIstSN.Append(sSN);
                                    sbIstSN.Append(", ");
                                    countSN++;
                                }
                                break;
                        }
                        zdt.Next();
                    }
                    // Trailing spaces are removed, then one trailing comma, e.g. "A, B, " becomes
                    // "A, B".
                    while (sbIstCH.Length > 0 && sbIstCH[sbIstCH.Length - 1] == ' ')
                        sbIstCH.Length -= 1;
                    while (sbIstSN.Length > 0 && sbIstSN[sbIstSN.Length - 1] == ' ')
                        sbIstSN.Length -= 1;
                    if (sbIstCH.Length > 1 && sbIstCH[sbIstCH.Length - 1] == ',')
                        sbIstCH.Length -= 1;
                    if (sbIstSN.Length > 1 && sbIstSN[sbIstSN.Length - 1] == ',')
                        sbIstSN.Length -= 1;

                    lenSN = sbIstSN.Length;
                    dr2 = dtAusgabe.Rows.Add(lStklstPosID, sbIstCH.ToString(), sbIstSN.ToString(), itype);
                    sbIstCH.Length = 0;
                    sbIstSN.Length = 0;

                    // Moves i forward by the rows just consumed, so i counts rows against Sum2.
                    // For rows (A,s1), (A,s2), (B,s3), Sum2 is 3 and Sum1 is 2, 2, 1. The first
                    // pass reads two rows and writes "A" and "s1, s2", i jumps to 2, and the
                    // second pass writes "B" and "s3".
                    if (cntrValue > 1)
                        i += cntrValue - 1;
                }
                // komplette Menge erfasst ...

                drArr = dr.ItemArray;

                // countCH and countSN count the non-empty batch and serial values of the whole
                // position and decide eType: 14 for batches only, 13 for serials only, 15 for
                // both, each with a singular or plural label in the heading row.
                if (countCH > 0)
                {
                    // typischer Datensatz Sum1=1, Sum2=6: 2 Fälle? 1x CH & 1x SN oder 6x CH
                    if (countSN == 0)
                    {
                        // When one sub-group covers all rows (Sum1 equals Sum2) and the serial
                        // text is shorter than 82 characters, "C/N: " is prefixed to the text row
                        // itself and the heading row is dropped. continue is enough here because
                        // the inner loop has already moved past this position.
                        if (cntrValue == cursorSum2 && lenSN < 82 && dr2 != null)
                        {
                            drArr = dr2.ItemArray;
                            drArr[1] = "C/N: " + drArr[1];
                            drArr[3] = 14;
                            dr2.ItemArray = drArr;
                            dtAusgabe.Rows.Remove(dr);
                            continue;
                        }
                        else
                            drArr[3] = 14;
                    }
                    else
                        drArr[3] = 15;

                    if (countCH < 2)
                        drArr[1] = "Chargennummer:";
                    else
                        drArr[1] = "Chargennummern:";
                }
                // When both counts are positive, this block sets eType 15 again and adds the
                // serial label beside the batch label set above.
                if (countSN > 0)
                {
                    // typischer Datensatz Sum1=1, Sum2=6: 2 Fälle? 1x CH & 1x SN oder 6x CH
                    if (countCH == 0)
                    {
                        // Same merge for serial-only positions, prefixing "S/N: ".
                        if (cntrValue == cursorSum2 && lenSN < 82 && dr2 != null)
                        {
                            drArr = dr2.ItemArray;
                            drArr[2] = "S/N: " + drArr[2];
                            drArr[3] = 13;
                            dr2.ItemArray = drArr;
                            dtAusgabe.Rows.Remove(dr);
                            continue;
                        }
                        else
                            drArr[3] = 13;
                    }
                    else
                        drArr[3] = 15;

                    if (countSN < 2)
                        drArr[2] = "Seriennummer:";
                    else
                        drArr[2] = "Seriennummern:";
                }
                // Writes labels and eType back; a position with neither count keeps a heading row
                // with only its ID.
                dr.ItemArray = drArr;
            }
            return dtAusgabe;
        }

        /// <summary>
        /// Fills Type, Sum2 and Sum1 in one forward pass. Type gathers bit 1 for a non-empty batch
        /// and bit 2 for a non-empty serial over a position's rows. On reaching the next position,
        /// the pass steps back Sum2 rows to stamp Type and Sum2 on each. A sub-group ends at a new
        /// position or, once a serial has been seen, at each change of batch. After the loop, the
        /// last position and the last sub-group are stamped from the last row backwards.
        /// </summary>
        private static void Checker(ref FenvitoDataTable zdt, int iSum1, int iSum2, int iType)
        {
            /* === sum1 ist dann letzten Endes die groesste Anzahl von z.B. CH in einer Zeile bezüglich GROUP BY ist == */
            /* === sum2 ist in diesem Fall die Anzahl der zu zählenden sich wiederholenden Zeilen (CH,SN,!CH && !SN) == */

            if (zdt.RowCount == 0)
                return;
            zdt.First();

            int id;
            // The first row is read before the loop, and the loop always reads one row ahead, so
            // the type bits set at its top belong to the previous row.
            int prevID = zdt.GetInt32(0);
            int compareID = prevID;
            int cursorSum2 = 1;
            int cursorSum1 = 1;
            int cursorPrior = 0;
            int cursorMoveTo = 0;
            int type = 0;
            int i;
            string ch = zdt.GetString(1);
            string sn = zdt.GetString(2);
            string sPrev = ch;
            bool eofReached = false;
            zdt.Next();
            eofReached = zdt.EOF;

            while (true)
            {
                // vor casen setzen
                if (ch != "")
                    type |= 1;
                if (sn != "")
                    type |= 2;

                if (eofReached)
                    break;

                id = zdt.GetInt32(0);
                ch = zdt.GetString(1);
                sn = zdt.GetString(2);

                // Position ungleich
                // case: neue Gruppe, also speichern
                if (compareID != id)
                {
                    cursorPrior = zdt.Cursor;
                    // Prior comes before each write, so the cursorSum2 rows before the new
                    // position get stamped; the cursor then returns to the new row.
                    for (i = cursorSum2; i > 0; i--)
                    {
                        zdt.Prior();
                        zdt[iType] = type;
                        zdt[iSum2] = cursorSum2;
                    }
                    zdt.MoveTo(cursorPrior);
                    compareID = id;
                    // Counters restart at 0 because the increment below counts the current row,
                    // and "}}}" as sPrev forces the check below to close the previous sub-group.
                    cursorSum2 = 0;
                    type = 0;
                    sPrev = "}}}";
                }
                // jetzt die Unterpositionen checken ...
                if (sPrev != ch)
                {
                    // type > 1 means a serial has been seen in this position, so each batch change
                    // closes a sub-group; a batch-only position stays one sub-group.
                    if (sPrev == "}}}" || type > 1)
                    {
                        cursorMoveTo = zdt.Cursor;
                        for (i = cursorSum1; i > 0; i--)
                        {
                            zdt.Prior();
                            zdt[iSum1] = cursorSum1;
                        }
                        zdt.MoveTo(cursorMoveTo);
                        sPrev = ch;
                        cursorSum1 = 0;
                    }
                }
                if (!zdt.EOF)
                {
                    cursorSum1++;
                    cursorSum2++;
                    zdt.Next();
                }
                if (zdt.EOF)
                {
                    // After the last row one more pass runs, adding that row's bits to type before
                    // the break.
                    compareID = -1;
                    eofReached = true;
                }
            }
            // letzte Gruppe setzen
            zdt.Last();
            cursorPrior = zdt.Cursor;
            for (i = cursorSum2; i > 0; i--)
            {
                zdt[iType] = type;
                zdt[iSum2] = cursorSum2;
                zdt.Prior();
            }
            zdt.MoveTo(cursorPrior);

            /* ===== Jetzt die Subgruppe setzen, aber global von unten setzen siehe for-Schleife ==== */
            for (i = cursorSum1; i > 0; i--)
            {
                zdt[iSum1] = cursorSum1;
                zdt.Prior();
            }
        }
    }
}
