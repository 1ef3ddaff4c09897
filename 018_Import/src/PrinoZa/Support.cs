/*
 * Gates seven stages through the shared static Aktiv flags, which start out all false.
 * GetDescription returns "DLL_" plus the stage number only for an active stage from 0 to 6, and
 * null otherwise. DoAction runs an active stage's function, which posts a translated notification,
 * and returns true for inactive or out-of-range stages, so as shown it always returns true.
 */
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PrinoZa
{
	public class Support
	{
		public DB_Connection Datenbankverbindung;
		/// <summary>
		/// Static, so every Support instance sees and changes the same flags; indexes 0 to 6 match
		/// the stage numbers.
		/// </summary>
		public static readonly bool[] Aktiv = new bool[7];

		public string GetDescription(int Stufe)
		{
			switch(Stufe)
			{
				case 0:
					if(Aktiv[0])
					{
						return "DLL_0";
					}
					break;
				case 1:
					if(Aktiv[1])
					{
						return "DLL_1";
					}
					break;
				case 2:
					if(Aktiv[2])
					{
						return "DLL_2";
					}
					break;
				case 3:
					if(Aktiv[3])
					{
						return "DLL_3";
					}
					break;
				case 4:
					if(Aktiv[4])
					{
						return "DLL_4";
					}
					break;
				case 5:
					if(Aktiv[5])
					{
						return "DLL_5";
					}
					break;
				case 6:
					if(Aktiv[6])
					{
						return "DLL_6";
					}
					break;
			}
			return null;
		}

		public bool DoAction( int Stufe )
		{
			switch( Stufe )
			{
				case 0:
					if(!Aktiv[0])
					{
						return true;
					}
					return Stufe_0();
				case 1:
					if(!Aktiv[1])
					{
						return true;
					}
					return Stufe_1();
				case 2:
					if(!Aktiv[2])
					{
						return true;
					}
					return Stufe_2();
				case 3:
					if(!Aktiv[3])
					{
						return true;
					}
					return Stufe_3();
				case 4:
					if(!Aktiv[4])
					{
						return true;
					}
					return Stufe_4();
				case 5:
					if(!Aktiv[5])
					{
						return true;
					}
					return Stufe_5();
				case 6:
					if(!Aktiv[6])
					{
						return true;
					}
					return Stufe_6();
			} // switch
			// Stage numbers outside 0 to 6 are treated like inactive stages.
			return true;
		}
		
		#region Stufenfunktionen
		/// <summary>
		/// Each stage function only posts its notification and reports success.
		/// </summary>
		private bool Stufe_0()
		{
			ZephirEvents.Notification(Sprachtools.Translate("Stufe 0"));
			return true;
		}

		private bool Stufe_1()
		{
			ZephirEvents.Notification(Sprachtools.Translate("Stufe 1"));
			return true;
		}

		private bool Stufe_2()
		{
			ZephirEvents.Notification(Sprachtools.Translate("Stufe 2"));
			return true;
		}

		private bool Stufe_3()
		{
			ZephirEvents.Notification(Sprachtools.Translate("Stufe 3"));
			return true;
		}

		private bool Stufe_4()
		{
			ZephirEvents.Notification(Sprachtools.Translate("Stufe 4"));
			return true;
		}

		private bool Stufe_5()
		{
			ZephirEvents.Notification(Sprachtools.Translate("Stufe 5"));
			return true;
		}

		private bool Stufe_6()
		{
			ZephirEvents.Notification(Sprachtools.Translate("Stufe 6"));
			return true;
		}
		#endregion	
	}
}
