/*
 * Declares the EnumSpeichertyp save modes and two small contracts: a picker with a readable and
 * writable TechnologieID, and a control set up through Init with an int FAID.
 */
using Zeiterfassung;
using System.Windows.Forms;
using ArbeitsplanModul;
using Fibu;
using LieferantenkatalogModul;

namespace ArtikelModul
{

	public enum EnumSpeichertyp
	{
		AlteLöschen,
		Überschreiben,
		Anfügen
	}



	#region Interfaces
	public interface ITechnologiePicker
	{
		int TechnologieID
		{
			get;
			set;
		}
	}

	public interface IBelegZuordnungControl
	{
		void Init(int FAID);
	}
	#endregion
}
