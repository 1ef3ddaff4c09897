// *** Namespace ***
namespace PPS.Enumerations
{
    // *** verwendete Namespaces ***
    using WindowsControlLibrary.Base;
    using System;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Globalization;
    
    /// <summary>
    /// Closed set of 30 calculation states built on EnumWrapper, in four groups: AG_ (IDs 0–12),
    /// MAT_ (13–15), FL_ (16) and BG_ (17–29). Most predicates below accept only one group and
    /// throw ApplicationException with a translated message for a state from another group. Only
    /// Einbeziehen and HasItemMorePossibilities accept every state. All checks compare ks with the
    /// static fields using ==.
    /// </summary>
    public class KalkulationStati : EnumWrapper
    {
        /// <summary>
        /// Private, so instances come only from the static field initializers in this class; each
        /// passes a distinct integer ID, 0 through 29 with no gaps.
        /// </summary>
        private KalkulationStati(int val, string bez) : base (val, bez){}
	
	    /// <summary>
	    /// Casts the EnumWrapper.GetValues result for this type to a KalkulationStati array; the
	    /// cast succeeds only if the returned object's runtime type is such an array.
	    /// </summary>
	    public static KalkulationStati[] GetValues()
	    {
		    return (KalkulationStati[]) EnumWrapper.GetValues(typeof(KalkulationStati));
	    }
	
	    /// <summary>
	    /// Casts the EnumWrapper.GetByID result for this type back to KalkulationStati; the IDs
	    /// defined in this class are the constructor values 0 to 29.
	    /// </summary>
	    public static KalkulationStati GetByID(int val)
	    {
		    return (KalkulationStati) EnumWrapper.GetByID(typeof(KalkulationStati), val);
	    }
        /// <summary>
        /// AG_ states take IDs 0–12. Each name combines nonOptional, optional_selected or
        /// optional_nonSelected with el, fl or el_fl, and may end in _elSelected or _flSelected.
        /// The predicates key on these parts; for example, every AG_ state ending in _elSelected
        /// makes MustShowMaterialUndBaugruppen return true.
        /// </summary>
        public static KalkulationStati AG_nonOptional_el_elSelected = new KalkulationStati(0,"");

        public static KalkulationStati AG_nonOptional_fl_flSelected = new KalkulationStati(1,"");


        public static KalkulationStati AG_nonOptional_el_fl = new KalkulationStati(2,"");


        public static KalkulationStati AG_nonOptional_el_fl_elSelected = new KalkulationStati(3, "");

        public static KalkulationStati AG_nonOptional_el_fl_flSelected = new KalkulationStati(4,"");


        public static KalkulationStati AG_optional_nonSelected_el = new KalkulationStati(5,"");


        public static KalkulationStati AG_optional_nonSelected_fl = new KalkulationStati(6,"");


        public static KalkulationStati AG_optional_selected_el_elSelected = new KalkulationStati(7,"");


        public static KalkulationStati AG_optional_selected_fl_flSelected = new KalkulationStati(8,"");


        public static KalkulationStati AG_optional_nonSelected_el_fl = new KalkulationStati(9,"");


        public static KalkulationStati AG_optional_selected_el_fl = new KalkulationStati(10,"");


        public static KalkulationStati AG_optional_selected_el_fl_elSelected = new KalkulationStati(11,"");


        public static KalkulationStati AG_optional_selected_el_fl_flSelected = new KalkulationStati(12,"");


        /// <summary>
        /// MAT_ states, IDs 13–15, carry only the optional or selected part and have no el, fl or
        /// ek variants.
        /// </summary>
        public static KalkulationStati MAT_nonOptional = new KalkulationStati(13,"");


        public static KalkulationStati MAT_optional_nonSelected = new KalkulationStati(14,"");


        public static KalkulationStati MAT_optional_selected = new KalkulationStati(15,"");


        /// <summary>
        /// FL_selected, ID 16, is the only FL_ state, so HasFremdleistungKonsitentStatus accepts
        /// nothing else.
        /// </summary>
        public static KalkulationStati FL_selected = new KalkulationStati(16,"");


        /// <summary>
        /// BG_ states, IDs 17–29, follow the AG_ layout with ek in place of fl: 13 states, four
        /// ending in _elSelected and four in _ekSelected.
        /// </summary>
        public static KalkulationStati BG_nonOptional_el_elSelected = new KalkulationStati(17,"");


        public static KalkulationStati BG_nonOptional_ek_ekSelected = new KalkulationStati(18,"");


        public static KalkulationStati BG_nonOptional_el_ek = new KalkulationStati(19,"");


        public static KalkulationStati BG_nonOptional_el_ek_elSelected = new KalkulationStati(20,"");


        public static KalkulationStati BG_nonOptional_el_ek_ekSelected = new KalkulationStati(21,"");


        public static KalkulationStati BG_optional_nonSelected_el = new KalkulationStati(22,"");


        public static KalkulationStati BG_optional_nonSelected_ek = new KalkulationStati(23, "");


        public static KalkulationStati BG_optional_nonSelected_el_ek = new KalkulationStati(24, "");


        public static KalkulationStati BG_optional_selected_el_elSelected = new KalkulationStati(25, "");


        public static KalkulationStati BG_optional_selected_ek_ekSelected = new KalkulationStati(26, "");


        public static KalkulationStati BG_optional_selected_el_ek = new KalkulationStati(27, "");


        public static KalkulationStati BG_optional_selected_el_ek_elSelected = new KalkulationStati(28, "");


        public static KalkulationStati BG_optional_selected_el_ek_ekSelected = new KalkulationStati(29, "");

        /// <summary>
        /// Returns false only for the seven optional_nonSelected states across AG_, MAT_ and BG_
        /// (IDs 5, 6, 9, 14, 22, 23, 24) and true for any other value, so it never throws. For
        /// example, MAT_optional_selected gives true and MAT_optional_nonSelected gives false.
        /// </summary>
        public static bool Einbeziehen(KalkulationStati ks)
        {
            if (ks == AG_optional_nonSelected_el
                ||ks == AG_optional_nonSelected_fl
                ||ks == AG_optional_nonSelected_el_fl
                ||ks == MAT_optional_nonSelected
                ||ks == BG_optional_nonSelected_el
                ||ks == BG_optional_nonSelected_ek
                ||ks == BG_optional_nonSelected_el_ek
                )
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Accepts only AG_ states. The four ending in _elSelected (IDs 0, 3, 7, 11) give true and
        /// the other nine AG_ states give false. Any other value reaches the throw.
        /// IsTechPosEigenOrFremd sorts the AG_ states the same way.
        /// </summary>
        public static bool MustShowMaterialUndBaugruppen(KalkulationStati ks)
        {
            if (ks == AG_nonOptional_el_elSelected
                ||ks == AG_nonOptional_el_fl_elSelected
                || ks == AG_optional_selected_el_elSelected
                ||ks == AG_optional_selected_el_fl_elSelected)
            {
                return true;
            }
            else if (ks == AG_nonOptional_fl_flSelected
                ||ks == AG_nonOptional_el_fl
                ||ks == AG_nonOptional_el_fl_flSelected
                ||ks == AG_optional_selected_fl_flSelected
                ||ks == AG_optional_selected_el_fl
                ||ks == AG_optional_selected_el_fl_flSelected
                ||ks == AG_optional_nonSelected_el
                ||ks == AG_optional_nonSelected_fl
                ||ks == AG_optional_nonSelected_el_fl)
            {
                return false;
            }
            else
            {
                throw new System.ApplicationException(Sprachtools.Translate("Nur AG_? - Stati für diese Methode verwenden!"));
            }
        }

        /// <summary>
        /// AG_-only like the method above, but true for the four states ending in _flSelected (IDs
        /// 1, 4, 8, 12). The other nine AG_ states give false, including those without a Selected
        /// suffix such as AG_nonOptional_el_fl. Non-AG_ values throw.
        /// </summary>
        public static bool MustShowFremdleistung(KalkulationStati ks)
        {
            if (ks == AG_nonOptional_fl_flSelected
                || ks == AG_nonOptional_el_fl_flSelected
                || ks == AG_optional_selected_fl_flSelected
                || ks == AG_optional_selected_el_fl_flSelected)
            {
                return true;
            }
            else if (ks == AG_nonOptional_el_elSelected
                ||ks == AG_nonOptional_el_fl_elSelected
                || ks == AG_optional_selected_el_elSelected
                || ks == AG_optional_selected_el_fl_elSelected
                ||ks == AG_nonOptional_el_fl
                ||ks == AG_optional_selected_el_fl
                ||ks == AG_optional_nonSelected_el
                ||ks == AG_optional_nonSelected_fl
                ||ks == AG_optional_nonSelected_el_fl)
            {
                return false;
            }
            else
            {
                throw new System.ApplicationException(Sprachtools.Translate("Nur AG_? - Stati für diese Methode verwenden!"));
            }
        }

        /// <summary>
        /// BG_ counterpart of MustShowMaterialUndBaugruppen: true for the four BG_ states ending in
        /// _elSelected (17, 20, 25, 28), false for the other nine BG_ states, and an exception for
        /// anything outside IDs 17–29.
        /// </summary>
        public static bool MustShowBaugruppenPositionen(KalkulationStati ks)
        {
            if (ks == BG_nonOptional_el_elSelected
                || ks == BG_nonOptional_el_ek_elSelected
                || ks == BG_optional_selected_el_elSelected
                || ks == BG_optional_selected_el_ek_elSelected)
            {
                return true;
            }
            else if (ks == BG_nonOptional_ek_ekSelected
                ||ks == BG_nonOptional_el_ek
                ||ks == BG_nonOptional_el_ek_ekSelected
                || ks == BG_optional_selected_ek_ekSelected
                ||ks == BG_optional_selected_el_ek
                ||ks == BG_optional_selected_el_ek_ekSelected
                ||ks == BG_optional_nonSelected_el
                ||ks == BG_optional_nonSelected_ek
                ||ks == BG_optional_nonSelected_el_ek)
            {
                return false;
            }
            else
            {
                throw new System.ApplicationException(Sprachtools.Translate("Nur BG_? - Stati für diese Methode verwenden!"));
            }
        }

        /// <summary>
        /// Uses the same true and false lists as MustShowMaterialUndBaugruppen, so the two return
        /// the same value for each AG_ state. For example, AG_optional_selected_el_fl, which has no
        /// Selected suffix, gives false. Non-AG_ values throw.
        /// </summary>
        public static bool IsTechPosEigenOrFremd(KalkulationStati ks)
        {
            if (ks == AG_nonOptional_el_elSelected
                ||ks == AG_nonOptional_el_fl_elSelected
                ||ks == AG_optional_selected_el_elSelected
                ||ks == AG_optional_selected_el_fl_elSelected)
            {
                return true;
            }
            else if (ks == AG_nonOptional_fl_flSelected
                ||ks == AG_nonOptional_el_fl
                ||ks == AG_nonOptional_el_fl_flSelected
                ||ks == AG_optional_selected_fl_flSelected
                ||ks == AG_optional_selected_el_fl
                ||ks == AG_optional_selected_el_fl_flSelected
                ||ks == AG_optional_nonSelected_el
                ||ks == AG_optional_nonSelected_fl
                ||ks == AG_optional_nonSelected_el_fl)
            {
                return false;
            }
            else
            {
                throw new System.ApplicationException(Sprachtools.Translate("Nur AG_? - Stati für diese Methode verwenden!"));
            }
        }

        /// <summary>
        /// Same lists as MustShowBaugruppenPositionen: true only for the four BG_ states ending in
        /// _elSelected, false for the other BG_ states, and an exception outside the BG_ group.
        /// </summary>
        public static bool IsBgPosEigenOrLager(KalkulationStati ks)
        {
            if (ks == BG_nonOptional_el_elSelected
                ||ks == BG_nonOptional_el_ek_elSelected
                ||ks == BG_optional_selected_el_elSelected
                ||ks == BG_optional_selected_el_ek_elSelected)
            {
                return true;
            }
            else if (ks == BG_nonOptional_ek_ekSelected
                ||ks == BG_nonOptional_el_ek
                ||ks == BG_nonOptional_el_ek_ekSelected
                || ks == BG_optional_selected_ek_ekSelected
                ||ks == BG_optional_selected_el_ek
                ||ks == BG_optional_selected_el_ek_ekSelected
                ||ks == BG_optional_nonSelected_el
                ||ks == BG_optional_nonSelected_ek
                ||ks == BG_optional_nonSelected_el_ek)
            {
                return false;
            }
            else
            {
                throw new System.ApplicationException(Sprachtools.Translate("Nur BG_? - Stati für diese Methode verwenden!"));
            }
        }

        /// <summary>
        /// Among the AG_ states, only AG_nonOptional_el_fl and AG_optional_selected_el_fl (IDs 2
        /// and 10) give false. Both name el and fl without a Selected suffix and are not
        /// nonSelected. AG_optional_nonSelected_el_fl still counts as consistent. Non-AG_ values
        /// throw.
        /// </summary>
        public static bool HasTechPosKonsistentStatus(KalkulationStati ks)
        {
            if (ks == AG_nonOptional_el_elSelected
                || ks == AG_nonOptional_fl_flSelected
                ||ks == AG_nonOptional_el_fl_elSelected
                ||ks == AG_nonOptional_el_fl_flSelected
                ||ks == AG_optional_selected_el_elSelected
                ||ks == AG_optional_selected_fl_flSelected
                ||ks == AG_optional_nonSelected_el
                ||ks == AG_optional_nonSelected_fl
                ||ks == AG_optional_nonSelected_el_fl
                ||ks == AG_optional_selected_el_fl_elSelected
                ||ks == AG_optional_selected_el_fl_flSelected)
            {
                return true;
            }
            else if (ks == AG_nonOptional_el_fl
                ||ks == AG_optional_selected_el_fl)
            {
                return false;
            }
            else
            {
                throw new System.ApplicationException(Sprachtools.Translate("Nur AG_? - Stati für diese Methode verwenden!"));
            }
        }

        /// <summary>
        /// True for each of the three MAT_ states and a throw for everything else, so a caller gets
        /// either true or an exception, never false.
        /// </summary>
        public static bool HasMatPosKonsitentStatus(KalkulationStati ks)
        {
            if (ks == MAT_nonOptional
                ||ks == MAT_optional_nonSelected
                ||ks == MAT_optional_selected)
            {
                return true;
            }
            else
            {
                throw new System.ApplicationException(Sprachtools.Translate("Nur MAT_? - Stati für diese Methode verwenden!"));
            }
        }

        /// <summary>
        /// True for FL_selected and a throw for any other state; like the MAT_ check, it has no
        /// false outcome.
        /// </summary>
        public static bool HasFremdleistungKonsitentStatus(KalkulationStati ks)
        {
            if (ks == FL_selected)
            {
                return true;
            }
            else
            {
                throw new System.ApplicationException(Sprachtools.Translate("Nur FL_? - Stati für diese Methode verwenden!"));
            }
        }

        /// <summary>
        /// BG_ counterpart of HasTechPosKonsistentStatus: false only for BG_nonOptional_el_ek and
        /// BG_optional_selected_el_ek (IDs 19 and 27), true for the other eleven BG_ states, and an
        /// exception otherwise.
        /// </summary>
        public static bool HasBaugruppeKonsitentStatus(KalkulationStati ks)
        {
            if (ks == BG_nonOptional_el_elSelected
                || ks == BG_nonOptional_ek_ekSelected
                || ks == BG_nonOptional_el_ek_elSelected
                || ks == BG_nonOptional_el_ek_ekSelected
                || ks == BG_optional_selected_el_elSelected
                || ks == BG_optional_selected_ek_ekSelected
                || ks == BG_optional_nonSelected_el
                || ks == BG_optional_nonSelected_ek
                || ks == BG_optional_nonSelected_el_ek
                || ks == BG_optional_selected_el_ek_elSelected
                || ks == BG_optional_selected_el_ek_ekSelected)
            {
                return true;
            }
            else if (ks == BG_nonOptional_el_ek
                || ks == BG_optional_selected_el_ek)
            {
                return false;
            }
            else
            {
                throw new System.ApplicationException(Sprachtools.Translate("Nur BG_? - Stati für diese Methode verwenden!"));
            }
        }

        /// <summary>
        /// MAT_nonOptional and MAT_optional_selected count as selected and MAT_optional_nonSelected
        /// does not; any non-MAT_ value throws.
        /// </summary>
        public static bool IsMatPosSelected(KalkulationStati ks)
        {
            if (ks == MAT_nonOptional
                || ks == MAT_optional_selected)
            {
                return true;
            }
            else if (ks == MAT_optional_nonSelected)
            {
                return false;
            }
            else
            {
                throw new System.ApplicationException(Sprachtools.Translate("Nur MAT_? - Stati für diese Methode verwenden!"));
            }
        }

        /// <summary>
        /// Each AG_ state that is nonOptional or optional_selected gives true. That is ten states,
        /// including the unsuffixed el_fl ones, IDs 2 and 10. The three optional_nonSelected AG_
        /// states give false, and other values throw.
        /// </summary>
        public static bool IsTechPosSelected(KalkulationStati ks)
        {
            if (ks == AG_nonOptional_el_elSelected
                ||ks == AG_nonOptional_fl_flSelected
                ||ks == AG_nonOptional_el_fl_elSelected
                ||ks == AG_nonOptional_el_fl_flSelected
                ||ks == AG_optional_selected_el_elSelected
                ||ks == AG_optional_selected_fl_flSelected
                ||ks == AG_optional_selected_el_fl_elSelected
                ||ks == AG_optional_selected_el_fl_flSelected
                ||ks == AG_nonOptional_el_fl
                ||ks == AG_optional_selected_el_fl)
            {
                return true;
            }
            else if (ks == AG_optional_nonSelected_el
                ||ks == AG_optional_nonSelected_fl
                ||ks == AG_optional_nonSelected_el_fl)
            {
                return false;
            }
            else
            {
                throw new System.ApplicationException(Sprachtools.Translate("Nur AG_? - Stati für diese Methode verwenden!"));
            }
        }

        /// <summary>
        /// BG_ version of IsTechPosSelected: the ten nonOptional or optional_selected BG_ states
        /// give true, the three optional_nonSelected ones (22, 23, 24) give false, and other values
        /// throw.
        /// </summary>
        public static bool IsBgPosSelected(KalkulationStati ks)
        {
            if (ks == BG_nonOptional_el_elSelected
                ||ks == BG_nonOptional_ek_ekSelected
                ||ks == BG_nonOptional_el_ek_elSelected
                ||ks == BG_nonOptional_el_ek_ekSelected
                ||ks == BG_optional_selected_el_elSelected
                ||ks == BG_optional_selected_ek_ekSelected
                ||ks == BG_optional_selected_el_ek_elSelected
                ||ks == BG_optional_selected_el_ek_ekSelected
                ||ks == BG_nonOptional_el_ek
                ||ks == BG_optional_selected_el_ek)
            {
                return true;
            }
            else if (ks == BG_optional_nonSelected_el
                || ks == BG_optional_nonSelected_ek
                ||ks == BG_optional_nonSelected_el_ek)
            {
                return false;
            }
            else
            {
                throw new System.ApplicationException(Sprachtools.Translate("Nur BG_? - Stati für diese Methode verwenden!"));
            }
        }


        /// <summary>
        /// Lists all 30 states, so it throws only when ks equals none of the static fields. True
        /// for eleven IDs: 2, 5, 6, 9, 10, 14, 19, 22, 23, 24 and 27. These are the states for
        /// which Einbeziehen or HasTechPosKonsistentStatus or HasBaugruppeKonsitentStatus returns
        /// false. The other nineteen, FL_selected included, give false.
        /// </summary>
        public static bool HasItemMorePossibilities(KalkulationStati ks)
        {
            if (ks == AG_nonOptional_el_fl
                ||ks == AG_optional_nonSelected_el
                ||ks == AG_optional_nonSelected_fl
                ||ks == AG_optional_nonSelected_el_fl
                ||ks == AG_optional_selected_el_fl
                ||ks == MAT_optional_nonSelected
                ||ks == BG_nonOptional_el_ek
                ||ks == BG_optional_nonSelected_el
                ||ks == BG_optional_nonSelected_ek
                ||ks == BG_optional_nonSelected_el_ek
                ||ks == BG_optional_selected_el_ek)
            {
                return true;
            }
            else if (ks == AG_nonOptional_el_elSelected
                ||ks == AG_nonOptional_fl_flSelected
                ||ks == AG_nonOptional_el_fl_elSelected
                ||ks == AG_nonOptional_el_fl_flSelected
                ||ks == AG_optional_selected_el_elSelected
                ||ks == AG_optional_selected_fl_flSelected
                ||ks == AG_optional_selected_el_fl_elSelected
                ||ks == AG_optional_selected_el_fl_flSelected
                ||ks == MAT_nonOptional
                ||ks == MAT_optional_selected
                ||ks == FL_selected
                ||ks == BG_nonOptional_el_elSelected
                ||ks == BG_nonOptional_ek_ekSelected
                ||ks == BG_nonOptional_el_ek_elSelected
                ||ks == BG_nonOptional_el_ek_ekSelected
                ||ks == BG_optional_selected_el_elSelected
                ||ks == BG_optional_selected_ek_ekSelected
                ||ks == BG_optional_selected_el_ek_elSelected
                ||ks == BG_optional_selected_el_ek_ekSelected)
            {
                return false;
            }

            // Reached only when ks matched neither list; unlike the group checks above, this
            // message is not tied to one group.
            throw new System.ApplicationException(Sprachtools.Translate("Unbekannter KalkulationStati!"));

        }

    }

	
}
