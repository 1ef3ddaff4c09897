/*
 * Declares two dialog callbacks: UpdateButtons and selecting a LeitstandEFZeitmodellPanel.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public interface ILeitstandEFZeitmodellDialog
    {
        void UpdateButtons();

        void Select(LeitstandEFZeitmodellPanel panel);
    }
}
