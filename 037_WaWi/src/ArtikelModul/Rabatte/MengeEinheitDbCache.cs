/*
 * Holds a unit name, a boolean flag and three decimal factors; the constructor sets the unit to
 * "Stück" and each factor to 1.
 */
using System;

namespace ArtikelModul.Rabatte {
	public class MengeEinheitDbCache {
        public bool bfaktorVkZuEk;
        public String einheit;
        public decimal faktorVKEzuPPS;
        public decimal faktorZuVKE;
        public decimal preisPro;

        public MengeEinheitDbCache() {
            einheit = "Stück";
            faktorVKEzuPPS = 1;
            faktorZuVKE = 1;
            preisPro = 1;
        }
	}
}
