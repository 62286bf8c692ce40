/*
 * Logical column types with explicit, non-contiguous values, so each member must keep its number.
 */
using System;

namespace MivoVo.iBase.Common.Attributes
{
    public enum LogicalTypeEnum
    {
        Text = 0,
        RealNumber = 1,
        Date = 2,
        Integer = 4,
        Currency = 5,
        Boolean = 6,
        Key = 16,
        Link = 24
    }
}
