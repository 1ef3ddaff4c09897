/*
 * GAEB bid kinds: BidUpDownReq (0, the default) and BidUpDownPct.
 */
namespace WaWi.Belege.GAEB
{
    public enum ItemBidChoiceTypes
    {
        BidUpDownReq,
	    BidUpDownPct
    }
}
