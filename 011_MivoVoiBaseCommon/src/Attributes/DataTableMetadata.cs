/*
 * Class-level attribute that holds a table's code, its physical and logical names and optional
 * label templates for the standard and diagram views. It also keeps a counter that hands out ids
 * built from the table code.
 */
using System;
using System.Collections.Generic;

namespace MivoVo.iBase.Common.Attributes
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class DataTableMetadata : Attribute
    {
        public readonly string TableCode;
        public readonly string PhysicalTableName;
        public readonly string LogicalTableName;
        public readonly string StandardViewLabelDefinition;
        public readonly string DiagramViewLabelDefinition;

        /// <summary>
        /// Set to 1 in the constructor and changed only by NextId, so ids are sequential only for
        /// callers that share the same attribute instance.
        /// </summary>
        private int _nextId;

        public int TableId { get; set; }
        public IEnumerable<FieldMetadata> FieldsMetadata { get; set; } = default!;

        public DataTableMetadata(string tableCode, string physicalTableName, string logicalTableName, string? standardViewLabel = null, string? diagramViewLabel = null)
        {
            TableCode = tableCode;
            PhysicalTableName = physicalTableName;
            LogicalTableName = logicalTableName;
            StandardViewLabelDefinition = standardViewLabel;
            DiagramViewLabelDefinition = diagramViewLabel;
            _nextId=1;
        }

        /// <summary>
        /// Each read returns the table code joined to the counter and then increments the counter.
        /// With code D1K, the first read gives D1K1 and leaves CurrentId at 2.
        /// </summary>
        public string NextId => TableCode + _nextId++.ToString();

        public int CurrentId => _nextId;
    }
}
