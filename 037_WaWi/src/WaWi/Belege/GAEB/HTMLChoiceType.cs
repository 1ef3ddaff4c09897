/*
 * Tag kinds, mostly named after HTML elements (p to ul), plus Image and page.
 */
namespace WaWi.Belege.GAEB
{
    public enum HTMLChoiceType
    {
        p,
        div,
        span,
        br,
        table,
        Image,
        li,
        ol,
        ul,
        page,
    }
}
