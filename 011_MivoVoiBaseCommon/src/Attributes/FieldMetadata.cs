/*
 * Property attribute that describes one column: its physical and logical names, logical type,
 * size, format, default, mandatory and search flags, and an optional chart attribute name.
 * Inherited is true, so properties that override a marked property keep it.
 */
using System;

namespace MivoVo.iBase.Common.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class FieldMetadata : Attribute
    {
        public readonly string LogicalName;
        public readonly string PhysicalName;
        public readonly LogicalTypeEnum LogicalType;
        public readonly int FieldSize;
        public readonly string? Format;
        public readonly string? DefaultValue;
        public readonly bool Mandatory;
        public readonly bool Search;
        public readonly string ChartAttributeName;

        public const string DateChartAttributeName = "Data na diagramie";
        public const string KrsNumberChartAttributeName = "Numer KRS";

        /// <summary>
        /// Settable after construction, unlike the readonly fields, which are fixed by the
        /// attribute arguments.
        /// </summary>
        public int FieldId { get; set; }

        /// <summary>
        /// Only the first three arguments are required. Size defaults to 0, search to true,
        /// mandatory to false, and the other options to null.
        /// </summary>
        public FieldMetadata(string physicalName, string logicalName, LogicalTypeEnum logicalType, int fieldSize = 0, bool mandatory = false, string? deaultValue = null, string? format = null, bool search = true, string? chartAttributeName = null)
        {
            LogicalName = logicalName;
            PhysicalName = physicalName;
            LogicalType = logicalType;
            FieldSize = fieldSize;
            Format = format;
            DefaultValue = deaultValue;
            Mandatory = mandatory;
            Search = search;
            ChartAttributeName = chartAttributeName;
        }
    }
}
