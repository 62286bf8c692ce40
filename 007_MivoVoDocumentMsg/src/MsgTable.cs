using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MivoVo.Document.Msg
{
    /// <summary>
    /// One subsection of a gazette section with its notices. A subsection starts at a heading line
    /// "N. Name", where N is the number in its MsgTableType name and the roman prefix of that name
    /// gives the section it belongs to.
    /// </summary>
    public class MsgTable
    {
        private static readonly Dictionary<MsgTableType, string> TableNames = new Dictionary<MsgTableType, string>
        {
            {MsgTableType.I_1_SPOLKI_KOMANDYTOWO_AKCYJNE, "Spółki komandytowo-akcyjne" },
            {MsgTableType.I_2_SPOLKI_Z_OGRANICZONA_ODPOWIEDZIALNOSCIA, "Spółki z ograniczoną odpowiedzialnością" },
            {MsgTableType.I_3_SPOLKI_AKCYJNE, "Spółki akcyjne" },
            {MsgTableType.I_4_TOWARZYSTWA_UBEZPIECZEN_WZAJEMNYCH, "Towarzystwa ubezpieczeń wzajemnych" },
            {MsgTableType.I_5_INNE, "Inne" },
            {MsgTableType.II_2_ZMIANY, "Zmiany" },
            {MsgTableType.III_1_POSTANOWIENIE_O_OGLOSZENIU_UPADLOSCI, "Postanowienie o ogłoszeniu upadłości" },
            {MsgTableType.III_3_OGLOSZENIE_O_SPORZADZENIU_I_PRZEKAZANIU_SEDZIEMU_KOMISARZOWI_LISTY_WIERZYTELNOSCI, "Ogłoszenie o sporządzeniu i przekazaniu sędziemu-komisarzowi listy wierzytelności" },
            {MsgTableType.III_4_OGLOSZENIE_O_MOZLIWOSCI_PRZEGLADANIA_PLANU_PODZIALU, "Ogłoszenie o możliwości przeglądania planu podziału" },
            {MsgTableType.III_5_POSTANOWIENIE_O_UMORZENIU_POSTEPOWANIA_UPADLOSCIOWEGO, "Postanowienie o umorzeniu postępowania upadłościowego" },
            {MsgTableType.III_6_POSTANOWNIE_O_ZAKONCZENIU_POSTEPOWANIA_UPADLOSCIOWEGO, "Postanowienie o zakończeniu postępowania upadłościowego" },
            {MsgTableType.III_9_INNE, "Inne" },
            {MsgTableType.IV_1_OGLOSZENIA_WYMAGANE_PRZEZ_USTAWE_O_KRAJOWYM_REJESTRZE_SADOWYM, "Ogłoszenia wymagane przez ustawę o Krajowym Rejestrze Sądowym" },
            {MsgTableType.V_1_WEZWANIE_SPADKOBIERCOW, "Wezwanie spadkobierców" },
            {MsgTableType.V_2_OGLOSZENIE_O_WSZCZECIU_POSTEPOWANIA_O_UZNANIE_ZA_ZMARLEGO, "Ogłoszenie o wszczęciu postępowania o uznanie za zmarłego" },
            {MsgTableType.V_4_STWIERDZENIE_ZASIEDZENIA_WEZWANIE_ZAINTERESOWANYCH_PRZEZ_OGLOSZENIE, "Stwierdzenie zasiedzenia - wezwanie zainteresowanych przez ogłoszenie" },
            {MsgTableType.V_5_USTANOWIENIE_KURATORA, "Ustanowienie kuratora" },
            {MsgTableType.V_6_INNE, "Inne" },
            {MsgTableType.VIII_1_OGLOSZENIA_WYMAGANE_PRZEZ_PRAWO_BANKOWE, "Ogłoszenia wymagane przez Prawo bankowe" },
            {MsgTableType.IX_1_OGLOSZENIA_WYMAGANE_PRZEZ_PRAWO_RESTRUKTURYZACYJNE, "Ogłoszenia wymagane przez Prawo restrukturyzacyjne" },
            {MsgTableType.X_1_OGLOSZENIA_WYMAGANE_PRZEZ_USTAWE_O_RACHUNKOWOSCI, "Ogłoszenia wymagane przez ustawę o rachunkowości" },
            {MsgTableType.XI_1_INNE, "Inne" },
            {MsgTableType.XV_1_PIERWSZE, "Pierwsze" },
            {MsgTableType.XV_2_KOLEJNE, "Kolejne" },
        };

        public string TableName { get; }
        public List<MsgTableRow> Rows { get; }

        private MsgTable(MsgTableType tableType, string text)
        {
            TableName = TableNames[tableType];

            // Text before the first notice (e.g. the rest of a heading) is left out.
            var first = Regex.Match(text, @"Poz\.\ \d+\ ?\.\ ");
            Rows = first.Success ? MsgTableRow.GetRows(text.Substring(first.Index)) : null;
        }

        /// <summary>
        /// Cuts the text at each subsection heading found. In the XV mode only the XV subsections are
        /// looked for and their number before the name is optional; otherwise the number is required.
        /// Subsections without notices are left out.
        /// </summary>
        public static List<MsgTable> GetTables(string text, bool xvMode = false)
        {
            var headings = TableNames.Keys
                .Where(t => (GetSectionPrefix(t) == "XV") == xvMode)
                .SelectMany(t => GetHeadingRegex(t, xvMode).Matches(text).Cast<Match>().Select(m => Tuple.Create(t, m)))
                .OrderBy(h => h.Item2.Index)
                .ToList();

            var tables = new List<MsgTable>();
            for (var i = 0; i < headings.Count; i++)
            {
                var start = headings[i].Item2.Index + headings[i].Item2.Length;
                var end = i + 1 < headings.Count ? headings[i + 1].Item2.Index : text.Length;
                if (end < start) continue;

                var table = new MsgTable(headings[i].Item1, text.Substring(start, end - start));
                if (table.Rows != null) tables.Add(table);
            }

            return tables;
        }

        /// <summary>
        /// The whole text of a section with a single subsection; null when it has no notices.
        /// </summary>
        public static MsgTable GetDefaultTable(MsgSectionType sectionType, string text)
        {
            var tableType = TableNames.Keys.First(t => GetSectionPrefix(t) == GetSectionPrefix(sectionType));
            var table = new MsgTable(tableType, text);

            return table.Rows != null ? table : null;
        }

        /// <summary>
        /// Index of the first subsection heading of the given section in the text, or -1.
        /// </summary>
        public static int IndexOfFirstTable(MsgSectionType sectionType, string text)
        {
            var xvMode = sectionType == MsgSectionType.XV_WPISY_DO_KRAJOWEGO_REJESTRU_SADOWEGO;
            var matches = TableNames.Keys
                .Where(t => GetSectionPrefix(t) == GetSectionPrefix(sectionType))
                .Select(t => GetHeadingRegex(t, xvMode).Match(text))
                .Where(m => m.Success)
                .ToList();

            return matches.Count > 0 ? matches.Min(m => m.Index) : -1;
        }

        private static string GetSectionPrefix(Enum type)
        {
            return type.ToString().Split('_')[0];
        }

        /// <summary>
        /// A heading stands on its own line(s); the words of the name may be broken across lines.
        /// </summary>
        private static Regex GetHeadingRegex(MsgTableType tableType, bool numberOptional)
        {
            var number = Regex.Escape(tableType.ToString().Split('_')[1] + ".") + @"\ *";
            if (numberOptional) number = "(" + number + ")?";

            var name = string.Join(@"\s+", TableNames[tableType].Split(' ').Select(Regex.Escape));

            return new Regex(@"(?<=\n|^)\ *" + number + name + @"\ *\n");
        }
    }
}
