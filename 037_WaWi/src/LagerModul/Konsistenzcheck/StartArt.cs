/*
 * Two members, Leo = 0 and Lv = 1, where Leo is the default.
 */
using System.Windows.Forms;
using LagerModul;

namespace LagerModul.Konsistenzcheck
{
	public enum StartArt { Leo, Lv }
}
