/*
 * GAEB short-text kinds: TextOutlTxt (0, the default) and TextComplement.
 */
namespace WaWi.Belege.GAEB
{
    public enum KurztextChoiceTypes
    {
        TextOutlTxt,
        TextComplement
    }
}
