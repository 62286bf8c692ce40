/*
 * Wraps a table as RowInfo entries, one per direct TableRow child in document order; other
 * children such as table properties are skipped.
 */
using System.Collections.Generic;
using DocumentFormat.OpenXml;
using Wordprocessing = DocumentFormat.OpenXml.Wordprocessing;

namespace MivoVo.Document.Docx;

public class TableInfo : ElementInfoBase
{
    //** Constructors **
    public TableInfo(OpenXmlElement element) : base(element, ElementInfoType.Table)
    {
        _rowInfos = [];

        // Only direct children are examined, so rows of a table nested inside a cell are not added
        // here.
        foreach (OpenXmlElement rowElement in element)
        {
            if (rowElement is Wordprocessing.TableRow tableRow)
                _rowInfos.Add(new RowInfo(tableRow));
        }
    }


    //** Fields **
    private readonly List<RowInfo> _rowInfos;

    public List<RowInfo> RowInfos { get => _rowInfos; }
}
