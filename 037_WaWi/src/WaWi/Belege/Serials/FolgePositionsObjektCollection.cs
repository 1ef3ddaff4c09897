/*
 * Loads the object rows of one follow-up purchasing position into an in-memory table and exposes
 * them as a read-only collection of FolgePositionsObjekt items. The table is einkaufgebindeobjekt
 * for Gebinde positions and einkaufartikelobjekt otherwise, with auto-increment switched on for
 * rows added later. Save first validates signs, mandatory inputs and duplicate identification
 * data. It then writes this table and afterwards the order position's objects, which follow-up
 * objects change through their delegating properties.
 */
using System;
using System.Collections;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Belege;

using WaWi.Belege.Base;

namespace WaWi.Belege.Serials
{
    public class FolgePositionsObjektCollection :
      ZephirReadOnlyCollection,
      IEnumerable,
      IPositionsObjektCollection
    {
        private WaWi.Belege.Base.FolgeArtikelPosition pos;
        private ZephirDataTable zdt;

        public IPositionsEinzelObjekt this[int Index]
        {
            get
            {
                // A failed MoveTo means Index lies outside the rows; on success the table cursor
                // is left on the returned row.
                if (this.zdt.MoveTo(Index))
                    return (IPositionsEinzelObjekt)this.zdt.CurrentDataRow[this.zdt.CurrentDataRow.ObjektIndex];
                throw new ArgumentOutOfRangeException("Index");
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

        internal FolgePositionsObjektCollection(WaWi.Belege.Base.FolgeArtikelPosition Pos)
        {
            this.pos = Pos;
            ColumnDescriptor[] columnInfo = new ColumnDescriptor[1]
            {
        new ColumnDescriptor("Objekt", "int")
            };
            // The position ID is concatenated into the query, and the key column matches the
            // chosen table.
            if (this.pos.PositionsTyp == PositionsTyp.Gebindeposition)
                this.zdt = new ZephirDataTable(User.Current.Datenbankverbindung, "einkaufgebindeobjekt", "SELECT * FROM einkaufgebindeobjekt WHERE EinkaufGebindePositionenID=" + this.pos.ID.ToString(), columnInfo, new string[1]
                {
          "EinkaufGebindeObjektID"
                });
            else
                this.zdt = new ZephirDataTable(User.Current.Datenbankverbindung, "einkaufartikelobjekt", "SELECT * FROM einkaufartikelobjekt WHERE EinkaufArtikelPositionenID=" + this.pos.ID.ToString(), columnInfo, new string[1]
                {
          "EinkaufArtikelObjektID"
                });
            // Set before any row is added, because new rows come from FolgePositionsObjekt's
            // creating constructor through SerialsTable.AddDataRow.
            this.zdt.AutoInc = true;
            // Each constructed object stores itself in its row's Objekt column, and that is the
            // only reference kept to it.
            foreach (ZephirDataRow zephirDataRow in this.zdt)
                new FolgePositionsObjekt((WaWi.Belege.Base.FolgeArtikelPosition)this.pos, zephirDataRow);
        }

        public IEnumerator GetEnumerator() => new ZephirEnumerator(this.zdt);

        public void Save()
        {
            this.Validate();
            this.Save(true);
        }

        public void Save(bool Verify)
        {
            // The order of steps matters: this table is written first, then the order position's
            // objects through Save(false) rather than their validating parameterless Save, so
            // values such as EKP or dates changed through delegation are written too.
            this.SerialsTable.Update();
            this.pos.BestellungsPosition.EinzelObjekte.Save(false);
        }

        public void Validate()
        {
            // The hashtable uses DublettenTest for both hashing and equality, so keys collide by
            // serial, batch and drawing number rather than by reference.
            Hashtable ht = new Hashtable(new FolgePositionsObjektCollection.DublettenTest());

            foreach (IPositionsEinzelObjekt einzelObjekte in this)
            {
                // A nonzero quantity must have the same sign as the position quantity. When the
                // position quantity is 0, any nonzero item fails; for example, position 0 and item
                // 1 give signs 0 and 1.
                if (einzelObjekte.Menge != new Decimal() && Math.Sign(einzelObjekte.Menge) != Math.Sign(this.pos.Menge))
                    throw new ZephirIllegalOperationException(Sprachtools.Translate("Falsches Vorzeichen. Bitte korrigieren Sie die Mengen der Seriennummern."));
                // The forced-input rules compare with string.Empty, so they fire only for an empty
                // string.
                if (this.pos.SerialBehandlung == SerialBehandlung.EingabeErzwingen && einzelObjekte.Serial == string.Empty)
                    throw new ZephirIllegalOperationException(Sprachtools.Translate("Sie müssen eine Seriennummer eingeben."));
                if (this.pos.ChargenBehandlung == ChargenBehandlung.EingabeErzwingen && einzelObjekte.Charge == string.Empty)
                    throw new ZephirIllegalOperationException(Sprachtools.Translate("Sie müssen eine Chargennummer eingeben."));
                if (this.pos.ZeichnungsnummerBehandlung == ZeichnungsnummerBehandlung.EingabeErzwingen && einzelObjekte.Zeichnungsnummer == string.Empty)
                    throw new ZephirIllegalOperationException(Sprachtools.Translate("Sie müssen eine Zeichnungsnummer eingeben."));
                // Entries with a serial number must differ in serial, batch or drawing number.
                if (!string.IsNullOrEmpty(einzelObjekte.Serial))
                {
                    // Items without a serial are never added and may repeat freely. For example,
                    // two items with serial A and equal batch and drawing numbers make the second
                    // one throw.
                    if (ht.ContainsKey(einzelObjekte))
                        throw new ZephirIllegalOperationException(Sprachtools.Translate("Diese Kombination aus Seriennummer, Chargennummer und Zeichnungsnummer ist mehrfach vorhanden."));
                    ht.Add(einzelObjekte, einzelObjekte);
                }
            }
        }

        /// <summary>
        /// Comparer by serial, batch and drawing number. Compare returns 0 when all three match;
        /// otherwise it returns the difference of the objects' hash codes.
        /// </summary>
        private class DublettenTest : IEqualityComparer, IComparer
        {
            public int Compare(object X, object Y)
            {
                IPositionsEinzelObjekt positionsEinzelObjekt1 = X as IPositionsEinzelObjekt;
                IPositionsEinzelObjekt positionsEinzelObjekt2 = Y as IPositionsEinzelObjekt;
                return (!(positionsEinzelObjekt1.Serial == positionsEinzelObjekt2.Serial) || !(positionsEinzelObjekt1.Charge == positionsEinzelObjekt2.Charge) ? 0 : (positionsEinzelObjekt1.Zeichnungsnummer == positionsEinzelObjekt2.Zeichnungsnummer ? 1 : 0)) != 0 ? 0 : X.GetHashCode() - Y.GetHashCode();
            }

            bool IEqualityComparer.Equals(object X, object Y)
            {
                if (X == null && Y == null)
                    return true;
                return X != null && Y != null && this.Compare(X, Y) == 0;
            }

            public int GetHashCode(object Obj)
            {
                IPositionsEinzelObjekt positionsEinzelObjekt = Obj as IPositionsEinzelObjekt;
                // Combines the same three fields that Compare checks, so equal objects get equal
                // hashes. Charge and Zeichnungsnummer must not be null here, because GetHashCode
                // is called on them directly.
                return positionsEinzelObjekt.Serial.GetHashCode() ^ positionsEinzelObjekt.Zeichnungsnummer.GetHashCode() ^ positionsEinzelObjekt.Charge.GetHashCode();
            }
        }
    }
}
