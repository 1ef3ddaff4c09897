namespace FormularModul
{
	/// <summary>
	/// Die Höchstzahl der Exemplare eines Drucks, wie sie die ältere Fassung von KernelBase
	/// (026_FormularModul/src/FormularModul/CRXI_R2/KernelBase.cs) führt; der Druckdialog (FormularDruck) begrenzt darauf.
	/// </summary>
	public abstract partial class KernelBase
	{
		public static short MaxCopies = 100;
	}
}
