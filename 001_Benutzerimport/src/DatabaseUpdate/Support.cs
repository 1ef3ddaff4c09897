using WindowsControlLibrary.Globalization;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary;


namespace DatabaseUpdate
{
	public class Support
	{
		/// <summary>
		/// Datenbankverbindung
		/// </summary>
		public DB_Connection Datenbankverbindung;

		/// <summary>
		/// Legt fest, welche Schritte aktiv sind
		/// </summary>
		public static readonly bool[] Aktiv = new bool[7];

		public Support()
		{
		}
		
		#region GetDescription(int Stufe)

		/// <summary>
		/// Gibt die Beschreibung für Stufe zurück, bzw. null,
		/// wenn der Schritt nicht aktiv ist.
		/// </summary>
		/// <param name="Stufe"></param>
		/// <returns></returns>
		public string GetDescription(int Stufe)
		{
			// Returns null for an inactive step and for any stage outside 0 to 6.
			switch (Stufe)
			{
				case 0:

					if (Aktiv[0])
					{
						return "DLL_0";
					}
					break;
				case 1:

					if (Aktiv[1])
					{
						return "DLL_1";
					}
					break;
				case 2:

					if (Aktiv[2])
					{
						return "DLL_2";
					}
					break;
				case 3:

					if (Aktiv[3])
					{
						return "DLL_3";
					}
					break;
				case 4:

					if (Aktiv[4])
					{
						return "DLL_4";
					}
					break;
				case 5:

					if (Aktiv[5])
					{
						return "DLL_5";
					}
					break;
				case 6:

					if (Aktiv[6])
					{
						return "DLL_6";
					}
					break;
					
			}
			
			return null;
		}

		
		#endregion

		//**************************************

		#region DoAction(int Stufe)

		/// <summary>
		/// DoAction() bietet die Möglichkeit einen oder mehrere Schritte zu überspringen, bzw. nicht
		/// aufzurufen, wenn der Parameter Aktive[INDEX] false ist. 
		/// </summary>
		/// <param name="Stufe"></param>
        /// <returns></returns>
		public bool DoAction(int Stufe)
		{
			// A skipped step and an unknown stage both return true, so callers cannot tell them
			// apart from a step that succeeded.
			switch (Stufe)
			{
				case 0:

					if (!Aktiv[0])
					{
						return true; //Den gesamten Schritt überspringen
					}
				
					else
					{
						return Stufe_0(); //diesen Schritt durchführen
					}
					
				case 1:

					if (!Aktiv[1])
					{
						return true;//Den gesamten Schritt überspringen
					} 
					else
					{
						return Stufe_1(); //diesen Schritt durchführen
					}
					
				case 2:

					if (!Aktiv[2])
					{
						return true;//Den gesamten Schritt überspringen
					}
					else
					{
						return Stufe_2(); //diesen Schritt durchführen
					}
					
				case 3:
					if (!Aktiv[3])
					{
						return true;//Den gesamten Schritt überspringen
					}
						
					else
					{
						return Stufe_3(); //diesen Schritt durchführen
					}
					
				case 4:

					if (!Aktiv[4])
					{
						return true; //Den gesamten Schritt überspringen
					}
					else
					{
						return Stufe_4(); //diesen Schritt durchführen
					}
					
				case 5:

					if (!Aktiv[5])
					{
						return true; //Den gesamten Schritt überspringen
					}
					else
					{
						return Stufe_5(); //diesen Schritt durchführen
					}
					
				case 6:

					if (!Aktiv[6])
					{
						return true; //Den gesamten Schritt überspringen
					}
					else
					{
						return Stufe_6(); //diesen Schritt durchführen
					}
					
			}
			return true;
		}

		
		#endregion
		
		//**************************************

		#region Stufe 1

		private bool Stufe_0()
        {
			FenvitoEvents.Notification( Sprachtools.Translate("Stufe 0"));
			return true;

        }
        
		#endregion

		//**************************************	

		#region Stufe 2

        private bool Stufe_1()
        {
			FenvitoEvents.Notification( Sprachtools.Translate("Stufe 1"));
			return true;			
        }

		#endregion

		//**************************************

		#region Stufe 3

        private bool Stufe_2()
        {
			FenvitoEvents.Notification( Sprachtools.Translate("Stufe 2"));
			return true;    		
        }


		#endregion

		//**************************************

		#region Stufe 4

        private bool Stufe_3()
        {
			FenvitoEvents.Notification( Sprachtools.Translate("Stufe 3"));
			return true;    		
        }


		#endregion
		
		//**************************************


		#region Stufe 5

		private bool Stufe_4()
        {
			FenvitoEvents.Notification( Sprachtools.Translate("Stufe 4"));
			return true;           
        }

		#endregion

		//**************************************

		#region Stufe 6

        private bool Stufe_5()
        {
			FenvitoEvents.Notification( Sprachtools.Translate("Stufe 5"));
			return true;			             
		}

		#endregion	
		
		//**************************************

		#region Stufe 7

        private bool Stufe_6()
        {
			FenvitoEvents.Notification( Sprachtools.Translate("Stufe 6"));
			return true; 
        }

		#endregion
       
	}
}
