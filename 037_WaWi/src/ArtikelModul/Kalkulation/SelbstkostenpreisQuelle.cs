/*
 * Lists the two sources for a Selbstkostenpreis, Einkaufspreis and Herstellkosten; Einkaufspreis
 * is 0.
 */
using DatabaseLibrary;
using WindowsControlLibrary;
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;

namespace ArtikelModul.Kalkulation
{
	public enum SelbstkostenpreisQuelle
	{
		Einkaufspreis,
		Herstellkosten
	}
}
