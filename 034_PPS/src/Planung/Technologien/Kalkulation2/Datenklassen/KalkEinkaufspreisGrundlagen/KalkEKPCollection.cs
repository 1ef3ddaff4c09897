using System.Collections;

using DatabaseLibrary;
using DatabaseLibrary.Dal;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;

namespace PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkEinkaufspreisGrundlagen {
	/// <summary>
	/// Purchase price records of one quantity tier, each linked to a material, external service or
	/// component basis.
	/// </summary>
	public class KalkEKPCollection : ZephirBaseCollection {
		private PPS.Planung.Technologien.Kalkulation.KalkMengenStaffel kms;

		public KalkEKPCollection(PPS.Planung.Technologien.Kalkulation.KalkMengenStaffel kms) {
			this.kms=kms;
			string sql="";
			// Loads every row whose tier ID matches kms.ID in one query when the collection is
			// built; kms must not be null.
			using(IDataReaderEx dr=User.Current.Datenbankverbindung.getResultReaderEx(sql + "SELECT * FROM " + Fenvito.Dal.Schema.Tables.Kalkekp.TableName + " WHERE " + Fenvito.Dal.Schema.Tables.Kalkekp.KalkMengenStaffelID.ColumnName + "=" + this.kms.ID)) {
				while(dr.Read()) {
					BaseList.Add(new KalkEKP(this.kms, dr.GetInt32(Fenvito.Dal.Schema.Tables.Kalkekp.KalkEKPID.ColumnName), dr));
				}
			}
		}

		public KalkEKP this[int index]
		{
			get { return (KalkEKP)BaseList[index]; }
			set { BaseList[index]=value; }
		}
  
		public override System.Collections.IEnumerator GetEnumerator() {
			return BaseList.GetEnumerator();
		}

		/// <summary>
		/// Returns the index of the new element; nothing is saved to the database here.
		/// </summary>
		public int Add(KalkEKP value) {
			return BaseList.Add(value);
		}

		public void Remove(KalkEKP value) {
			BaseList.Remove(value);
		}

		/* Sucht in der Collection nach einem Element mit bestimmter KalkBGGrundlagenID und gibt dieses zurück.
		 * Falls es nicht gefunden wird, wird null zurückgegeben. */
		public KalkEKP FindEKByKalkBGGrundlagenID(int kalkBGGrundlagenID) {
			foreach(KalkEKP kekpItem in this) {
				if(kalkBGGrundlagenID==kekpItem.KalkBGGundlagenID) return kekpItem;
			}
			return null;
		}

		/* Sucht in der Collection nach einem Element mit bestimmter KalkMatGrundlagenID und gibt dieses zurück.
		 * Falls es nicht gefunden wird, wird null zurückgegeben. */
		public KalkEKP FindEKByKalkMatGrundlagenID(int kalkMatGrundlagenID) {
			foreach(KalkEKP kekpItem in this) {
				if(kalkMatGrundlagenID==kekpItem.KalkMatGrundlagenID) return kekpItem;
			}
			return null;
		}

		/* Sucht in der Collection nach einem Element mit bestimmter KalkFLGrundlagenID und gibt dieses zurück.
		 * Falls es nicht gefunden wird, wird null zurückgegeben. */
		public KalkEKP FindEKByKalkFLGrundlagenID(int kalkFLGrundlagenID) {
			foreach(KalkEKP kekpItem in this) {
				if(kalkFLGrundlagenID==kekpItem.KalkFLGrundlagenID) return kekpItem;
			}
			return null;
		}
	}
}
