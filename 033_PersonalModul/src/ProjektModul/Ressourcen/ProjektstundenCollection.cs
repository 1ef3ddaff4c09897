using System;
using System.Collections.Generic;
using WindowsControlLibrary.Base;

namespace ProjektModul.Ressourcen
{
    /// <summary>
    /// Eine ProjektstundenCollection
    /// </summary>
    public class ProjektstundenCollection : ZephirBaseCollection
    {
        #region Konstruktoren
        /// <summary>
        /// Erstellt eine leere Collection.
        /// </summary>
        public ProjektstundenCollection()
        { }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Auflistungselement mit dem angegebenen IndexWert.
        /// </summary>
        public Projektstunde this[int index]
        {
            // The cast throws if an element of another type was placed in the underlying list.
            get { return (Projektstunde)BaseList[index]; }
            // Unlike Add, the setter accepts any Projektstunde including null without a check.
            set { BaseList[index] = value; }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Fügt ein Element an das Ende der Collection an.
        /// </summary>
        /// <param name="an">Das anzufügende Element.</param>
        public void Add(Projektstunde an)
        {
            // Duplicates and null are not rejected; the same entry can be added more than once.
            BaseList.Add(an);
        }

        /// <summary>
        /// Entfernt ein Element aus der Collection.
        /// </summary>
        /// <param name="an">Das zu entfernende Objekt.</param>
        public void Remove(Projektstunde an)
        {
            // Removes only the first matching occurrence; a missing element is ignored without an
            // error.
            BaseList.Remove(an);
        }

        /// <summary>
        /// Entfernt alle Elemente aus der Collection.
        /// </summary>
        public void Clear()
        {
            BaseList.Clear();
        }

        /// <summary>
        /// Prüft, ob ein Element bereits in der Collection ist.
        /// </summary>
        /// <param name="an">Zu prüfendes Element.</param>
        /// <returns>True, wenn Element bereits vorhanden ist, sonst False.</returns>
        public bool Contains(Projektstunde an)
        {
            return BaseList.Contains(an);
        }

        /// <summary>
        /// Gibt den IndexWert des gesuchten Objektes.
        /// </summary>
        /// <param name="an">Gesuchtes Element.</param>
        /// <returns>Den IndexWert des Objektes.</returns>
        public int IndexOf(Projektstunde an)
        {
            // Returns -1 when the element is not in the collection.
            return BaseList.IndexOf(an);
        }
        #endregion        
    }
}
