/*
 * Exposes the price columns fpVK1 through fpVK6 of a data row as a zero-based decimal indexer,
 * reading and writing the row directly, while Length fixes the count at six.
 */
using DatabaseLibrary;

namespace WaWi.Artikel.Staffeldefinitionen
{
    public class PreislistenCollection
    {
        ZephirDataRow dataRow;
        public int Length
        {
            get
            {
                return 6;
            }
        }

        public PreislistenCollection(ZephirDataRow dataRow)
        {
            this.dataRow = dataRow;
        }

        public decimal this[int index]
        {
            get
            {
                // The index is shifted by one, so index 0 reads fpVK1 and index 5 reads fpVK6.
                return dataRow.GetDecimal("fpVK" + (1 + index).ToString());
            }
            set
            {
                dataRow["fpVK" + (1 + index).ToString()] = value;
            }
        }
    }
}
