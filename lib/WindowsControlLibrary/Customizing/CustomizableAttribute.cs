using System;

namespace WindowsControlLibrary.Customizing
{
	/// <summary>
	/// Ob eine Eigenschaft eines Datensatzes in den Anpassungen (Customizing) angeboten wird;
	/// [Customizable(false)] blendet sie aus (z.B. Verwaltungsflags wie IsNew).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public sealed class CustomizableAttribute : Attribute
	{
		private readonly bool customizable;

		public CustomizableAttribute(bool customizable)
		{
			this.customizable = customizable;
		}

		public bool Customizable
		{
			get { return customizable; }
		}
	}
}
