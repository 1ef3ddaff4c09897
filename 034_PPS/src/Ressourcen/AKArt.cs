/*
 * Defines the AKArt values as static instances of an EnumWrapper subclass, each pairing an integer
 * ID with a display text. It offers typed lookups that cast the base class's type-based results.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary;

namespace PPS.Ressourcen
{
	public class AKArt : EnumWrapper
	{
        public static AKArt Arbeitskraft = new AKArt( 0, "Personal" );
        public static AKArt Fremdpersonal = new AKArt( 1, "Fremdpersonal" );

        public AKArt( int val, string bez )
            : base( val, bez )
        { }

        public static AKArt[] GetValues()
        {
            // The cast throws InvalidCastException at runtime if the base returns an array whose
            // type is not AKArt[].
            return (AKArt[])GetValues( typeof( AKArt ) );
        }

        public static AKArt GetByID( int val )
        {
            return (AKArt)GetByID( typeof( AKArt ), val );
        }
	}
}
