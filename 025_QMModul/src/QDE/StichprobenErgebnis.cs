/*
 * Possible results of a Stichprobe: Keins, OK or Fehler.
 */
namespace QMModul.QDE
{
	public enum StichprobenErgebnis {Keins, OK, Fehler};
}
