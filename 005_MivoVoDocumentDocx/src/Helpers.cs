/*
 * Declares a public class Helpers that has no members.
 */
namespace MivoVo.Document.Docx;

public class Helpers
{
}
