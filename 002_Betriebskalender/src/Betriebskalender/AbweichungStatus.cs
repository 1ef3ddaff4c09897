/*
 * Fixed deviation status values on EnumWrapper, stored by ID in the ABemerkung column of
 * Abweichung. WenigArbeit, ID 3, makes BetrifftTag return false and is left out of
 * GetAbweichungenSortiert; Frei and MehrArbeit get no special handling there.
 */
using WindowsControlLibrary.Base;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;

namespace Betriebskalender.Betriebskalender
{
	public class AbweichungStatus : EnumWrapper
	{
		public static readonly AbweichungStatus Frei = new AbweichungStatus(1, "Frei");
		public static readonly AbweichungStatus MehrArbeit = new AbweichungStatus(2, "mehr Arbeit");
		public static readonly AbweichungStatus WenigArbeit = new AbweichungStatus(3, "weniger Arbeit");

		AbweichungStatus(int val, string bez) : base(val, bez) { }
	
		public new static AbweichungStatus[] GetValues()
		{
			return (AbweichungStatus[])EnumWrapper.GetValues(typeof(AbweichungStatus));;
		}
		public static AbweichungStatus GetByID(int val)
		{
			return (AbweichungStatus)EnumWrapper.GetByID(typeof(AbweichungStatus), val);
		}
	}
}
