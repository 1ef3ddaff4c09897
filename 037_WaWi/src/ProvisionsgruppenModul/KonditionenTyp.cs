/*
 * Defines a closed set of nine condition kinds with ids 0 to 8 and display texts, held by the
 * EnumWrapper base. Callers look them up by id through GetByID or list them through GetValues.
 * Both pass this type to the base and cast the result.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary;
using System.Windows.Forms;

namespace ProvisionsgruppenModul
{
	public class KonditionenTyp : EnumWrapper
	{
		public static readonly KonditionenTyp Kunde = new KonditionenTyp(0, "Kunde" );
		/// <summary>
		/// The display text differs from the field name, as with Warengruppe, so text comparisons
		/// must use the label rather than the field name.
		/// </summary>
		public static readonly KonditionenTyp Kundengruppe = new KonditionenTyp(1, "Kundenkategorie" );
		public static readonly KonditionenTyp Artikel = new KonditionenTyp(2, "Artikel" );
		public static readonly KonditionenTyp Warengruppe = new KonditionenTyp(3, "Artikelkategorie" );
		public static readonly KonditionenTyp Verkaufsgebiet = new KonditionenTyp(4, "Verkaufsgebiet" );
		public static readonly KonditionenTyp Stückliste = new KonditionenTyp(5, "Stückliste" );
		public static readonly KonditionenTyp Kostenstelle = new KonditionenTyp(6, "Kostenstelle" );
		public static readonly KonditionenTyp Projekt = new KonditionenTyp(7, "Projekt" );
		public static readonly KonditionenTyp Betreuer = new KonditionenTyp(8, "Betreuer" );
		#region Overhead
		/// <summary>
		/// Private, so the static fields are the only instances.
		/// </summary>
		private KonditionenTyp(int id, string bez) : base (id, bez)
		{
		}
		public static new KonditionenTyp GetByID(int val)
		{
			return (KonditionenTyp)EnumWrapper.GetByID(typeof(KonditionenTyp), val);
		}

		public static new KonditionenTyp[] GetValues()
		{
			return (KonditionenTyp[])EnumWrapper.GetValues(typeof(KonditionenTyp));
		}
		#endregion		
	}



}
