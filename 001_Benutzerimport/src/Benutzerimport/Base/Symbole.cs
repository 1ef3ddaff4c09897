/*
 * Five members whose numbering skips 1: Index is 0, then Eingabe 2 through Anweisung 5.
 */
using System;

namespace Benutzerimport.Base
{
	public enum Symbole
	{
		Index=0,
		Eingabe=2,		
		Operator=3,
		Verknüpfung=4,
		Anweisung=5
	}
}
