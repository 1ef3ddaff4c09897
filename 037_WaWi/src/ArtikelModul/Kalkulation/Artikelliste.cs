/*
 * Defines two fixed values, articles in the article master and catalog articles, as instances of
 * an EnumWrapper subclass; the private constructor keeps the set closed, and GetByID and GetValues
 * look them up through the base class by type.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary;

namespace ArtikelModul.Kalkulation
{
    public class ArtikelListe : EnumWrapper
    {
	    private ArtikelListe(int id, string bez) : base(id, bez) { }

	    public static ArtikelListe GetByID(int val)
	    {
		    return (ArtikelListe)GetByID(typeof(ArtikelListe), val);
	    }

	    public static ArtikelListe[] GetValues()
	    {
		    return (ArtikelListe[])GetValues(typeof(ArtikelListe));
	    }

	    public static readonly ArtikelListe Artikelstamm = new ArtikelListe(1, "Artikel im Artikelstamm");
		public static readonly ArtikelListe Katalogartikel = new ArtikelListe(2, "Katalogartikel");

	}
}
