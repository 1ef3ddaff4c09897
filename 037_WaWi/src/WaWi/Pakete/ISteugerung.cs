/*
 * Declares what an implementing class must provide: a load step, a current record, a type string,
 * and parameterless record actions.
 */
using System;
using System.Windows.Forms;

namespace WaWi.Pakete
{
    public interface ISteugerung
    {
        void ControlLaden();

        /// <summary>
        /// Only a getter is declared, so how the current record gets set is left to each
        /// implementing class.
        /// </summary>
        DatabaseLibrary.Base.IDatensatz aktDatensatz { get; }
        
        void Neu();
        		
		bool Speichern();
        
        void Verwerfen();
        
        void Löschen();
        
        void KeinDatensatzGewählt();

        void Bearbeiten();

        String Typ { get; }

    }
}
