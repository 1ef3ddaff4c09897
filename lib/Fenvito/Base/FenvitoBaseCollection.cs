using System;
using WindowsControlLibrary.Base;

namespace Fenvito.Base
{
	/// <summary>
	/// Die typisierten Listen der Fenvito-Module, wie <see cref="ZephirBaseCollection"/>: die abgeleitete
	/// Klasse legt ihre Elemente in BaseList ab.
	/// </summary>
	[Serializable]
	public abstract class FenvitoBaseCollection : ZephirBaseCollection
	{
	}
}
