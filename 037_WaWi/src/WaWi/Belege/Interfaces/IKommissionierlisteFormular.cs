/*
 * Disposable, showable form contract; object.GetType already satisfies its GetType member.
 */
using System;

namespace WaWi.Belege.Interfaces
{
    public interface IKommissionierlisteFormular:IDisposable
    {
        Type GetType();
        void Show();
    }
}
