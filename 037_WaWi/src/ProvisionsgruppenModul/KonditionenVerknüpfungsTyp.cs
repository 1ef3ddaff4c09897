/*
 * Defines four ways of linking conditions, with ids 0 to 3, using the same pattern of static
 * instances, a private constructor and typed lookups through the EnumWrapper base.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary;
using System.Windows.Forms;

namespace ProvisionsgruppenModul
{
	public class KonditionenVerknüpfungsTyp : EnumWrapper
	{
		public static readonly KonditionenVerknüpfungsTyp Und = new KonditionenVerknüpfungsTyp(0, "Und" );
		public static readonly KonditionenVerknüpfungsTyp Nicht = new KonditionenVerknüpfungsTyp(1, "Nicht" );
		public static readonly KonditionenVerknüpfungsTyp Vorrang = new KonditionenVerknüpfungsTyp(2, "Vorrang" );
		public static readonly KonditionenVerknüpfungsTyp Nachrang = new KonditionenVerknüpfungsTyp(3, "Nachrang" );
		#region Overhead
		private KonditionenVerknüpfungsTyp(int id, string bez) : base (id, bez)
		{
		}
		/// <summary>
		/// The new modifier hides the base's static GetByID, so callers get a typed result instead
		/// of casting the base's result themselves.
		/// </summary>
		public static new KonditionenVerknüpfungsTyp GetByID(int val)
		{
			return (KonditionenVerknüpfungsTyp)EnumWrapper.GetByID(typeof(KonditionenVerknüpfungsTyp), val);
		}

		public static new KonditionenVerknüpfungsTyp[] GetValues()
		{
			return (KonditionenVerknüpfungsTyp[])EnumWrapper.GetValues(typeof(KonditionenVerknüpfungsTyp));
		}
		#endregion		
	}



}
