/*
 * Tracks a record's edit state with two flags and stores no data. New sets isNew and SetModified
 * sets modified. Delete, Reject and Save each clear both flags. New leaves modified unchanged, so
 * a record can be new and modified at the same time.
 */
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using DatabaseLibrary.Base;


namespace FormularModul
{
    public class Datensatz: IDatensatz
    {
        #region Variables

        bool isNew;
        bool modified;
        #endregion

        #region Properties
        public bool IsNew
        {
            get { return isNew; }
        }
        public bool Modified
        {
            get
            {
                return modified;
            }
        }

        /// <summary>
        /// Returns 0 whatever calls came before.
        /// </summary>
        public int ID
        {
            get { return 0; }
        }


        #endregion
        #region Methods
        public void Delete()
        {
            modified = false;
            isNew = false;
        }
        public void New()
        {
            isNew = true;
        }

        public void Reject()
        {
            modified = false;
            isNew = false;
        }

        public void Save()
        {
             modified = false;
            isNew = false;
        }

        public void SetModified()
        {
            modified = true;
        }
        #endregion
  }

}
