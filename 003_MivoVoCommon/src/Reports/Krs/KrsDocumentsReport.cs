/*
 * Turns one parsed KRS document into CSV lines. Each line is one change document listed in it,
 * prefixed with the document's KRS number and separated by semicolons like the header.
 */
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models.Krs;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MivoVo.Common.Reports.Krs
{
    public class KrsDocumentsReport : KrsReportBase
    {

        public KrsDocumentsReport() : base("KrsDocumentsReport", "KRS - Raport z zestawieniem dokumentów zmian", "KRS - Raport z zestawieniem dokumentów zmian.csv") 
        {
        }

        /// <summary>
        /// The six names line up with the six values each body row joins, so both must change
        /// together.
        /// </summary>
        public override string GetHeader() => string.Join(";", new[] {
            "Numer KRS",
            "Numer wpisu",
            "Sygnatura akt wpisu",
            "Data wpisu",
            "Oznaczenie sądu",
            "Opis"
        });

        protected override List<string> GetReportBody(IDocumentItemHelper helper, IReportHelper queryHelper = null)
        {
            if (helper == null ||
                helper.DocumentItem == null ||
                helper.DocumentItem.KrsSections == null ||
                helper.DocumentItem.KrsSections.Count == 0)
            {
                return null;
            }

            List<string> bodyList = new List<string>();

            // Rows follow the order of KrsDocuments. The guard above checks KrsSections, so a
            // document with sections but no entries yields an empty list rather than null.
            foreach (KrsDocumentItem krsDocument in helper.DocumentItem.KrsDocuments)
            {
                // Semicolons inside the signature, court and description are turned into commas so
                // the row keeps six columns. A null field joins as an empty column.
                bodyList.Add(string.Join(";", new[] {
                    helper.DocumentItem.DocumentNumber,
                    krsDocument.Index.ToString(CultureInfo.InvariantCulture),
                    krsDocument.Signature?.Replace(';', ','),
                    krsDocument.Date,
                    krsDocument.Author?.Replace(';', ','),
                    krsDocument.Title?.Replace(';', ',')
                }));
            }

            return bodyList;
        }
    }
}
