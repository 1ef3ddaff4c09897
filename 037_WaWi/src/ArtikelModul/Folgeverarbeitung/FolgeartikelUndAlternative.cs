/*
 * Declares how Folgeartikel and Alternativartikel are applied and which comparison a threshold
 * uses. FolgeartikelAnwendung and SchwellenTyp carry [Flags] but count up from 0, so combining
 * them with | gives another member. For example, KleinerGleich | Größer is 1 | 2 = 3, which is
 * GrößerGleich.
 */
using System;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using WaWi_DB_Schicht.DAL;
using Fenvito.Dal;
using Fenvito.Dal.Schema;

namespace ArtikelModul.Folgeverarbeitung
{
	[Flags]
	public enum FolgeartikelAnwendung
	{
		ImmerVerwenden,
		ImmerVorschlagen,
		NieVorschlagen
	}

	/// <summary>
	/// These members are distinct bits, so WennNichtLieferbar | WennNurIndirektLieferbar is 0x6 and
	/// keeps both.
	/// </summary>
	[Flags]
	public enum AlternativartikelAnwendung
	{
		ImmerVorschlagen = 0x1,
		WennNichtLieferbar = 0x2,
		WennNurIndirektLieferbar = 0x4
	}

	[Flags]
	public enum SchwellenTyp
	{
		Kleiner,
		KleinerGleich,
		Größer,
		GrößerGleich
	}
}
