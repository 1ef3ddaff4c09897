using System;

namespace WindowsControlLibrary.Sicherheit
{
	/// <summary>
	/// Der Sicherheitsbereich, zu dem eine Maske gehört; None: die Maske gehört zu keinem.
	/// </summary>
	public enum Bereich
	{
		None
	}

	/// <summary>
	/// Ordnet eine Maske (Formular, Dialog) einem Sicherheitsbereich zu.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class SecurityAttribute : Attribute
	{
		private readonly Bereich bereich;

		public SecurityAttribute(Bereich bereich)
		{
			this.bereich = bereich;
		}

		public Bereich Bereich
		{
			get { return bereich; }
		}
	}
}
