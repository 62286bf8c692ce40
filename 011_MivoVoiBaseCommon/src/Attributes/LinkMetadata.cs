/*
 * Table attribute for link tables that adds the names of the two linked sides, a color and a
 * direction. The three shorter constructors all delegate to the full one and fill in
 * LinkDirection.Missing and LinkColor.Czarny for whichever value they are not given. It declares
 * no AttributeUsage of its own, so it takes the base class's usage: classes only, not inherited.
 */
namespace MivoVo.iBase.Common.Attributes
{
    public class LinkMetadata: DataTableMetadata
    {
        public readonly string LeftSideName;
        public readonly string RightSideName;
        public readonly LinkColor LinkColor;
        public readonly LinkDirection LinkDirection;

        public LinkMetadata(string tableCode, string physicalTableName, string logicalTableName, string leftSideName, string rightSideName,LinkDirection linkDirection, LinkColor linkColor, string? standardViewLabel = null, string? diagramViewLabel = null) : base(tableCode, physicalTableName, logicalTableName, standardViewLabel, diagramViewLabel)
        {
            LeftSideName = leftSideName;
            RightSideName = rightSideName;
            LinkColor = linkColor;
            LinkDirection = linkDirection;
        }

        /// <summary>
        /// This is the overload that every link model in these files resolves to, because each
        /// passes seven strings. For example, R01 passes its last two strings as the standard and
        /// diagram labels and gets direction Missing and color Czarny.
        /// </summary>
        public LinkMetadata(string tableCode, string physicalTableName, string logicalTableName, string leftSideName, string rightSideName, string? standardViewLabel = null, string? diagramViewLabel = null) : this(tableCode, physicalTableName, logicalTableName, leftSideName, rightSideName, LinkDirection.Missing, LinkColor.Czarny, standardViewLabel, diagramViewLabel)
        {
        }

        public LinkMetadata(string tableCode, string physicalTableName, string logicalTableName, string leftSideName, string rightSideName, LinkColor linkColor, string? standardViewLabel = null, string? diagramViewLabel = null) : this(tableCode, physicalTableName, logicalTableName, leftSideName, rightSideName, LinkDirection.Missing, linkColor, standardViewLabel, diagramViewLabel)
        {
        }

        public LinkMetadata(string tableCode, string physicalTableName, string logicalTableName, string leftSideName, string rightSideName, LinkDirection linkDirection, string? standardViewLabel = null, string? diagramViewLabel = null) : this(tableCode, physicalTableName, logicalTableName, leftSideName, rightSideName, linkDirection, LinkColor.Czarny, standardViewLabel, diagramViewLabel)
        {
        }

    }
}
