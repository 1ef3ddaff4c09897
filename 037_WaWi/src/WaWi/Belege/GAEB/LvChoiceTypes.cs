/*
 * GAEB bill-of-quantities kinds: Remark, PerfDescr and BoQCtgy, with Remark as 0.
 */
namespace WaWi.Belege.GAEB
{
    public enum LvChoiceTypes
    {
        Remark,
	    PerfDescr,
        BoQCtgy,
    }
}
