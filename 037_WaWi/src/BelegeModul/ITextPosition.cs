/*
 * Text line of an IBeleg with a writable Bezeichnung, Rtf, format type and Index, while Text is
 * exposed read-only.
 */
using System;
using System.Windows.Forms;

namespace BelegeModul
{
	public interface ITextPosition : IPosition, DatabaseLibrary.IDatabaseRow
	{
		string Bezeichnung { get; set; }
		string Text { get; }
		string Rtf { get; set; }
		FormatPositionsTyp FormatPositionsTyp { get; set; }
		int Index { get; set; }
	} // public interface ITextPosition
} // namespace BelegeModul
