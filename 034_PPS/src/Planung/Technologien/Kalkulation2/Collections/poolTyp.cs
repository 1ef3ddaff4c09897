
/*
 * Three pool kinds; with no explicit values they are 0, 1 and 2.
 */
namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
    public enum poolTyp { Personalpool, Team, Gespann }
}
