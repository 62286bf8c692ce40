/*
 * Models a table row as CellInfo wrappers, built from a TableRow's direct TableCell children or,
 * through Create, from paragraphs, one cell per paragraph.
 */
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using Wordprocessing = DocumentFormat.OpenXml.Wordprocessing;

namespace MivoVo.Document.Docx;

public class RowInfo : ElementInfoBase
{
    //** Constructors **
    public RowInfo(Wordprocessing.TableRow row) : base(row, ElementInfoType.Row)
    {
        _cellInfos = [];

        foreach (OpenXmlElement cell in row)
        {
            if (cell is Wordprocessing.TableCell tableCell)
                _cellInfos.Add(new CellInfo(tableCell));
        }
    }

    /// <summary>
    /// Rows built this way wrap no element, so the base element is null.
    /// </summary>
    private RowInfo(IList<ParagraphInfo> paragraphInfos) : base(null, ElementInfoType.Row)
    {
        _cellInfos = [];

        foreach (ParagraphInfo paraInfo in paragraphInfos)
        {
            _cellInfos.Add(CellInfo.Create(paraInfo));
        }
    }


    public static RowInfo Create(IList<ParagraphInfo> paragraphInfos)
    {
        return new RowInfo(paragraphInfos);
    }


    //** Fields **
    private readonly List<CellInfo> _cellInfos;
    /// <summary>
    /// This Next is typed RowInfo and is separate from the inherited Next field.
    /// </summary>
    public RowInfo Next { get; set; }

    public List<CellInfo> CellInfos { get => _cellInfos; }
    /// <summary>
    /// Cell values are joined with one space, so cells "a" and "b" read "a b".
    /// </summary>
    public string Value { get => _cellInfos != null ? string.Join(" ", _cellInfos.Select(ci => ci.Value)) : null; }
}
