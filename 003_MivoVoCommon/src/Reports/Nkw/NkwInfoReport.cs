/*
 * Produces a one-row summary of one land-register book: its number, book type, extract date and
 * file name, then location, parcel, building and unit data from part I-O. Each helper returns a
 * fragment already joined with semicolons, and the fragments are joined again into one line. The
 * row therefore has 4 + 5 + 3 + 3 + 3 = 18 columns, which must line up with the 18 header names.
 * Building and unit addresses are built field by field rather than read as single values.
 */
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models.Nkw;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Common.Reports.Nkw
{
    public class NkwInfoReport : NkwReportBase
    {
        public NkwInfoReport() : base("NkwInfoReport", "KW - Raport z wykazem ksiąg wieczystych", "KW - Raport z wykazem ksiąg wieczystych.csv")
        {
        }

        /// <summary>
        /// This column order is the contract for GetReportBody, so adding or moving a name needs
        /// the same change where the row is built.
        /// </summary>
        public override string GetHeader()
        {
            return String.Join(";", new[]
            {
                "Numer księgi wieczystej",
                "Typ księgi",
                "Data odpisu",
                "Nazwa dokumentu",
                "Województwo",
                "Powiat",
                "Gmina",
                "Miejscowość",
                "Dzielnica",
                "Identyfikator działki",
                "Numer działki",
                "Sposób korzystania",
                "Identyfikator budynku",
                "Przeznaczenie budynku",
                "Adres budynku",
                "Identyfikator lokalu",
                "Przeznaczenie lokalu",
                "Adres lokalu"
            });
        }

        protected override List<string> GetReportBody(IDocumentItemHelper helper, IReportHelper queryHelper = null)
        {
            // An item without sections gives null instead of a row.
            if (helper == null || helper.DocumentItem == null || helper.DocumentItem.NkwSections == null ||
                helper.DocumentItem.NkwSections.Count == 0)
                return null;

            // Numer księgi wieczystej
            // Typ księgi
            // Data odpisu
            // Nazwa dokumentu
            var record = string.Join(";", 
                helper.DocumentItem.DocumentNumber,
                helper.GetNkwAttribute(NkwSectionTypeItem.SECTION_OKW, NkwTableTypeItem.TABLE_0_1, null,
                    NkwAttributeTypeItem.ATTRIBUTE_TYP_KSIEGI)?.GetLastNkwAttributeValue()?.Value,
                helper.DocumentItem.DocumentDate.HasValue
                    ? helper.DocumentItem.DocumentDate.Value.ToString("yyyy-MM-dd HH:mm:ss")
                    : "",
                helper.DocumentItem.FileName,
                GetLocation(helper),
                GetParcelsInfo(helper),
                GetBuildingsInfo(helper),
                GetPropertiesInfo(helper));

            // Each book contributes exactly one line.
            return new List<string> {record};
        }

        // Województwo
        // Powiat
        // Gmina
        // Miejscowość
        // Dzielnica
        private string GetLocation(IDocumentItemHelper helper)
        {
            // Five location fields from table 1.3 are each passed through GetLastAttributeValues
            // and joined with semicolons, so they fill five consecutive columns.
            return string.Join(";", new[]
            {
                helper.GetLastAttributeValues(
                    helper.GetNkwAttributes(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_3,
                        NkwAttributeTypeItem.ATTRIBUTE_WOJEWODZTWO)),
                helper.GetLastAttributeValues(helper.GetNkwAttributes(NkwSectionTypeItem.SECTION_DZIAL_I_O,
                    NkwTableTypeItem.TABLE_1_3, NkwAttributeTypeItem.ATTRIBUTE_POWIAT)),
                helper.GetLastAttributeValues(helper.GetNkwAttributes(NkwSectionTypeItem.SECTION_DZIAL_I_O,
                    NkwTableTypeItem.TABLE_1_3, NkwAttributeTypeItem.ATTRIBUTE_GMINA)),
                helper.GetLastAttributeValues(helper.GetNkwAttributes(NkwSectionTypeItem.SECTION_DZIAL_I_O,
                    NkwTableTypeItem.TABLE_1_3, NkwAttributeTypeItem.ATTRIBUTE_MIEJSCOWOSC)),
                helper.GetLastAttributeValues(helper.GetNkwAttributes(NkwSectionTypeItem.SECTION_DZIAL_I_O,
                    NkwTableTypeItem.TABLE_1_3, NkwAttributeTypeItem.ATTRIBUTE_DZIELNICA))
            });
        }

        // Identyfikator działki
        // Numer działki
        // Sposób korzystania
        private string GetParcelsInfo(IDocumentItemHelper helper)
        {
            // Parcel identifier, number and usage all come from table 1.4.1 and fill three
            // columns.
            return string.Join(";", new[]
            {
                helper.GetLastAttributeValues(
                    helper.GetNkwAttributes(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_4_1,
                        NkwAttributeTypeItem.ATTRIBUTE_IDENTYFIKATOR_DZIALKI)),
                helper.GetLastAttributeValues(helper.GetNkwAttributes(NkwSectionTypeItem.SECTION_DZIAL_I_O,
                    NkwTableTypeItem.TABLE_1_4_1, NkwAttributeTypeItem.ATTRIBUTE_NUMER_DZIALKI)),
                helper.GetLastAttributeValues(helper.GetNkwAttributes(NkwSectionTypeItem.SECTION_DZIAL_I_O,
                    NkwTableTypeItem.TABLE_1_4_1, NkwAttributeTypeItem.ATTRIBUTE_SPOSOB_KORZYSTANIA))
            });
        }

        // Identyfikator budynku
        // Przeznaczenie budynku
        // Adres budynku
        private string GetBuildingsInfo(IDocumentItemHelper helper)
        {
            // Identifier and purpose come straight from table 1.4.2. The address column is
            // composed separately because the addresses sit in nested objects.
            return string.Join(";", new[]
            {
                helper.GetLastAttributeValues(
                    helper.GetNkwAttributes(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_4_2,
                        NkwAttributeTypeItem.ATTRIBUTE_IDENTYFIKATOR_BUDYNKU)),
                helper.GetLastAttributeValues(helper.GetNkwAttributes(NkwSectionTypeItem.SECTION_DZIAL_I_O,
                    NkwTableTypeItem.TABLE_1_4_2, NkwAttributeTypeItem.ATTRIBUTE_PRZEZNACZENIE_BUDYNKU)),
                GetBuildingsAddresses(helper)
            });
        }

        /// <summary>
        /// Walks the table 1.4.2 objects in NumberInParent order and, inside each one, every nested
        /// object of its address-data attribute. Street and building number combine as follows:
        /// "Polna" with "5" gives "Polna 5", a number alone gives "5", and a street alone stays as
        /// is. Addresses are joined with ", ", so several buildings still fit in one column.
        /// </summary>
        private string GetBuildingsAddresses(IDocumentItemHelper helper)
        {
            // A missing section or table yields null, which string.Join in the caller writes as an
            // empty field.
            var sectionIO = helper.DocumentItem.GetNkwSection(NkwSectionTypeItem.SECTION_DZIAL_I_O);
            if (sectionIO == null)
                return null;
            var table = sectionIO.GetNkwTable(NkwTableTypeItem.TABLE_1_4_2);
            if (table == null)
                return null;
            var addresses = new List<string>();
            foreach (var nkwObject in table.NkwObjects.OrderBy(t => t.NumberInParent))
            {
                var addressAttribute = nkwObject.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_DANE_ADRESOWE);
                // Buildings without address data are skipped, so they add no empty entry.
                if (addressAttribute == null || addressAttribute.NkwObjects == null ||
                    addressAttribute.NkwObjects.Count == 0)
                    continue;
                foreach (var addressObject in addressAttribute.NkwObjects)
                {
                    var street = addressObject.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_ULICA)
                        ?.GetLastNkwAttributeValue()?.Value;
                    var number = addressObject.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_NUMER_BUDYNKU)
                        ?.GetLastNkwAttributeValue()?.Value;
                    if (!String.IsNullOrWhiteSpace(number))
                    {
                        if (String.IsNullOrWhiteSpace(street))
                            street = number;
                        else
                            street += " " + number;
                    }

                    // An address object with neither a street nor a number adds nothing.
                    if (!String.IsNullOrWhiteSpace(street))
                        addresses.Add(street);
                }
            }
            
            // With no usable address, the column is left empty.
            if (addresses.Count == 0)
                return null;

            return string.Join(", ", addresses);
        }

        // Identyfikator lokalu
        // Przeznaczenie lokalu
        // Adres lokalu
        private string GetPropertiesInfo(IDocumentItemHelper helper)
        {
            // Unit identifier and purpose come from table 1.4.4. The third column is the composed
            // unit address.
            return string.Join(";", new[]
            {
                helper.GetLastAttributeValues(
                    helper.GetNkwAttributes(NkwSectionTypeItem.SECTION_DZIAL_I_O, NkwTableTypeItem.TABLE_1_4_4,
                        NkwAttributeTypeItem.ATTRIBUTE_IDENTYFIKATOR_LOKALU)),
                helper.GetLastAttributeValues(helper.GetNkwAttributes(NkwSectionTypeItem.SECTION_DZIAL_I_O,
                    NkwTableTypeItem.TABLE_1_4_4, NkwAttributeTypeItem.ATTRIBUTE_PRZEZNACZENIE_LOKALU)),
                GetPropertiesAddresses(helper)
            });
        }

        /// <summary>
        /// Unlike buildings, the street, building number and unit number are read directly from
        /// each table 1.4.4 object, taken in NumberInParent order. "Polna", "5" and "12" give
        /// "Polna 5/12". Without a street, "5" and "12" give "5/12", and a unit number alone gives
        /// "12". Results are joined with ", ".
        /// </summary>
        private string GetPropertiesAddresses(IDocumentItemHelper helper)
        {
            var sectionIO = helper.DocumentItem.GetNkwSection(NkwSectionTypeItem.SECTION_DZIAL_I_O);
            if (sectionIO == null)
                return null;
            var table = sectionIO.GetNkwTable(NkwTableTypeItem.TABLE_1_4_4);
            if (table == null)
                return null;
            var addresses = new List<string>();
            foreach (var nkwObject in table.NkwObjects.OrderBy(t => t.NumberInParent))
            {
                var street = nkwObject.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_ULICA)?.GetLastNkwAttributeValue()
                    ?.Value;
                var number = nkwObject.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_NUMER_BUDYNKU)
                    ?.GetLastNkwAttributeValue()?.Value;
                var local = nkwObject.GetNkwAttribute(NkwAttributeTypeItem.ATTRIBUTE_NUMER_LOKALU)
                    ?.GetLastNkwAttributeValue()?.Value;
                if (!String.IsNullOrWhiteSpace(number))
                {
                    if (String.IsNullOrWhiteSpace(street))
                        street = number;
                    else
                        street += " " + number;
                }

                // The slash is added only when something comes before the unit number. Otherwise
                // the unit number stands alone.
                if (!String.IsNullOrWhiteSpace(local))
                {
                    if (String.IsNullOrWhiteSpace(street))
                        street = local;
                    else
                        street += "/" + local;
                }

                if (!String.IsNullOrWhiteSpace(street))
                    addresses.Add(street);
            }

            // Null when no object produced an address, which leaves the column empty.
            if (addresses.Count == 0)
                return null;

            return string.Join(", ", addresses);
        }
    }
}
