using Benutzerimport.Base;
using Xunit;

namespace Tests
{
	public class BenutzerimportTests
	{
		[Theory]
		[InlineData( "Alle außer", "mit der Bezeichnung", "ersetzen durch" )]
		[InlineData( "Nur", "die kleiner gleich", "nicht importieren" )]
		public void ImportRuleSurvivesTextRoundTrip( string datensätze, string op, string aktion )
		{
			var regel = new Funktion { Datensätze = datensätze, Spalte = "Spalte 3", Operator = op, BenutzerWert1 = "X-12", Aktion = aktion, BenutzerWert2 = aktion == "ersetzen durch" ? "Y" : null };
			string text = regel.FunktionssatzKonstruieren();

			var gelesen = new Funktion( text );

			Assert.Equal( datensätze, gelesen.Datensätze );
			Assert.Equal( 3, gelesen.SpaltenIndex );
			Assert.Equal( op, gelesen.Operator );
			Assert.Equal( "X-12", gelesen.BenutzerWert1 );
			Assert.Equal( aktion, gelesen.Aktion );
			Assert.True( gelesen.FunktionssatzVergleichenMit( text ) );
		}
	}
}
