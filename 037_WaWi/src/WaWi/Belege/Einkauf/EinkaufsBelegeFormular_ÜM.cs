/*
 * Declares an internal class with a fixed COM GUID and an empty constructor; it holds no state or
 * behaviour of its own.
 */
using System;

using System.Runtime.InteropServices;
using System.Windows.Forms;
using CrystalDecisions.Shared;

using FiBuModul.Base;

using DatabaseLibrary;

using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
namespace WaWi.Belege.Einkauf
{
    [Guid("E36B02EE-483C-4DE9-B3D8-7C1F93AC3D64")]     
    internal class EinkaufsBelegeFormular_ÜM
    {
        public EinkaufsBelegeFormular_ÜM()
        {
           
        }   
    }
}
