/*
 * Walks the top-level children of a document body and keeps paragraphs and tables, in body order,
 * as ParagraphInfo and TableInfo wrappers.
 */
using System.Collections.Generic;
using DocumentFormat.OpenXml;
using Wordprocessing = DocumentFormat.OpenXml.Wordprocessing;

namespace MivoVo.Document.Docx;

public class DocumentInfo
{
    private readonly List<ElementInfoBase> _elementInfos = null;

    //** Constructors **
    public DocumentInfo(Wordprocessing.Document document, bool skipParagraphsWithoutText = true)
    {
        _elementInfos = [];

        foreach (OpenXmlElement bodyChildElement in document.Body)
        {
            // Matching on the full type name string keeps only these two exact types; any other
            // body child is skipped.
            switch (bodyChildElement.GetType().ToString())
            {
                case "DocumentFormat.OpenXml.Wordprocessing.Paragraph":
                    ParagraphInfo paragraphInfo = new(bodyChildElement);

                    // A paragraph with no Text descendants, such as an empty line, is dropped
                    // unless skipping is off; one holding a single empty Text element still has
                    // Count 1 and is kept.
                    if (!skipParagraphsWithoutText || paragraphInfo.Texts.Count > 0)
                        _elementInfos.Add(paragraphInfo);

                    break;

                case "DocumentFormat.OpenXml.Wordprocessing.Table":
                    _elementInfos.Add(new TableInfo(bodyChildElement));

                    break;
            }
        }
    }


    //** Fields **
    public List<ElementInfoBase> ElementInfos { get => _elementInfos; }
}
