/*
 * Three callbacks that return an image index, an indent or a text per item through out parameters,
 * which each handler must assign.
 */
namespace BelegeModul.Spezial
{
	#region Delegates
	public delegate void QueryItemImageHandler( int item, int subItem, out int imageIndex );
	public delegate void QueryItemIndentHandler( int item, out int itemIndent );
	public delegate void QueryItemTextHandler( int item, int subItem, out string text );
	#endregion
}
