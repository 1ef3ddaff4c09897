using System;

namespace WaWi.Geschäftspartner.Ansprechpartner
{
    /// <summary>
    /// Event-Argumente für das AnsprVorauswahl-Event
    /// </summary>
    public class AnspVorauswahlEventArgs: EventArgs
    {
        /// <summary>
        /// Aktuelle Firma
        /// </summary>
        public readonly Geschäftspartner Firma;
        /// <summary>
        /// Ansprechpartner
        /// </summary>
        public Ansprechpartner AnsprechPartner;

        /// <summary>
        /// ID des Ansprechpartners
        /// </summary>
        public int AnspID;

        /// <summary>
        /// Carries the current partner fixed at creation; a handler can fill in the contact or its
        /// ID as its preselection.
        /// </summary>
        public AnspVorauswahlEventArgs(Geschäftspartner Firma)
        {
            this.Firma = Firma;
        }
    }
}
