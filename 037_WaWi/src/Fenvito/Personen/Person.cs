/*
 * Loads a person or contact person through one shared PersonenPicker by setting its participant
 * type and IDs, then reading the result. GetPerson delegates to GetAnsprechpartner when the
 * contact-person ID is valid and turns any exception into null; GetAnsprechpartner itself catches
 * nothing.
 */
using WindowsControlLibrary;
using GeschäftspartnerModul;
using WaWi.Geschäftspartner.Ansprechpartner;

namespace Fenvito.Personen
{
	public sealed class Person
	{
		#region Konstruktor

		private Person()
		{
		}

		#endregion Konstruktor


		#region Felder

		/// <summary>
		/// Shared by every call; each lookup overwrites its settings before reading.
		/// </summary>
		static PersonenPicker picker = new PersonenPicker();

		#region Methoden

		public static IPerson GetPerson(WindowsControlLibrary.TeilnehmerTyp teilnehmerTyp, int personID)
		{
			return Person.GetPerson(teilnehmerTyp, personID, 0);
		}

		public static IPerson GetPerson(WindowsControlLibrary.TeilnehmerTyp teilnehmerTyp, int personID, 
			int ansprechpartnerID)
		{
			try
			{
				if(DatabaseLibrary.Base.DatensatzToolkit.IsValidID(ansprechpartnerID))
					return Person.GetAnsprechpartner(teilnehmerTyp, personID, ansprechpartnerID);

				picker.TeilnehmerTyp = teilnehmerTyp;
				picker.DatensatzID = personID;

				return picker.Person;
			}
			catch
			{
				return null;
			}
		}

		public static Ansprechpartner GetAnsprechpartner(WindowsControlLibrary.TeilnehmerTyp teilnehmerTyp, int personID, 
			int ansprechpartnerID)
		{
			picker.TeilnehmerTyp	= teilnehmerTyp;
			picker.DatensatzID		= personID;
			picker.AnsprechpartnerID= ansprechpartnerID;

			return picker.Ansprechpartner;
		}

		#endregion Methoden

		#endregion Felder
	}
}
