/*
 * Converts a whole number into upper-case words in English, French or Spanish, as a converter
 * class nested in the document-printing class. Each converter takes the largest scale first
 * (billion, million, thousand, hundred). It divides to get the count of that unit, converts the
 * count by calling itself, appends the unit name and keeps the remainder. What is left below one
 * hundred is looked up in word tables built inside the method. The Spanish converter hands the
 * hundreds to a helper that calls back into it for the multiplier; all methods are static and keep
 * no state.
 */
using System.Windows.Forms;

namespace WaWi.Belege.Base
{
    public partial class Belegdruck
    {
        // NumberToText

        public partial class ConverterNumberToText

        {
            public ConverterNumberToText()
            {
            }

            /// <summary>
            /// Zero passes every test without appending, so it returns an empty string rather than
            /// "ZERO". Example for 1234: "ONE THOUSAND " is appended, leaving 234; then "TWO
            /// HUNDRED ", leaving 34; then "THIRTY - FOUR", giving "ONE THOUSAND TWO HUNDRED THIRTY
            /// - FOUR".
            /// </summary>
            public static string NumbertoWordsEn(ulong Number)
            {
                // Parts are concatenated with their own surrounding spaces, so results can end in
                // a space, for example "ONE HUNDRED " for 100.
                string words = "";


                // The billion count is converted by recursion, so a count above 999 is itself
                // broken into thousands, millions and so on before " BILLION " is added.
                if (Number / 1000000000 > 0)        // Billion 1 000 000 000
                {

                    words += NumbertoWordsEn(Number / 1000000000) + " BILLION ";
                    Number %= 1000000000;
                }

                if (Number / 1000000 > 0)    // Million 1 000 000
                {

                    words += NumbertoWordsEn(Number / 1000000) + " MILLION ";
                    Number %= 1000000;
                }

                if (Number / 1000 > 0)    // Tausand 1 000
                {

                    words += NumbertoWordsEn(Number / 1000) + " THOUSAND ";
                    Number %= 1000;
                }

                // By this point Number is below 1000, so the recursive call for the hundreds count
                // only ever sees 1 to 9.
                if (Number / 100 > 0)  //100
                {

                    words += NumbertoWordsEn(Number / 100) + " HUNDRED ";
                    Number %= 100;
                }

                if (Number > 0)
                {

                    string[] onesArray =
                    {
                        "ZERO", "ONE", "TWO", "THREE", "FOUR", "FIVE","SIX", "SEVEN","EIGHT","NINE",
                        "TEN","ELEVEN","TWELVE","THIRTEEN","FOURTEEN","FIFTEEN","SIXTEEN","SEVENTEEN",
                        "EIGHTEEN","NINETEEN","TWENTY"
                    };

                    string[] tensArray =
                     {
                        "ZERO", "TEN","TWENTY", "THIRTY", "FORTY", "FIFTY", "SIXTY", "SEVENTY", "EIGHTY", "NINETY"
                    };

                    // Values from 1 to 20 come straight from the ones table. Above 20 the tens
                    // word is joined to a nonzero unit with " - ", so 40 gives "FORTY" and 47
                    // gives "FORTY - SEVEN".
                    if (Number > 20)
                    {
                        words += tensArray[Number / 10];
                        if (Number % 10 > 0)
                        {
                            words += " - " + onesArray[Number % 10];
                        }
                    }
                    else
                    {
                        words += onesArray[Number];
                    }
                }
                return words;
            }

            /// <summary>
            /// Follows the English scheme but adds French plural and count rules. Exactly one
            /// thousand or one hundred drops the leading count word, and one milliard or million
            /// keeps the singular unit. The part below one hundred is split into ranges because 70
            /// to 99 are built on sixty and eighty.
            /// </summary>
            public static string NumbertoWordsFr(ulong Number)
            {
                string words = "";


                if (Number / 1000000000 > 0)        // Milliard 1 000 000 000
                {
                    // A count of 1 gives "UN MILLIARD "; any larger count takes the plural, for
                    // example 3 gives "TROIS MILLIARDS ".
                    if ((Number / 1000000000) == 1)
                        words += NumbertoWordsFr(Number / 1000000000) + " MILLIARD ";
                    else
                        words += NumbertoWordsFr(Number / 1000000000) + " MILLIARDS ";
                    Number %= 1000000000;
                }

                if (Number / 1000000 > 0)    // Million 1 000 000
                {
                    if ((Number / 1000000) == 1)
                        words += NumbertoWordsFr(Number / 1000000) + " MILLION ";
                    else
                        words += NumbertoWordsFr(Number / 1000000) + " MILLIONS ";
                    Number %= 1000000;
                }

                // 1000 gives " MILLE " with no count word. 2000 gives "DEUX MILLE "; MILLE never
                // takes a plural here.
                if (Number / 1000 > 0)    // Tausand 1 000
                {
                    if ((Number / 1000) == 1)
                        words += " MILLE ";
                    else
                        words += NumbertoWordsFr(Number / 1000) + " MILLE ";
                    Number %= 1000;
                }

                if (Number / 100 > 0)   // Cent 100
                {
                    // 100 gives " CENT " and 300 gives "TROIS CENT ".
                    if ((Number / 100) == 1)
                    {
                        words += " CENT ";
                        Number %= 100;
                    }
                    else
                    {
                        words += NumbertoWordsFr(Number / 100) + " CENT ";
                        Number %= 100;
                    }

                }

                if (Number > 0)
                {

                    string[] onesArray =
                    {
                        "ZERO", "UN", "DEUX", "TROIS", "QUATRE", "CINQ","SIX", "SEPT","HUIT","NEUF",
                        "DIX","ONZE","DOUZE","TREIZE","QUATORZE","QUINZE","SEIZE","DIX-SEPT",
                        "DIX-HUIT","DIX-NEUF","VINGT"
                    };

                    // Holds the words for 11 to 19 at indices 1 to 9, so sixty or eighty plus a
                    // unit digit reads as sixty-eleven and so on; index 0 is never used, because
                    // both callers check for a nonzero digit first.
                    string[] soixantenrory =
                    {
                        "ZERO", "ONZE","DOUZE","TREIZE","QUATORZE","QUINZE","SEIZE","DIX-SEPT","DIX-HUIT","DIX-NEUF"
                    };

                    string[] tensArray =
                     {
                        "ZERO","DIX", "VINGT", "TRENTE", "QUARANTE", "CINQUANTE", "SOIXANTE",
                        "SOIXANTE-DIX", "QUATRE-VINGTS","QUATRE-VINGT-DIX"
                    };

                    // This is a plain if rather than the start of the else chain, so values up to
                    // 20 also reach the range tests below; none of those ranges match them, so
                    // nothing more is appended.
                    if (Number <= 20)
                    {
                        words += onesArray[Number];
                    }
                    // 21 gives "VINGT ET UN" and 35 gives "TRENTE-CINQ". Exactly 70 also falls in
                    // this range and reads tensArray[7], "SOIXANTE-DIX".
                    if (Number > 20 & Number <= 70)
                    {
                        words += tensArray[Number / 10];
                        if (Number % 10 == 1)
                        {
                            words += " ET " + onesArray[Number % 10];
                        }
                        else if (Number % 10 != 0)
                        {
                            words += "-" + onesArray[Number % 10];
                        }
                    }
                    else if (Number > 70 & Number < 80)
                    {
                        // 71 to 79 are built as "SOIXANTE-" plus the word for the digit plus ten,
                        // so 75 gives "SOIXANTE-QUINZE ".
                        words += "SOIXANTE-";
                        if (Number % 10 > 0)
                        {
                            words += soixantenrory[Number % 10] + " ";
                        }
                    }
                    else if (Number >= 80 & Number <= 90)
                    {
                        // 80 gives "QUATRE-VINGTS", 81 gives "QUATRE-VINGTS ET UN", and 90 reads
                        // tensArray[9], "QUATRE-VINGT-DIX".
                        words += tensArray[Number / 10];
                        if (Number % 10 == 1)
                        {
                            words += " ET " + onesArray[Number % 10];
                        }
                        else if (Number % 10 != 0)
                        {
                            words += "-" + onesArray[Number % 10] + " ";
                        }
                    }
                    else if (Number > 90 & Number < 100)
                    {
                        // 91 to 99 follow the 71 to 79 pattern on an eighty base, so 95 gives
                        // "QUATRE-VINGT-QUINZE ".
                        words += "QUATRE-VINGT-";
                        if (Number % 10 > 0)
                        {
                            words += soixantenrory[Number % 10] + " ";
                        }
                    }
                }
                return words;
            }

            /// <summary>
            /// Handles millions, thousands and hundreds, then the remainder below one hundred. A
            /// million count of 1 keeps the singular "MILLÓN", and larger counts take "MILLONES".
            /// As in the other converters, zero yields an empty string.
            /// </summary>
            public static string NumbertoWordsSp(ulong Number)
            {
                string words = "";
               
 
      

                if (Number/1000000 >0)    // Million 1 000 000
                {
                    if ((Number / 1000000) == 1)
                        words += NumbertoWordsSp(Number/1000000)+" MILLÓN ";
                    else
                        words += NumbertoWordsSp(Number / 1000000) + " MILLONES ";
                    Number %= 1000000;
                }

                if (Number / 1000 > 0)    // Mile 1 000
                {
                    // One thousand is written as plain MIL with no UN before it.
                    if ((Number / 1000) == 1)
                        words += " MIL ";
                    else
                        words += NumbertoWordsSp(Number / 1000) + " MIL ";
                    Number %= 1000;
                }

                // The helper receives the whole value below 1000, not just the hundreds digit,
                // because choosing between CIEN and CIENTO depends on whether a remainder follows.
                if (Number /100 >0 )
                {
                    words += cientosprüfungSp(Number);
                    Number %= 100;
                }

                if (Number > 0)
                {

                    string[] onesArray =
                    {
                        "ZERO", "UN", "DOS", "TRES", "CUATRO", "CINCO","SEIS", "SIETE","OCHO","NUEVE",
                        "DIEZ","ONCE","DOCE","TRECE","CATORCE","QUINCE","DIEZ Y SEIS","DIEZ Y SIETE",
                        "DIECIOCHO","DIECINUEVE","VEINTE"
                    };

                    string[] tensArray =
                     {
                        "ZERO", "DIEZ", "VEINTE", "TREINTA", "CUARENTA", "CINCUENTA",
                        "SESENTA","SETENTA", "OCHENTA","NOVENTA"
                    };

                    // 21 to 29 are joined onto the "VEINTI" prefix, so 25 gives "VEINTICINCO ".
                    // The unit check keeps 20 out, since 20 fails the range test and comes from
                    // the ones table.
                    if (Number > 20 & Number < 30)
                    {
                        words += "VEINTI";
                        if (Number % 10 > 0)
                        {
                            words += onesArray[Number % 10] + " ";
                        }
                    }
                    else if (Number >= 30)
                    {
                        // From 30 upward the tens word is joined to a nonzero unit with " Y ", so
                        // 45 gives "CUARENTA Y CINCO " and 40 gives "CUARENTA".
                        words += tensArray[Number / 10];
                        if (Number % 10 > 0)
                        {
                            words +=" Y "+ onesArray[Number % 10] + " ";
                        }
                    }
                    else
                    {
                        words += onesArray[Number];
                    }
                }
                return words;
            }
            
            /// <summary>
            /// Chooses the hundreds word for a value from 100 to 999. The caller strips the
            /// hundreds afterwards, so only this word is appended for them.
            /// </summary>
            public static string cientosprüfungSp (ulong Number)
            {
                // Exactly 100 gives "CIEN". Any value from 101 to 199 gives "CIENTO ", so 150 ends
                // up as "CIENTO CINCUENTA".
                if (Number / 100 == 1 && Number % 100 == 0)
                {
                    return "CIEN";
                }
                else if (Number / 100 == 1 && Number % 100 >= 1)
                {
                    return "CIENTO ";
                }
                else if (Number / 100 == 5)
                {
                    return "QUINIENTOS ";
                }
                else if (Number / 100 == 7)
                {
                    return "SETECIENTOS ";
                }
                else if (Number / 100 == 9)
                {
                    return "NOVECIENTOS ";
                }
                else
                {
                    // Other digits combine the recursive word with "CIENTOS" without a space, so
                    // 200 gives "DOSCIENTOS " and 300 gives "TRESCIENTOS ".
                    return NumbertoWordsSp(Number / 100) + "CIENTOS ";
                }
            }
        }
    }
}
