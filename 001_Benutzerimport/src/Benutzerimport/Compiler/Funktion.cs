/*
 * Holds a function's loops and statements in lists, plus a start flag that begins as Art.Null.
 */
using System.Collections;
using Benutzerimport.Base;

namespace Benutzerimport.Compiler{
  public class Funktion{
    public ArrayList Schleifen = new ArrayList();
    public Art   Startflag             = Art.Null;
    public ArrayList Anweisungen       = new ArrayList();
  }
}
