using WindowsControlLibrary.Globalization;
using PPS.Planung.Technologien.Kalkulation2.Collections;
namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>
	/// Machine-hour-rate calculation; it does not override Kalkulieren, so calling it leaves
	/// Selbstkosten unchanged.
	/// </summary>
	public class MaschinenstundensatzrechnungVK : KalkulationKomplex
	{
		/// <summary>
		/// List of the machines used, together with the operations they serve; it is null until
		/// assigned.
		/// </summary>
		private FachlicheKomponente.TechnologiegrößenMaschinen technologiegrößenMaschinen;

		public MaschinenstundensatzrechnungVK()
		{
		}

		/// <summary>
		/// Eine Liste aller genutzten Maschinen inkl. der Arbeitsgänge,
		/// für welche sie genutzt werden.
		/// </summary>
		public TechnologiegrößenMaschinen TechnologiegrößenMaschinen
		{
			get	{return technologiegrößenMaschinen;}
			set	{technologiegrößenMaschinen = value;}
		}
	}
}
