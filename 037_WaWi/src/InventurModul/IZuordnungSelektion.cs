/*
 * Exposes a ZuordnungsID and a delete call that takes a User, an ID and a flag.
 */
using WindowsControlLibrary.Benutzerverwaltung;

namespace InventurModul
{
	public interface IZuordnungSelektion
	{
		int ZuordnungsID { get; }
		void DeleteZuordnungEinzeln(User user, int ID, bool forInterface);
	}
}
