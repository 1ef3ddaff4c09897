using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;

namespace Fenvito.Base
{
	/// <summary>
	/// Die Datenklasse der Fenvito-Module: eine Zeile einer Tabelle lesen und schreiben, wie
	/// <see cref="ZephirDatenklasse"/> (Tabelle in CreateEntityParameter, Spalten in LoadFields/GetSaveFields).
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
	/// Eine <see cref="FenvitoDatenklasse"/>, deren Datensatz vor dem Bearbeiten gesperrt wird, wie
	/// <see cref="ZephirLockableDatenklasse"/>.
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
