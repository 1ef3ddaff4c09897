/*
 * Describes one loop: its header, nested loops, special loops, statements and loop type, which
 * starts as SchleifenTyp.None.
 */
using System.Collections;
using Benutzerimport.Base;

namespace Benutzerimport.Compiler{
  public class Schleife{
    public Schleifenkopf schleifenkopf;
    public ArrayList Schleifen = new ArrayList();
    public SchleifenTyp schleifentyp = SchleifenTyp.None;
    public ArrayList Sonderschleifen = new ArrayList();
    public ArrayList Anweisungen = new ArrayList();
  }
}
