using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Status eines Fertigungsauftrags (Spalte eStatus); die Reihenfolge ist die des Ablaufs, abgeschlossene Aufträge haben eStatus 6.
	/// </summary>
	public class FertigungsauftragStatus : EnumWrapper
	{
		public static readonly FertigungsauftragStatus Erstellt = new FertigungsauftragStatus(1, Sprachtools.Translate("Erstellt"));
		public static readonly FertigungsauftragStatus Disponiert = new FertigungsauftragStatus(2, Sprachtools.Translate("Disponiert"));
		public static readonly FertigungsauftragStatus Eingesteuert = new FertigungsauftragStatus(3, Sprachtools.Translate("Eingesteuert"));
		public static readonly FertigungsauftragStatus Terminiert = new FertigungsauftragStatus(4, Sprachtools.Translate("Terminiert"));
		public static readonly FertigungsauftragStatus Ausgesteuert = new FertigungsauftragStatus(5, Sprachtools.Translate("Ausgesteuert"));
		public static readonly FertigungsauftragStatus Abgeschlossen = new FertigungsauftragStatus(6, Sprachtools.Translate("Abgeschlossen"));

		private FertigungsauftragStatus(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static FertigungsauftragStatus[] GetValues()
		{
			return (FertigungsauftragStatus[])EnumWrapper.GetValues(typeof(FertigungsauftragStatus));
		}

		public static FertigungsauftragStatus GetByID(int id)
		{
			return (FertigungsauftragStatus)EnumWrapper.GetByID(typeof(FertigungsauftragStatus), id);
		}
	}
}
