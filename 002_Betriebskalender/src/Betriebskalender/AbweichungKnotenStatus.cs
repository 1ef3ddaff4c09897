/*
 * Fixed node status values on EnumWrapper, Knoten with ID 1 and Schichten with ID 2; Abweichung
 * stores them in the eStatus column and maps the stored integers back with GetByID.
 */
using WindowsControlLibrary.Base;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;

namespace Betriebskalender.Betriebskalender
{
	public class AbweichungKnotenStatus : EnumWrapper
	{


		public static AbweichungKnotenStatus Knoten = new AbweichungKnotenStatus(1, "Knoten");
		public static AbweichungKnotenStatus Schichten = new AbweichungKnotenStatus(2, "Schicht");

		AbweichungKnotenStatus(int val, string bez) : base(val, bez) { }
	
		public new static AbweichungKnotenStatus[] GetValues()
		{
			return (AbweichungKnotenStatus[])EnumWrapper.GetValues(typeof(AbweichungKnotenStatus));;
		}
		public static AbweichungKnotenStatus GetByID(int val)
		{
			return (AbweichungKnotenStatus)EnumWrapper.GetByID(typeof(AbweichungKnotenStatus), val);
		}
	}
}
