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

		/// <summary>
		/// F1: opens the dialog's chapter of the manual at the dialog's type name.
		/// </summary>
		protected void Hilfe()
		{
			Globalization.HilfeToolkit.HilfeForm(this, this.handBuchTyp, this.GetType().Name);
		}
	}
}
