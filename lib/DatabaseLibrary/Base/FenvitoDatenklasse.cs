using WindowsControlLibrary.Base;

namespace DatabaseLibrary.Base
{
	/// <summary>
	/// Die Datenklasse der Fenvito-Teile: dieselbe wie ZephirDatenklasse (liest und schreibt den
	/// Datensatz ihrer Tabelle).
	/// </summary>
	public abstract class FenvitoDatenklasse : ZephirDatenklasse
	{
		protected FenvitoDatenklasse()
			: base()
		{
		}

		protected FenvitoDatenklasse(int id)
			: base(id)
		{
		}

		protected FenvitoDatenklasse(IDatensatz parent)
			: base(parent)
		{
		}

		protected FenvitoDatenklasse(IDatensatz parent, int id)
			: base(parent, id)
		{
		}

		protected FenvitoDatenklasse(IDatensatz parent, IDataReaderEx rd, int id)
			: base(parent, rd, id)
		{
		}
	}

	/// <summary>
	/// Die sperrbare Datenklasse der Fenvito-Teile: dieselbe wie ZephirLockableDatenklasse.
	/// </summary>
	public abstract class FenvitoLockableDatenklasse : ZephirLockableDatenklasse
	{
		protected FenvitoLockableDatenklasse()
			: base()
		{
		}

		protected FenvitoLockableDatenklasse(int id)
			: base(id)
		{
		}

		protected FenvitoLockableDatenklasse(IDatensatz parent)
			: base(parent)
		{
		}

		protected FenvitoLockableDatenklasse(IDatensatz parent, int id)
			: base(parent, id)
		{
		}

		protected FenvitoLockableDatenklasse(IDatensatz parent, IDataReaderEx rd, int id)
			: base(parent, rd, id)
		{
		}
	}
}
