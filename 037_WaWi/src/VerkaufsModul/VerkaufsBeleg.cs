/*
 * Sales document on BelegBase whose business partner loads as a Kunden object and whose
 * predecessor types come from Belege. LadeAuftrag finds a document by customer ID and second
 * document number, inside a transaction on the current user's connection.
 */
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using BelegeModul;
using GeschäftspartnerModul;
using KundenModul;
using WindowsControlLibrary.Benutzerverwaltung;

namespace VerkaufsModul {
	public class VerkaufsBeleg : BelegBase {

		public VerkaufsBeleg(int belegID) : base(belegID) {}

		public VerkaufsBeleg(BelegTyp belegTyp) : base(belegTyp) {}

		protected override Geschäftspartner GeschäftspartnerLaden(int ID) {
			return new Kunden(ID);
		}

		public override string GeschäftspartnerBez {
			get { return "Kunde"; }
		}

		public override BelegTyp[] VorgängerBelegTypen() {
			return Belege.VorgängerBelegTypen(BelegTyp);
		}

		/// <summary>
		/// Returns null when no row matches; only the first row read is loaded.
		/// </summary>
		public static VerkaufsBeleg LadeAuftrag(string belegNummer2, int kundenID) {
			VerkaufsBeleg beleg = null;
			DB_Connection db = User.Current.Datenbankverbindung;
			db.BeginTransaction();
			try {
				IDataReaderEx r = db.getResultReaderEx(
					"SELECT belegid FROM einkaufbeleg WHERE geschaeftspartnerid=" + kundenID + " AND belegtyp=" + (-2147483646) + " AND belegnummer2='" + DbTools.Escape(belegNummer2) + "'", new Parameter[0]);
				using (r) {
					if (r.Read()) {
						beleg = new VerkaufsBeleg(r.GetInt32("belegid"));
					}
					db.Commit();
				}
			} catch {
				// Exceptions are not rethrown, so the caller also gets null.
				db.Rollback();
			}
			return beleg;
		}
	}
}
