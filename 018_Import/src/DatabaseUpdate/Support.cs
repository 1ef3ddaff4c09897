/*
 * Gates seven numbered stages behind the static Aktiv switches: GetDescription and DoAction both
 * map a stage number 0–6 to its own switch. An inactive or out-of-range stage yields null from
 * GetDescription and true from DoAction, so callers can loop over every number without checking it
 * first. An active stage yields its "DLL_n" label and runs its Stufe_n step, which posts a
 * translated notification. Because Aktiv is static, its settings are shared by every Support
 * instance.
 */
using Fenvito;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;

namespace DatabaseUpdate
{
	public class Support
	{
		public DB_Connection Datenbankverbindung;
		/// <summary>
		/// One switch per stage, indexed by stage number; all start false, so nothing runs and no
		/// description is returned until code elsewhere sets them.
		/// </summary>
		public static readonly bool[] Aktiv = new bool[7];
		public string GetDescription(int Stufe)
		{
			switch(Stufe)
			{
				case 0:
					if(Support.Aktiv[0])
						return "DLL_0";
					else
						return null;
				case 1:
					if(Support.Aktiv[1])
						return "DLL_1";
					else
						return null;
				case 2:
					if(Support.Aktiv[2])
						return "DLL_2";
					else
						return null;
				case 3:
					if(Support.Aktiv[3])
						return "DLL_3";
					else
						return null;
				case 4:
					if(Support.Aktiv[4])
						return "DLL_4";
					else
						return null;
				case 5:
					if(Support.Aktiv[5])
						return "DLL_5";
					else
						return null;
				case 6:
					if(Support.Aktiv[6])
						return "DLL_6";
					else
						return null;
				default:
					return null;
			}

		}

		/// <summary>
		/// Returns true in every path shown: skipped stages, numbers outside 0–6 and each Stufe_n
		/// all report success. For example, DoAction(7), and DoAction(3) with Aktiv[3] false, both
		/// return true without a notification.
		/// </summary>
		public bool DoAction(int Stufe)
		{
			switch(Stufe)
			{
				case 0:
					if(!Support.Aktiv[0]) return true;
					return Stufe_0();
				case 1:
					if(!Support.Aktiv[1]) return true;
					return Stufe_1();
				case 2:
					if(!Support.Aktiv[2]) return true;
					return Stufe_2();
				case 3:
					if(!Support.Aktiv[3]) return true;
					return Stufe_3();
				case 4:
					if(!Support.Aktiv[4]) return true;
					return Stufe_4();
				case 5:
					if(!Support.Aktiv[5]) return true;
					return Stufe_5();
				case 6:
					if(!Support.Aktiv[6]) return true;
					return Stufe_6();
				default:
					return true;
			}
		}

		private bool Stufe_0()
		{
			ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Stufe 0"));
			return true;
		}

		private bool Stufe_1()
		{
			ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Stufe 1"));
			return true;
		}

		private bool Stufe_2()
		{
			ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Stufe 2"));
			return true;
		}

		private bool Stufe_3()
		{
			ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Stufe 3"));
			return true;
		}

		private bool Stufe_4()
		{
			ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Stufe 4"));
			return true;
		}

		private bool Stufe_5()
		{
			ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Stufe 5"));
			return true;
		}

		private bool Stufe_6()
		{
			ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Stufe 6"));
			return true;
		}
	}
}
