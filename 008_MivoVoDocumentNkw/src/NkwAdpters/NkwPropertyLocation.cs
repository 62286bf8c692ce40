/*
 * Holds the location of a property, read from one row of six labelled values. Each key starts with
 * a number followed by a dot, and that number chooses the field it fills. HasValue and
 * GetRaportLine look only at the five place fields, never at NumerPorzadkowy. GetPropertyLocations
 * builds one location from the latest values of each object in a list.
 */
using MivoVo.Document.Nkw.NkwInfoObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MivoVo.Document.Nkw.NkwAdpters
{
    public class NkwPropertyLocation
    {
        #region Construktor

        /// <summary>
        /// The row must have exactly six entries or the constructor throws. Keys that do not match
        /// the pattern, or whose number is not 1 to 6, are skipped and leave their field null. Two
        /// keys with the same number write the same field, so one of the values is lost.
        /// </summary>
        public NkwPropertyLocation(Dictionary<string, string> rowValues)
        {
            if (rowValues == null) throw new Exception("Problem ustalenia lokalizacji [ERR1]");
            if (rowValues.Count != 6) throw new Exception("Problem ustalenia lokalizacji [ERR2]");            
            foreach (var rowValue in rowValues)
            {
                // For example, the key "3. Powiat" gives group 1 "3" and sets Powiat. "03. Powiat"
                // gives "03", which matches no case.
                Match m = regexNumber.Match(rowValue.Key);
                if (m.Success)
                {
                    switch (m.Groups[1].Value)
                    {
                        case "1":
                            {
                                NumerPorzadkowy = rowValue.Value;                                
                                break;
                            }                        
                        case "2":
                            {
                                Wojewodztwo = rowValue.Value;
                                break;
                            }
                        case "3":
                            {
                                Powiat = rowValue.Value;
                                break;
                            }
                        case "4":
                            {
                                Gmina = rowValue.Value;
                                break;
                            }
                        case "5":
                            {
                                Miejscowosc = rowValue.Value;
                                break;
                            }
                        case "6":
                            {
                                Dzielnica = rowValue.Value;
                                break;
                            }
                    }
                }
            }

        }


        #endregion

        #region Pola

        /// <summary>
        /// The regex is static and shared by every instance. Group 1 holds the leading digits and
        /// group 2 the label after the dot and any spaces.
        /// </summary>
        static Regex regexNumber = new Regex(@"(^\d+)\. *(.*)$");

        #endregion

        #region Właściwości

        public string NumerPorzadkowy { get; }

        public string Wojewodztwo { get; }
        public string Powiat { get; }
        public string Gmina { get; }
        public string Miejscowosc { get; }
        public string Dzielnica { get; }

        /// <summary>
        /// True as soon as any place field is non-blank; whitespace-only values count as empty.
        /// </summary>
        public bool HasValue
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Wojewodztwo)) return true;
                else if (!string.IsNullOrWhiteSpace(Powiat)) return true;
                else if (!string.IsNullOrWhiteSpace(Gmina)) return true;
                else if (!string.IsNullOrWhiteSpace(Miejscowosc)) return true;
                else if (!string.IsNullOrWhiteSpace(Dzielnica)) return true;

                return false;
            }
        }
        #endregion

        /// <summary>
        /// Joins the non-blank place fields with single spaces, from the broadest to the narrowest.
        /// For example, with only Wojewodztwo "W" and Gmina "G" set, it returns "W G". It returns
        /// null, not an empty string, when all fields are blank.
        /// </summary>
        public string GetRaportLine()
        {
            List<string> parts = new List<string>();
            if (!string.IsNullOrWhiteSpace(Wojewodztwo)) parts.Add(Wojewodztwo);
            if (!string.IsNullOrWhiteSpace(Powiat)) parts.Add(Powiat);
            if (!string.IsNullOrWhiteSpace(Gmina)) parts.Add(Gmina);
            if (!string.IsNullOrWhiteSpace(Miejscowosc)) parts.Add(Miejscowosc);
            if (!string.IsNullOrWhiteSpace(Dzielnica)) parts.Add(Dzielnica);
            if (parts.Count == 0) return null;
            else return string.Join(" ", parts);
        }

        /// <summary>
        /// A single object whose latest values do not number six makes the constructor throw, and
        /// no list is returned.
        /// </summary>
        public static List<NkwPropertyLocation> GetPropertyLocations( ListOfObjects <DictionaryOfVersionedValues> listOfObjects)
        {
            List<NkwPropertyLocation> retVal = new List<NkwPropertyLocation>();
            foreach (var p in listOfObjects.Value)
            {
                // Only the latest version of each value is read, so earlier versions of the row
                // play no part.
                retVal.Add(new NkwPropertyLocation(p.Value.GetLatestValues()));
            }
            return retVal;
        }


    }



}
