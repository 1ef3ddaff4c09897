using System;

namespace GeschäftspartnerModul
{
    public class AnspVorauswahlEventArgs : EventArgs
    {
        public readonly Geschäftspartner Firma;

        /// <summary>
        /// hierüber kann ein Eventhandler einen Ansprechpartner vorauswählen
        /// </summary>
        public int AnspID;

        public AnspVorauswahlEventArgs(Geschäftspartner Firma)
        {
            this.Firma = Firma;
        }
    }
}
