/*
 * Classifies an entry as new, changed or unchanged; IVDAabrufdatum.Typ holds it.
 */
namespace WaWi.Belege.Interfaces
{
    public enum VDAabrufdatumTyp
    {
        Neu,
        Änderung,
        KeineÄnderung
    }
}
