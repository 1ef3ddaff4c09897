/*
 * Holds the per-unit object rows of one follow-up article position, loaded from
 * einkaufartikelobjekt, as a read-only collection of IPositionsEinzelObjekt. Enumeration, Count,
 * the indexer and GesamtMenge all read the FenvitoDataTable filled by the constructor. Save()
 * first runs Validate, which checks quantity signs, the entries the position requires, and
 * repeated combinations of serial, batch and drawing number. It then writes this table and
 * afterwards saves the linked order position's object collection. A private comparer,
 * DublettenTest, supplies the equality used for the repeat check.
 */
using System;
using System.Collections;
using DatabaseLibrary.Base;
using FenvitoReadOnlyCollection = BelegeModul.ZephirReadOnlyCollection;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace BelegeModul
{
    #region class FolgePositionsObjektCollection: FenvitoReadOnlyCollection, IEnumerable
    public class FolgePositionsObjektCollection: FenvitoReadOnlyCollection, IEnumerable
    {
        // -------------------------------------------------------------------
        private FolgeArtikelPosition pos;
        /// <summary>
        /// Rows whose EinkaufArtikelPositionenID equals the position ID; all members share it, so
        /// the indexer's MoveTo changes the current row seen by the others.
        /// </summary>
        private FenvitoDataTable zdt;
        // -------------------------------------------------------------------
        public IPositionsEinzelObjekt this[int index]
        {
            get
            {
                // Throws when MoveTo reports that no row exists at that index.
                if (!zdt.MoveTo(index)) { throw new ArgumentOutOfRangeException(Sprachtools.Translate("index"), Sprachtools.Translate("diese serial existiert nicht in der collection")); }
                return (IPositionsEinzelObjekt)zdt.CurrentDataRow[zdt.CurrentDataRow.ObjektIndex];
            }
        }
        public Decimal GesamtMenge
        {
            get
            {
                // An empty collection gives 0.
                decimal menge = 0;
                foreach (IPositionsEinzelObjekt eo in this)
                {
                    menge += eo.Menge;
                }
                return menge;
            }
        }
        public int Count
        {
            get
            {
                return zdt.RowCount;
            }
        }
        internal FenvitoDataTable SerialsTable
        {
            get
            {
                return zdt;
            }
        }

        public void Save(bool verify)
        {
            SerialsTable.Update();
            // Runs only after this table has been written, so the order position's objects are
            // always saved second.
            pos.BestellungsPosition.EinzelObjekte.Save(false);
        }

        public void Validate()
        {
            // The hashtable uses DublettenTest for hashing and equality, so two rows count as the
            // same key when serial, batch and drawing numbers all match.
            Hashtable ht = new Hashtable(new DublettenTest());
            foreach (IPositionsEinzelObjekt obj in this)
            {
                // Same sign rule as for the order position: zero always passes, otherwise the row
                // and position signs must agree.
                if ((obj.Menge != 0) && (Math.Sign(obj.Menge) != Math.Sign(pos.Menge)))
                {
                    throw new FenvitoIllegalOperationException(Sprachtools.Translate("Falsches Vorzeichen. Bitte korrigieren Sie die Mengen der Seriennummern."));
                }
                // Each Behandlung set to EingabeErzwingen turns an empty value on any row into an
                // error; the checks run row by row in this order and the first failure throws.
                if ((pos.SerialBehandlung == SerialBehandlung.EingabeErzwingen) && (obj.Serial == ""))
                {
                    throw new FenvitoIllegalOperationException(Sprachtools.Translate("Sie müssen eine Seriennummer eingeben."));
                }
                if ((pos.ChargenBehandlung == ChargenBehandlung.EingabeErzwingen) && (obj.Charge == ""))
                {
                    throw new FenvitoIllegalOperationException(Sprachtools.Translate("Sie müssen eine Chargennummer eingeben."));
                }
                if ((pos.ZeichnungsnummerBehandlung == ZeichnungsnummerBehandlung.EingabeErzwingen) && (obj.Zeichnungsnummer == ""))
                {
                    throw new FenvitoIllegalOperationException(Sprachtools.Translate("Sie müssen eine Zeichnungsnummer eingeben."));
                }
                // Only entries with a serial number are checked; rows without one may split a
                // quantity over several storage places.
                if (obj.Serial != "")
                {
                    if (ht.ContainsKey(obj))
                    {
                        throw new FenvitoIllegalOperationException(Sprachtools.Translate("Diese Kombination aus Seriennummer, Chargennummer und Zeichnungsnummer ist mehrfach vorhanden."));
                    }
                    // Example: two rows with serial A, batch 1 and an empty drawing number; the
                    // second finds the first as an existing key and throws.
                    ht.Add(obj, obj);
                }
            }
        }
        public void Save()
        {
            Validate();
            Save(true);
        }

        internal FolgePositionsObjektCollection(FolgeArtikelPosition pos)
        {
            this.pos = pos;
            // Here the Objekt column is typed int, and EinkaufArtikelObjektID is given as the
            // table key.
            zdt = new FenvitoDataTable(User.Current.Datenbankverbindung, "einkaufartikelobjekt", "SELECT * FROM einkaufartikelobjekt WHERE EinkaufArtikelPositionenID=" + pos.ID.ToString(), new ColumnDescriptor[]{new ColumnDescriptor("Objekt", "int")}, new string[]{"EinkaufArtikelObjektID"});
            // Set before the loop below wraps the loaded rows.
            zdt.AutoInc = true;
            foreach (FenvitoDataRow zdr in zdt)
            {
                // One FolgePositionsObjekt is built per loaded row; the instance is not kept here.
                new FolgePositionsObjekt(this.pos, zdr);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new FenvitoEnumerator(zdt);
        }

        /// <summary>
        /// Treats two entries as equal when Serial, Charge and Zeichnungsnummer all match, and
        /// hashes from those same three values so equal entries land in the same bucket.
        /// </summary>
        private class DublettenTest: IEqualityComparer, IComparer
        {
            #region IHashCodeProvider Members

            public int GetHashCode(object obj)
            {
                IPositionsEinzelObjekt port = obj as IPositionsEinzelObjekt; 
                
                // XOR of the three string hashes; the order of the fields does not change the
                // result.
                return port.Serial.GetHashCode() ^ 
                        port.Zeichnungsnummer.GetHashCode() ^
                        port.Charge.GetHashCode(); 
            }

            #endregion

            #region IComparer Members

            public int Compare(object x, object y)
            {
                IPositionsEinzelObjekt port1 = x as IPositionsEinzelObjekt;
                IPositionsEinzelObjekt port2 = y as IPositionsEinzelObjekt;

                // Returns 0 for matching triples; other results come from the objects' own hash
                // codes, and Equals only uses whether the result is 0.
                if (port1.Serial == port2.Serial && port1.Charge == port2.Charge && port1.Zeichnungsnummer == port2.Zeichnungsnummer) return 0;

                return x.GetHashCode() - y.GetHashCode();
            }

            #endregion

            #region IEqualityComparer Members

            bool System.Collections.IEqualityComparer.Equals(object x, object y)
            {
                // Two nulls count as equal and a single null as unequal, so Compare is never
                // reached with a null.
                if (x == null && y == null) return true;
                if (x == null || y == null) return false;
                return (Compare(x,y) == 0);
            }

            #endregion
        }
    }
    #endregion
}
