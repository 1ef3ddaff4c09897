/*
 * Manages the condition rows of one technology position in a ZephirDataTable. The table is loaded
 * with a query filtered by that position's ID and joined with the referenced position's number and
 * work-step name. AddVirtual and UpdateVirtual copy BedingungPosition values into rows, and each
 * added row also stores its object in the object column. Rows are persisted later through
 * SaveVirtual or Update, and SaveVirtual first stamps every row with the current position ID, so
 * rows copied in by Copy are moved to this position. Enumeration and the indexer wrap table rows
 * in new BedingungPosition instances.
 */
#region

using System;
using System.Collections;
using System.ComponentModel;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

#endregion

namespace PPS.Planung.Technologien.PositionenUndCollections;

public class BedingungCollection
{
    /// <summary>
    /// ReLoad replaces this instance, so a reference taken from Table before a reload still points
    /// at the old rows.
    /// </summary>
    private ZephirDataTable table;

    /// <summary>
    /// Supplies PosID both for the WHERE filter of the query and for AktPositionID when saving.
    /// </summary>
    private TechnologiePosition aktTechPosition;

    public int Count
    {
        get { return table.RowCount; }
    }

    public ZephirDataTable Table
    {
        get { return table; }
    }

    private WindowsControlLibrary.Benutzerverwaltung.User user =
        WindowsControlLibrary.Benutzerverwaltung.User.Current;

    private DB_Connection dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;

    public BedingungCollection(TechnologiePosition aktTechPosition)
    {
        this.aktTechPosition = aktTechPosition;

        //Select für Tabelle
        string sql =
            "SELECT tb.TPBedienungID, tb.AktPositionID, tb.PositionID, tb.BedienungWert, tb.BedienungWertWE, " +
            "tb.UebergabeMenge, tb.UebergabeMengeWE, tb.MaxTransport, tb.MaxTransportWE, tb.eBedienungsTyp, " +
            "ag.aBezeichnung as Bezeichnung, tp.PosNummer " +
            "FROM techpositionbedienung tb " +
            "LEFT JOIN techposition tp ON tb.PositionID = tp.positionid " +
            "JOIN arbeitsgang ag ON ag.arbeitsgangID = tp.komponentID " +
            "WHERE tb.aktpositionid = " + aktTechPosition.PosID;

        // Describes the extra object column; AddVirtual stores each BedingungPosition there
        // through ObjektIndex.
        var bedingungInfo = new ColumnDescriptor("object");

        table = new ZephirDataTable(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung,
            "techpositionbedienung", sql,
            new[] { bedingungInfo }, new[] { "TPBedienungID" });

        //Spalten für Bezeichnung und PosNummer als Hilfsfelder anlegen
        Table.SetHilfsfelder(new[] { "PosNummer", "Bezeichnung" });

        table.AutoInc = true;
    }

    /// <summary>
    /// Builds a fresh table with the same query and settings as the constructor, so rows added to
    /// the old table and not yet saved are not carried over.
    /// </summary>
    public void ReLoad()
    {
        //Select für Tabelle
        string sql =
            "SELECT tb.TPBedienungID, tb.AktPositionID, tb.PositionID, tb.BedienungWert, tb.BedienungWertWE, " +
            "tb.UebergabeMenge, tb.UebergabeMengeWE, tb.MaxTransport, tb.MaxTransportWE, tb.eBedienungsTyp, " +
            "ag.aBezeichnung as Bezeichnung, tp.PosNummer " +
            "FROM techpositionbedienung tb " +
            "LEFT JOIN techposition tp ON tb.PositionID = tp.positionid " +
            "JOIN arbeitsgang ag ON ag.arbeitsgangID = tp.komponentID " +
            "WHERE tb.aktpositionid = " + aktTechPosition.PosID;

        var bedingungInfo = new ColumnDescriptor("object");

        table = new ZephirDataTable(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung,
            "techpositionbedienung", sql,
            new[] { bedingungInfo }, new[] { "TPBedienungID" });

        //Spalten für Bezeichnung und PosNummer als Hilfsfelder anlegen
        Table.SetHilfsfelder(new[] { "PosNummer", "Bezeichnung" });

        table.AutoInc = true;
    }

    /// <summary>
    /// Appends each condition of aktbc as a new row of this table; AktPositionID still holds no
    /// value for this position until SaveVirtual runs.
    /// </summary>
    public void Copy(BedingungCollection aktbc)
    {
        foreach (BedingungPosition p in aktbc)
        {
            AddVirtual(p);
        }
    }

    /// <summary>
    /// Writes bp's values back into the row it already owns and does nothing for null.
    /// BedienungWert is written only for ProzentFertig, and a null quantity leaves its two columns
    /// unchanged rather than clearing them.
    /// </summary>
    public void UpdateVirtual(BedingungPosition bp)
    {
        if (bp is null)
        {
            return;
        }

        bp.Row["PositionID"] = bp.PositionID;
        bp.Row["Bezeichnung"] = bp.Bezeichnung;
        bp.Row["PosNummer"] = bp.PosNummer;
        bp.Row["eBedienungsTyp"] = bp.BedTyp.ID;
        if (bp.BedTyp == BedingungsTyp.ProzentFertig)
        {
            bp.Row["BedienungWert"] = bp.BedWertProzent;
        }

        if (bp.Übergabemenge != null)
        {
            bp.Row["UebergabeMenge"] = bp.Übergabemenge.Wert;
            bp.Row["UebergabeMengeWE"] = bp.Übergabemenge.AktEinheit.ID;
        }

        if (bp.MaxTransport != null)
        {
            bp.Row["MaxTransport"] = bp.MaxTransport.Wert;
            bp.Row["MaxTransportWE"] = bp.MaxTransport.AktEinheit.ID;
        }
    }

    /// <summary>
    /// Adds the row inside a database transaction and links row and object both ways (bp.Row and
    /// the object column). Any failure rolls back and is rethrown as an ApplicationException with a
    /// translated message and the original as inner exception.
    /// </summary>
    public void AddVirtual(BedingungPosition bp)
    {
        try
        {
            User.Current.Datenbankverbindung.BeginTransaction();

            var dataRow = table.AddDataRow();

            dataRow["PositionID"] = bp.PositionID;
            dataRow["Bezeichnung"] = bp.Bezeichnung;
            dataRow["PosNummer"] = bp.PosNummer;
            dataRow["eBedienungsTyp"] = bp.BedTyp.ID;
            if (bp.BedTyp == BedingungsTyp.ProzentFertig)
            {
                dataRow["BedienungWert"] = bp.BedWertProzent;
            }

            if (bp.Übergabemenge != null)
            {
                dataRow["UebergabeMenge"] = bp.Übergabemenge.Wert;
                dataRow["UebergabeMengeWE"] = bp.Übergabemenge.AktEinheit.ID;
            }

            if (bp.MaxTransport != null)
            {
                dataRow["MaxTransport"] = bp.MaxTransport.Wert;
                dataRow["MaxTransportWE"] = bp.MaxTransport.AktEinheit.ID;
            }

            bp.Row = dataRow;
            bp.Row[bp.Row.ObjektIndex] = bp;

            User.Current.Datenbankverbindung.Commit();
        }
        catch (Exception ex)
        {
            User.Current.Datenbankverbindung.Rollback();
            throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Position aufgetreten!"), ex);
        }
    }

    /// <summary>
    /// For an order, posIDsTable maps template position IDs to new ones: a row with PositionID 10
    /// and an entry 10→25 is saved with 25. A Hashtable lookup of an absent key yields null, so an
    /// unmapped ID is replaced by null. Without a map, only AktPositionID changes.
    /// </summary>
    public void SaveVirtual(Hashtable posIDsTable, bool fuerAuftrag)
    {
        if (fuerAuftrag)
        {
            //falls die PostionsIDs anders lauten als in der Vorlage
            foreach (ZephirDataRow row in table)
            {
                row["AktPositionID"] = aktTechPosition.PosID;

                if (posIDsTable != null)
                {
                    row["PositionID"] = posIDsTable[row["PositionID"]];
                }
            }

            table.Update();
        }
        else
        {
            foreach (ZephirDataRow row in table)
            {
                row["AktPositionID"] = aktTechPosition.PosID;
            }

            table.Update(true);
        }
    }

    /// <summary>
    /// Calls WriteData on each wrapper and saves the whole table once per condition, not once at
    /// the end.
    /// </summary>
    public void Update()
    {
        foreach (BedingungPosition bp in this)
        {
            bp.WriteData();
            Table.Update();
        }
    }

    /// <summary>
    /// Locates the row to delete through the cursor held by bp.Row.
    /// </summary>
    public void RemoveVirtual(BedingungPosition bp)
    {
        try
        {
            table.DeleteRow(bp.Row.Cursor);
        }
        catch (ApplicationException ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Each item is a new BedingungPosition built from the current row; see BedingungEnumerator.
    /// </summary>
    public IEnumerator GetEnumerator()
    {
        return new BedingungEnumerator(table);
    }

    [Browsable(false)]
    public BedingungPosition this[int index]
    {
        get
        {
            // Valid indices run from 0 to Count - 1; with three rows, index 3 throws.
            if (index < 0 || index > Count - 1)
            {
                throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
            }

            // MoveTo changes the table's current row, which affects any code that reads
            // CurrentDataRow afterwards.
            table.MoveTo(index);
            return new BedingungPosition(table.CurrentDataRow);
        }
    }
}

public class BedingungEnumerator : ZDT_Enumerator
{
    public BedingungEnumerator(ZephirDataTable zdt)
        : base(zdt) { }

    public override object Current
    {
        // Each read creates a new wrapper, so two reads of Current give different objects that
        // share only the underlying row.
        get { return new BedingungPosition((ZephirDataRow)base.Current); }
    }
}
