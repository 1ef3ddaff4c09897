/*
 * Defines a closed set of position types: Arbeitsgang, Technologie, Material, Ressourcen and
 * Fremdleistung, with IDs 1 to 5. GetValues and GetByID pass typeof(PosTyp) to the EnumWrapper
 * base for lookup and cast the results back to PosTyp.
 */
using DatabaseLibrary;

using WindowsControlLibrary.Misc;

namespace PPS.Fertigungsaufträge
{
	public class PosTyp : WindowsControlLibrary.Base.EnumWrapper
	{
		/// <summary>
		/// Private, so the five static fields below are the only instances.
		/// </summary>
		private PosTyp(int Val, string Bez)
			: base(Val, Bez)
		{
		}

		public static PosTyp[] GetValues()
		{
			return (PosTyp[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(PosTyp));
		}

		public static PosTyp GetByID(int Val)
		{
			return (PosTyp)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(PosTyp), Val);
		}

		/// <summary>
		/// Each display name is translated once, when the type is initialized, and then keeps that
		/// language.
		/// </summary>
		public static PosTyp Arbeitsgang = new PosTyp(1, WindowsControlLibrary.Globalization.Sprachtools.Translate("Arbeitsgang"));
		public static PosTyp Technologie = new PosTyp(2, WindowsControlLibrary.Globalization.Sprachtools.Translate("Technologie"));
		public static PosTyp Material = new PosTyp(3, WindowsControlLibrary.Globalization.Sprachtools.Translate("Material"));
		public static PosTyp Ressourcen = new PosTyp(4, WindowsControlLibrary.Globalization.Sprachtools.Translate("Ressourcen"));
		public static PosTyp Fremdleistung = new PosTyp(5, WindowsControlLibrary.Globalization.Sprachtools.Translate("Fremdleistung"));
	}
}
