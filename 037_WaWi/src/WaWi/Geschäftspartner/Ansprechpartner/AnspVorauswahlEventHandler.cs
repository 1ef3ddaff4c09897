/*
 * Event handler signature whose arguments are AnspVorauswahlEventArgs.
 */
using System;

namespace WaWi.Geschäftspartner.Ansprechpartner
{
    public delegate void AnspVorauswahlEventHandler(Object sender, AnspVorauswahlEventArgs e);
}
