/*
 * GAEB detail-text kinds: Text (0, the default), TextComplement and attachment.
 */
namespace WaWi.Belege.GAEB
{
    public enum DetailTextChoiceTypes
    {
        Text,
        TextComplement,
        attachment
    }
}
