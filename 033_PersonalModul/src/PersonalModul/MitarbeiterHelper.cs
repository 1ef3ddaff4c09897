/*
 * Builds an employee record as IMitarbeiter, either a Personal or a Leiharbeiter created from its
 * ID, chosen by a MitarbeiterTyp value or by which of two IDs IsValidID accepts.
 */
namespace PersonalModul {
	using System;
	using DatabaseLibrary.Base;

	using WindowsControlLibrary.Globalization;

	public sealed class MitarbeiterHelper {

		private MitarbeiterHelper() {
		}

		public static IMitarbeiter Laden(int id, MitarbeiterTyp typ) {
			if(typ == MitarbeiterTyp.Personal) {
				return new Personal(id);
			} else if(typ == MitarbeiterTyp.Fremdpersonal) {
				return new Leiharbeiter(id);
			} else {
				throw new ArgumentOutOfRangeException(Sprachtools.Translate("typ"));
			}
		}

		/// <summary>
		/// The IDs are exclusive: if both pass, it throws ArgumentException; only persID gives a
		/// Personal, only leiharbeiterID a Leiharbeiter, and neither returns null.
		/// </summary>
		public static IMitarbeiter Laden(int persID, int leiharbeiterID) {
			if(DatensatzToolkit.IsValidID(persID) && DatensatzToolkit.IsValidID(leiharbeiterID)) {
				throw new ArgumentException(Sprachtools.Translate("Entweder persID oder leiharbeiterID müssen gesetzt sein (Exklusiv)"));
			}

			if(DatensatzToolkit.IsValidID(persID)) {
				return new Personal(persID);
			} else if(DatensatzToolkit.IsValidID(leiharbeiterID)) {
				return new Leiharbeiter(leiharbeiterID);
			} else {
				return null;
			}
		}
	}
}
