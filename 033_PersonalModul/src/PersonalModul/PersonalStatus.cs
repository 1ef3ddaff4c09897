/*
 * Fixed set of personnel presence states, each an instance with a numeric ID and display label,
 * offering typed lookup by ID and a list of all values through EnumWrapper.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary;

namespace PersonalModul
{
	public class PersonalStatus : EnumWrapper
	{
		public static PersonalStatus AußerHaus = new PersonalStatus(1,"Außer Haus");
		public static PersonalStatus Urlaub = new PersonalStatus(2,"Urlaub");
		public static PersonalStatus Krank = new PersonalStatus(3,"Krank");
		public static PersonalStatus Fehlzeit = new PersonalStatus(4,"Fehlzeit");
		public static PersonalStatus Abwesend = new PersonalStatus(5,"Abwesend");
		public static PersonalStatus Anwesend = new PersonalStatus(6,"Anwesend");
		/// <summary>
		/// ID 0 with an empty label stands for a state that has not been recorded.
		/// </summary>
		public static PersonalStatus NichtErfaßt = new PersonalStatus(0,"");

		private PersonalStatus(int id, string bez) : base(id,bez) { }

		public static new PersonalStatus GetByID(int val)
		{
			return (PersonalStatus)EnumWrapper.GetByID(typeof(PersonalStatus), val);
		}

		public static new PersonalStatus[] GetValues()
		{
			return (PersonalStatus[])EnumWrapper.GetValues(typeof(PersonalStatus));
		}
	}
}
