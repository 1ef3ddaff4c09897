/*
 * Base contract that IArtikelPosition and ITextPosition extend: the owning IBeleg, position
 * number, type and print view, plus SetPosition, Save, Delete and WirdGelöscht.
 */
using System.Windows.Forms;

namespace BelegeModul
{
	public interface IPosition : DatabaseLibrary.IDatabaseRow
	{
		decimal TempÜberführungsMenge { get; set; }
		PositionsTyp PositionsTyp { get; set; }
		IBeleg Beleg { get; }
		int BelegPosition { get; set; }
		ArtikelDruckAnsicht ArtikelDruckAnsicht { get; set; }

		void SetPosition();
		void Save();
		void Delete();
		bool WirdGelöscht { get; }
		int ConstraintFremdleistungID();
	} // public interface IPosition
} // namespace BelegeModul
