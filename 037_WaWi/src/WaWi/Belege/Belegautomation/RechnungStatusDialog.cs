/*
 * Shows a read-only progress log and one button that either stops a running process or closes the
 * dialog. Callers append to the log through AddText, AddChar and ClearAddText, and set IsWorking
 * to mark the start and end of work; the setter swaps the button caption to match. The click
 * handler checks the same flag and calls one of two virtual hooks, which subclasses may override.
 */
using System;
using System.Windows.Forms;

using WindowsControlLibrary.BaseControls;

namespace WaWi.Belege.Belegautomation
{
    public partial class RechnungStatusDialog : WindowsControlLibrary.Base.ZephirBaseDialog
    {
        /// <summary>
        /// Set this through IsWorking, not directly, so that the button caption stays in step with
        /// it.
        /// </summary>
        private bool isWorking;
        private string buttonTextIsWorking;
        private string buttonTextIsNotWorking;

        /// <param name="buttonTextIsWorking">Text des Abbruch-Buttons, während der Prozess läuft</param>
        /// <param name="buttonTextIsNotWorking">Text des Abbruch-Buttons, wenn der Prozess abgeschlossen ist.</param>
        public RechnungStatusDialog(string buttonTextIsWorking = "Prozess stoppen", string buttonTextIsNotWorking= "Fenster schließen")
        {
            InitializeComponent();

            this.buttonTextIsWorking = buttonTextIsWorking;
            this.buttonTextIsNotWorking = buttonTextIsNotWorking;

            // A new dialog starts idle, so the button shows the closing caption until IsWorking is
            // set to true.
            buStop.Text = buttonTextIsNotWorking;
        }

        private string ButtonText
        {
            set
            {
                buStop.Text = value;
            }
        }

        public bool IsWorking
        {
            get
            {
                return isWorking;
            }
            set
            {
                isWorking = value;
                if (isWorking == true)
                    buStop.Text = buttonTextIsWorking;
                else
                    buStop.Text = buttonTextIsNotWorking;
            }
        }


        /// <summary>
        /// Puts absatz line breaks before the text, so AddText("x", 2) appends "\r\n\r\nx"; with
        /// absatz 0 the text continues the last line.
        /// </summary>
        public void AddText(string text, int absatz = 1)
        {
            for (int i = 0; i<absatz; i++)
                tbVerlaufsanzeige.Text += "\r\n";

            tbVerlaufsanzeige.Text += text;
        }

        public void ClearAddText(string text)
        {
            Clear();
            tbVerlaufsanzeige.Text += text;
        }

        public void Clear()
        {
            tbVerlaufsanzeige.Clear();
        }


        public string GetText()
        {
            return tbVerlaufsanzeige.Text;
        }

        /// <summary>
        /// Fügt eine Linie aus angegebenen Zeichen am Textende ein
        /// </summary>
        /// <param name="zeichen">belibiges Zeichen</param>
        /// <param name="anzahl">Wie oft soll das Zeichen eingefügt werden (Linienlänge)</param>
        public void AddChar(char zeichen, int anzahl)
        {
            // A zero or negative anzahl adds nothing, not even the line break; AddChar('-', 3)
            // appends "\r\n---".
            if (anzahl > 0)
            {
                string einfuegen = "\r\n";

                for (int i = 0; i < anzahl; i++)
                    einfuegen += zeichen.ToString();

                tbVerlaufsanzeige.Text += einfuegen;
            }
        }

        private void buStop_Click(object sender, EventArgs e)
        {
            // While work is running, one click only clears the flag and shows the closing caption;
            // a second click closes the dialog.
            if (isWorking == true)
                CodeIsWorking();
            else
                CodeIsNotWorking();
        }

        /// <summary>
        /// The base version halts no work itself; it only clears the flag and resets the caption.
        /// </summary>
        protected virtual void CodeIsWorking()
        {
            IsWorking = false;
        }

        protected virtual void CodeIsNotWorking()
        {
            this.Close();
        }
    }
}
