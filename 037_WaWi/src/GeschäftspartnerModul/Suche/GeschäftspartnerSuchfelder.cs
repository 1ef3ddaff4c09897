/*
 * Defines a fixed set of search fields for business partners, each a numeric id paired with a
 * display text. Because the constructor is private, the static fields are the only instances.
 * GetByID and GetValues pass this type to the EnumWrapper base and cast its results back.
 */
using WindowsControlLibrary.Base;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace GeschäftspartnerModul.Suche
{
	/// <summary>
	/// Summary description for GeschäftspartnerSuchfelder.
	/// </summary>
	public class GeschäftspartnerSuchfelder : EnumWrapper
	{
		private GeschäftspartnerSuchfelder(int id, string bez) : base(id, bez ) {}
		
		public static GeschäftspartnerSuchfelder GetByID( int val )
		{
			// The cast relies on the base lookup returning an instance created by this class for
			// the given type; a returned object of any other type makes the cast throw.
			return (GeschäftspartnerSuchfelder)EnumWrapper.GetByID(typeof(GeschäftspartnerSuchfelder),val);
		}

		public static GeschäftspartnerSuchfelder[] GetValues()
		{
			return (GeschäftspartnerSuchfelder[])EnumWrapper.GetValues(typeof(GeschäftspartnerSuchfelder));
		}


		public static readonly GeschäftspartnerSuchfelder AlleFelder = new GeschäftspartnerSuchfelder(0,"Alle Felder");
		public static readonly GeschäftspartnerSuchfelder Nummer = new GeschäftspartnerSuchfelder(1,"Nummer");
		public static readonly GeschäftspartnerSuchfelder Firma = new GeschäftspartnerSuchfelder(2,"Firma");
		public static readonly GeschäftspartnerSuchfelder Ort = new GeschäftspartnerSuchfelder(3,"Ort");
		public static readonly GeschäftspartnerSuchfelder PLZ = new GeschäftspartnerSuchfelder(4,"PLZ");
		public static readonly GeschäftspartnerSuchfelder Straße = new GeschäftspartnerSuchfelder(5,"Straße");
		public static readonly GeschäftspartnerSuchfelder Bundesland = new GeschäftspartnerSuchfelder(6,"Bundesland");
		/// <summary>
		/// Land has id 10 even though it is declared before ids 7 to 9. GetByID looks values up by
		/// number, so it is the id, not the declaration position, that must stay stable.
		/// </summary>
		public static readonly GeschäftspartnerSuchfelder Land=new GeschäftspartnerSuchfelder(10,"Land");
		public static readonly GeschäftspartnerSuchfelder Ansprechpartner = new GeschäftspartnerSuchfelder(7,"Ansprechpartner");
		public static readonly GeschäftspartnerSuchfelder Telefonnummer = new GeschäftspartnerSuchfelder(8,"Telefonnummer");
		public static readonly GeschäftspartnerSuchfelder Volltext = new GeschäftspartnerSuchfelder(9,"Volltext");
	}
}
