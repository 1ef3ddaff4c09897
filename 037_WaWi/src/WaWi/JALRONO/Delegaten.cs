/*
 * Declares DispatcherEventHandler, an event-style delegate taking sender and DispatcherEventArgs.
 */
using System;

namespace WaWi.JALRONO
{
    public delegate void DispatcherEventHandler(Object sender, DispatcherEventArgs e);
}
