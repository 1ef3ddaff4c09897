/*
 * Document status bits, each a distinct power of two from 1 to 1024, so one value can carry
 * several statuses at once; no member is 0.
 */
using System;


namespace WaWi.Belege.Base
{
    [Flags]
    public enum BelegStatus
    {
        DirektLieferbar=1,
        IndirektLieferbar=2,
        Fällig = 4,
        Liefererinnerung = 8,
        Auftragsbestätigung = 16,
        Bestellbestätigung = 32,
        Angebotswiedervorlage = 64,
        AngebotGültig = 128,
        PreisanfrageGültig = 256,
        Preisanfragewiedervorlage = 512,
        AblaufterminÜberschritten = 1024,
    }
}
