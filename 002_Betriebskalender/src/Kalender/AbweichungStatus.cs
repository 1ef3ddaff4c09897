/*
 * Enumeration-like wrapper with three fixed instances, Frei (1), MehrArbeit (2) and WenigArbeit
 * (3), labelled with translated text. Abweichung reads its integer ABemerkung column as one of
 * these IDs, and GetAbweichungenSortiert leaves out WenigArbeit rows. The lookups cast EnumWrapper
 * results to this type.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace Betriebskalender.Kalender
{
  public class AbweichungStatus: EnumWrapper
  {
    private AbweichungStatus(int Val, string Bez): base(Val, Bez)
    {}



	public static AbweichungStatus GetByID(int Val)
	{
		return (AbweichungStatus)EnumWrapper.GetByID(typeof(AbweichungStatus), Val);
	}
	public static AbweichungStatus[] GetValues()
	{
		return (AbweichungStatus[])EnumWrapper.GetValues(typeof(AbweichungStatus));
	}


    public static readonly AbweichungStatus Frei = new AbweichungStatus(1, Sprachtools.Translate("Frei"));
    public static readonly AbweichungStatus MehrArbeit = new AbweichungStatus(2, Sprachtools.Translate("mehr Arbeit"));
    public static readonly AbweichungStatus WenigArbeit = new AbweichungStatus(3, Sprachtools.Translate("weniger Arbeit"));
  }


}
