/*
 * GAEB text-complement kinds: ComplBodyDec (0, the default) and ComplBodyInt.
 */
namespace WaWi.Belege.GAEB
{
    public enum TextergänzungChoiceTypes
    {
        ComplBodyDec,
	    ComplBodyInt,
    }
}
