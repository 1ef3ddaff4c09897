/*
 * Defines a fixed set of 33 KalkulationStatus instances on top of EnumWrapper, grouped by the name
 * prefixes AG_, MAT_, FL_ and BG_, plus three ...Variante values, and offers static predicates
 * that classify a status. GetValues and GetByID pass this type to the EnumWrapper base for lookup.
 * Each predicate compares its argument against fixed lists of these instances. Most have a true
 * list and a false list and throw ApplicationException, with a message run through
 * Sprachtools.Translate, when the status is in neither, so callers must pass only the group a
 * method is meant for. Einbeziehen is the only predicate that never throws.
 */
using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Enumerations
{
	public class KalkulationStatus : EnumWrapper
	{
		/// <summary>
		/// AG group, IDs 0 to 12: nonOptional or optional (selected or nonSelected), then el, fl or
		/// both, with an optional elSelected or flSelected suffix. The predicates below key on
		/// these name parts, so a new AG value must be added by hand to every AG list.
		/// </summary>
		public static KalkulationStatus AG_nonOptional_el_elSelected = new KalkulationStatus(0,  "");
		public static KalkulationStatus AG_nonOptional_fl_flSelected = new KalkulationStatus(1,  "");
		public static KalkulationStatus AG_nonOptional_el_fl         = new KalkulationStatus(2,  "");
		public static KalkulationStatus AG_nonOptional_el_fl_elSelected      = new KalkulationStatus(3,  "");
		public static KalkulationStatus AG_nonOptional_el_fl_flSelected      = new KalkulationStatus(4,  "");
		public static KalkulationStatus AG_optional_nonSelected_el   = new KalkulationStatus(5,  "");
		public static KalkulationStatus AG_optional_nonSelected_fl   = new KalkulationStatus(6,  "");
		public static KalkulationStatus AG_optional_selected_el_elSelected   = new KalkulationStatus(7,  "");
		public static KalkulationStatus AG_optional_selected_fl_flSelected   = new KalkulationStatus(8,  "");
		public static KalkulationStatus AG_optional_nonSelected_el_fl        = new KalkulationStatus(9,  "");
		public static KalkulationStatus AG_optional_selected_el_fl           = new KalkulationStatus(10, "");
		public static KalkulationStatus AG_optional_selected_el_fl_elSelected        = new KalkulationStatus(11, "");
		public static KalkulationStatus AG_optional_selected_el_fl_flSelected        = new KalkulationStatus(12, "");

		/// <summary>
		/// MAT group, IDs 13 to 15. IsMatPosSelected and HasMatPosKonsitentStatus accept only these
		/// three.
		/// </summary>
		public static KalkulationStatus MAT_nonOptional = new KalkulationStatus(13, "");
		public static KalkulationStatus MAT_optional_nonSelected = new KalkulationStatus(14, "");
		public static KalkulationStatus MAT_optional_selected = new KalkulationStatus(15, "");

		/// <summary>
		/// The single FL value, ID 16. It is the only input HasFremdleistungKonsitentStatus
		/// accepts.
		/// </summary>
		public static KalkulationStatus FL_selected = new KalkulationStatus(16, "");

		/// <summary>
		/// BG group, IDs 17 to 29, built like the AG group with ek in place of fl. Each BG
		/// predicate below treats BG_x exactly as its AG counterpart treats AG_x.
		/// </summary>
		public static KalkulationStatus BG_nonOptional_el_elSelected = new KalkulationStatus(17, "");
		public static KalkulationStatus BG_nonOptional_ek_ekSelected = new KalkulationStatus(18, "");
		public static KalkulationStatus BG_nonOptional_el_ek         = new KalkulationStatus(19, "");
		public static KalkulationStatus BG_nonOptional_el_ek_elSelected      = new KalkulationStatus(20, "");
		public static KalkulationStatus BG_nonOptional_el_ek_ekSelected      = new KalkulationStatus(21, "");
		public static KalkulationStatus BG_optional_nonSelected_el   = new KalkulationStatus(22, "");
		public static KalkulationStatus BG_optional_nonSelected_ek   = new KalkulationStatus(23, "");
		public static KalkulationStatus BG_optional_nonSelected_el_ek        = new KalkulationStatus(24, "");
		public static KalkulationStatus BG_optional_selected_el_elSelected   = new KalkulationStatus(25, "");
		public static KalkulationStatus BG_optional_selected_ek_ekSelected   = new KalkulationStatus(26, "");
		public static KalkulationStatus BG_optional_selected_el_ek           = new KalkulationStatus(27, "");
		public static KalkulationStatus BG_optional_selected_el_ek_elSelected        = new KalkulationStatus(28, "");
		public static KalkulationStatus BG_optional_selected_el_ek_ekSelected        = new KalkulationStatus(29, "");

		/// <summary>
		/// IDs 30 to 32 appear in no list below, so Einbeziehen returns true for them and every
		/// other predicate in this class throws.
		/// </summary>
		public static KalkulationStatus MAT_optional_nonSelectedVariante = new KalkulationStatus(30, "");
		public static KalkulationStatus BG_optional_nonSelectedVariante = new KalkulationStatus(31, "");
		public static KalkulationStatus AG_optional_nonselectedVariante = new KalkulationStatus(32, "");

		/// <summary>
		/// Private, so instances exist only as the static fields above. Their IDs run 0 to 32
		/// without gaps or repeats.
		/// </summary>
		private KalkulationStatus(int val, string bez) : base(val,bez) {}
		
		/// <summary>
		/// The cast succeeds only if the base returns an array whose runtime type is
		/// KalkulationStatus[]. If it does not, the cast throws InvalidCastException.
		/// </summary>
		public static KalkulationStatus[] GetValues()
		{
			return (KalkulationStatus[])EnumWrapper.GetValues(typeof(KalkulationStatus));
		}

		/// <summary>
		/// Looks up the static instance with the given ID through the base. For example,
		/// GetByID(16) is meant to return FL_selected.
		/// </summary>
		public static KalkulationStatus GetByID(int val)
		{
			return (KalkulationStatus)EnumWrapper.GetByID(typeof(KalkulationStatus), val);
		}

		/// <summary>
		/// Returns false only for the seven optional_nonSelected values: three AG, one MAT and
		/// three BG. Every other status returns true, including FL_selected and the three Variante
		/// values, so this check never throws.
		/// </summary>
		public static bool Einbeziehen(KalkulationStatus ks)
		{
			if(ks == AG_optional_nonSelected_el ||
				ks == AG_optional_nonSelected_fl ||
				ks == AG_optional_nonSelected_el_fl ||
				ks == MAT_optional_nonSelected ||
				ks == BG_optional_nonSelected_el ||
				ks == BG_optional_nonSelected_ek ||
				ks == BG_optional_nonSelected_el_ek)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Returns true for the four AG values ending in elSelected (IDs 0, 3, 7, 11) and false for
		/// the other nine AG values. The AG Variante value and all non-AG values throw.
		/// </summary>
		public static bool MustShowMaterialUndBaugruppen(KalkulationStatus ks)
		{
			if(ks == AG_nonOptional_el_elSelected ||
				ks == AG_nonOptional_el_fl_elSelected ||
				ks == AG_optional_selected_el_elSelected ||
				ks == AG_optional_selected_el_fl_elSelected)
			{
				return true;
			}

			else if(ks == AG_nonOptional_fl_flSelected ||
				ks == AG_nonOptional_el_fl ||
				ks == AG_nonOptional_el_fl_flSelected ||
				ks == AG_optional_selected_fl_flSelected ||
				ks == AG_optional_selected_el_fl ||
				ks == AG_optional_selected_el_fl_flSelected ||
				ks == AG_optional_nonSelected_el ||
				ks == AG_optional_nonSelected_fl ||
				ks == AG_optional_nonSelected_el_fl )
			{
				return false;
			}
			throw new ApplicationException(Sprachtools.Translate("Nur AG_? - Stati für diese Methode verwenden!"));
		}

		/// <summary>
		/// Mirrors the method above for the fl side. It returns true for the four AG values ending
		/// in flSelected (IDs 1, 4, 8, 12) and false for the other nine. For example,
		/// AG_nonOptional_el_fl (ID 2) has no suffix and returns false here and in
		/// MustShowMaterialUndBaugruppen.
		/// </summary>
		public static bool MustShowFremdleistung(KalkulationStatus ks)
		{
			if(ks == AG_nonOptional_fl_flSelected ||
				ks == AG_nonOptional_el_fl_flSelected ||
				ks == AG_optional_selected_fl_flSelected ||
				ks == AG_optional_selected_el_fl_flSelected)
			{
				return true;
			}

			else if(ks == AG_nonOptional_el_elSelected ||
				ks == AG_nonOptional_el_fl_elSelected ||
				ks == AG_optional_selected_el_elSelected ||
				ks == AG_optional_selected_el_fl_elSelected ||
				ks == AG_nonOptional_el_fl ||
				ks == AG_optional_selected_el_fl ||
				ks == AG_optional_nonSelected_el ||
				ks == AG_optional_nonSelected_fl ||
				ks == AG_optional_nonSelected_el_fl )
			{
				return false;
			}
			throw new ApplicationException(Sprachtools.Translate("Nur AG_? - Stati für diese Methode verwenden!"));
		}

		/// <summary>
		/// BG version of the elSelected test. It returns true for IDs 17, 20, 25 and 28 and false
		/// for the other nine BG values. Any other status throws.
		/// </summary>
		public static bool MustShowBaugruppenPositionen(KalkulationStatus ks)
		{
			if(ks == BG_nonOptional_el_elSelected ||
				ks == BG_nonOptional_el_ek_elSelected ||
				ks == BG_optional_selected_el_elSelected ||
				ks == BG_optional_selected_el_ek_elSelected)
			{
				return true;
			}

			else if(ks == BG_nonOptional_ek_ekSelected ||
				ks == BG_nonOptional_el_ek ||
				ks == BG_nonOptional_el_ek_ekSelected ||
				ks == BG_optional_selected_ek_ekSelected ||
				ks == BG_optional_selected_el_ek ||
				ks == BG_optional_selected_el_ek_ekSelected ||
				ks == BG_optional_nonSelected_el ||
				ks == BG_optional_nonSelected_ek ||
				ks == BG_optional_nonSelected_el_ek )
				
			{
				return false;
			}
			throw new ApplicationException(Sprachtools.Translate("Nur BG_? - Stati für diese Methode verwenden!"));
		}

		/// <summary>
		/// Uses the same true and false lists as MustShowMaterialUndBaugruppen, so the two give the
		/// same answer for every status. A change to one list does not carry over to the other.
		/// </summary>
		public static bool IsTechPosEigenOrFremd(KalkulationStatus ks)
		{
			if(ks == AG_nonOptional_el_elSelected ||
				ks == AG_nonOptional_el_fl_elSelected ||
				ks == AG_optional_selected_el_elSelected ||
				ks == AG_optional_selected_el_fl_elSelected)
			{
				return true;
			}

			else if(ks == AG_nonOptional_fl_flSelected ||
				ks == AG_nonOptional_el_fl ||
				ks == AG_nonOptional_el_fl_flSelected ||
				ks == AG_optional_selected_fl_flSelected ||
				ks == AG_optional_selected_el_fl ||
				ks == AG_optional_selected_el_fl_flSelected ||
				ks == AG_optional_nonSelected_el ||
				ks == AG_optional_nonSelected_fl ||
				ks == AG_optional_nonSelected_el_fl )
			{
				return false;
			}
			throw new ApplicationException(Sprachtools.Translate("Nur AG_? - Stati für diese Methode verwenden!"));
		}

		/// <summary>
		/// Uses the same lists as MustShowBaugruppenPositionen and gives the same answer for every
		/// status.
		/// </summary>
		public static bool IsBgPosEigenOrLager(KalkulationStatus ks)
		{
			if(ks == BG_nonOptional_el_elSelected ||
				ks == BG_nonOptional_el_ek_elSelected ||
				ks == BG_optional_selected_el_elSelected ||
				ks == BG_optional_selected_el_ek_elSelected)
			{
				return true;
			}

			else if(ks == BG_nonOptional_ek_ekSelected ||
				ks == BG_nonOptional_el_ek ||
				ks == BG_nonOptional_el_ek_ekSelected ||
				ks == BG_optional_selected_ek_ekSelected ||
				ks == BG_optional_selected_el_ek ||
				ks == BG_optional_selected_el_ek_ekSelected ||
				ks == BG_optional_nonSelected_el ||
				ks == BG_optional_nonSelected_ek ||
				ks == BG_optional_nonSelected_el_ek )
				
			{
				return false;
			}
			throw new ApplicationException(Sprachtools.Translate("Nur BG_? - Stati für diese Methode verwenden!"));
		}

		/// <summary>
		/// Returns false only when both el and fl are present with neither chosen:
		/// AG_nonOptional_el_fl (2) and AG_optional_selected_el_fl (10). Every other AG value
		/// returns true, including the nonSelected ones, which need no choice.
		/// </summary>
		public static bool HasTechPosKonsistentStatus(KalkulationStatus ks)
		{
			if(ks == AG_nonOptional_el_elSelected ||
				ks == AG_nonOptional_fl_flSelected ||
				ks == AG_nonOptional_el_fl_elSelected ||
				ks == AG_nonOptional_el_fl_flSelected ||
				ks == AG_optional_selected_el_elSelected ||
				ks == AG_optional_selected_fl_flSelected ||
				ks == AG_optional_nonSelected_el ||
				ks == AG_optional_nonSelected_fl ||
				ks == AG_optional_nonSelected_el_fl ||
				ks == AG_optional_selected_el_fl_elSelected ||
				ks == AG_optional_selected_el_fl_flSelected )
			{
				return true;
			}

			else if(ks == AG_nonOptional_el_fl ||
				ks == AG_optional_selected_el_fl )
			{
				return false;
			}
			throw new ApplicationException(Sprachtools.Translate("Nur AG_? - Stati für diese Methode verwenden!"));
		}

		/// <summary>
		/// Returns true for each of the three MAT values and throws otherwise. It never returns
		/// false, so the call acts as a group check.
		/// </summary>
		public static bool HasMatPosKonsitentStatus(KalkulationStatus ks)
		{
			if(ks == MAT_nonOptional ||
				ks == MAT_optional_nonSelected ||
				ks == MAT_optional_selected )
			{
				return true;
			}
			throw new ApplicationException(Sprachtools.Translate("Nur MAT_? - Stati für diese Methode verwenden!"));
		}

		/// <summary>
		/// Returns true only for FL_selected and throws for anything else. It never returns false.
		/// </summary>
		public static bool HasFremdleistungKonsitentStatus(KalkulationStatus ks)
		{
			if(ks == FL_selected )
			{
				return true;
			}
			throw new ApplicationException(Sprachtools.Translate("Nur FL_? - Stati für diese Methode verwenden!"));
		}

		/// <summary>
		/// BG version of HasTechPosKonsistentStatus. It returns false for BG_nonOptional_el_ek (19)
		/// and BG_optional_selected_el_ek (27) and true for the other eleven BG values.
		/// </summary>
		public static bool HasBaugruppeKonsitentStatus(KalkulationStatus ks)
		{
			if(ks == BG_nonOptional_el_elSelected ||
				ks == BG_nonOptional_ek_ekSelected ||
				ks == BG_nonOptional_el_ek_elSelected ||
				ks == BG_nonOptional_el_ek_ekSelected ||
				ks == BG_optional_selected_el_elSelected ||
				ks == BG_optional_selected_ek_ekSelected ||
				ks == BG_optional_nonSelected_el ||
				ks == BG_optional_nonSelected_ek ||
				ks == BG_optional_nonSelected_el_ek ||
				ks == BG_optional_selected_el_ek_elSelected ||
				ks == BG_optional_selected_el_ek_ekSelected )
			{
				return true;
			}

			else if(ks == BG_nonOptional_el_ek ||
				ks == BG_optional_selected_el_ek )
			{
				return false;
			}
			throw new ApplicationException(Sprachtools.Translate("Nur BG_? - Stati für diese Methode verwenden!"));
		}

		/// <summary>
		/// nonOptional counts as selected, so IDs 13 and 15 give true and 14 gives false.
		/// MAT_optional_nonSelectedVariante (30) throws.
		/// </summary>
		public static bool IsMatPosSelected(KalkulationStatus ks)
		{
			if(ks == MAT_nonOptional ||
				ks == MAT_optional_selected )
			{
				return true;
			}
			else if(ks == MAT_optional_nonSelected )
			{
				return false;
			}
			throw new ApplicationException(Sprachtools.Translate("Nur MAT_? - Stati für diese Methode verwenden!"));
		}

		/// <summary>
		/// Every AG value that is nonOptional or optional_selected returns true, even when no el or
		/// fl choice is made (IDs 2 and 10). Only the three optional_nonSelected AG values return
		/// false.
		/// </summary>
		public static bool IsTechPosSelected(KalkulationStatus ks)
		{
			if(ks == AG_nonOptional_el_elSelected ||
				ks == AG_nonOptional_fl_flSelected ||
				ks == AG_nonOptional_el_fl_elSelected ||
				ks == AG_nonOptional_el_fl_flSelected ||
				ks == AG_optional_selected_el_elSelected ||
				ks == AG_optional_selected_fl_flSelected ||
				ks == AG_optional_selected_el_fl_elSelected ||
				ks == AG_optional_selected_el_fl_flSelected ||
				ks == AG_nonOptional_el_fl ||
				ks == AG_optional_selected_el_fl)
			{
				return true;
			}
			else if(ks == AG_optional_nonSelected_el ||
				ks == AG_optional_nonSelected_fl ||
				ks == AG_optional_nonSelected_el_fl )
			{
				return false;
			}
			throw new ApplicationException(Sprachtools.Translate("Nur AG_? - Stati für diese Methode verwenden!"));
		}

		/// <summary>
		/// Follows the same rule as IsTechPosSelected for BG. Ten BG values return true and only
		/// IDs 22, 23 and 24 return false.
		/// </summary>
		public static bool IsBgPosSelected(KalkulationStatus ks)
		{
			if(ks == BG_nonOptional_el_elSelected ||
				ks == BG_nonOptional_ek_ekSelected ||
				ks == BG_nonOptional_el_ek_elSelected ||
				ks == BG_nonOptional_el_ek_ekSelected ||
				ks == BG_optional_selected_el_elSelected ||
				ks == BG_optional_selected_ek_ekSelected ||
				ks == BG_optional_selected_el_ek_elSelected ||
				ks == BG_optional_selected_el_ek_ekSelected ||
				ks == BG_nonOptional_el_ek ||
				ks == BG_optional_selected_el_ek)
			{
				return true;
			}
			else if (ks == BG_optional_nonSelected_el ||
				ks == BG_optional_nonSelected_ek ||
				ks == BG_optional_nonSelected_el_ek )
			{
				return false;
			}
			throw new ApplicationException(Sprachtools.Translate("Nur BG_? - Stati für diese Methode verwenden!"));
		}

		/// <summary>
		/// Returns true for twelve statuses: those with both el and fl/ek and no selection suffix,
		/// the optional_nonSelected values, and the two optional MAT values. Eighteen statuses
		/// return false. The three Variante values match neither list and reach the throw.
		/// </summary>
		public static bool HasItemMorePossibilities(KalkulationStatus ks)
		{
			if( ks == AG_nonOptional_el_fl ||
				ks == AG_optional_nonSelected_el ||
				ks == AG_optional_nonSelected_fl ||
				ks == AG_optional_nonSelected_el_fl ||
				ks == AG_optional_selected_el_fl ||
				ks == MAT_optional_nonSelected ||
				ks == MAT_optional_selected ||
				ks == BG_nonOptional_el_ek ||
				ks == BG_optional_nonSelected_el ||
				ks == BG_optional_nonSelected_ek ||
				ks == BG_optional_nonSelected_el_ek ||
				ks == BG_optional_selected_el_ek )
			{
				return true;
			}
			else if(ks == AG_nonOptional_el_elSelected ||
				ks == AG_nonOptional_fl_flSelected ||
				ks == AG_nonOptional_el_fl_elSelected ||
				ks == AG_nonOptional_el_fl_flSelected ||
				ks == AG_optional_selected_el_elSelected ||
				ks == AG_optional_selected_fl_flSelected ||
				ks == AG_optional_selected_el_fl_elSelected ||
				ks == AG_optional_selected_el_fl_flSelected ||
				ks == MAT_nonOptional ||
				ks == FL_selected ||
				ks == BG_nonOptional_el_elSelected ||
				ks == BG_nonOptional_ek_ekSelected ||
				ks == BG_nonOptional_el_ek_elSelected ||
				ks == BG_nonOptional_el_ek_ekSelected ||
				ks == BG_optional_selected_el_elSelected ||
				ks == BG_optional_selected_ek_ekSelected ||
				ks == BG_optional_selected_el_ek_elSelected ||
				ks == BG_optional_selected_el_ek_ekSelected  )
			{
				return false;
			}
			throw new ApplicationException(Sprachtools.Translate("Unbekannter KalkulationStatus!"));

		}

	}
}
