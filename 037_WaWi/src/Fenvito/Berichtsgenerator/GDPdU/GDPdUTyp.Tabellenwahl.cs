/*
 * Turns a type code into the set of tables to export: BELEGPOSITIONEN yields one Belegpositionen
 * table, BUCHUNGEN one Buchungen table, and any other code an empty array while Typ stays 0.
 */
namespace Fenvito.Berichtsgenerator.GDPdU {
	public class GDPdUTyp {
		public static int BELEGPOSITIONEN = 1; 
		public static int BUCHUNGEN = 2; 
		private int typ;
		private GDPdUTabelle[] tabellen;

		public int Typ {
			get { return typ; }
		}

		public GDPdUTabelle[] Tabellen {
			get { return tabellen; }
		}

		public GDPdUTyp(int typ) {
			if (typ == BELEGPOSITIONEN) {
				this.typ = typ;
				tabellen = new GDPdUTabelle[1];
				tabellen[0] = new GDPdUTabelleBelegpositionen();
			} else if (typ == BUCHUNGEN) {
				this.typ = typ;
				tabellen = new GDPdUTabelle[1];
				tabellen[0] = new GDPdUTabelleBuchungen();
			} else {
				tabellen = new GDPdUTabelle[0];
			}
		}
	}
}
