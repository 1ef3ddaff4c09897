using System;
using WindowsControlLibrary.Base;

namespace PPS.Ressourcen.Pool
{
	/// <summary>
	/// Welche Kosten eines Pools gerechnet werden (poolressourcen.eBerechnung): der Durchschnitt
	/// seiner Mitglieder, das teuerste oder das günstigste Mitglied.
	/// </summary>
	public class PoolKostenBerechnung : EnumWrapper
	{
		public static PoolKostenBerechnung Durchschnitt = new PoolKostenBerechnung(0, "Durchschnitt");
		public static PoolKostenBerechnung Höchste = new PoolKostenBerechnung(1, "Höchste Kosten");
		public static PoolKostenBerechnung Niedrigste = new PoolKostenBerechnung(2, "Niedrigste Kosten");

		private PoolKostenBerechnung(int val, String bez) : base(val, bez) { }

		static public PoolKostenBerechnung[] GetValues()
		{
			return (PoolKostenBerechnung[])EnumWrapper.GetValues(typeof(PoolKostenBerechnung));
		}

		static public PoolKostenBerechnung GetByID(int val)
		{
			return (PoolKostenBerechnung)EnumWrapper.GetByID(typeof(PoolKostenBerechnung), val);
		}
	}

	/// <summary>
	/// Wie beim Einplanen ein Mitglied des Pools gewählt wird (poolressourcen.ePlanung): das am
	/// schnellsten verfügbare oder das billigste.
	/// </summary>
	public class Planungsmethode : EnumWrapper
	{
		public static Planungsmethode schnellst = new Planungsmethode(0, "Schnellste Ressource");
		public static Planungsmethode billigst = new Planungsmethode(1, "Billigste Ressource");

		private Planungsmethode(int val, String bez) : base(val, bez) { }

		static public Planungsmethode[] GetValues()
		{
			return (Planungsmethode[])EnumWrapper.GetValues(typeof(Planungsmethode));
		}

		static public Planungsmethode GetByID(int val)
		{
			return (Planungsmethode)EnumWrapper.GetByID(typeof(Planungsmethode), val);
		}
	}
}
