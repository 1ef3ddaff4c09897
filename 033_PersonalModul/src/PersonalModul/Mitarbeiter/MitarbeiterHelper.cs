/*
 * Builds an IMitarbeiter as either a Personal or a Leiharbeiter object. The choice comes from an
 * explicit MitarbeiterTyp or from which of two IDs is valid. The constructors of those classes do
 * the actual loading.
 */
using System;
using DatabaseLibrary.Base;

namespace PersonalModul.Mitarbeiter
{
	public sealed class MitarbeiterHelper
	{
		/// <summary>
		/// The constructor is private, so the class is used only through its static methods.
		/// </summary>
		private MitarbeiterHelper()
		{
		}

		public static IMitarbeiter Laden(int ID,MitarbeiterTyp Typ)
		{
			if(Typ==MitarbeiterTyp.Personal)
			{
				return(new Personal(ID));
			}
			else if(Typ==MitarbeiterTyp.Fremdpersonal)
			{
				return(new PersonalModul.Leiharbeiter.Leiharbeiter(ID));
			}
			else
			{
				// Any type other than the two handled above throws, so callers never get null from
				// this overload.
				throw (new ArgumentOutOfRangeException(WindowsControlLibrary.Globalization.Sprachtools.Translate("typ")));
			}
		}

		public static IMitarbeiter Laden(int PersID,int LeiharbeiterID)
		{
			// The IDs are mutually exclusive, so passing two valid IDs is rejected.
			if(DatensatzToolkit.IsValidID(PersID) && DatensatzToolkit.IsValidID(LeiharbeiterID))
				throw(new ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Entweder persID oder leiharbeiterID müssen gesetzt sein (Exklusiv)")));
			if(DatensatzToolkit.IsValidID(PersID))
				return(new Personal(PersID));
			else if(DatensatzToolkit.IsValidID(LeiharbeiterID))
				return(new PersonalModul.Leiharbeiter.Leiharbeiter(LeiharbeiterID));
			// If neither ID is valid, this returns null instead of throwing.
			return(null);
		}
	}
}
