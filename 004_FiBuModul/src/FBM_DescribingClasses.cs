/*
 * Tracks account turnover, plan and balance amounts as a loaded base value plus a pending
 * difference, so that a save adds only the change to the stored column. Load fills the bases from
 * a data reader and clears all differences. Property setters turn an absolute value into a
 * difference against the base. PreSave appends one "column=column+difference," assignment for each
 * nonzero difference to the caller's StringBuilder, and PostSave then folds the differences into
 * the bases and clears them. The expected order per record is Load, any number of sets, PreSave,
 * the caller's write, then PostSave, and KontoBase2 extends each step with its own fields by
 * calling the base step first.
 */
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary;

namespace FiBuModul
{
    /// <summary>
    /// Abstract holder of the period and year turnover amounts; each amount exists as a Base field
    /// (value as last loaded or saved) and a Diff field (unsaved change), and every public value is
    /// Base plus Diff.
    /// </summary>
    public abstract class KontoBase1
    {
		/// <summary>
		/// A Diff stays zero until a setter changes the value and is zeroed again by ResetDiff, so
		/// a nonzero Diff always means an unsaved change.
		/// </summary>
		protected decimal umsatzSollAktPeriodeBase;
		protected decimal umsatzSollAktPeriodeDiff;
        protected decimal umsatzHabenAktPeriodeBase;
		protected decimal umsatzHabenAktPeriodeDiff;
		protected decimal umsatzSollFolgePeriodeBase;
		protected decimal umsatzSollFolgePeriodeDiff;
        protected decimal umsatzHabenFolgePeriodeBase;
		protected decimal umsatzHabenFolgePeriodeDiff;
		protected decimal umsatzSollVorPeriodeBase;
		protected decimal umsatzSollVorPeriodeDiff;
        protected decimal umsatzHabenVorPeriodeBase;
		protected decimal umsatzHabenVorPeriodeDiff;

		protected decimal umsatzSollJahrBase;
		protected decimal umsatzSollJahrDiff;
        protected decimal umsatzHabenJahrBase;
		protected decimal umsatzHabenJahrDiff;
		protected decimal umsatzSollVorJahrBase;
		protected decimal umsatzSollVorJahrDiff;
        protected decimal umsatzHabenVorJahrBase;
		protected decimal umsatzHabenVorJahrDiff;
		protected decimal umsatzSollLMVorJahrBase;
		protected decimal umsatzSollLMVorJahrDiff;
        protected decimal umsatzHabenLMVorJahrBase;
		protected decimal umsatzHabenLMVorJahrDiff;
        /// <summary>
        /// Declared here and folded by PostSave here, but read from the reader and written by
        /// PreSave only in KontoBase2.
        /// </summary>
        protected decimal saldo2VorJahrBase;
        protected decimal saldo2VorJahrDiff;

		/// <summary>
		/// Reads the twelve turnover bases by column name, then clears the differences so the
		/// object starts with no pending change.
		/// </summary>
		protected virtual void Load(IDataReaderEx reader)
		{
			umsatzSollVorPeriodeBase = reader.GetDecimal("fpUmsatzSollVorPeriode");
			umsatzHabenVorPeriodeBase = reader.GetDecimal("fpUmsatzHabenVorPeriode");
			umsatzSollAktPeriodeBase = reader.GetDecimal("fpUmsatzSollAktPeriode");
			umsatzHabenAktPeriodeBase = reader.GetDecimal("fpUmsatzHabenAktPeriode");
			umsatzSollFolgePeriodeBase = reader.GetDecimal("fpUmsatzSollFolgePeriode");
			umsatzHabenFolgePeriodeBase = reader.GetDecimal("fpUmsatzHabenFolgePeriode");

			umsatzSollJahrBase = reader.GetDecimal("fpUmsatzSollJahr");
			umsatzHabenJahrBase = reader.GetDecimal("fpUmsatzHabenJahr");
			umsatzSollVorJahrBase = reader.GetDecimal("fpUmsatzSollVorJahr");
			umsatzHabenVorJahrBase = reader.GetDecimal("fpUmsatzHabenVorJahr");
			umsatzSollLMVorJahrBase = reader.GetDecimal("fpUmsatzSollLMVorJahr");
			umsatzHabenLMVorJahrBase = reader.GetDecimal("fpUmsatzHabenLMVorJahr");

			// Binds to this class's private ResetDiff even when reached through KontoBase2.Load,
			// so only the fields declared here are cleared at this point.
			ResetDiff();
		}

		/// <summary>
		/// Appends to the builder rather than replacing it, so the derived override and the caller
		/// can keep adding. A zero difference writes nothing, so a value set back to its loaded
		/// amount leaves the statement unchanged. Example: UmsatzSollJahr loaded as 100 and set to
		/// 150 gives a difference of 50 and the fragment fpUmsatzSollJahr=fpUmsatzSollJahr+
		/// followed by 50 as rendered by ValueToDBValue.
		/// </summary>
		protected virtual void PreSave(ref StringBuilder sb)
		{
			// Each assignment adds the difference to the column's current stored value instead of
			// overwriting it, and ends with a comma so fragments can follow one another.
			string Format = "\r\n {0}={0}+{1},"; //vor-Blank wichtig!
			//Umsätze
			if (umsatzHabenVorPeriodeDiff != 0) sb.AppendFormat(Format, "fpUmsatzHabenVorPeriode", umsatzHabenVorPeriodeDiff.ValueToDBValue());
			if (umsatzSollVorPeriodeDiff != 0) sb.AppendFormat(Format, "fpUmsatzSollVorPeriode", umsatzSollVorPeriodeDiff.ValueToDBValue());
			if (umsatzHabenAktPeriodeDiff != 0) sb.AppendFormat(Format, "fpUmsatzHabenAktPeriode", umsatzHabenAktPeriodeDiff.ValueToDBValue());
			if (umsatzSollAktPeriodeDiff != 0) sb.AppendFormat(Format, "fpUmsatzSollAktPeriode", umsatzSollAktPeriodeDiff.ValueToDBValue());
			if (umsatzHabenFolgePeriodeDiff != 0) sb.AppendFormat(Format, "fpUmsatzHabenFolgePeriode", umsatzHabenFolgePeriodeDiff.ValueToDBValue());
			if (umsatzSollFolgePeriodeDiff != 0) sb.AppendFormat(Format, "fpUmsatzSollFolgePeriode", umsatzSollFolgePeriodeDiff.ValueToDBValue());

			if (umsatzHabenJahrDiff != 0) sb.AppendFormat(Format, "fpUmsatzHabenJahr", umsatzHabenJahrDiff.ValueToDBValue());
			if (umsatzSollJahrDiff != 0) sb.AppendFormat(Format, "fpUmsatzSollJahr", umsatzSollJahrDiff.ValueToDBValue());
			if (umsatzHabenVorJahrDiff != 0) sb.AppendFormat(Format, "fpUmsatzHabenVorJahr", umsatzHabenVorJahrDiff.ValueToDBValue());
			if (umsatzSollVorJahrDiff != 0) sb.AppendFormat(Format, "fpUmsatzSollVorJahr", umsatzSollVorJahrDiff.ValueToDBValue());
			if (umsatzHabenLMVorJahrDiff != 0) sb.AppendFormat(Format, "fpUmsatzHabenLMVorJahr", umsatzHabenLMVorJahrDiff.ValueToDBValue());
			if (umsatzSollLMVorJahrDiff != 0) sb.AppendFormat(Format, "fpUmsatzSollLMVorJahr", umsatzSollLMVorJahrDiff.ValueToDBValue());
		}

		/// <summary>
		/// Brings the bases in line with what the write should have stored, then clears the
		/// differences, so a following PreSave emits nothing until a value changes again; it
		/// assumes the fragments from PreSave were applied.
		/// </summary>
		protected virtual void PostSave()
		{
			umsatzSollAktPeriodeBase += umsatzSollAktPeriodeDiff;
			umsatzHabenAktPeriodeBase += umsatzHabenAktPeriodeDiff;
			umsatzSollFolgePeriodeBase += umsatzSollFolgePeriodeDiff;
			umsatzHabenFolgePeriodeBase += umsatzHabenFolgePeriodeDiff;
			umsatzSollVorPeriodeBase += umsatzSollVorPeriodeDiff;
			umsatzHabenVorPeriodeBase += umsatzHabenVorPeriodeDiff;

			umsatzSollJahrBase += umsatzSollJahrDiff;
			umsatzHabenJahrBase += umsatzHabenJahrDiff;
			umsatzSollVorJahrBase += umsatzSollVorJahrDiff;
			umsatzHabenVorJahrBase += umsatzHabenVorJahrDiff;
			umsatzSollLMVorJahrBase += umsatzSollLMVorJahrDiff;
			umsatzHabenLMVorJahrBase += umsatzHabenLMVorJahrDiff;
            saldo2VorJahrBase += saldo2VorJahrDiff;

            ResetDiff();
		}

		/// <summary>
		/// Private, so each class in the hierarchy clears only its own differences with its own
		/// ResetDiff.
		/// </summary>
		private void ResetDiff()
		{
			umsatzSollAktPeriodeDiff = 0;
			umsatzHabenAktPeriodeDiff = 0;
			umsatzSollFolgePeriodeDiff = 0;
			umsatzHabenFolgePeriodeDiff = 0;
			umsatzSollVorPeriodeDiff = 0;
			umsatzHabenVorPeriodeDiff = 0;
			umsatzSollJahrDiff = 0;
			umsatzHabenJahrDiff = 0;
			umsatzSollVorJahrDiff = 0;
			umsatzHabenVorJahrDiff = 0;
			umsatzSollLMVorJahrDiff = 0;
			umsatzHabenLMVorJahrDiff = 0;
            saldo2VorJahrDiff = 0;
		}

		/// <summary>
		/// The getter reports base plus pending difference, and the protected setter stores only
		/// the difference from the base; every property below follows the same pattern. Example:
		/// base 200, set to 180 gives a difference of -20, and the getter returns 180 again.
		/// </summary>
		public decimal Saldo2VorJahr
		{
			get { return saldo2VorJahrBase + saldo2VorJahrDiff; }
			protected set { saldo2VorJahrDiff = value - saldo2VorJahrBase; }
		}

		public decimal UmsatzHabenVorJahr
		{
			get { return umsatzHabenVorJahrBase + umsatzHabenVorJahrDiff; }
			protected set { umsatzHabenVorJahrDiff = value - umsatzHabenVorJahrBase; }
		}

		public decimal UmsatzSollVorJahr
		{
			get { return umsatzSollVorJahrBase + umsatzSollVorJahrDiff; }
			protected set { umsatzSollVorJahrDiff = value - umsatzSollVorJahrBase; }
		}

		public decimal UmsatzSollLMVorJahr
		{
			get { return umsatzSollLMVorJahrBase + umsatzSollLMVorJahrDiff; }
			protected set { umsatzSollLMVorJahrDiff = value - umsatzSollLMVorJahrBase; }
		}

		public decimal UmsatzHabenLMVorJahr
		{
			get { return umsatzHabenLMVorJahrBase + umsatzHabenLMVorJahrDiff; }
			protected set { umsatzHabenLMVorJahrDiff = value - umsatzHabenLMVorJahrBase; }
		}

		public decimal UmsatzHabenJahr
		{
			get { return umsatzHabenJahrBase + umsatzHabenJahrDiff; }
			protected set { umsatzHabenJahrDiff = value - umsatzHabenJahrBase; }
		}

        public decimal UmsatzSollJahr
        {
            get { return umsatzSollJahrBase + umsatzSollJahrDiff; }
            protected set { umsatzSollJahrDiff = value - umsatzSollJahrBase; }
        }

        public decimal UmsatzSollAktPeriode
		{
			get { return umsatzSollAktPeriodeBase + umsatzSollAktPeriodeDiff; }
			protected set { umsatzSollAktPeriodeDiff = value - umsatzSollAktPeriodeBase; }
		}

		public decimal UmsatzHabenAktPeriode
		{
			get { return umsatzHabenAktPeriodeBase + umsatzHabenAktPeriodeDiff; }
			protected set { umsatzHabenAktPeriodeDiff = value - umsatzHabenAktPeriodeBase; }
		}

		public decimal UmsatzSollFolgePeriode
		{
			get { return umsatzSollFolgePeriodeBase + umsatzSollFolgePeriodeDiff; }
			protected set { umsatzSollFolgePeriodeDiff = value - umsatzSollFolgePeriodeBase; }
		}

		public decimal UmsatzHabenFolgePeriode
		{
			get { return umsatzHabenFolgePeriodeBase + umsatzHabenFolgePeriodeDiff; }
			protected set { umsatzHabenFolgePeriodeDiff = value - umsatzHabenFolgePeriodeBase; }
		}

		public decimal UmsatzSollVorPeriode
		{
			get { return umsatzSollVorPeriodeBase + umsatzSollVorPeriodeDiff; }
			protected set { umsatzSollVorPeriodeDiff = value - umsatzSollVorPeriodeBase; }
		}

		public decimal UmsatzHabenVorPeriode
		{
			get { return umsatzHabenVorPeriodeBase + umsatzHabenVorPeriodeDiff; }
			protected set { umsatzHabenVorPeriodeDiff = value - umsatzHabenVorPeriodeBase; }
		}
    }

    /// <summary>
    /// Adds total turnover, opening value and plan amounts with the same Base and Diff scheme and
    /// makes their setters public, while the inherited turnover setters stay protected.
    /// </summary>
    public abstract class KontoBase2 : KontoBase1
	{
		protected decimal umsatzSollGesamtBase;
		protected decimal umsatzSollGesamtDiff;
		protected decimal umsatzHabenGesamtBase;
		protected decimal umsatzHabenGesamtDiff;
        protected decimal eröffnungswertBase;
        protected decimal eröffnungswertDiff;

		protected decimal planGesamtBase;
		protected decimal planGesamtDiff;
        protected decimal planVorjahrBase;
        protected decimal planVorjahrDiff;
        protected decimal planAktJahrBase;
		protected decimal planAktJahrDiff;


        /// <summary>
        /// Calls the base Load first so all inherited bases are read, then reads this class's
        /// columns, including saldo2VorJahrBase from fpSaldo2Vorjahr, which the base Load does not
        /// read.
        /// </summary>
        protected override void Load(IDataReaderEx reader)
        {
            base.Load(reader);
            planGesamtBase = reader.GetDecimal("fpPlanGesamt");
            planVorjahrBase = reader.GetDecimal("fpPlanVorjahr");
            planAktJahrBase = reader.GetDecimal("fpPlanAktjahr");
            saldo2VorJahrBase = reader.GetDecimal("fpSaldo2Vorjahr");
            eröffnungswertBase = reader.GetDecimal("fpEroeffnungsWert");

            umsatzSollGesamtBase = reader.GetDecimal("fpUmsatzSollGesamt");
			umsatzHabenGesamtBase = reader.GetDecimal("fpUmsatzHabenGesamt");

			// Clears this class's own differences; the inherited ones, including
			// saldo2VorJahrDiff, were already cleared inside base.Load.
			ResetDiff();
        }

        /// <summary>
        /// The inherited turnover fragments come first, then plan, Saldo2VorJahr, opening value and
        /// total turnover, all in the same relative form.
        /// </summary>
        protected override void PreSave(ref StringBuilder sb)
        {
            base.PreSave(ref sb);

            string Format = "\r\n {0}={0}+{1},"; //vor-Blank wichtig!

            //Plan
            if (planGesamtDiff != 0) sb.AppendFormat(Format, "fpPlanGesamt", planGesamtDiff.ValueToDBValue());
            if (planVorjahrDiff != 0) sb.AppendFormat(Format, "fpPlanVorjahr", planVorjahrDiff.ValueToDBValue());
            if (planAktJahrDiff != 0) sb.AppendFormat(Format, "fpPlanAktJahr", planAktJahrDiff.ValueToDBValue());
            if (saldo2VorJahrDiff != 0) sb.AppendFormat(Format, "fpSaldo2Vorjahr", saldo2VorJahrDiff.ValueToDBValue());
            if (eröffnungswertDiff != 0) sb.AppendFormat(Format, "fpEroeffnungsWert", eröffnungswertDiff.ValueToDBValue());


            //Umsätze
            if (umsatzSollGesamtDiff != 0) sb.AppendFormat(Format, "fpUmsatzSollGesamt", umsatzSollGesamtDiff.ValueToDBValue());
            if (umsatzHabenGesamtDiff != 0) sb.AppendFormat(Format, "fpUmsatzHabenGesamt", umsatzHabenGesamtDiff.ValueToDBValue());
        }

        /// <summary>
        /// base.PostSave folds the inherited differences, Saldo2VorJahr's among them, before this
        /// class folds its own, so every pending change is cleared after the call.
        /// </summary>
        protected override void PostSave()
        {
            base.PostSave();

            planGesamtBase += planGesamtDiff;
            planVorjahrBase += planVorjahrDiff;
            planAktJahrBase += planAktJahrDiff;
            eröffnungswertBase += eröffnungswertDiff;

            umsatzSollGesamtBase += umsatzSollGesamtDiff;
            umsatzHabenGesamtBase += umsatzHabenGesamtDiff;

            ResetDiff();
        }

		private void ResetDiff()
		{
			planGesamtDiff = 0;
            planVorjahrDiff = 0;
            planAktJahrDiff = 0;
			umsatzSollGesamtDiff = 0;
            umsatzHabenGesamtDiff = 0;
            eröffnungswertDiff = 0;
		}

        /// <summary>
        /// Public setter: assigning the value already loaded yields a zero difference and therefore
        /// no fragment in PreSave.
        /// </summary>
        public decimal UmsatzSollGesamt
		{
			get { return umsatzSollGesamtBase+umsatzSollGesamtDiff; }
			set { umsatzSollGesamtDiff = value - umsatzSollGesamtBase; }
		}

		public decimal UmsatzHabenGesamt
		{
			get { return umsatzHabenGesamtBase + umsatzHabenGesamtDiff ; }
			set { umsatzHabenGesamtDiff = value - umsatzHabenGesamtBase; }
		}

		public decimal PlanGesamt
		{
			get { return planGesamtBase+ planGesamtDiff; }
			set { planGesamtDiff = value - planGesamtBase; }
		}

        public decimal Eröffnungswert
        {
            get { return eröffnungswertBase + eröffnungswertDiff; }
            set { eröffnungswertDiff = value - eröffnungswertBase; }
        }

        public decimal PlanVorjahr
        {
            get { return planVorjahrBase + planVorjahrDiff; }
            set { planVorjahrDiff = value - planVorjahrBase; }
        }

		public decimal PlanAktJahr
		{
			get { return planAktJahrBase + planAktJahrDiff; }
			set { planAktJahrDiff = value - planAktJahrBase; }
		}
    }
}
