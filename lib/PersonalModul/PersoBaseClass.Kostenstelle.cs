using WindowsControlLibrary.Benutzerverwaltung;

namespace PersonalModul
{
	/// <summary>Kostenstelle und Kostenträger des Mitarbeiters.</summary>
	public abstract partial class PersoBaseClass
	{
		public FiBuModul.Kostenstelle.Kostenstelle aktKostenstelle;
		public FiBuModul.Kostenstelle.Kostenstelle aktKostenträger;

		/// <summary>
		/// Wird zu KostenstelleID geladen (0 = keine). Setzen ändert KostenstelleID nicht.
		/// </summary>
		public FiBuModul.Kostenstelle.Kostenstelle AktKostenstelle
		{
			get
			{
				if (aktKostenstelle != null)
					return aktKostenstelle;
				if (KostenstelleID != 0)
					return aktKostenstelle = new FiBuModul.Kostenstelle.Kostenstelle(User.Current, KostenstelleID);
				return null;
			}
			set { aktKostenstelle = value; }
		}

		/// <summary>
		/// Wird zu KostenträgerID geladen (0 = keiner). Setzen ändert KostenträgerID nicht.
		/// </summary>
		public FiBuModul.Kostenstelle.Kostenstelle AktKostenträger
		{
			get
			{
				if (aktKostenträger != null)
					return aktKostenträger;
				if (KostenträgerID != 0)
					return aktKostenträger = new FiBuModul.Kostenstelle.Kostenstelle(User.Current, KostenträgerID);
				return null;
			}
			set { aktKostenträger = value; }
		}
	}
}
