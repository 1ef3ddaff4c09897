/*
 * Holds a definition string together with an ArrayList of associated values.
 */
namespace Import {
    using DatabaseLibrary;

    internal struct Def {
        public string defintition;
        public System.Collections.ArrayList mengen;
    }
}
