/*
 * GAEB framework-agreement kinds: MastAgrDur is 0 and the default, MastAgrEnd is 1.
 */
namespace WaWi.Belege.GAEB
{
    public enum RahmenvertragChoiceTypes
    {
        MastAgrDur,
        MastAgrEnd,
    }
}
