/*
 * GAEB text kinds: CompleteText is 0 and the default, OutlineText is 1.
 */
namespace WaWi.Belege.GAEB
{
    public enum TextChoiceTypes
    {
        CompleteText,
        OutlineText
    }
}
