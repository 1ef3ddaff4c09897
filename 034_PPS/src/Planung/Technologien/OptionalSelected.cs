/*
 * Encodes optional and selected state as explicit values 0 to 3, with NonOptional as the default.
 */
namespace PPS.Planung.Technologien
{
    public enum OptionalSelected
    {
        NonOptional = 0,
        OptionalAndNonSelected = 1,
        OptionalAndSelected = 2,
        OptionalAndNonSelectedVariante = 3,
    }
}
