/*
 * Exposes a person's contact data and e-mail address for building recipients.
 */
using DatabaseLibrary;
using WindowsControlLibrary;
using GeschäftspartnerModul;

namespace Fenvito.Personen
{
	public interface IPerson
	{
		Kontaktdaten Kontaktdaten { get; }
		string Email { get; }
	}
}
