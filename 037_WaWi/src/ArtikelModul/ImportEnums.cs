/*
 * Declares bit values for article import options and for price import options. Every member is a
 * distinct power of two, so options combine with | and are tested with &.
 */
namespace ArtikelModul
{
	public enum ArtikelImportOptionen
	{
		Bild = 1,
		Langtext = 2,
		Kurztext = 4,
		FaktorVK2PPS = 8,
		FaktorEK2VK = 16,
		PPSE = 32,
		VKE = 64,
		EKE = 128,
		OptLager = 256,
		OptFak = 512,
		Opt = 1024,
		SCZN = 2048,
		ZnVer = 4096,
		Matchcode = 8192,
		Maße = 16384,
		Bez2 = 32768,
		Bez1 = 65536,
		ArtNr2 = 131072,
		NeuGeändert = 262144,
		NeuAngelegt = 524288,
		NeuLangtext = 1048576,
		NeuKurztext = 2097152,
		Geändert = 4194304,
		Angelegt = 8388608,
	}

	public enum ArtikelPreiseImportOptionen
	{
		/// <summary>
		/// Each Neu variant sits in the upper four bits at 16 times its counterpart. For example,
		/// NeuVKP 0x20 equals VKP 0x02 shifted left by 4.
		/// </summary>
		EKP = 0b0000_0001,
		VKP = 0b0000_0010,
		VKPstaffeln = 0b0000_0100,
		Aktionspreis = 0b0000_1000,
		NeuEKP = 0b0001_0000,
		NeuVKP = 0b0010_0000,
		NeuVKPstaffeln = 0b0100_0000,
		NeuAktionspreis = 0b1000_0000,
	}
}
