/*
 * Produces CSV rows that pair each version of the company seat (key "1" of CompanyAddress) with
 * the address versions (key "2") valid over the same index range. It then does the same for each
 * branch, using keys "1", "2" and "3" for branch name, seat and address. Index strings are parsed
 * to integers, with "-" becoming 999999 so an open end compares above any numeric index. Address
 * ranges are clipped to the seat range, and branch name ranges to the address range. The clipped
 * bounds are turned back into strings to fetch the entry and removal documents. Rows without a
 * branch carry a single space in the branch column.
 */
using MivoVo.Document.Krs.KrsInfoObjects;
using MivoVo.Document.Pdf.Common;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MivoVo.Document.Krs.Reports
{
    public class KrsCompanyAddressesReport : PdfReport
    {
        public KrsCompanyAddressesReport()
            : base("KrsCompanyAddressesReport", "Raport z zestawieniem siedzib i adresów podmiotów (Dział 1 Rubryka 2)", "_Raport_z_zestawieniem_siedzib_i_adresów_podmiotów.csv", true)
        { }

        /// <summary>
        /// Gives ten column titles in the order the rows in GenerateReportRows are joined.
        /// </summary>
        public override string GetHeader()
        {
            return string.Join(";", new string[] {
                "Numer KRS",
                "Siedziba",
                "Adres",
                "Nazwa oddziału",
                "Numer wpisu",
                "Data wpisu",
                "Sygnatura akt wpisu",
                "Numer wykreślenia",
                "Data wykreślenia",
                "Sygnatura akt wykreślenia"
            });
        }

        /// <summary>
        /// Returns null, not an empty list, for a non-KRS document. It throws when the company has
        /// no seat history or no address history, so a KRS document always yields at least one row
        /// or an exception.
        /// </summary>
        protected override List<string> GetReportBody(PdfDocument pdfDocument)
        {
            var doc = pdfDocument as KrsDocument;
            if (doc == null)
                return null;

            var companyLocations = doc.CompanyAddress.Items.GetItemValues("1");
            // The null-conditional check covers both a null result from GetItemValues and a null
            // Value list.
            if (companyLocations?.Value == null || companyLocations.Value.Count == 0)
                throw new Exception("Missing key 1 in Dział 1 Rubryka 2");

            var companyAddresses = doc.CompanyAddress.Items.GetItemValues("2");
            if (companyAddresses?.Value == null || companyAddresses.Value.Count == 0)
                throw new Exception("Missing key 2 in Dział 1 Rubryka 2");

            var ret = new List<string>();

            GenerateReportRows(ret, doc, companyLocations.Value, companyAddresses.Value);

            // Branch rows follow the company rows in the same list; without CompanyBranches only
            // company rows are returned.
            if (doc.CompanyBranches != null)
            {
                foreach (var companyBranch in doc.CompanyBranches.Items.Value)
                {
                    // Branch names are read from key "1" and addresses from key "3". A missing key
                    // throws KeyNotFoundException, and a
                    // key that is not a ListOfVersionedValues gives a null and then a
                    // NullReferenceException.
                    var branchNames = companyBranch.Value.Items["1"] as ListOfVersionedValues;
                    // The seat and address variables are reused for the branch's own histories,
                    // which are passed on together with its names.
                    companyLocations = companyBranch.Value.Items["2"] as ListOfVersionedValues;
                    companyAddresses = companyBranch.Value.Items["3"] as ListOfVersionedValues;
                    GenerateReportRows(ret, doc, companyLocations.Value, companyAddresses.Value, branchNames.Value);
                }
            }

            return ret;
        }

        /// <summary>
        /// For each seat version, picks the address versions that overlap its range and clips each
        /// one to it. It writes one row per address, or, when branch names are given, one row per
        /// branch name for each address. For example, seat "1".."-" with addresses "1".."4" and
        /// "4".."-" gives rows spanning 1..4 and 4..999999, and the open end is looked up as "-".
        /// </summary>
        private void GenerateReportRows(List<string> list, KrsDocument krsDocument, List<VersionedValue> companyLocations, List<VersionedValue> companyAddresses, List<VersionedValue> branchNames = null)
        {
            foreach (var companyLocation in companyLocations)
            {
                var startIdx = GetIdxValue(companyLocation.IndeksWpisu);
                var endIdx = GetIdxValue(companyLocation.IndeksWykreslenia);

                var addresses = GetVersionedValuesInRange(companyAddresses, startIdx, endIdx);
                // Each seat version must overlap at least one address version, otherwise the
                // report fails, naming the numeric bounds.
                if (addresses.Count < 1)
                    throw new Exception($"Problem with recalulating addresses for range between IDX1 [{startIdx}] and IDX2 [{endIdx}]");

                foreach (var address in addresses)
                {
                    var startAddrIdx = GetIdxValue(address.IndeksWpisu);
                    var endAddrIdx = GetIdxValue(address.IndeksWykreslenia);

                    // Clipping keeps an address row inside its seat range, so an address entered
                    // before the seat changed is reported from the seat's entry index.
                    if (startAddrIdx < startIdx)
                        startAddrIdx = startIdx;
                    if (endAddrIdx > endIdx)
                        endAddrIdx = endIdx;

                    if (branchNames == null || branchNames.Count == 0)
                    {
                        // GetValueFromIdx maps 999999 back to "-", so an open end is looked up
                        // with the same string the versions use.
                        var startDocInfo = krsDocument.Documents.GetDocumentById(GetValueFromIdx(startAddrIdx));
                        var endDocInfo = krsDocument.Documents.GetDocumentById(GetValueFromIdx(endAddrIdx));

                        list.Add(string.Join(";", new string[] {
                            krsDocument.DocumentNumber,
                            companyLocation.Wartosc.Replace(';', ','),
                            address.Wartosc.Replace(';', ','),
                            " ",
                            //{ Wpis
                            (startDocInfo == null ? "" : startDocInfo.Index),
                            (startDocInfo == null || !startDocInfo.Date.HasValue) ? "" : startDocInfo.Date.Value.ToString("yyyy-MM-dd"),
                            (startDocInfo == null ? "" : startDocInfo.DocumentId.Replace(';', ',')),
                            (endDocInfo == null ? "" : endDocInfo.Index),
                            (endDocInfo == null || !endDocInfo.Date.HasValue) ? "" : endDocInfo.Date.Value.ToString("yyyy-MM-dd"),
                            (endDocInfo == null ? "" : endDocInfo.DocumentId.Replace(';', ',')),
                        }));
                    }
                    else
                    {
                        // No overlap filter is applied to branch names; each name gives a row for
                        // each address, with only its bounds clipped to the address range.
                        foreach (var branchName in branchNames)
                        {
                            // The branch name's own range is clipped to the address range,
                            // which is already clipped to the seat range.
                            var startRowIdx = GetIdxValue(branchName.IndeksWpisu);
                            var endRowIdx = GetIdxValue(branchName.IndeksWykreslenia);

                            if (startRowIdx < startAddrIdx)
                                startRowIdx = startAddrIdx;
                            if (endRowIdx > endAddrIdx)
                                endRowIdx = endAddrIdx;

                            var startDocInfo = krsDocument.Documents.GetDocumentById(GetValueFromIdx(startRowIdx));
                            var endDocInfo = krsDocument.Documents.GetDocumentById(GetValueFromIdx(endRowIdx));

                            list.Add(string.Join(";", new string[] {
                            krsDocument.DocumentNumber,
                            companyLocation.Wartosc.Replace(';', ','),
                            address.Wartosc.Replace(';', ','),
                            branchName.Wartosc.Replace(';', ','),
                            //{ Wpis
                            (startDocInfo == null ? "" : startDocInfo.Index),
                            (startDocInfo == null || !startDocInfo.Date.HasValue) ? "" : startDocInfo.Date.Value.ToString("yyyy-MM-dd"),
                            (startDocInfo == null ? "" : startDocInfo.DocumentId.Replace(';', ',')),
                            (endDocInfo == null ? "" : endDocInfo.Index),
                            (endDocInfo == null || !endDocInfo.Date.HasValue) ? "" : endDocInfo.Date.Value.ToString("yyyy-MM-dd"),
                            (endDocInfo == null ? "" : endDocInfo.DocumentId.Replace(';', ',')),
                        }));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps a value when it is already valid at idx1, that is it starts at or before idx1 and
        /// ends after it, or when it starts strictly between idx1 and idx2. For idx1=3 and idx2=8:
        /// 1..3 is dropped, 2..5 and 5..999999 are kept, and 8..9 is dropped. Input order is
        /// preserved.
        /// </summary>
        private List<VersionedValue> GetVersionedValuesInRange(List<VersionedValue> versionedValues, int idx1, int idx2)
        {
            var ret = new List<VersionedValue>();
            foreach (var versionedValue in versionedValues)
            {
                var address_idx1 = GetIdxValue(versionedValue.IndeksWpisu);
                var address_idx2 = GetIdxValue(versionedValue.IndeksWykreslenia);
                if (address_idx1 <= idx1 && address_idx2 > idx1 || address_idx1 > idx1 && address_idx1 < idx2)
                    ret.Add(versionedValue);
            }
            return ret;
        }

        /// <summary>
        /// A blank string throws, "-" (after trimming) gives 999999, and any other text must parse
        /// as an int, so "12a" throws.
        /// </summary>
        private int GetIdxValue(string strIdx)
        {
            if (string.IsNullOrWhiteSpace(strIdx))
                throw new Exception($"Invalid index value [{strIdx}]");
            if (strIdx.Trim().Equals("-"))
                return 999999;
            if (int.TryParse(strIdx, out int idx))
                return idx;
            else
                throw new Exception($"Invalid index value [{strIdx}]");
        }

        /// <summary>
        /// The inverse of the "-" mapping in GetIdxValue. The invariant culture keeps the digits in
        /// the form the document ids use.
        /// </summary>
        private String GetValueFromIdx(int idx)
        {
            if (idx.Equals(999999))
                return "-";
            return idx.ToString(CultureInfo.InvariantCulture);
        }
    }
}
