/*
 * Power-of-two values fitting in 26 bits. They form three groups of six TSum bits, where
 * Druck_TSumN is Wert_TSumN shifted left by 6 and Reset_TSumN is shifted by 12, followed by eight
 * single bits. For example, Wert_TSum2 | Druck_TSum2 = 2 + 128 = 130. No member is 0.
 */
namespace StücklistenModul
{
	#region Enums
	public enum DSZType
	{
		Wert_TSum1					= 1
		, Wert_TSum2				= 2
		, Wert_TSum3				= 4
		, Wert_TSum4				= 8
		, Wert_TSum5				= 16
		, Wert_TSum6				= 32
		, Druck_TSum1				= 64
		, Druck_TSum2				= 128
		, Druck_TSum3				= 256
		, Druck_TSum4				= 512
		, Druck_TSum5				= 1024
		, Druck_TSum6				= 2048
		, Reset_TSum1				= 4096
		, Reset_TSum2				= 8192
		, Reset_TSum3				= 16384
		, Reset_TSum4				= 32768
		, Reset_TSum5				= 65536
		, Reset_TSum6				= 131072
		, Markiert					= 262144
		, Kalk_Sperre				= 524288
		, Druck_Lfd_Summe			= 1048576
		, Druck_ZwSumme				= 2097152
		, Reset_ZwSumme				= 4194304
		, Seitenumbruch				= 8388608
		, Druckunterdrückung		= 16777216
		, Unterdrk_Faktura			= 33554432
	}
	#endregion
}
