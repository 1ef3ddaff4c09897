/*
 * Two pool kinds: MaschinenPool (value 0, the default) and LohnPool.
 */
namespace PPS.Ressourcen.Pool
{
    public enum PoolTyp
    {
        MaschinenPool,
        LohnPool,
    }
}
