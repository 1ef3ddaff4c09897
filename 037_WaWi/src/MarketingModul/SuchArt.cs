/*
 * Visible only inside its assembly, with three members where Alles is 0 and the default.
 */
namespace MarketingModul
{
	internal enum SuchArt { Alles, Geschäftspartner, Kontakt }
}
