/*
 * Holds a loop header's statement type, which starts as None, along with parameter and symbol
 * lists that start empty.
 */
using System.Collections;
using Benutzerimport.Base;

namespace Benutzerimport.Compiler
{
	public class Schleifenkopf
	{
		public AnweisungsTypen AnweisungsTyp = AnweisungsTypen.None;
		public ArrayList Parameter = new ArrayList();
		public ArrayList Symbole   = new ArrayList();
		
		public Schleifenkopf(){
        }
    }
}
