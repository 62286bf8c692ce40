/*
 * Table wrapper that hands its table to NkwTableInfoBase and declares a read-only Items list.
 */
using MivoVo.Document.Nkw.NkwInfoObjects;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
	public class NkwTable_0_4_Info : NkwTableInfoBase
	{
		public ListOfObjects<DictionaryOfVersionedValues> Items { get; }

		public NkwTable_0_4_Info(NkwTable nkwTable) : base(nkwTable)
		{
        }
	}
}
