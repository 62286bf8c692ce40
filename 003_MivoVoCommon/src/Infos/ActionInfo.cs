/*
 * Builds lists of ObjectName, Id and Title triples that name the objects a document, grid row or
 * message object refers to. GetActionInfo makes one triple from a document and prefixes KRS
 * titles. The string overload parses a JSON array and keeps the first triple for each combined
 * key. The DataRowView overload first parses the row's Akcje column that way, then appends one
 * triple per non-blank reference column from ReferenceColumnNames, skipping the type named by
 * context, and returns null rather than an empty list. The MsgObjectItem overload starts with an
 * Entity triple and adds one per non-blank identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using MivoVo.Common.Models;

namespace MivoVo.Common.Infos
{
    public class ActionInfo
    {
        #region objectName

        public string ObjectName { get; set; }

        #endregion objectName

        #region id

        public string Id { get; set; }

        #endregion id

        #region title

        public string Title { get; set; }

        #endregion title

        /// <summary>
        /// ObjectName is "Document" plus the type, so a KRS document gets "DocumentKRS", and its
        /// title becomes "KRS " plus the document number.
        /// </summary>
        public static ActionInfo GetActionInfo(DocumentItem documentItem)
        {
            var actionInfo = new ActionInfo
            {
                ObjectName = "Document" + documentItem.DocumentType,
                Id = documentItem.Id.ToString(),
                Title = documentItem.DocumentNumber
            };
            if (documentItem.DocumentType.Equals("KRS"))
                actionInfo.Title = "KRS " + actionInfo.Title;
            return actionInfo;
        }

        public static List<ActionInfo> GetActionInfos(string actionsString)
        {
            // A JSON null gives null here, and that null is passed on to the caller unchanged.
            var actionInfos = JsonConvert.DeserializeObject<List<ActionInfo>>(actionsString);
            if (actionInfos == null)
                return null;
            var actionInfoDictionary = new Dictionary<string, ActionInfo>();
            string actionInfoKey;
            foreach (var actionInfo in actionInfos)
            {
                // The key joins all three fields with underscores, e.g. KRS, 123 and "KRS 123"
                // give "KRS_123_KRS 123"; later triples with the same key are dropped and the
                // first is kept.
                actionInfoKey = actionInfo.ObjectName + "_" + actionInfo.Id + "_" + actionInfo.Title;
                if (!actionInfoDictionary.ContainsKey(actionInfoKey))
                    actionInfoDictionary.Add(actionInfoKey, actionInfo);
            }
            return actionInfoDictionary.Select(item => item.Value).ToList();
        }

        public static List<ActionInfo> GetActionInfos(System.Data.DataRowView dataRowView, string context = null)
        {
            if (dataRowView != null && dataRowView.Row != null)
            {
                List<ActionInfo> actionInfos = new List<ActionInfo>();

                // When present, the Akcje column holds a JSON array of triples that the string
                // overload parses and de-duplicates.
                if (dataRowView.Row.Table.Columns.Contains("Akcje"))
                {
                    var actionInfos1 = GetActionInfos(dataRowView.Row["Akcje"].ToString());
                    if (actionInfos1 != null)
                        actionInfos.AddRange(actionInfos1);
                }                

                string[] referenceColumnNameElements;
                string columnName;
                string referenceType;
                string elementName;
                foreach (var referenceColumnName in ReferenceColumnNames)
                {
                    // Missing parts fall back to the column name, so "KRS" gives column, type and
                    // label KRS, while "Nazwa podmiotu|Entity|Podmiot" reads column Nazwa
                    // podmiotu, type Entity and label Podmiot.
                    referenceColumnNameElements = referenceColumnName.Split('|');
                    columnName = referenceColumnNameElements[0];
                    referenceType = referenceColumnNameElements.Length > 1 ? referenceColumnNameElements[1] : referenceColumnNameElements[0];
                    // A non-empty context leaves out the reference of that type, e.g. context
                    // "NIP" skips the NIP column.
                    if (!string.IsNullOrEmpty(context))
                    {
                        if (context.Equals(referenceType))
                        {
                            continue;
                        }
                    }
                    elementName = referenceColumnNameElements.Length > 2 ? referenceColumnNameElements[2] : referenceColumnNameElements[0];
                    if (dataRowView.Row.Table.Columns.Contains(columnName))
                    {
                        object value = dataRowView.Row[columnName];
                        // DBNull and blank values add nothing; a value 1234 in column NIP gives Id
                        // "1234", ObjectName "NIP" and Title "NIP 1234", appended without the key
                        // check used for Akcje.
                        if (value == null || value == DBNull.Value)
                        {
                            continue;
                        }

                        string valueAsString = value.ToString();
                        if (!string.IsNullOrWhiteSpace(valueAsString))
                        {
                           actionInfos.Add(new ActionInfo { Id=valueAsString, ObjectName=referenceType, Title =elementName+" " + valueAsString });
                        }
                    }
                }
                // If neither Akcje nor any reference column added an entry, the caller gets null.
                if (actionInfos.Count > 0)
                    return actionInfos;
            }
            return null;
        }

        public static List<ActionInfo> GetActionInfos(MivoVo.Common.Models.Msg.MsgObjectItem msgObjectItem)
        {
            if (msgObjectItem != null)
            {
                List<ActionInfo> actionInfos = new List<ActionInfo>();

                // This entry is added even when EntityName is null or blank, so a non-null item
                // never yields an empty list.
                actionInfos.Add(new ActionInfo { Id = msgObjectItem.EntityName, ObjectName = "Entity",Title="Podmiot " + msgObjectItem.EntityName });
                if (!string.IsNullOrWhiteSpace(msgObjectItem.KRS))
                    actionInfos.Add(new ActionInfo { Id = msgObjectItem.KRS, ObjectName = "KRS",Title="KRS " + msgObjectItem.KRS });
                if (!string.IsNullOrWhiteSpace(msgObjectItem.REGON))
                    actionInfos.Add(new ActionInfo { Id = msgObjectItem.REGON, ObjectName = "REGON", Title = "REGON " + msgObjectItem.REGON });
                if (!string.IsNullOrWhiteSpace(msgObjectItem.NIP))
                    actionInfos.Add(new ActionInfo { Id = msgObjectItem.NIP, ObjectName = "NIP", Title = "NIP " + msgObjectItem.NIP });
                if (!string.IsNullOrWhiteSpace(msgObjectItem.PESEL))
                    actionInfos.Add(new ActionInfo { Id = msgObjectItem.PESEL, ObjectName = "PESEL", Title = "PESEL " + msgObjectItem.PESEL });
                if (actionInfos.Count > 0)
                    return actionInfos;
            }

            return null;
        }

        /// <summary>
        /// Each entry is a pipe-separated column name, object type and title label, and omitted
        /// parts are taken from the column name.
        /// </summary>
        private static HashSet<string> ReferenceColumnNames = new HashSet<string> { "Nazwa podmiotu|Entity|Podmiot", "KRS", "REGON", "NIP", "PESEL" };
    }
}
