using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Art einer Position im Fertigungsauftrag (Spalte eTyp der fertigungsauftragsposition).
	/// </summary>
	public class FAPositionsTyp : EnumWrapper
	{
		public static readonly FAPositionsTyp Arbeitsgang = new FAPositionsTyp(1, Sprachtools.Translate("Arbeitsgang"));
		public static readonly FAPositionsTyp Technologie = new FAPositionsTyp(2, Sprachtools.Translate("Technologie"));
		public static readonly FAPositionsTyp Maschine = new FAPositionsTyp(3, Sprachtools.Translate("Maschine"));
		public static readonly FAPositionsTyp Mitarbeiter = new FAPositionsTyp(4, Sprachtools.Translate("Mitarbeiter"));
		public static readonly FAPositionsTyp Werkzeuge = new FAPositionsTyp(5, Sprachtools.Translate("Werkzeuge"));
		public static readonly FAPositionsTyp Material = new FAPositionsTyp(6, Sprachtools.Translate("Material"));
		public static readonly FAPositionsTyp MaschPool = new FAPositionsTyp(7, Sprachtools.Translate("Maschinenpool"));
		public static readonly FAPositionsTyp LohnPool = new FAPositionsTyp(8, Sprachtools.Translate("Lohnpool"));
		public static readonly FAPositionsTyp Arbeitskraftgruppe = new FAPositionsTyp(9, Sprachtools.Translate("Arbeitskraftgruppe"));
		public static readonly FAPositionsTyp Fremdleistung = new FAPositionsTyp(10, Sprachtools.Translate("Fremdleistung"));
		public static readonly FAPositionsTyp Textzeile = new FAPositionsTyp(11, Sprachtools.Translate("Textzeile"));
		public static readonly FAPositionsTyp Meilenstein = new FAPositionsTyp(12, Sprachtools.Translate("Meilenstein"));

		private FAPositionsTyp(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static FAPositionsTyp[] GetValues()
		{
			return (FAPositionsTyp[])EnumWrapper.GetValues(typeof(FAPositionsTyp));
		}

		public static FAPositionsTyp GetByID(int id)
		{
			return (FAPositionsTyp)EnumWrapper.GetByID(typeof(FAPositionsTyp), id);
		}
	}
}
