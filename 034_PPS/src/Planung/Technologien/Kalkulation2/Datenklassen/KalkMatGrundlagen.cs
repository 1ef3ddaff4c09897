/*
 * Holds one material basis of a calculation work step: its variable and fixed quantities, purchase
 * price, supplier IDs, reference mode and material factor. LoadFields and GetSaveFields map these
 * fields to the columns of the table named in CreateEntityParameter, by matching column names.
 * GetMengeVar derives the variable quantity from the reference mode, and ToString builds a display
 * line from that result plus the fixed quantity and the price. GetEKLzuVK reads a purchase-to-sale
 * factor from related tables using this entity's ID. mengeVar and materialBezug must be loaded or
 * set before GetMengeVar is called.
 */
using Fenvito.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.FenvitoEinrichtung;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.SpecialControls.Einheiten;
namespace PPS.Planung.Technologien.Kalkulation2.Datenklassen
{
    using WindowsControlLibrary.Benutzerverwaltung;
    using DatabaseLibrary;
    using DatabaseLibrary.Dal;
    using PPS.Enumerations;
    using PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkEinkaufspreisGrundlagen;
    using System;
    using System.Collections.Generic;
    using WindowsControlLibrary;
    using Fenvito.Base;
    using Fenvito.Dal;
    using WindowsControlLibrary.Globalization;

    public class KalkMatGrundlagen : FenvitoDatenklasse
    {
        private string bezeichnung = "";
        private WertEinheit mengeVar;
        private WertEinheit mengeFix;
        private string nummer = "";
        private decimal ek;
        private int kalkAGGrundlagenID;
        /// <summary>
        /// Kosten, the supplier name, EKP and Nachkalkuliert are neither saved by GetSaveFields nor
        /// read by LoadFields, so they exist only in memory.
        /// </summary>
        private decimal kosten = 0;
        private int variantenID;
        private string lieferant;
        private int lieferantID;
        private int rabattID;
        private int katalogartikelID;
        private MatBgBezug materialBezug;
        private decimal materialfaktor;
        private int techPosID;
        public KalkEKP EKP;
        public bool Nachkalkuliert = false;

        public KalkMatGrundlagen(KalkAGGrundlagen parent) : base(parent)
        {
        }

        public KalkMatGrundlagen(KalkAGGrundlagen parent, int id) : base(parent, id)
        {
        }

        public KalkMatGrundlagen(KalkAGGrundlagen parent, int id, IDataReaderEx rd) : base(parent, rd, id)
        {
        }

        protected override void CreateEntityParameter(EntityParams parms)
        {
            parms.Tabelle = Schema.Tables.Kalkmatgrundlagen;
            parms.EntityBezeichnung = "Materialkalkulationgrundlage";
            parms.EntityGeschlecht = Geschlecht.Femininum;
        }

        public decimal EK
        {
            get
            {
                return ek;
            }
            set
            {
                ek = value;
            }
        }

        /// <summary>
        /// Reads only the first row of the join from this entity's EKP rows to the catalogue
        /// article and its purchase factor. With no row it returns 1 and found stays false. If
        /// bFaktorVkZuEk is set the factor is inverted, so 1.25 becomes 0.8.
        /// </summary>
        public decimal GetEKLzuVK(out bool found)
        {
            found = false;
            decimal faktor = 1;
            string sqlString = "SELECT ekf.fpfaktorekzuvk, ekf.bFaktorVkZuEk ";
            sqlString += "FROM kalkekp k ";
            sqlString += "JOIN lieferantenartikelstamm las ON las.lieferantenartikelstammid=k.katalogartikelid AND k.kalkMatGrundlagenID=" + base.ID + " ";
            sqlString += "JOIN einkauffaktor ekf ON ekf.ekfaktorid=las.ekfaktorid";
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sqlString))
            {
                if (rd.Read())
                {
                    bool faktorIsVK = false;
                    if (!rd.IsDBNull("bFaktorVkZuEk"))
                    {
                        faktorIsVK = rd.GetBoolean("bFaktorVkZuEk");
                    }
                    faktor = rd.GetNullsafeDecimal("fpfaktorekzuvk");
                    // A factor of zero or below is replaced by 1, which also keeps the inversion
                    // below from dividing by zero.
                    if (faktor <= 0)
                    {
                        faktor = 1;
                    }
                    if (faktorIsVK)
                    {
                        faktor = 1 / faktor;
                    }
                    found = true;
                }
            }
            return faktor;
        }

        /// <summary>
        /// For the runs mode, the run count is oberMenge converted to the lot size's unit divided
        /// by the lot size. For example, 500 over 100 gives 5 runs, and with mengeVar 2 the result
        /// is 10. With a material factor set, the factor is divided by mengeVar.Wert and truncated
        /// to an int, and the count is divided by that int and rounded up. For example, factor 6
        /// with mengeVar 2 gives 3, and 5 / 3 = 1.67 becomes 2. A mengeVar.Wert of zero then throws
        /// DivideByZeroException.
        /// </summary>
        public WertEinheit GetMengeVar(WertEinheit losgroesse, WertEinheit oberMenge, decimal mengeAGSoll)
        {
            Datenbankverbindung db = User.Current.Datenbankverbindung;
            if (this.materialBezug == MatBgBezug.BezugAufDurchführungen)
            {
                decimal baogesoll = WertEinheit.Dividieren(oberMenge.Convert(losgroesse.AktEinheit), losgroesse, false, false);
                //Faktor setzen falls Materialfaktor<>0
                if (MaterialFaktor != 0.0m)
                {
                    WertEinheit we = new WertEinheit(mengeVar.AktEinheit);
                    decimal faktor = materialfaktor / mengeVar.Wert;
                    int faktorint = (int)faktor;
                    // A truncated factor of 0 gives 0.1, which the rounding below turns into 1.
                    we.Wert = faktorint != 0 ? baogesoll / faktorint : 0.1m;
                    decimal merkwert = we.Wert;
                    // Floor and then add one when the fraction exceeds 0.000001, which rounds up
                    // with a tolerance. So 1.67 becomes 2, while 3.0000005 stays 3.
                    we.Wert = Convert.ToDecimal(System.Math.Floor(Convert.ToDouble(we.Wert)));
                    if (merkwert - (int)merkwert > 0.000001m)
                    {
                        we.Wert++;
                    }
                    return we;
                }
                return baogesoll * mengeVar;
            }
            else if (materialBezug == MatBgBezug.BezugAufAusbringgröße || materialBezug == MatBgBezug.BezugAufLosgröße)
            {
                if (MaterialFaktor != 0)
                {
                    WertEinheit we = new WertEinheit(mengeVar.AktEinheit);
                    decimal faktor = MaterialFaktor / mengeVar.Wert;
                    int faktorint = (int)faktor;
                    // A factor below 1 gives faktorint 0 here, and then 0.1 is used as for runs.
                    // Rounding up turns that into 1.
                    we.Wert = faktorint != 0 ? mengeAGSoll / faktorint : 0.1m;
                    decimal merkwert = we.Wert;
                    we.Wert = Convert.ToDecimal(System.Math.Floor(Convert.ToDouble(we.Wert)));
                    if (merkwert - (int)merkwert > 0.000001m)
                    {
                        we.Wert++;
                    }
                    return we;
                }
                return mengeAGSoll * mengeVar;
            }
            else
            {
                // Any other reference mode stops the calculation, and this also makes ToString
                // throw.
                throw new ApplicationException(Sprachtools.Translate("Unbekannter Material- bzw. Baugruppenbezug"));
            }
        }

        /// <summary>
        /// Adds the variable quantity for the given sizes to MengeFix and formats the sum with the
        /// configured quantity decimals. EK is formatted with the configured price decimals. The
        /// euro sign is a fixed literal.
        /// </summary>
        public string ToString(WertEinheit losgröße, WertEinheit oberMenge, decimal mengeAGSoll)
        {
            return "Lieferant: " + Lieferant + " - " + (GetMengeVar(losgröße, oberMenge, mengeAGSoll) + MengeFix).ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " * " + EK.ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " €";
        }

        protected override Parameter[] GetSaveFields()
        {
            // Each quantity goes out as two parameters, its value and its unit. The parameter
            // names must match the column names that LoadFields reads back.
            List<Parameter> parmlist = new List<Parameter>();
            parmlist.Add(new Parameter("aBezeichnung", bezeichnung));
            parmlist.Add(new Parameter("aNummer", nummer));
            parmlist.Add(new WertParameter("mengeVar", mengeVar));
            parmlist.Add(new EinheitParameter("mengeVarWE", mengeVar));
            parmlist.Add(new WertParameter("mengeFix", mengeFix));
            parmlist.Add(new EinheitParameter("mengeFixWE", mengeFix));
            parmlist.Add(new Parameter("kalkAGGrundlagenID", kalkAGGrundlagenID));
            parmlist.Add(new Parameter("variantenID", variantenID));
            // Only the mode's ID is stored, and LoadFields turns it back into the mode through
            // MatBgBezug.GetByID. A null materialBezug throws NullReferenceException here.
            parmlist.Add(new Parameter("eBezug", materialBezug.ID));
            parmlist.Add(new Parameter("fpEKP", ek));
            parmlist.Add(new Parameter("fpMaterialFaktor", materialfaktor));
            parmlist.Add(new Parameter("LieferantID", lieferantID));
            parmlist.Add(new Parameter("RabattID", rabattID));
            parmlist.Add(new Parameter("TechPosID", techPosID));
            parmlist.Add(new Parameter("KatalogartikelID", katalogartikelID));

            return parmlist.ToArray();
        }

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }

        public string Nummer
        {
            get { return nummer; }
            set { nummer = value; }
        }

        public WertEinheit MengeVar
        {
            get
            {
                return mengeVar;
            }
            set
            {
                mengeVar = value;
            }
        }

        public WertEinheit MengeFix
        {
            get
            {
                return mengeFix;
            }
            set
            {
                mengeFix = value;
            }
        }

        public int KalkAGGrundlagenID
        {
            get
            {
                return kalkAGGrundlagenID;
            }
            set
            {
                kalkAGGrundlagenID = value;
            }
        }

        public decimal Kosten
        {
            get
            {
                return kosten;
            }
            set
            {
                kosten = value;
            }
        }

        public int VariantenID
        {
            get
            {
                return variantenID;
            }
            set
            {
                variantenID = value;
            }
        }

        public string Lieferant
        {
            get { return lieferant; }
            set { lieferant = value; }
        }

        public int LieferantID
        {
            get { return lieferantID; }
            set { lieferantID = value; }
        }

        public int KatalogartikelID
        {
            get { return katalogartikelID; }
            set { katalogartikelID = value; }
        }

        public int RabattID
        {
            get { return rabattID; }
            set { rabattID = value; }
        }

        public MatBgBezug MaterialBezug
        {
            get { return materialBezug; }
            set { materialBezug = value; }
        }

        public decimal MaterialFaktor
        {
            get { return materialfaktor; }
            set { materialfaktor = value; }
        }

        public int TechPosID
        {
            get { return techPosID; }
            set { techPosID = value; }
        }

        /// <summary>
        /// Reads the same columns that GetSaveFields writes. Supplier name, costs and EKP are not
        /// restored and keep whatever values they already had.
        /// </summary>
        protected override void LoadFields(IDataReaderEx rd)
        {
            bezeichnung = rd.GetString("aBezeichnung");
            nummer = rd.GetString("aNummer");
            this.mengeVar = WE.GetWertEinheit(rd, "mengeVar");
            this.mengeFix = WE.GetWertEinheit(rd, "mengeFix");
            this.kalkAGGrundlagenID = rd.GetInt32("kalkAGGrundlagenID");
            this.variantenID = rd.GetInt32("variantenID");
            this.materialBezug = MatBgBezug.GetByID(rd.GetInt32("eBezug"));
            this.ek = rd.GetDecimal("fpEKP");
            // This goes through the property, whose setter only assigns the field, so the effect
            // matches the other direct assignments.
            MaterialFaktor = rd.GetDecimal("fpMaterialFaktor");
            this.lieferantID = rd.GetInt32("LieferantID");
            this.rabattID = rd.GetInt32("RabattID");
            this.techPosID = rd.GetInt32("TechPosID");
            this.katalogartikelID = rd.GetInt32("KatalogartikelID");
        }

        /// <summary>
        /// No checks beyond the base class: zero or negative prices and quantities, and a missing
        /// reference mode, pass through to saving.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();
        }
    }
}
