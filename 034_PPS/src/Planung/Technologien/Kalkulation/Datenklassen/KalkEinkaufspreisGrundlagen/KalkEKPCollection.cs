/*
 * Its constructor loads every Kalkekp row whose KalkMengenStaffelID equals the given parent's ID
 * and builds a KalkEKP from the open reader for each one, so the list reflects the table at
 * construction time. Callers then find entries by one of three link IDs through linear searches
 * that return the first match or null.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Technologien.Kalkulation.Datenklassen.KalkEinkaufspreisGrundlagen
{
    public class KalkEKPCollection : WindowsControlLibrary.Base.ZephirBaseCollection
    {
        #region Fields
        /// <summary>
        /// The parent tier; each loaded KalkEKP is attached to it.
        /// </summary>
        KalkMengenStaffel kms;
        #endregion

        #region Constructor
        public KalkEKPCollection(KalkMengenStaffel kms)
        {
            this.kms = kms;
            string SQL = "";

            SQL += "SELECT * FROM " + Tables.Kalkekp.TableName;
            SQL += " WHERE " + Tables.Kalkekp.KalkMengenStaffelID.ColumnName + "=" + this.kms.ID.ToString();

            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(SQL))
            {
                // Each row's KalkEKPID goes to the entry together with the reader positioned on
                // that row.
                while (rd.Read())
                    base.BaseList.Add(new KalkEKP(this.kms, rd.GetInt32(Tables.Kalkekp.KalkEKPID.ColumnName), rd));
            }
        }
        #endregion

        #region Indexer
        /// <summary>
        /// The getter casts, so it fails if a non-KalkEKP object has been put into BaseList by
        /// another route.
        /// </summary>
        public KalkEKP this[int index] { get { return (KalkEKP)base.BaseList[index]; } set { base.BaseList[index] = value; } }
        #endregion

        #region Methods

        public override IEnumerator GetEnumerator()
        {
            return base.BaseList.GetEnumerator();
        }

        /// <summary>
        /// Returns whatever the base list's Add returns for the appended entry.
        /// </summary>
        public int Add(KalkEKP value)
        {
            return base.BaseList.Add(value);
        }

        public void Remove(KalkEKP value)
        {
            base.BaseList.Remove(value);
        }

        /// <summary>
        /// Returns the first entry whose KalkBGGundlagenID matches. Searching for 0 matches any
        /// entry that holds 0 there.
        /// </summary>
        public KalkEKP FindEKByKalkBGGrundlagenID(int kalkBGGrundlagenID)
        {
            foreach (KalkEKP ek in this)
                if (kalkBGGrundlagenID == ek.KalkBGGundlagenID)
                    return ek;

            return null;
        }

        /// <summary>
        /// The same first-match search over KalkMatGrundlagenID.
        /// </summary>
        public KalkEKP FindEKByKalkMatGrundlagenID(int kalkMatGrundlagenID)
        {
            foreach (KalkEKP ek in this)
                if (kalkMatGrundlagenID == ek.KalkMatGrundlagenID)
                    return ek;

            return null;
        }

        /// <summary>
        /// The same first-match search over KalkFLGrundlagenID; null means no entry matched.
        /// </summary>
        public KalkEKP FindEKByKalkFLGrundlagenID(int kalkFLGrundlagenID)
        {
            foreach (KalkEKP ek in this)
                if (kalkFLGrundlagenID == ek.KalkFLGrundlagenID)
                    return ek;

            return null;
        }
        #endregion
    }
}
