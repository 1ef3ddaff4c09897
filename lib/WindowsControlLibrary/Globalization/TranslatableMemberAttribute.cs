using System;

namespace WindowsControlLibrary.Globalization
{
	/// <summary>
	/// Der Teil eines Steuerelements, dessen Text übersetzt wird.
	/// </summary>
	public enum AspectType
	{
		/// <summary>Der Text (Text-Eigenschaft).</summary>
		Text,
		/// <summary>Der Tooltip.</summary>
		ToolTip
	}

	/// <summary>
	/// Gibt für die Assembly an, welche Teile ihrer Steuerelemente übersetzt werden (je Teil ein Attribut).
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
	public sealed class TranslatableMemberAttribute : Attribute
	{
		private readonly AspectType aspect;

		public TranslatableMemberAttribute(AspectType aspect)
		{
			this.aspect = aspect;
		}

		public AspectType Aspect
		{
			get { return aspect; }
		}
	}
}
