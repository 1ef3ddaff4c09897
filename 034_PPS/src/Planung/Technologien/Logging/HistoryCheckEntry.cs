/*
 * Holds one logged change as an old text, a new text and a label. Every constructor turns its
 * input into texts that can be compared as strings. Plain strings are kept, with null turned into
 * an empty string. Decimals are formatted and padded to the same width. WertEinheit values are
 * reduced to their decimals, and dates are shown as short date strings.
 */
using System;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Technologien.Logging;

public class HistoryCheckEntry
{
    public string str1;

    public string str2;

    public string filterString;

    /// <summary>
    /// Nulls become empty strings so that string comparisons on the three fields never meet null.
    /// </summary>
    public HistoryCheckEntry(string s1, string s2, string filter)
    {
        str1 = s1;
        str2 = s2;
        filterString = filter;
        if (str1 == null)
        {
            str1 = "";
        }
        if (str2 == null)
        {
            str2 = "";
        }
        if (filterString == null)
        {
            filterString = "";
        }
    }

    public HistoryCheckEntry(decimal d1, decimal d2, string filter)
    {
        str1 = Format.NKSMinAnzeige(d1);
        str2 = Format.NKSMinAnzeige(d2);
        // The shorter text, if its value has decimal places, is padded with trailing zeros to equal length, e.g. "1,5" and "1,25"
        // become "1,50" and "1,25".
        if (str1.Length < str2.Length)
        {
            // Only a value with decimal places is padded, so "1" next to "1,25" stays "1" and does
            // not become "1000".
            if (decimal.Truncate(d1) != d1)
            {
                str1 = machLaengeGleich(str1, str2);
            }
        }
        else if (decimal.Truncate(d2) != d2)
        {
            str2 = machLaengeGleich(str2, str1);
        }
        filterString = filter;
    }

    /// <summary>
    /// A null WertEinheit counts as zero, so null next to a real zero gives equal texts.
    /// </summary>
    public HistoryCheckEntry(WertEinheit w1, WertEinheit w2, string filter)
        : this((w1 == null) ? decimal.Zero : w1.Wert, (w2 == null) ? decimal.Zero : w2.Wert, filter)
    {
    }

    public HistoryCheckEntry(DateTime dt1, DateTime dt2, string filter)
        : this(dt1.ToShortDateString(), dt2.ToShortDateString(), filter)
    {
    }

    /// <summary>
    /// Appends one "0" per missing character; if kurz is not shorter than lang, the loop does not
    /// run and kurz is returned as is.
    /// </summary>
    private string machLaengeGleich(string kurz, string lang)
    {
        int differenz = lang.Length - kurz.Length;
        for (int i = 0; i < differenz; i++)
        {
            kurz += "0";
        }
        return kurz;
    }
}
