/*
 * Groups the rows from column 0 with GetNumberWithoutDotGroupsWithListItems and stores one
 * DocumentInfo per group, keyed by the group key.
 */
using System.Collections.Generic;
using MivoVo.Document.Docx;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class NkwTable_ZRPW_Info : NkwTableInfoBase
    {

        /// <summary>
        /// This field is initialised inline, so Items is empty rather than null when no groups are
        /// found.
        /// </summary>
        public Dictionary<string, DocumentInfo> Items = new Dictionary<string, DocumentInfo>();
        public NkwTable_ZRPW_Info(NkwTable nkwTable) : base(nkwTable)
        {

            var groups = Helpers.GetNumberWithoutDotGroupsWithListItems(nkwTable.RowInfos, 0, false, true);
            foreach (var group in groups)
            {
                Items.Add(group.Key, new DocumentInfo(group.Value));

            }

        }
    }
}
