/*
 * Chooses the account implementation from a KontoArt: Sachkonto yields a SachKonto, and every
 * other value yields a PersonKonto, both returned as IKontoInterface. One overload constructs by
 * ID; the other loads through the classes' own loaders.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

using FiBuModul.Sachkonto;

using Stammdaten;

// Implementierung des Interfaces IKontoInterface für alle Konten
namespace FiBuModul.Base
{
	public abstract class KontoFactory
	{
		public static IKontoInterface CreateKonto(int ID, KontoArt KontoKennzeichen)
		{
			if(KontoKennzeichen == KontoArt.Sachkonto)
				return new SachKonto(ID);
			else
				return new PersonKonto(ID);
		}
		/// <summary>
		/// Only this overload passes the KontoArt on, so PersonKontoLaden can tell customers from
		/// suppliers.
		/// </summary>
		public static IKontoInterface CreateKonto(User User, int KontoNrID, KontoArt KontoKennzeichen)
		{
			if(KontoKennzeichen == KontoArt.Sachkonto)
				return SachKonto.SachKontoLaden(User, KontoNrID);
			else
				return PersonKonto.PersonKontoLaden(User, KontoNrID, KontoKennzeichen);
		}
	}
}
