/*
 * Plain data record pairing a ControlButton with a ParentButton, plus an OnlyUnAble flag.
 */
namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
    // *** verwendete Namespaces ***
    using System.Windows.Forms;


    public class ButtonZuordnung
    {
        public Button ControlButton;
        public Button ParentButton;
        public bool OnlyUnAble;
    }
	

}
