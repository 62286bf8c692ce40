/*
 * Splits cleaned document text into sections by finding each heading, then turns each section's
 * text into tables through MsgTable. SectionNames holds the title for each MsgSectionType, and
 * SectionTemplates holds the regex for that heading as it appears across extracted lines.
 * GetSections runs the templates over a shrinking remainder of the text and closes the previous
 * section at each heading it finds. The MsgSection constructor then picks a MsgTable parsing mode
 * by section type. After splitting, any table whose row count disagrees with its span of row
 * positions is reported on the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MivoVo.Document.Msg
{
  public class MsgSection
  {
    public static string MONITOR_SĄDOWY_I_GOSPODARCZY = "MONITOR SĄDOWY i GOSPODARCZY";
    public static string WYKAZ_PUNKTOW_PRZYJMOWANIA_OGLOSZEN_DO_MONITORA_SADOWEGO_I_GOSPODARCZEGO = "Wykaz Punktów Przyjmowania Ogłoszeń do Monitora Sądowego i Gospodarczego";
    public static string SPIS_TRESCI = "SPIS TREŚCI";
    public static readonly string I_OGLOSZENIA_WYMAGANE_PRZEZ_KODEKS_SPOLEK_HANDLOWYCH = "I. OGŁOSZENIA WYMAGANE PRZEZ KODEKS SPÓŁEK HANDLOWYCH";
    public static string II_WPISY_DO_EWIDENCJI_PARTII_POLITYCZNYCH = "II. WPISY DO EWIDENCJI PARTII POLITYCZNYCH";
    public static string III_OGLOSZENIA_WYMAGANE_PRZEZ_PRAWO_UPADLOSCIOWE = "III. OGŁOSZENIA WYMAGANE PRZEZ PRAWO UPADŁOŚCIOWE";
    public static string IV_OGLOSZENIA_WYMAGANE_PRZEZ_USTAWE_O_KRAJOWYM_REJESTRZE_SADOWYM = "IV. OGŁOSZENIA WYMAGANE PRZEZ USTAWĘ O KRAJOWYM REJESTRZE SĄDOWYM";
    public static string V_OGLOSZENIA_WYMAGANE_PRZEZ_KODEKS_POSTEPOWANIA_CYWILNEGO = "V. OGŁOSZENIA WYMAGANE PRZEZ KODEKS POSTĘPOWANIA CYWILNEGO";
    public static string VIII_OGLOSZENIA_WYMAGANE_PRZEZ_PRAWO_BANKOWE = "VIII. OGŁOSZENIA WYMAGANE PRZEZ PRAWO BANKOWE";
    public static string IX_OGLOSZENIA_WYMAGANE_PRZEZ_PRAWO_RESTRUKTURYZACYJNE = "IX. OGŁOSZENIA WYMAGANE PRZEZ PRAWO RESTRUKTURYZACYJNE";
    public static string X_OGLOSZENIA_WYMAGANE_PRZEZ_USTAWE_O_RACHUNKOWOSCI = "X. OGŁOSZENIA WYMAGANE PRZEZ USTAWĘ O RACHUNKOWOŚCI";
    public static string XI_INNE = "XI. INNE";
    public static string INDEKS = "INDEKS";
    public static string XV_WPISY_DO_KRAJOWEGO_REJESTRU_SADOWEGO = "XV. WPISY DO KRAJOWEGO REJESTRU SĄDOWEGO";

    /// <summary>
    /// Titles keyed by section type. GetSections stores them as SectionName, and
    /// MsgDocument.CorrectText drops a line beside a page number when it contains any of these
    /// values.
    /// </summary>
    public static Dictionary<MsgSectionType, string> SectionNames = new Dictionary<MsgSectionType, string>
    {
      {MsgSectionType.MONITOR_SĄDOWY_I_GOSPODARCZY, MONITOR_SĄDOWY_I_GOSPODARCZY },
      {MsgSectionType.WYKAZ_PUNKTOW_PRZYJMOWANIA_OGLOSZEN_DO_MONITORA_SADOWEGO_I_GOSPODARCZEGO, WYKAZ_PUNKTOW_PRZYJMOWANIA_OGLOSZEN_DO_MONITORA_SADOWEGO_I_GOSPODARCZEGO },
      {MsgSectionType.SPIS_TRESCI, SPIS_TRESCI },
      {MsgSectionType.I_OGLOSZENIA_WYMAGANE_PRZEZ_KODEKS_SPOLEK_HANDLOWYCH, I_OGLOSZENIA_WYMAGANE_PRZEZ_KODEKS_SPOLEK_HANDLOWYCH },
      {MsgSectionType.II_WPISY_DO_EWIDENCJI_PARTII_POLITYCZNYCH, II_WPISY_DO_EWIDENCJI_PARTII_POLITYCZNYCH },
      {MsgSectionType.III_OGLOSZENIA_WYMAGANE_PRZEZ_PRAWO_UPADLOSCIOWE, III_OGLOSZENIA_WYMAGANE_PRZEZ_PRAWO_UPADLOSCIOWE },
      {MsgSectionType.IV_OGLOSZENIA_WYMAGANE_PRZEZ_USTAWE_O_KRAJOWYM_REJESTRZE_SADOWYM, IV_OGLOSZENIA_WYMAGANE_PRZEZ_USTAWE_O_KRAJOWYM_REJESTRZE_SADOWYM },
      {MsgSectionType.V_OGLOSZENIA_WYMAGANE_PRZEZ_KODEKS_POSTEPOWANIA_CYWILNEGO, V_OGLOSZENIA_WYMAGANE_PRZEZ_KODEKS_POSTEPOWANIA_CYWILNEGO },
      {MsgSectionType.VIII_OGLOSZENIA_WYMAGANE_PRZEZ_PRAWO_BANKOWE, VIII_OGLOSZENIA_WYMAGANE_PRZEZ_PRAWO_BANKOWE },
      {MsgSectionType.IX_OGLOSZENIA_WYMAGANE_PRZEZ_PRAWO_RESTRUKTURYZACYJNE, IX_OGLOSZENIA_WYMAGANE_PRZEZ_PRAWO_RESTRUKTURYZACYJNE },
      {MsgSectionType.X_OGLOSZENIA_WYMAGANE_PRZEZ_USTAWE_O_RACHUNKOWOSCI, X_OGLOSZENIA_WYMAGANE_PRZEZ_USTAWE_O_RACHUNKOWOSCI },
      {MsgSectionType.XI_INNE, XI_INNE },
      {MsgSectionType.INDEKS, INDEKS },
      {MsgSectionType.XV_WPISY_DO_KRAJOWEGO_REJESTRU_SADOWEGO, XV_WPISY_DO_KRAJOWEGO_REJESTRU_SADOWEGO },
    };

    /// <summary>
    /// Heading patterns matched against the remaining text. Most need a leading newline and allow
    /// optional spaces around each heading line. The first has no leading \n, so it can match at
    /// the very start. The XV pattern makes its numeral optional and allows its lines to run
    /// together.
    /// </summary>
    public static Dictionary<MsgSectionType, string> SectionTemplates = new Dictionary<MsgSectionType, string>
    {
      {MsgSectionType.MONITOR_SĄDOWY_I_GOSPODARCZY, @"\ *MONITOR\ *\n\ *SĄDOWY i GOSPODARCZY\ *\n" },
      {MsgSectionType.WYKAZ_PUNKTOW_PRZYJMOWANIA_OGLOSZEN_DO_MONITORA_SADOWEGO_I_GOSPODARCZEGO, @"\n\ *Wykaz Punktów Przyjmowania Ogłoszeń\ *\n\ *do Monitora Sądowego i Gospodarczego\ *\n" },
      {MsgSectionType.SPIS_TRESCI, @"\n\ *SPIS TREŚCI\ *\n" },
      {MsgSectionType.I_OGLOSZENIA_WYMAGANE_PRZEZ_KODEKS_SPOLEK_HANDLOWYCH, @"\n\ *I\.\ *\n\ *OGŁOSZENIA\ *\n\ *WYMAGANE PRZEZ KODEKS\ *\n\ *SPÓŁEK HANDLOWYCH\ *\n" },
      {MsgSectionType.II_WPISY_DO_EWIDENCJI_PARTII_POLITYCZNYCH, @"\n\ *II\.\ *\n\ *WPISY DO EWIDENCJI\ *\n\ *PARTII POLITYCZNYCH\ *\n" },
      {MsgSectionType.III_OGLOSZENIA_WYMAGANE_PRZEZ_PRAWO_UPADLOSCIOWE, @"\n\ *III\.\ *\n\ *OGŁOSZENIA WYMAGANE\ *\n\ *PRZEZ PRAWO\ *\n\ *UPADŁOŚCIOWE\ *\n" },
      {MsgSectionType.IV_OGLOSZENIA_WYMAGANE_PRZEZ_USTAWE_O_KRAJOWYM_REJESTRZE_SADOWYM, @"\n\ *IV\.\ *\n\ *OGŁOSZENIA WYMAGANE\ *\n\ *PRZEZ USTAWĘ\ *\n\ *O KRAJOWYM REJESTRZE\ *\n\ *SĄDOWYM\ *\n" },
      {MsgSectionType.V_OGLOSZENIA_WYMAGANE_PRZEZ_KODEKS_POSTEPOWANIA_CYWILNEGO, @"\n\ *V\.\ *\nOGŁOSZENIA WYMAGANE\ *\n\ *PRZEZ KODEKS\ *\n\ *POSTĘPOWANIA CYWILNEGO\ *\n" },
      {MsgSectionType.VIII_OGLOSZENIA_WYMAGANE_PRZEZ_PRAWO_BANKOWE, @"\n\ *VIII\.\ *\n\ *OGŁOSZENIA\ *\n\ *WYMAGANE PRZEZ PRAWO\ *\n\ *BANKOWE\ *\n" },
      {MsgSectionType.IX_OGLOSZENIA_WYMAGANE_PRZEZ_PRAWO_RESTRUKTURYZACYJNE, @"\n\ *IX\.\ *\n\ *OGŁOSZENIA\ *\n\ *WYMAGANE PRZEZ PRAWO\ *\n\ *RESTRUKTURYZACYJNE\ *\n" },
      {MsgSectionType.X_OGLOSZENIA_WYMAGANE_PRZEZ_USTAWE_O_RACHUNKOWOSCI, @"\n\ *X\.\ *\n\ *OGŁOSZENIA WYMAGANE PRZEZ USTAWĘ\ *\n\ *O RACHUNKOWOŚCI\ *\n" },
      {MsgSectionType.XI_INNE, @"\n\ *XI\.\ *\n\ *INNE\ *\n" },
      {MsgSectionType.INDEKS, @"\n\ *INDEKS\ *\n" },
      {MsgSectionType.XV_WPISY_DO_KRAJOWEGO_REJESTRU_SADOWEGO, @"\n(\ *XV\.\ *)?\ *WPISY\ *\n?\ *DO KRAJOWEGO REJESTRU\ *\n?\ *SĄDOWEGO\ *\n" }
    };

    /// <summary>
    /// Null or empty when no table was built; in that case _text keeps the raw section text
    /// instead.
    /// </summary>
    public List<MsgTable> Tables { get; }
    public MsgSectionType SectionType { get; }
    public string SectionName { get; }
    private readonly string _text;

    /// <summary>
    /// Private, so instances come only from GetSections.
    /// </summary>
    private MsgSection(MsgSectionType sectionType, string sectionName, string text)
    {
      SectionType = sectionType;
      SectionName = sectionName;

      try
      {
        // Types IV, VIII, IX, X and XI are parsed as one default table, and Tables stays null if
        // GetDefaultTable returns null. XV calls GetTables with true. Every other type uses
        // GetTables with its default arguments.
        switch (sectionType)
        {
          case MsgSectionType.IV_OGLOSZENIA_WYMAGANE_PRZEZ_USTAWE_O_KRAJOWYM_REJESTRZE_SADOWYM:
          case MsgSectionType.VIII_OGLOSZENIA_WYMAGANE_PRZEZ_PRAWO_BANKOWE:
          case MsgSectionType.IX_OGLOSZENIA_WYMAGANE_PRZEZ_PRAWO_RESTRUKTURYZACYJNE:
          case MsgSectionType.X_OGLOSZENIA_WYMAGANE_PRZEZ_USTAWE_O_RACHUNKOWOSCI:
          case MsgSectionType.XI_INNE:
            var table = MsgTable.GetDefaultTable(sectionType, text);
            if (table != null) Tables = new List<MsgTable>() { table };
            break;
          case MsgSectionType.XV_WPISY_DO_KRAJOWEGO_REJESTRU_SADOWEGO:
            Tables = MsgTable.GetTables(text, true);
            break;
          default:
            Tables = MsgTable.GetTables(text);
            break;
        }

        // The raw text is kept only when parsing produced no table, so a section holds either
        // tables or text.
        if (Tables == null || Tables.Count < 1)
        {
          _text = text;
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    /// <summary>
    /// Returns sections in the order their headings are found. Text before the first matched
    /// heading is dropped, and the list is empty when no template matches.
    /// </summary>
    public static List<MsgSection> GetSections(string text)
    {
      var sections = new List<MsgSection>();

      var fText = text;

      MsgSectionType? lastSectionType = null;

      // Templates are tried in the dictionary's enumeration order. Each search runs only on the
      // text after the previous heading, so a heading placed earlier than one already matched is
      // not found. Each type gives at most one section.
      foreach (var sectionTemplate in SectionTemplates)
      {
        var match = Regex.Match(fText, sectionTemplate.Value, RegexOptions.Singleline);
        if (match.Success)
        {
          string nextSectionText = null;

          var matchIndex = match.Index;

          // The text up to this heading belongs to the previous section. IndexOfFirstTable, given
          // the new section's type, can report that the new section's first table starts before
          // its heading. That tail is moved to the new section. For example, with 500 characters
          // and index 420, characters 0 to 419 close the previous section and 420 to 499 are put
          // in front of the remainder.
          if (lastSectionType != null)
          {
            var lastSectionText = fText.Substring(0, matchIndex);

            var newSectionIdx = MsgTable.IndexOfFirstTable(sectionTemplate.Key, lastSectionText);
            if (newSectionIdx > -1)
            {
              nextSectionText = lastSectionText.Substring(newSectionIdx);
              lastSectionText = lastSectionText.Substring(0, newSectionIdx);
            }

            sections.Add(new MsgSection(lastSectionType.Value, SectionNames[lastSectionType.Value], lastSectionText));
          }

          // Cuts off everything through the heading. The moved tail is joined with "\n" so its
          // last line stays separate from the remainder's first line.
          fText = fText.Substring(matchIndex + match.Groups[0].Value.Length);
          if (!string.IsNullOrWhiteSpace(nextSectionText)) fText = nextSectionText + "\n" + fText;

          lastSectionType = sectionTemplate.Key;
        }
      }

      // Whatever follows the last matched heading becomes the final section.
      if (lastSectionType != null) sections.Add(new MsgSection(lastSectionType.Value, SectionNames[lastSectionType.Value], fText));

      debug();

      return sections;

      // For each table with rows, it expects consecutive positions, so Count must equal 1 + last
      // position - first position. Positions 3 to 7 need 5 rows; with 4 rows it prints the
      // section, the table and both counts. The sections are not changed.
      void debug()
      {
        foreach(var section in sections)
        {
          if (section.Tables == null || section.Tables.Count == 0) continue;

          foreach(var table in section.Tables)
          {
            if (table.Rows == null || table.Rows.Count == 0) continue;

            if (table.Rows.Count != (1 + table.Rows.Last().Position - table.Rows.First().Position))
            {
              Console.WriteLine(section.SectionName);
              Console.WriteLine("  " + table.TableName);
              Console.WriteLine($"    First row position: {table.Rows.First().Position}");
              Console.WriteLine($"    Last row position: {table.Rows.Last().Position}");
              Console.WriteLine($"    Number of positions: {table.Rows.Count}");
              Console.WriteLine($"    Number of positions (test): {(1 + table.Rows.Last().Position - table.Rows.First().Position)}");
            }
          }
        }
      }
    }
  }
}
