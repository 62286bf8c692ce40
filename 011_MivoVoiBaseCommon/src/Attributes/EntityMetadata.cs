/*
 * Table attribute for entity tables that adds a chart entity name to the base metadata. Inherited
 * is false, so subclasses of a marked class do not receive it.
 */
using System;

namespace MivoVo.iBase.Common.Attributes
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class EntityMetadata : DataTableMetadata
    {
        public readonly string ChartEntity;
        public EntityMetadata(string tableCode, string physicalTableName, string logicalTableName, string chartEntity, string? standardViewLabel = null, string? diagramViewLabel = null) : base(tableCode, physicalTableName, logicalTableName, standardViewLabel, diagramViewLabel)
        {
            ChartEntity = chartEntity;

        }
    }
}
