/*
 * Wraps one row of a Staffeldefinition's entry table, exposing its from-quantity and price columns
 * and storing itself in the row's ObjektIndex slot. An entry either appends a new row to the
 * parent's table, tagged with the parent's ID, or attaches to an existing row. Reject undoes
 * pending changes: new rows are deleted, existing ones are marked unmodified.
 */
using DatabaseLibrary;

namespace WaWi.Artikel.Staffeldefinitionen
{
    public class StaffeldefinitionenEintrag : IDatabaseRow
    {
        Staffeldefinition staffelDefinition;
        ZephirDataRow dataRow;
        PreislistenCollection preislistenCollection;

        public Staffeldefinition Staffeldefinition
        {
            get
            {
                return staffelDefinition;
            }
        }

        public decimal Menge
        {
            get
            {
                return dataRow.GetDecimal("fpAbMenge");
            }

            set
            {
                dataRow["fpAbMenge"] = value;
            }
        }

        public PreislistenCollection Preislisten
        {
            get
            {
                // Created on first access and then reused; it reads the row live, so it never
                // needs refreshing.
                if (preislistenCollection == null)
                {
                    preislistenCollection = new PreislistenCollection(dataRow);
                }
                return preislistenCollection;
            }
        }

        public bool IsNew
        {
            get
            {
                return dataRow.IsNew;
            }
        }

        public int ID
        {
            get
            {
                // Read from the StaffeldefinitionenEintragID column of the row.
                return dataRow.GetInt32("StaffeldefinitionenEintragID");
            }
        }

        public StaffeldefinitionenEintrag(Staffeldefinition staffelDefinition)
        {
            this.staffelDefinition = staffelDefinition;
            // Insert needs staffelDefinition set first, since it reads the parent's table and ID.
            Insert();
        }

        public StaffeldefinitionenEintrag(Staffeldefinition staffelDefinition, ZephirDataRow dataRow)
        {
            this.staffelDefinition = staffelDefinition;
            this.dataRow = dataRow;
            // Storing this object in the row lets code holding only the row reach its wrapper.
            dataRow[dataRow.ObjektIndex] = this;
        }

        public void Delete()
        {
            dataRow.Delete();
        }

        void Insert()
        {
            dataRow = staffelDefinition.TableStaffeldefinitionEinträge.AddDataRow();
            dataRow["staffelDefinitionID"] = staffelDefinition.ID;
            dataRow[dataRow.ObjektIndex] = this;
        }

        public void Reject()
        {
            // A row that was never saved has no stored state to return to, so it is removed
            // entirely.
            if (dataRow.IsNew)
            {
                dataRow.Delete();
            }
            else
            {
                dataRow.SetRowUnmodified();
            }
        }
    }
}
