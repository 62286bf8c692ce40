/*
 * Opens a .docx file read-only and builds DocumentInfo snapshots of its body; GetDocumentInfo
 * needs the package open, so call it before Dispose, which closes it.
 */
using System;
using System.IO;
using DocumentFormat.OpenXml.Packaging;

namespace MivoVo.Document.Docx;

public class DataReader : IDisposable
{
    private readonly WordprocessingDocument _wordprocessingDocument = null;

    public DataReader(FileInfo docxFileInfo)
    {
        // The false argument opens the package without edit access.
        _wordprocessingDocument = WordprocessingDocument.Open(docxFileInfo.FullName, false);
    }

    public void Dispose()
    {
        _wordprocessingDocument?.Close();
    }

    public DocumentInfo GetDocumentInfo(bool skipParagraphsWithoutText = true)
    {
        return new DocumentInfo(_wordprocessingDocument.MainDocumentPart.Document, skipParagraphsWithoutText);
    }
}
