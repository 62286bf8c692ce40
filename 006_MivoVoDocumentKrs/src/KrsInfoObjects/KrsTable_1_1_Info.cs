using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Krs.KrsInfoObjects
{
    public class KrsTable_1_1_Info : KrsTableInfoBase
    {
        public DictionaryOfVersionedValues Items { get; }

        /// <summary>
        /// Używane do znalezienia 1 i 3 atrybutu
        /// </summary>
        private Dictionary<string, string> _latestValues = null;

        public KrsTable_1_1_Info(KrsTable krsTable)
            : base(krsTable)
        {
            // Attributes are keyed by the index in the first column; the properties below read
            // indexes 1, 2 and 3.
            Items = new DictionaryOfVersionedValues(krsTable.RowInfos, 0);
        }

        /// <summary>
        /// Ostatnia wartość atrybutu równego 1 - Forma prawna
        /// </summary>
        public string LastLegalForm
        {
            get
            {
                // The error text prints the constant 1, not a value taken from the table.
                if (!LatestValues.ContainsKey("1"))
                    throw new Exception($@"Missing Legal Form IDX [ERR1]: {1}");

                return LatestValues["1"];
            }
        }

        /// <summary>
        /// Ostatnia wartość atrybutu równego 3 - Firma podmiotu
        /// </summary>
        public string LastCompanyName
        {
            get
            {
                // The printed number is the constant 2 although the lookup key is "3".
                if (!LatestValues.ContainsKey("3"))
                    throw new Exception($@"Missing Company Name IDX [ERR2]: {2}");

                return LatestValues["3"];
            }
        }

        /// <summary>
        /// Czy podmiot jest aktywny na podstawie atrybutu 2.
        /// true - aktywny
        /// false - nieaktywny
        /// </summary>
        public bool IsActive
        {
            get
            {
                var subItem = Items.GetItemValues("2");

                if (subItem == null)
                    throw new Exception($@"Missing values for key [ERR3]: {2}");

                // Last() throws on an empty list before the null check below is reached.
                var lastVal = subItem.Value.Last();

                if (lastVal == null) 
                    throw new Exception($@"Missing last value for key [ERR4]: {2}");

                // The entity counts as active only while the latest value has "-" as its removal
                // index, meaning it has not been struck out.
                return lastVal.IndeksWykreslenia.Equals("-");
            }
        }

        /// <summary>
        /// Lista ostatnich wartości dla atrybutów krsTable.
        /// Klucz: indeks atrybutu
        /// Wart: wartość atrybutu
        /// </summary>
        private Dictionary<string, string> LatestValues
        {
            get
            {
                // Latest values are computed once on first access and cached; later changes to
                // Items are not seen.
                if (_latestValues == null)
                    _latestValues = Items.GetLatestValues();

                return _latestValues;
            }
        }
    }
}
