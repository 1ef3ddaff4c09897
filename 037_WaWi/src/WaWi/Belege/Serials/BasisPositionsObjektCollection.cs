/*
 * Loads the object rows of one order position into an in-memory table and exposes them as a
 * read-only, indexable collection of position objects. The constructor picks the table from the
 * position type: Gebinde positions read bestellunggebindeobjekt and all other positions read
 * bestellungartikelobjekt. It then builds one PositionsEinzelObjekt per row. Callers read items
 * through the indexer or the enumerator, and Save checks quantity signs with Validate before
 * writing pending row changes back.
 */
using System;
using System.Collections;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;

using WaWi.Belege.Interfaces;

namespace WaWi.Belege.Serials
{
  public class BasisPositionsObjektCollection :
    ZephirReadOnlyCollection,
    IEnumerable,
    IPositionsObjektCollection
  {
    private IArtikelPosition pos;
    private ZephirDataTable zdt;

    public IPositionsEinzelObjekt this[int Index]
    {
      get
      {
        // MoveTo moves the table's cursor onto the requested row, and the item is then read from
        // that row's Objekt column, so indexing also repositions the cursor.
        if (this.zdt.MoveTo(Index))
          return (IPositionsEinzelObjekt) this.zdt.CurrentDataRow[this.zdt.CurrentDataRow.ObjektIndex];
        throw new ArgumentOutOfRangeException(Sprachtools.Translate("index"), Sprachtools.Translate("diese serial existiert nicht in der collection"));
      }
    }

    public ZephirDataTable SerialsTable => this.zdt;

    public decimal GesamtMenge
    {
      get
      {
        Decimal num = new Decimal();
        foreach (IPositionsEinzelObjekt einzelObjekte in this)
          num += einzelObjekte.Menge;
        return num;
      }
    }

    public int Count => this.zdt.RowCount;

    internal BasisPositionsObjektCollection(IArtikelPosition Pos)
    {
      this.pos = Pos;
      ColumnDescriptor[] columnInfo = new ColumnDescriptor[1]
      {
        new ColumnDescriptor("Objekt", "int")
      };
      // The double negation means bestellunggebindeobjekt is used exactly when the position is a
      // Gebindeposition. The position ID is concatenated into the query text, and the key column
      // matches the chosen table.
      this.zdt = !(this.pos.PositionsTyp != PositionsTyp.Gebindeposition) ? new ZephirDataTable(User.Current.Datenbankverbindung, "bestellunggebindeobjekt", "SELECT * FROM bestellunggebindeobjekt WHERE BestellungGebindePositionenID=" + this.pos.ID.ToString(), columnInfo, new string[1]
      {
        "BestellungGebindeObjektID"
      }) : new ZephirDataTable(User.Current.Datenbankverbindung, "bestellungartikelobjekt", "SELECT * FROM bestellungartikelobjekt WHERE BestellungArtikelPositionenID=" + this.pos.ID.ToString(), columnInfo, new string[1]
      {
        "BestellungArtikelObjektID"
      });
      // This loop does not keep the new objects; the indexer later reads each item back from its
      // row's Objekt column.
      foreach (ZephirDataRow zephirDataRow in this.zdt)
        new PositionsEinzelObjekt((IArtikelPosition) this.pos, zephirDataRow);
    }

    public IEnumerator GetEnumerator() => new ZephirEnumerator(this.zdt);

    public void Save()
    {
      this.Validate();
      this.Save(true);
    }

    /// <summary>
    /// Writes the table's pending changes without running Validate, which only the parameterless
    /// Save calls first.
    /// </summary>
    public void Save(bool Verify) => this.SerialsTable.Update();

        public void Validate()
        {
      foreach (IPositionsEinzelObjekt einzelObjekte in this)
      {
        int num;
        if (einzelObjekte.Menge != new Decimal())
        {
          num = Math.Sign(einzelObjekte.Menge);
          Decimal menge = this.pos.Menge;
          // nullable stays empty when the position quantity is zero, so any nonzero item quantity
          // then fails the check below. Likewise, a position of -5 with an item of 2 gives signs
          // -1 and 1 and throws.
          int? nullable = menge != new Decimal() ? new int?(Math.Sign(menge)) : new int?();
          int valueOrDefault = nullable.GetValueOrDefault();
          if (!(num == valueOrDefault & nullable.HasValue))
            throw new ZephirIllegalOperationException(Sprachtools.Translate("Falsches Vorzeichen. Bitte korrigieren Sie die Mengen der Seriennummern."));
        }
      }
    }
  }
}
