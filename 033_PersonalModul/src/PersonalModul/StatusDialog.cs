using System.Windows.Forms;

using WindowsControlLibrary.Benutzerverwaltung;

namespace PersonalModul
{
	/// <summary>
	/// Dialog zur Anzeige eines Fortschrittsbalkens.
	/// </summary>
	public partial class StatusDialog : Form
	{
        #region Variablen
        private int inc;
        #endregion

        #region Konstruktor
        public StatusDialog()
		{
            InitializeComponent();

            // Without a current user the constructor returns before setting Minimum.
            if (User.Current == null) return;
            this.ucprogressBar.Minimum = 0;
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Setzt die Maximalanzahl für die Progressbar.
        /// </summary>
        /// <param name="Anzahl">Die Maximalanzahl der Anzahl im Progressbar.</param>
        public void MaximalWert(int Anzahl)
        {
            this.ucprogressBar.Maximum = Anzahl;
            inc = Anzahl;
        }

        /// <summary>
        /// Erhöht den Wert der Progressbar um Maximalanzahl / Schritt.
        /// Ist Schritt nicht größer als 0, wird um die Maximalanzahl erhöht.
        /// </summary>
        public void Schritt(int Schritt)
        {
            // Each step adds inc / Schritt with integer division, e.g. maximum 100 and Schritt 3
            // gives 33, so three steps reach 99, not 100. Increment clamps at Maximum.
            if (Schritt > 0)
                this.ucprogressBar.Increment(inc / Schritt);
            else
                this.ucprogressBar.Increment(inc);
        }

        /// <summary>
        /// Setzt den angezeigten Text zwischen zwei Schritten.
        /// </summary>
        public void UpdateTextBox(string Name)
        {
            this.laName.Text = Name;
            // Update forces an immediate repaint of the label; during a batch run on the UI
            // thread, messages are not pumped, so without it the new text would not show until the
            // run ends.
            this.laName.Update();
        }
        #endregion
	}
}
