/*
 * Builds a dictionary that maps the text of each row's cell at the given column to a StringValue
 * taken from the next column; Dictionary.Add throws on a repeated or null key.
 */
using MivoVo.Document.Docx;
using System.Collections.Generic;

namespace MivoVo.Document.Nkw.NkwInfoObjects
{
    public class DictionaryOfValues : RowInfosValueBase
    {
        public Dictionary<string, StringValue> Value { get; }
        public DictionaryOfValues(List<RowInfo> rowInfos, int columnIndex) : base(rowInfos, columnIndex) 
        {
            Value = new Dictionary<string, StringValue>();
            foreach(var rowInfo in rowInfos) Value.Add(rowInfo.CellInfos[columnIndex].Value, new StringValue(rowInfo, columnIndex + 1));
        }
    }
}
