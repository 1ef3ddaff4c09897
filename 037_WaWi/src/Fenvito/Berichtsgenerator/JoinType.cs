/*
 * Defines the fixed join kinds for linking report tables as an EnumWrapper with three instances,
 * each an ID and a label. The private constructor means only these three instances exist.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary;

namespace WaWi.Berichtsgenerator
{
public class JoinType : EnumWrapper
{
    public static readonly JoinType Disjoint = new JoinType(0, "Nicht verknüpft");
    public static readonly JoinType InnerJoin = new JoinType(1, "Innere Verknüpfung");
    public static readonly JoinType LeftJoin = new JoinType(2, "Linksseitige Verknüpfung");

    private JoinType(int id, string bez) : base(id, bez) { }
    
    /// <summary>
    /// Hides the base lookup and casts the result to JoinType.
    /// </summary>
    public static new JoinType GetByID(int val)
    {
        return (JoinType) EnumWrapper.GetByID(typeof(JoinType), val);
    }

    public static new JoinType[] GetValues()
    {
        return (JoinType[])EnumWrapper.GetValues(typeof(JoinType));
    }

    /// <summary>
    /// ID 1 gives a dot and ID 2 gives a left arrow. Every other ID, including 0, gives blanks.
    /// </summary>
    public static string Picto(int val)
    {
        if (val == 1) return " ● ";
        if (val == 2) return "◄ ";
        return "   ";
    }
}
}
