/*
 * Declares a section type whose parameterless constructor passes two empty strings to ElementBase.
 */
namespace MivoVo.Document.Docx;

public class SectionInfo : ElementBase
{
    //** Constructors **
    public SectionInfo() : base("", "")
    {
    }
}
