/*
 * Four public fields and no logic: two IDs, a share value and a link type.
 */
namespace ProvisionsgruppenModul
{
    public class Anteil
    {
        public int vertreterID;
        public int anteil;

        public KonditionenVerknüpfungsTyp VerknüpfungsTyp;
        public int VertreterKonditionID;
    }
}
