using WindowsControlLibrary.BaseControls.ListViewControl;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The list view of the older (Fenvito) masks: the same list as ZephirListView, with the column types
	/// under their older names.
	/// </summary>
	public class FenvitoListView : ZephirListView
	{
		private FenvitoColumnTypes[] fenvitoColumnTypes = new FenvitoColumnTypes[0];

		public FenvitoListView()
		{
		}

		public void SetColumnTypes(params FenvitoColumnTypes[] Types)
		{
			this.fenvitoColumnTypes = Types ?? new FenvitoColumnTypes[0];
			base.SetColumnTypes(Spaltentypen(this.fenvitoColumnTypes));
		}

		/// <summary>
		/// The column types of the newer lists for the older ones.
		/// </summary>
		internal static ZephirColumnTypes[] Spaltentypen(FenvitoColumnTypes[] Types)
		{
			if (Types == null)
				return new ZephirColumnTypes[0];
			ZephirColumnTypes[] z = new ZephirColumnTypes[Types.Length];
			for (int i = 0; i < z.Length; i++)
			{
				switch (SpaltenartZuordnung.Art(Types[i]))
				{
					case Spaltenart.Zahl: z[i] = ZephirColumnTypes.Number; break;
					case Spaltenart.Datum: z[i] = ZephirColumnTypes.Date; break;
					case Spaltenart.DatumZeit: z[i] = ZephirColumnTypes.DateTime; break;
					case Spaltenart.Zeit: z[i] = ZephirColumnTypes.Time; break;
					case Spaltenart.AlphaNumerisch: z[i] = ZephirColumnTypes.AlphaNumeric; break;
					case Spaltenart.Keine: z[i] = ZephirColumnTypes.NoSorting; break;
					default: z[i] = ZephirColumnTypes.String; break;
				}
			}
			return z;
		}
	}
}
