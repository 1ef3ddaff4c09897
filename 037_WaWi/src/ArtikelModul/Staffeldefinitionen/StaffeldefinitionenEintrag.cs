/*
 * Wraps one database row of a tiered price definition entry, holding a from-quantity and six sales
 * prices that are read and written straight in the row. An entry either creates a new row in its
 * parent definition's entry table or wraps a row that already exists. Both ways store the object
 * itself in the row's object slot. Reject undoes pending edits by deleting a new row or resetting
 * an existing one.
 */
using DatabaseLibrary;

namespace ArtikelModul.Staffeldefinitionen
{
    public class PreislistenCollection
    {
        ZephirDataRow dataRow;

        /// <summary>
        /// Fixed at 6 to match the columns fpVK1 to fpVK6, so valid indexes run from 0 to 5.
        /// </summary>
        public int Length { get { return 6; } }

        public PreislistenCollection(ZephirDataRow dataRow)
        {
            this.dataRow = dataRow;
        }

        public decimal this[int index]
        {
            // The index is zero-based and shifted by one: index 0 reads fpVK1 and index 5 reads
            // fpVK6.
            get { return dataRow.GetDecimal("fpVK" + (1 + index)); }
            set { dataRow["fpVK" + (1 + index)] = value; }
        }
    }

    public class StaffeldefinitionenEintrag : IDatabaseRow
    {
        private Staffeldefinition staffelDefinition;
        ZephirDataRow dataRow;

        public Staffeldefinition Staffeldefinition
        {
            get
            {
                return this.staffelDefinition;
            }
        }
        public decimal Menge
        {
            get { return dataRow.GetDecimal("fpAbMenge"); }
            set { dataRow["fpAbMenge"] = value; }
        }
        PreislistenCollection preislistenCollection;
        public PreislistenCollection Preislisten
        {
            get
            {
                // Created lazily once per entry, so every call returns the same collection, which
                // works on this entry's row.
                if (this.preislistenCollection == null)
                {
                    this.preislistenCollection = new PreislistenCollection(this.dataRow);
                }

                return this.preislistenCollection;
            }
        } 

        public bool IsNew
        {
            get
            {
                return this.dataRow.IsNew;
            }
        }
        /// <summary>
        /// Reads the "StaffeldefinitionenEintragID" column of the row.
        /// </summary>
        public int ID
        {
            get { return dataRow.GetInt32("StaffeldefinitionenEintragID"); }
        }

        #region Constructor
        public StaffeldefinitionenEintrag(Staffeldefinition staffelDefinition)
        {
            this.staffelDefinition = staffelDefinition;
            // Insert reads the table and ID of staffelDefinition, so the field must be assigned
            // before this call.
            Insert();
        }

        public StaffeldefinitionenEintrag(Staffeldefinition staffelDefinition, ZephirDataRow dataRow)
        {
            this.staffelDefinition = staffelDefinition;
            this.dataRow = dataRow;
            // Stores this object in the row's object slot so the row can lead back to its wrapper,
            // as Insert does for new rows.
            this.dataRow[this.dataRow.ObjektIndex] = this;
        }

        #endregion // Constructor

        public void Delete()
        {
            this.dataRow.Delete();
        }

        private void Insert()
        {

            dataRow = staffelDefinition.TableStaffeldefinitionEinträge.AddDataRow();
            // Links the new row to its owning definition through that definition's ID.
            dataRow["staffelDefinitionID"] = staffelDefinition.ID;
            dataRow[dataRow.ObjektIndex] = this;

        }

        public void Reject()
        {
            // A row that was never saved has nothing to fall back to, so it is removed rather than
            // reset.
            if (this.dataRow.IsNew)
            {
                this.dataRow.Delete();
            }
            else
            {
                this.dataRow.SetRowUnmodified();
            }
        }
    }
}
