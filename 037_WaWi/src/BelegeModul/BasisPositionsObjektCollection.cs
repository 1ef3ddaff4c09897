/*
 * Wraps the per-unit object rows of one order article position, loaded from
 * bestellungartikelobjekt, as a read-only collection of IPositionsEinzelObjekt. The constructor
 * fills one FenvitoDataTable with the rows keyed to the position's ID. Enumeration, Count, the
 * indexer and GesamtMenge all read from that same table. Save() checks the quantity signs before
 * writing the table back through SerialsTable.Update.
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
    public class BasisPositionsObjektCollection: FenvitoReadOnlyCollection, IEnumerable
    {
        /// <summary>
        /// Parent position whose Menge sets the sign that every nonzero row quantity must share.
        /// </summary>
        private IArtikelPosition pos;
        private FenvitoDataTable zdt;


        public void Validate()
        {
            foreach (IPositionsEinzelObjekt obj in this)
            {
                // A zero row quantity always passes; otherwise the signs must match, e.g. position
                // 5 and row -2 give 1 versus -1 and throw, and a position quantity of 0 rejects
                // every nonzero row.
                if ((obj.Menge != 0) && (Math.Sign(obj.Menge) != Math.Sign(pos.Menge)))
                {
                    throw new FenvitoIllegalOperationException(Sprachtools.Translate("Falsches Vorzeichen. Bitte korrigieren Sie die Mengen der Seriennummern."));
                }
            }
        }
        public void Save()
        {
            Validate();
            Save(true);
        }

        /// <summary>
        /// Writes the table without running Validate; verify is not read here.
        /// </summary>
        public void Save(bool verify)
        {
            SerialsTable.Update();
        }

        internal BasisPositionsObjektCollection(IArtikelPosition pos)
        {
            this.pos = pos;
            // The extra Objekt column holds the per-row value that the indexer casts back to
            // IPositionsEinzelObjekt; BestellungArtikelObjektID is given as the table key.
            zdt = new FenvitoDataTable(User.Current.Datenbankverbindung, "bestellungartikelobjekt", "SELECT * FROM bestellungartikelobjekt WHERE BestellungArtikelPositionenID=" + pos.ID.ToString(), new ColumnDescriptor[]{new ColumnDescriptor("Objekt", "object")}, new string[]{"BestellungArtikelObjektID"});
            foreach (FenvitoDataRow zdr in zdt)
            {
                // The new instance is not stored here; one is built for each loaded row from the
                // position and that row.
                new PositionsEinzelObjekt(this.pos, zdr);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new FenvitoEnumerator(zdt);
        }


        public int Count
        {
            get
            {
                return zdt.RowCount;
            }
        }
        public Decimal GesamtMenge
        {
            get
            {
                // Sums every row quantity, so an empty collection gives 0.
                decimal menge = 0;
                foreach (IPositionsEinzelObjekt eo in this)
                {
                    menge += eo.Menge;
                }
                return menge;
            }
        }
        public IPositionsEinzelObjekt this[int index]
        {
            get
            {
                // MoveTo moves the table's current row, which the next line then reads; the move
                // stays in effect for any later reader of the table.
                if (!zdt.MoveTo(index)) { throw new ArgumentOutOfRangeException(Sprachtools.Translate("index"), Sprachtools.Translate("diese serial existiert nicht in der collection")); }
                return (IPositionsEinzelObjekt)zdt.CurrentDataRow[zdt.CurrentDataRow.ObjektIndex];
            }
        }
        internal FenvitoDataTable SerialsTable
        {
            get
            {
                return zdt;
            }
        }
    }

}
