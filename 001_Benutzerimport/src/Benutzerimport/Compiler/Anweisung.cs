/*
 * Holds one parsed statement: its type, which starts as None, and its parameter and symbol lists,
 * which start empty.
 */
using System.Collections;
using Benutzerimport.Base;

namespace Benutzerimport.Compiler
{
	/// <summary>
	/// Anweisung
	/// </summary>
	public class Anweisung
	{
		public AnweisungsTypen AnweisungsTyp = AnweisungsTypen.None;
		public ArrayList  Anweisungsparameter = new ArrayList();
		public ArrayList  Symbole             = new ArrayList();

		public Anweisung(){
		}
	}
}
