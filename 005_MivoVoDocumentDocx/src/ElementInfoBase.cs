/*
 * Holds what every wrapper shares: the wrapped Open XML element, which may be null for built rows,
 * its kind, and a public Next link.
 */
using DocumentFormat.OpenXml;

namespace MivoVo.Document.Docx;

public abstract class ElementInfoBase
{
    //** Constructors **
    protected ElementInfoBase(OpenXmlElement element, ElementInfoType type)
    {
        _element = element;
        _elementInfoType = type;
    }


    //** Fields **
    protected readonly OpenXmlElement _element;
    protected readonly ElementInfoType _elementInfoType;
    public ElementInfoBase Next;

    public ElementInfoType ElementInfoType { get => _elementInfoType; }
}
