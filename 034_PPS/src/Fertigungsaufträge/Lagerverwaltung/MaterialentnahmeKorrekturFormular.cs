/*
 * A MaterialentnahmeFormular built through its base constructor with true and renamed
 * MaterialentnahmeKorrekturForm.
 */
namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
    public class MaterialentnahmeKorrekturFormular : MaterialentnahmeFormular
    {
        #region KONSTRUKTOREN
        public MaterialentnahmeKorrekturFormular() : base(true)
        {
            Name = "MaterialentnahmeKorrekturForm";
        }
        #endregion
    }
}
