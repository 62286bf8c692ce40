/*
 * Splits a parsed Word document of a KRS register extract into named sections and turns each
 * section's tables into typed table info objects. GetSections walks the document's elements and
 * starts a new group at each paragraph whose text contains a known section heading, then builds
 * one KrsSection per group. The constructor gets the section's tables from KrsTable.GetTables and
 * passes them to KrsSectionFromTables. That method first merges unnumbered continuation tables
 * into the preceding numbered table. It then matches each numbered table, by section name, rubric
 * number and title, to a specific info class. Failures are swallowed for optional sections but
 * rethrown for the required ones.
 */
using MivoVo.Document.Krs.KrsInfoObjects;
using MivoVo.Document.Docx;
using System;
using System.Collections.Generic;
using System.Linq;
namespace MivoVo.Document.Krs
{
    // Krs Rozdział zawiera szereg tabel oraz szeregi nagłówków.
    // Rozdziały Krs dzielą się na Z Rejestru, dział 1 itd.
    public class KrsSection
    {
        /// <summary>
        /// Raw elements of the section, kept only by the constructor that receives element infos;
        /// Paragraphs reads from this list.
        /// </summary>
        private readonly List<ElementInfoBase> _elementInfos;
        /// <summary>
        /// Numbered tables in document order, with rows from unnumbered continuation tables already
        /// appended to them.
        /// </summary>
        public List<KrsTable> Tables { get; }
        /// <summary>
        /// Typed info objects, one per table whose section, rubric and title matched a known
        /// combination.
        /// </summary>
        public List<KrsTableInfoBase> KrsTableInfos { get; }
        /// <summary>
        /// Tables that come after the point where rubric numbers stop increasing; they are kept
        /// apart and never classified.
        /// </summary>
        public List<KrsTable> AdditionalKrsTables { get; }
        public string SectionName { get; }
        // Błąd przy odczycie tych sekcji przerywa parsowanie dokumentu
        public static IList<string> RequiredKrsSections = new List<string> {
            "KRAJOWY REJESTR SĄDOWY",
            "Z REJESTRU",
            "Dział 1",
            "Dział 2"
        };
        /// <summary>
        /// The order of this list matters: the constructor uses a name's index to pick the
        /// isSecondPage flag.
        /// </summary>
        public static IList<string> KrsSections = new List<string> {
            "KRAJOWY REJESTR SĄDOWY",
            "Z REJESTRU",
            "Dział 1",
            "Dział 2",
            "Dział 3",
            "Dział 4",
            "Dział 5",
            "Dział 6"
        };
        /// <summary>
        /// Builds a section from raw document elements: the elements are grouped into tables first,
        /// then classified.
        /// </summary>
        public KrsSection(string sectionName, List<ElementInfoBase> elementInfos)
        {
            try
            {
                SectionName = sectionName;
                _elementInfos = elementInfos;
                // Index 0 ("KRAJOWY REJESTR SĄDOWY") and 1 ("Z REJESTRU") give false, and so does
                // an unknown name, since IndexOf returns -1. "Dział 1" (index 2) and every later
                // section give true.
                var isSecondPage = KrsSections.IndexOf(sectionName) > 1;
                // If this throws for an optional section, the three list properties below are
                // never assigned and stay null.
                var krsTables = KrsTable.GetTables(elementInfos, isSecondPage);
                Tables = new List<KrsTable>();
                KrsTableInfos = new List<KrsTableInfoBase>();
                AdditionalKrsTables = new List<KrsTable>();
                KrsSectionFromTables(krsTables);
            }   // Jeżeli nie udało się posegregować sekcji na tabele to jest to ok o ile sekcja nie jest obligatoryjna
            catch (Exception) {
                // Only the four names in RequiredKrsSections let the exception escape; for any
                // other section the partly built object is returned as is.
                if (RequiredKrsSections.Contains(sectionName)) throw;
            }
        }
        // Tworzenie sekcji z istniejących tabel
        public KrsSection(string sectionName, List<KrsTable> krsTables)
        {
            // Builds a section from tables that are already split, skipping KrsTable.GetTables; no
            // element list is stored.
            try
            {
                SectionName = sectionName;
                Tables = new List<KrsTable>();
                KrsTableInfos = new List<KrsTableInfoBase>();
                AdditionalKrsTables = new List<KrsTable>();
                KrsSectionFromTables(krsTables);
            }   // Jeżeli nie udało się posegregować sekcji na tabele to jest to ok o ile sekcja nie jest obligatoryjna
            catch (Exception)
            {
                // Same rule as the other constructor: only required sections propagate the
                // failure.
                if (RequiredKrsSections.Contains(sectionName)) throw;
            }
        }
        /// <summary>
        /// Keeps only elements tagged as paragraphs and casts them to ParagraphInfo, returning a
        /// new list on each read.
        /// </summary>
        public List<ParagraphInfo> Paragraphs => _elementInfos.Where(ei => ei.ElementInfoType == ElementInfoType.Paragraph).Select(ei => ei as ParagraphInfo).ToList();
        // Utworzenie sekcji na podstawie tabel
        private void KrsSectionFromTables(List<KrsTable> krsTables)
        {
            // A null table list skips the merging stage; the classification stage below then runs
            // over an empty Tables list.
            if (krsTables != null) {
                // First stage: the input tables are changed in place, because trailing rows are
                // removed and continuation rows are appended to earlier tables.
                foreach (var krsTable in krsTables) {
                    // Nie dotyczy
                    if (!string.IsNullOrWhiteSpace(krsTable.Title) && krsTable.Title.Equals("Nie dotyczy")) continue;
                    // Usuń wiersze z pustymi wartościami na końcu tabeli
                    while (krsTable.RowInfos.Count > 0 && string.IsNullOrWhiteSpace(krsTable.RowInfos.Last().Value)) {
                        // Strips blank trailing rows one at a time from the end, so a table whose
                        // rows are all blank ends with zero rows.
                        krsTable.RowInfos.Remove(krsTable.RowInfos.Last());
                    }
                    if (Tables.Count == 0) {
                        // The first table kept must carry a rubric number, because unnumbered
                        // tables can only be merged into an earlier one. A "Nie dotyczy" table is
                        // skipped before this check, so it cannot trigger the error.
                        if (string.IsNullOrWhiteSpace(krsTable.Number)) throw new Exception("first table error");
                    }
                    // A table without a number is a continuation of the previous numbered table
                    // split across pages. If it has no rows left after trimming, it is simply
                    // dropped.
                    if (string.IsNullOrWhiteSpace(krsTable.Number)) {
                        // Dodaj wiersze do poprzedniej tabeli
                        if (krsTable.RowInfos.Count > 0) {
                            var previousTable = Tables.Last();
                            // When the previous table already has more than two rows, the
                            // continuation rows are appended directly.
                            if (previousTable.RowInfos.Count > 2) previousTable.RowInfos.AddRange(krsTable.RowInfos);
                            else // previousTable zawiera tylko wiersz z Nagłówkami podrozdziału
                            {
                                var firstRow = krsTable.RowInfos.First();
                                // Because && binds tighter than ||, this matches either the exact
                                // text or any first row containing both "wprow." and "wykr.". Such
                                // a row is the second half of a header split across two tables.
                                if (firstRow.Value == "  wprow. wykr. "
                                    || firstRow.Value.Contains("wprow.") && firstRow.Value.Contains("wykr."))   // te Nagłówki dzielą się na dwie części
                                    previousTable.RowInfos.AddRange(krsTable.RowInfos);
                                else {
                                    previousTable = Tables.FindLast(t => t.RowInfos.Count >= 0);
                                    previousTable.RowInfos.AddRange(krsTable.RowInfos);
                                }
                            }
                        }
                    }
                    else Tables.Add(krsTable);
                }
            }
            if (Tables != null) {
                var firstAdditionalTable = false;
                var maxIndex = 0;
                foreach (var krsTable in Tables) {
                    // Tables with fewer than three rows are neither classified nor counted toward
                    // maxIndex; they stay only in Tables.
                    if (krsTable.RowInfos.Count < 2) continue; // za krótkie tabele są pomijane
                    if (krsTable.RowInfos.Count < 3) continue; // za krótkie tabele są pomijane
                    // The rubric number comes from the Number text, e.g. "Rubryka 12" gives 12.
                    // Any other text makes int.Parse throw, and the constructor's catch then
                    // decides whether the error propagates.
                    var tableIndex = int.Parse(krsTable.Number.Replace("Rubryka ", ""));
                    // Example: rubrics 1, 2, 3, 1 in that order. The second 1 is not above
                    // maxIndex 3, so that table and every table after it go to
                    // AdditionalKrsTables. A repeated number such as 2, 2 triggers the same
                    // switch.
                    if (!firstAdditionalTable) {
                        // Jeżeli numer tabeli nie rośnie, ta i wszystkie dalsze tabele uznaje się za dodatkowe
                        if (tableIndex > maxIndex) maxIndex = tableIndex;
                        else firstAdditionalTable = true;
                    }
                    // Once set, the flag is never cleared, so this holds for all remaining tables
                    // in the loop.
                    if (firstAdditionalTable) {
                        AdditionalKrsTables.Add(krsTable);
                        continue;
                    }
                    // The match key joins section and rubric, e.g. "Dział 1" and "Rubryka 4" give
                    // "Dział 1 Rubryka 4".
                    var sectionName = $"{SectionName} {krsTable.Number}";
                    // In each case, a title match creates the typed info object; otherwise the
                    // table goes to MoveKrsTable. Inside the foreach, a continue in a case jumps
                    // to the next table, so those recognised titles get no info object and no
                    // MoveKrsTable call.
                    switch (sectionName) {
                        case "Z REJESTRU Rubryka 1":
                            if (krsTable.Title == "Lista wpisów") KrsTableInfos.Add(new KrsTable_0_1_Info(krsTable));
                            else
                                MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 1 Rubryka 1":
                            if (krsTable.Title == "Dane podmiotu") KrsTableInfos.Add(new KrsTable_1_1_Info(krsTable));
                            else
                                MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 1 Rubryka 2":
                            if (krsTable.Title == "Siedziba i adres podmiotu") KrsTableInfos.Add(new KrsTable_1_2_Info(krsTable));
                            else
                                MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 1 Rubryka 3":
                            if (krsTable.Title == "Oddziały") KrsTableInfos.Add(new KrsTable_1_3_Info(krsTable));
                            else
                                MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 1 Rubryka 4":
                            // Both the agreement and the statute title are accepted here, since
                            // the rubric can carry either one depending on the entity.
                            if (krsTable.Title == "Informacje o umowie" || krsTable.Title == "Informacje o statucie") KrsTableInfos.Add(new KrsTable_1_4_Info(krsTable));
                            else
                                MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 1 Rubryka 5":
                            // dopuszcza tabelę z pustym nagłówkiem
                            if (string.IsNullOrWhiteSpace(krsTable.Title)) continue;
                            MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 1 Rubryka 6":
                            if (krsTable.Title == "Sposób powstania spółki") continue;
                            MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 1 Rubryka 7":
                            if (krsTable.Title == "Dane wspólników" || krsTable.Title == "Dane jedynego akcjonariusza") KrsTableInfos.Add(new KrsTable_1_7_Info(krsTable));
                            else
                                MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 1 Rubryka 8":
                            if (krsTable.Title == "Kapitał spółki") {
                                KrsTableInfos.Add(new KrsTable_1_8_Info(krsTable));
                            }
                            else
                                MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 1 Rubryka 9":
                            if (krsTable.Title == "Emisja akcji") continue;
                            MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 1 Rubryka 10":
                            if (krsTable.Title == "Wzmianka o podjęciu uchwały o emisjach obligacji zamiennych") continue;
                            MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 1 Rubryka 11":
                            // dopuszcza tabelę z pustym nagłówkiem
                            if (string.IsNullOrWhiteSpace(krsTable.Title)) continue;
                            MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 2 Rubryka 1":
                            // Either title wording is accepted for the representation rubric; both
                            // produce the same info class.
                            if (krsTable.Title == "Uprawnieni do reprezentowania spółki" || krsTable.Title == "Organ uprawniony do reprezentacji podmiotu") KrsTableInfos.Add(new KrsTable_2_1_Info(krsTable));
                            else
                                MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 2 Rubryka 2":
                            if (krsTable.Title == "Organ nadzoru") KrsTableInfos.Add(new KrsTable_2_2_Info(krsTable));
                            else
                                MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 2 Rubryka 3":
                            if (krsTable.Title == "Prokurenci") KrsTableInfos.Add(new KrsTable_2_3_Info(krsTable));
                            else
                                MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 3 Rubryka 1":
                            if (krsTable.Title == "Przedmiot działalności") KrsTableInfos.Add(new KrsTable_3_1_Info(krsTable));
                            else
                                MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 3 Rubryka 2":
                            if (krsTable.Title == "Wzmianki o złożonych dokumentach") continue;
                            MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 3 Rubryka 3":
                            // Both listed titles are passed over without an info object.
                            if (krsTable.Title == "Informacje o posiadanych akcjach i udziałach spółki" || krsTable.Title == "Sprawozdania grupy kapitałowej") continue;
                            MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 3 Rubryka 4":
                            if (krsTable.Title == "Przedmiot działalności statutowej organizacji pożytku publicznego") continue;
                            MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 3 Rubryka 5":
                            // Both the named title and a blank title are passed over; any other
                            // title is sent to MoveKrsTable.
                            if (krsTable.Title == "Informacja o dniu kończącym rok obrotowy" || string.IsNullOrWhiteSpace(krsTable.Title)) continue;
                            MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 4 Rubryka 1":
                            if (krsTable.Title == "Zaległości") KrsTableInfos.Add(new KrsTable_4_1_Info(krsTable));
                            else
                                MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 4 Rubryka 2":
                            if (krsTable.Title == "Wierzytelności") continue;
                            MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 4 Rubryka 3":
                            // The title comparisons here and below need exact, full-length
                            // equality, so any change in wording sends the table to MoveKrsTable
                            // instead.
                            if (krsTable.Title == "Informacje o oddaleniu wniosku o ogłoszenie upadłości na podstawie art. 13 ustawy z 28 lutego 2003 r. Prawo upadłościowe albo o zabezpieczeniu majątku dłużnika w postępowaniu w przedmiocie ogłoszenia upadłości albo w postępowaniu restrukturyzacyjnym albo po prawomocnym umorzeniu postępowania restrukturyzacyjnego"
                                || krsTable.Title == "Informacje o zabezpieczeniu majątku dłużnika w postępowaniu upadłościowym poprzez zawieszenie prowadzonych przeciwko niemu egzekucji, o oddaleniu wniosku o ogłoszenie upadłości z uwagi na fakt, że majątek niewypłacalnego dłużnika nie wystarcza na zaspokojenie kosztów postępowania") continue;
                            MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 4 Rubryka 4":
                            if (krsTable.Title == "Umorzenie prowadzonej przeciwko podmiotowi egzekucji z uwagi na fakt, że z egzekucji nie uzyska się sumy wyższej od kosztów egzekucyjnych") continue;
                            MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 5 Rubryka 1":
                            if (krsTable.Title == "Kurator") KrsTableInfos.Add(new KrsTable_5_1_Info(krsTable));
                            else
                                MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 6 Rubryka 1":
                            if (krsTable.Title == "Likwidacja") KrsTableInfos.Add(new KrsTable_6_1_Info(krsTable));
                            else
                                MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 6 Rubryka 2":
                            if (krsTable.Title == "Informacje o rozwiązaniu lub unieważnieniu spółki" || krsTable.Title == "Informacje o rozwiązaniu lub unieważnieniu podmiotu") KrsTableInfos.Add(new KrsTable_6_2_Info(krsTable));
                            else
                                MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 6 Rubryka 3":
                            // Only an exactly empty title is passed over here; a whitespace-only
                            // title does not match and goes to MoveKrsTable.
                            if (krsTable.Title == "") continue;
                            MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 6 Rubryka 4":
                            if (krsTable.Title == "Informacja o połączeniu, podziale lub przekształceniu") continue;
                            MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 6 Rubryka 5":
                            if (krsTable.Title == "Informacja o postępowaniu upadłościowym") continue;
                            MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 6 Rubryka 6":
                            if (krsTable.Title == "Informacja o postępowaniu układowym") continue;
                            MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 6 Rubryka 7":
                            if (krsTable.Title == "Informacja o zawieszeniu działalności gospodarczej") continue;
                            MoveKrsTable(this, krsTable);
                            break;
                        case "Dział 6 Rubryka 8":
                            // dopuszcza tabelę z pustym nagłówkiem
                            if (string.IsNullOrWhiteSpace(krsTable.Title)) continue;
                            MoveKrsTable(this, krsTable);
                            break;
                        // Keys with no case, such as rubrics beyond those listed or section names
                        // outside the list, always go to MoveKrsTable.
                        default:    // część spółek i organizacji posiadają niestandardowe nagłówki
                            MoveKrsTable(this, krsTable);
                            break;
                    }
                }
            }
        }
        private void MoveKrsTable(KrsSection section, KrsTable krsTable)
        {
            switch (krsTable.Title) {
                case "Oddziały":
                    break;
                case "Informacja o dniu kończącym rok obrotowy":
                    break;
                case "Likwidacja":
                    break;
                case "Informacje o rozwiązaniu lub unieważnieniu spółki":
                    break;
            }
        }
        public string GetNextSectionName()
        {
            // The local list has the same order as KrsSections.
            var sectionsNames = new List<string> {
                "KRAJOWY REJESTR SĄDOWY",
                "Z REJESTRU",
                "Dział 1",
                "Dział 2",
                "Dział 3",
                "Dział 4",
                "Dział 5",
                "Dział 6"
            };
            // An unknown SectionName gives -1, which the increment turns into 0, so the result is
            // "KRAJOWY REJESTR SĄDOWY".
            var index = sectionsNames.IndexOf(SectionName);
            index++;
            // For "Dział 6" the index becomes 8, equal to the count, so the method returns null.
            // For "Dział 2" it returns "Dział 3".
            if (index < sectionsNames.Count) return sectionsNames[index];
            return null;
        }
        /// <summary>
        /// Groups the document elements by section heading and builds a KrsSection for each group.
        /// Any required section that fails to parse makes this method throw.
        /// </summary>
        public static Dictionary<string, KrsSection> GetSections(Docx.DocumentInfo documentInfo)
        {
            var elementInfos = documentInfo.ElementInfos;
            var sectionsInfo = new Dictionary<string, List<ElementInfoBase>>();
            string krsSectionName = null;
            List<ElementInfoBase> krsSectionInfo = null;
            foreach (var elementInfo in elementInfos) {
                // Elements that are not paragraphs become null after the as cast, so they never
                // change the current section.
                string krsSectionNameTest = GetSectionNameFromParagraphInfo(elementInfo as ParagraphInfo);
                if (!string.IsNullOrEmpty(krsSectionNameTest)) {
                    krsSectionName = krsSectionNameTest;
                    // A heading seen again continues filling the list of that name instead of
                    // starting a new one, so both stretches end up in a single section.
                    if (sectionsInfo.ContainsKey(krsSectionName)) krsSectionInfo = sectionsInfo[krsSectionName];
                    else {
                        krsSectionInfo = new List<ElementInfoBase>();
                        sectionsInfo.Add(krsSectionName, krsSectionInfo);
                    }
                }
                // The heading paragraph itself is added to its own section. Elements before the
                // first heading are dropped because the list is still null.
                if (krsSectionInfo != null) krsSectionInfo.Add(elementInfo);
            }
            // Each KrsSection is built from its grouped elements under the same name used as the
            // dictionary key.
            return sectionsInfo.ToDictionary(s => s.Key, s => new KrsSection(s.Key, s.Value));
        }
        private static string GetSectionNameFromParagraphInfo(ParagraphInfo paragraphInfo)
        {
            // Returns null when there is no paragraph or the paragraph has no text runs.
            if (paragraphInfo == null) return null;
            if (paragraphInfo.Texts.Count == 0) return null;
            // Text runs are joined with single spaces, and each run of three spaces is reduced to
            // one before matching.
            var paragraphText = string.Join(" ", paragraphInfo.Texts).Replace("   ", " ");// Check for section change
            // The first name in this order that appears anywhere in the text wins. Any paragraph
            // that merely contains, for example, "Dział 2" inside longer text also counts as that
            // section's heading.
            foreach (var krsSection in new[] { "KRAJOWY REJESTR SĄDOWY", "Z REJESTRU", "Dział 1", "Dział 2", "Dział 3", "Dział 4", "Dział 5", "Dział 6" }) if (paragraphText.Contains(krsSection)) return krsSection;
            return null;
        }
    }
}
