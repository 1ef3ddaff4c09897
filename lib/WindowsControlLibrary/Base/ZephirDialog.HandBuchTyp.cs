namespace WindowsControlLibrary.Base
{
	public partial class ZephirDialog
	{
		private Helper.HandBuchTyp handBuchTyp;

		/// <summary>
		/// The chapter of the manual that belongs to this dialog.
		/// </summary>
		public Helper.HandBuchTyp HandBuchTyp
		{
			get { return this.handBuchTyp; }
			set { this.handBuchTyp = value; }
		}
	}
}
