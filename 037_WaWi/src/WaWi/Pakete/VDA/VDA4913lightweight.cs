/*
 * Reads the vda4913datensatz rows for one verladungid and turns each into a small read-only object
 * with its ID, transfer time, transfer number and customer text. Instances come only from
 * GetByVerladung, which fills the private fields straight from the reader.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace WaWi.Pakete.VDA
{
    public class VDA4913lightweight
    {
        private int id;
        private DateTime übertragung;
        private int übertragungsNr;

        public int ID
        {
            get { return id; }
        }
        public DateTime Übertragung
        {
            get { return übertragung; }
        }
        public int ÜbertragungsNr
        {
            get { return übertragungsNr; }
        }
        private string kunde = "";
        public string Kunde
        {
            get { return kunde; }
        }

        /// <summary>
        /// Private so that every instance is built by GetByVerladung, which sets all four fields.
        /// </summary>
        private VDA4913lightweight() { }

        public static List<VDA4913lightweight> GetByVerladung(int verladungid)
        {
            List<VDA4913lightweight> result = new List<VDA4913lightweight>();
            // The verladungid goes into the SQL text as a number, so no parameters are passed; the
            // reader is disposed after the loop.
            using (IDataReaderEx vdar = User.Current.Datenbankverbindung.getResultReaderEx("SELECT vda4913datensatzid,akundenbez,dtuebertragung,uenum FROM vda4913datensatz WHERE verladungid=" + verladungid, new Parameter[0]))
            {
                while (vdar.Read())
                {
                    VDA4913lightweight kommiheaderl = new VDA4913lightweight();
                    kommiheaderl.id = vdar.GetInt32("vda4913datensatzid");
                    kommiheaderl.übertragung = vdar.GetDateTime("dtuebertragung");
                    kommiheaderl.übertragungsNr = vdar.GetInt32("uenum");
                    kommiheaderl.kunde = vdar.GetString("akundenbez");
                    result.Add(kommiheaderl);
                }
            }
            // Returns an empty list, not null, when no rows match.
            return result;
        }
    }
}
