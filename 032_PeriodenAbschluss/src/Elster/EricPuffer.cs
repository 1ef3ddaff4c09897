/*
 * Wraps a native ERiC return buffer that is created in the constructor and freed by Dispose, which
 * stores the free call's result in Fehler.
 */
using System.Runtime.InteropServices;

namespace PeriodenAbschluss.Elster
{
    internal class EricPuffer
    {
		public int Fehler;
		private string inhalt;

		public EricPuffer()
		{
			Handle = ERiC_Modul.EricRueckgabepufferErzeugen();
		}

		public nint Handle { get; set; }

		public string Inhalt
		{
			get
			{
				// Each read fetches the buffer's current text as ANSI, so anything set through the
				// setter is overwritten.
				inhalt = Marshal.PtrToStringAnsi(ERiC_Modul.EricRueckgabepufferInhalt(Handle));
				return inhalt;
			}
			set
			{
				inhalt = value;
			}
		}

		public void Dispose()
		{
			Fehler = ERiC_Modul.EricRueckgabepufferFreigeben(Handle);
		}
	}
}
