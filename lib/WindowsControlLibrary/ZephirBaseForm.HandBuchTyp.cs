using System.ComponentModel;

namespace WindowsControlLibrary
{
	public partial class ZephirBaseForm
	{
		private Base.Helper.HandBuchTyp handBuchTyp;

		/// <summary>
		/// Das Kapitel des Handbuchs, das zu dieser Maske gehört (Unspecified: keins).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Base.Helper.HandBuchTyp HandBuchTyp
		{
			get { return this.handBuchTyp; }
			set { this.handBuchTyp = value; }
		}
	}
}
