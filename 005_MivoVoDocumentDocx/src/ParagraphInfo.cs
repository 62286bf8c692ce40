/*
 * Wraps a paragraph as the ordered list of its Text node strings, with Value joining them without
 * separators.
 */
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using Wordprocessing = DocumentFormat.OpenXml.Wordprocessing;

namespace MivoVo.Document.Docx;

public class ParagraphInfo : ElementInfoBase
{
    //** Constructors **
    public ParagraphInfo(OpenXmlElement element) : base(element, ElementInfoType.Paragraph)
    {
        _texts = element
            .Descendants<Wordprocessing.Text>()
            .Select(t => t.Text)
            .ToList();
    }


    //** Fields **
    private List<string> _texts;

    public List<string> Texts { get => _texts; }
    public string Value { get => _texts != null ? string.Join("", _texts) : null; }


    //** Methods **
    public void AddTexts(List<string> texts, string separator = null)
    {
        if (texts == null || texts.Count == 0)
            return;

        // With no list yet, the caller's list object is kept as is, so later additions also show
        // in the caller's list.
        if (_texts == null)
            _texts = texts;
        else
        {
            // For example ["a","b"] plus ["c"] with separator " " gives ["a","b"," ","c"], so
            // Value reads "ab c".
            if (!string.IsNullOrEmpty(separator))
                _texts.Add(separator);

            _texts.AddRange(texts);
        }
    }
}
