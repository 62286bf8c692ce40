/*
 * Base for table wrappers: keeps the NkwTable given to it and forwards its Number and Title.
 */
using MivoVo.Document.Docx;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
	public class NkwTableInfoBase
	{
		protected readonly NkwTable NkwTable;

		protected NkwTableInfoBase(NkwTable nkwTable)
		{
			NkwTable = nkwTable;
		}

		public string Number => NkwTable.Number;

		public string Title => NkwTable.Title;
	}
}
