/*
 * Holds one table in a user report's set of joins: a schema table under an alias, a join type, and
 * optionally the column and the other TableJoin it joins through. Rows are read from and saved to
 * the tablejoin table. LoadFields resolves the table from its stored name and alias but keeps the
 * joined entry and column only as IDs. The JoinTabelle and JoinColumn getters turn those IDs into
 * objects on first access and cache them. ValidateBeforeSave keeps the join type consistent with
 * these references, and GetJoinsFürBericht loads every join of one report.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Dal;
using WindowsControlLibrary.Globalization;

namespace WaWi.Berichtsgenerator;

/// <summary>
/// Zusammenfassung für TableJoin.
/// </summary>
public class TableJoin : WindowsControlLibrary.Base.ZephirDatenklasse
{
    public int Level = -1;

    public string Tag = "";

    private BenutzerReport suchvoreinstellungen;

    private BoundBenutzerlistenFeld joinColumn;

    private BenutzerlistenTabelle tabelle;

    private TableJoin joinTable;

    /// <summary>
    /// A stored ID of 0 means no reference; the getters use this ID to find and cache the object.
    /// </summary>
    private int joinColumnID;

    private int joinTableID;

    private TablejoinTable table = Fenvito.Dal.Schema.Tables.Tablejoin;

    /// <summary>
    /// A new join starts as disjoint, which ValidateBeforeSave accepts only while there is neither
    /// a join table nor a join column.
    /// </summary>
    private JoinType joinType = WaWi.Berichtsgenerator.JoinType.Disjoint;

    public JoinType JoinType
    {
        get
        {
            return joinType;
        }
        set
        {
            if (value == null)
            {
                throw new ArgumentNullException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte eine Verknüpfungsart festlegen"));
            }
            joinType = value;
        }
    }

    public BenutzerlistenTabelle Tabelle
    {
        get
        {
            return tabelle;
        }
        set
        {
            if (value == null)
            {
                throw new ArgumentNullException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte eine Tabelle festlegen"));
            }
            tabelle = value;
        }
    }

    public TableJoin JoinTabelle
    {
        get
        {
            // The first join in the report's TableJoins with a matching ID is cached. If none has
            // that ID, the result stays null and the search repeats on the next access.
            if (joinTable == null && joinTableID != 0)
            {
                foreach (TableJoin tableJoin in suchvoreinstellungen.TableJoins)
                {
                    if (tableJoin.ID == joinTableID)
                    {
                        joinTable = tableJoin;
                        break;
                    }
                }
            }
            return joinTable;
        }
        set
        {
            // Only this very instance is rejected, since the check compares references.
            if (value == this)
            {
                throw new ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Tabelle darf nicht mit sich selbst mit gleichem Alias verjoint werden"));
            }
            joinTable = value;
            // The ID is kept in step with the object, so GetSaveFields and a later reload refer to
            // the same join.
            joinTableID = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(value);
        }
    }

    public BoundBenutzerlistenFeld JoinColumn
    {
        get
        {
            if (joinColumn == null && joinColumnID != 0)
            {
                // The ID is looked up first among this join's bound fields, then among the joined
                // entry's fields when that entry uses a different table. A match in the joined
                // table overrides one found here, and if neither list contains the ID, the result
                // stays null.
                foreach (BoundBenutzerlistenFeld boundBenutzerlistenFeld in BenutzerlistenFeld.ListBoundFields(this))
                {
                    if (boundBenutzerlistenFeld.ID == joinColumnID)
                    {
                        joinColumn = boundBenutzerlistenFeld;
                        break;
                    }
                }
                if (JoinTabelle != null && Tabelle.ID != JoinTabelle.Tabelle.ID)
                {
                    foreach (BoundBenutzerlistenFeld boundBenutzerlistenFeld in BenutzerlistenFeld.ListBoundFields(JoinTabelle))
                    {
                        if (boundBenutzerlistenFeld.ID == joinColumnID)
                        {
                            joinColumn = boundBenutzerlistenFeld;
                            break;
                        }
                    }
                }
            }
            return joinColumn;
        }
        set
        {
            joinColumn = value;
            joinColumnID = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(value);
        }
    }

    public TableJoin(BenutzerReport Suchvoreinstellungen)
        : base(Suchvoreinstellungen)
    {
        // The report is kept for resolving JoinTabelle and for the BenutzerReportID that is saved
        // with the row.
        suchvoreinstellungen = Suchvoreinstellungen;
    }

    public TableJoin(BenutzerReport Suchvoreinstellungen, IDataReaderEx RD, int ID)
        : base(Suchvoreinstellungen, RD, ID)
    {
        suchvoreinstellungen = Suchvoreinstellungen;
    }

    protected override void CreateEntityParameter(EntityParams Parms)
    {
        Parms.Tabelle = (DatabaseLibrary.Dal.Table)Fenvito.Dal.Schema.Tables.Tablejoin;
        Parms.EntityBezeichnung = "Tablejoin";
        Parms.EntityGeschlecht = Geschlecht.Neutral;
    }

    /// <summary>
    /// Returns the bound field whose column name matches Col's, ignoring case. When none matches, a
    /// new BoundBenutzerlistenFeld for Col is returned without being kept.
    /// </summary>
    public BoundBenutzerlistenFeld GetBoundBenutzerlistenFeld(DatabaseLibrary.Dal.TableColumn Col)
    {
        foreach (BoundBenutzerlistenFeld boundBenutzerlistenFeld in BenutzerlistenFeld.ListBoundFields(this))
        {
            if (string.Compare(boundBenutzerlistenFeld.TableColumn.ColumnName, Col.ColumnName, ignoreCase: true) == 0)
            {
                return boundBenutzerlistenFeld;
            }
        }
        return new BoundBenutzerlistenFeld(this, Col);
    }

    /// <summary>
    /// JoinColumn and JoinTabelle are read through their getters, so stored IDs are resolved before
    /// saving; the report object supplies BenutzerReportID.
    /// </summary>
    protected override DatabaseLibrary.Parameter[] GetSaveFields()
    {
        return new DatabaseLibrary.Parameter[6]
        {
            new DatabaseLibrary.Parameter(table.aAlias, tabelle.Table.Alias),
            new DatabaseLibrary.Parameter(table.TabelleID, tabelle.ID),
            new DatabaseLibrary.Parameter(table.eJoinType, (object)this.JoinType),
            new DatabaseLibrary.Parameter(table.JoinColumnID, JoinColumn),
            new DatabaseLibrary.Parameter(table.JoinTableID, JoinTabelle),
            new DatabaseLibrary.Parameter(table.BenutzerReportID, suchvoreinstellungen)
        };
    }

    protected override void LoadFields(IDataReaderEx RD)
    {
        try
        {
            int tabelleID = RD.GetInt32(table.TabelleID.ColumnName);
            string alias = RD.GetString(table.aAlias.ColumnName);
            // The table ID is looked up to get a name through a cached query. That name is then
            // matched to a public static field, case-insensitively and without underscores. For
            // example, tmp_a_b looks up tmpab on TmpTables, while any name without the tmp_ prefix
            // is looked up on Schema.Tables. If no field matches, field is null and the GetValue
            // call throws.
            TabelleTable tabelleTable = Fenvito.Dal.Schema.Tables.Tabelle;
            WindowsControlLibrary.Dal.SelectQuery query = new WindowsControlLibrary.Dal.SelectQuery();
            query.Select(new DatabaseLibrary.Dal.TableColumn[1] { tabelleTable.aTabellenName });
            query.SQL_Cache();
            query.From(new DatabaseLibrary.Dal.Table[1] { tabelleTable });
            query.Where(tabelleTable.TabelleID == tabelleID);
            string tabellenName = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(query.QueryString, Array.Empty<DatabaseLibrary.Parameter>());
            FieldInfo field = (tabellenName.StartsWith("tmp_") ? typeof(TmpTables).GetField(tabellenName.Replace("_", ""), BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.IgnoreCase) : typeof(Fenvito.Dal.Schema.Tables).GetField(tabellenName.Replace("_", ""), BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.IgnoreCase));
            // The table takes this row's alias, which TableJoinCollection's alias indexer later
            // compares.
            tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(field.GetValue(null) as DatabaseLibrary.Dal.Table).CreateAlias(alias);
            joinType = WaWi.Berichtsgenerator.JoinType.GetByID(RD.GetInt32(table.eJoinType.ColumnName));
            // Only the IDs are kept here, so the referenced join and column need not be loaded
            // when this row is read; the getters resolve them later.
            joinColumnID = RD.GetNullsafeInt(table.JoinColumnID.ColumnName);
            joinTableID = RD.GetNullsafeInt(table.JoinTableID.ColumnName);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    public override string ToString()
    {
        // For example, the friendly name Artikel with alias a1 gives "Artikel (a1)", with the name
        // translated.
        return WindowsControlLibrary.Globalization.Sprachtools.TranslateVar(Tabelle.FriendlyName) + " (" + Tabelle.Table.Alias + ")";
    }

    protected override void ValidateBeforeSave()
    {
        // A disjoint join needs both JoinColumn and JoinTabelle to be null, and any other join
        // type needs both set. For example, a non-disjoint join with a table but no column fails
        // the first comparison (true != false) and throws.
        if ((JoinColumn == null) != (this.JoinType == WaWi.Berichtsgenerator.JoinType.Disjoint) || (JoinTabelle == null) != (this.JoinType == WaWi.Berichtsgenerator.JoinType.Disjoint))
        {
            throw new ZephirIllegalOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Wenn eine Verknüpfung angeben wurde, müssen Sie Tabelle und Feld für die Verknüpfung auswählen."));
        }
    }

    public static TableJoin[] GetJoinsFürBericht(BenutzerReport Bericht)
    {
        try
        {
            // Each tablejoin row of the report is built through the reading constructor with its
            // TableJoinID, in reader order; a report without joins gives an empty array.
            List<TableJoin> erg = new List<TableJoin>();
            TablejoinTable tablejoin = Fenvito.Dal.Schema.Tables.Tablejoin;
            WindowsControlLibrary.Dal.SelectQuery query = new WindowsControlLibrary.Dal.SelectQuery();
            query.Select(new DatabaseLibrary.Dal.Expression[1] { tablejoin.All });
            query.From(new DatabaseLibrary.Dal.Table[1] { tablejoin });
            query.Where(tablejoin.BenutzerReportID == Bericht.ID);
            using (IDataReaderEx RD = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query.QueryString, Array.Empty<DatabaseLibrary.Parameter>()))
            {
                while (RD.Read())
                {
                    int id = RD.GetInt32(Fenvito.Dal.Schema.Tables.Tablejoin.TableJoinID.ColumnName);
                    TableJoin item = new TableJoin(Bericht, RD, id);
                    erg.Add(item);
                }
            }
            return erg.ToArray();
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
}
