/*
 * Holds serial-number helpers for the article module. Increment adds one to the trailing run of
 * digits in a serial string, carrying to the left and lengthening the run when every digit rolls
 * over. SerialVorgabe and ChargenVorgabe are fixed sets of numbered, labelled options built on
 * EnumWrapper, with typed lookups for the full list or a single ID.
 */
using System;
using System.Windows.Forms;

namespace ArtikelModul
{
    public class Seriennummern
    {
        public static string Increment(string num)
        {
            // An empty input has no digits to carry, so it is returned unchanged instead of
            // becoming "1".
            if (num == "")
            {
                return "";
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder(num);
            bool addedOne = true;
            int position;
            // Walks left only through the trailing digits. Once the carry is spent, the remaining
            // digits are left alone, but the loop still runs to the first non-digit, which leaves
            // position just before the digit run.
            for (position = sb.Length - 1; position >= 0 && Char.IsDigit(sb[position]); position--)
            {
                if (addedOne)
                {
                    char test;

                    test = ++sb[position];
                    if (test > '9')
                    {
                        sb[position] = '0';
                        addedOne = true;
                    }
                    else
                    {
                        addedOne = false;
                    }
                }
            }

            // A carry that is still set means every trailing digit was 9 or there were none. For
            // example, "A99" becomes "A00" and then "A100", and "AB" becomes "AB1".
            if (addedOne == true)
            {
                sb.Insert(position + 1, "1");
            }
            return (sb.ToString());
        }
    }

    public sealed class SerialToolkit
    {
        public const decimal IgnoreEKP = -1;
    }        

    public class SerialVorgabe:WindowsControlLibrary.Base.EnumWrapper
    {
        private SerialVorgabe(int val,string bez):base(val,bez){}
        public static SerialVorgabe Keine =   new SerialVorgabe(0,"Keine");
        public static SerialVorgabe Hochzählen = new SerialVorgabe(1,"Hochzählen");
        public static SerialVorgabe Addon = new SerialVorgabe(2,"Addon");
        public new static SerialVorgabe[] GetValues(){
            return (SerialVorgabe[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(SerialVorgabe));
        }
        /// <summary>
        /// Hides the base static lookup, passes typeof(SerialVorgabe) to it and casts its result to
        /// this type.
        /// </summary>
        public new static SerialVorgabe GetByID(int val){
            return (SerialVorgabe)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(SerialVorgabe), val);
        }
    }


    public class ChargenVorgabe:WindowsControlLibrary.Base.EnumWrapper
    {
        private ChargenVorgabe(int val,string bez):base(val,bez){}
        public static readonly ChargenVorgabe Keine =   new ChargenVorgabe(0,"Keine");
        public static readonly ChargenVorgabe Hochzählen = new ChargenVorgabe(1,"Hochzählen");
        public static readonly ChargenVorgabe Addon = new ChargenVorgabe(2,"Addon");
        /// <summary>
        /// Adds a fourth option with ID 3 that SerialVorgabe does not have.
        /// </summary>
        public static readonly ChargenVorgabe Feststellen = new ChargenVorgabe(3,"Feststellen");
        public new static ChargenVorgabe[] GetValues(){
            return (ChargenVorgabe[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(ChargenVorgabe));
        }
        public new static ChargenVorgabe GetByID(int val){
            return (ChargenVorgabe)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(ChargenVorgabe), val);
        }
    }
}
