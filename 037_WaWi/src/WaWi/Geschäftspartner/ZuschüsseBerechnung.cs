/*
 * Totals a partner's subsidy amounts, counting the quarterly amount four times, once for each
 * quarter.
 */
namespace WaWi.Geschäftspartner;

public class ZuschüsseBerechnung
{
	private ZuschüsseBerechnung()
	{
	}

	public static decimal GetSummeZuschüsse(decimal jahr, decimal quartal, decimal kooperation,
		decimal werbekosten, decimal sonstige1, decimal sonstige2, decimal skonti)
	{
		return jahr + 4 * quartal + kooperation + werbekosten + sonstige1 + sonstige2 + skonti;
	}
}
