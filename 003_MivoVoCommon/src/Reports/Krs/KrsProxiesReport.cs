/*
 * Lists the proxies of a KRS entity from section 2 table 2.3 as CSV rows. GetKrsLegalEntityItems
 * lazily yields one info item per table object in NumberInParent order, carrying its registration
 * and cancellation entry indexes and the proxy kind. GetReportBody resolves the first index of
 * each set to a change document through the helper and writes that document's number, date and
 * signature. Unlike the shareholder and supervisory reports, the indexes pass through without
 * trimming or an order check.
 */
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models.Krs;
using MivoVo.Common.Reports.Krs.Info;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MivoVo.Common.Reports.Krs
{
    public class KrsProxiesReport : KrsReportBase
    {
		public KrsProxiesReport() : base("KrsProxiesReport", "KRS - Raport z zestawieniem prokurentów podmiotów (Dział 2 Rubryka 3)", "KRS - Raport z zestawieniem prokurentów podmiotów.csv")
        {
        }


		public override string GetHeader() => string.Join(";", new[] {
            "Numer KRS",
			"Rodzaj prokury",
            "Nazwisko i imiona",
            "PESEL",
			"Numer wpisu",
			"Data wpisu",
			"Sygnatura akt wpisu",
			"Numer wykreślenia",
			"Data wykreślenia",
			"Sygnatura akt wykreślenia"
        });

		protected override List<string> GetReportBody(IDocumentItemHelper helper, IReportHelper queryHelper = null)
		{
			List<string> bodyList = new List<string>();

			IEnumerable<KrsLegalEntityItemInfo> krsLegalEntityItems = GetKrsLegalEntityItems(helper);

			// Count() runs the iterator to the end and the foreach below runs it again, so every
			// KrsEntityInfo is built twice.
			if (krsLegalEntityItems == null || krsLegalEntityItems.Count() == 0)
				return null;

			foreach (KrsLegalEntityItemInfo item in krsLegalEntityItems)
			{
				// FirstOrDefault takes whichever index the set enumerates first, and an empty set
				// gives 0. A null result from GetKrsDocument leaves the three entry columns empty.
				KrsDocumentItem registrationDocument = helper.GetKrsDocument(item.RegistrationDocuments.FirstOrDefault());
				KrsDocumentItem cancelationDocument = helper.GetKrsDocument(item.CancelationDocuments.FirstOrDefault());

				bodyList.Add(string.Join(";", new[] {
					helper.DocumentItem.DocumentNumber,
					item.FunctionInBody,
					item.Entity.EntityName,
					item.Entity.PESEL,
					registrationDocument?.Index.ToString(CultureInfo.InvariantCulture),
					registrationDocument?.Date,
					registrationDocument?.Signature,
					cancelationDocument?.Index.ToString(CultureInfo.InvariantCulture),
					cancelationDocument?.Date,
					cancelationDocument?.Signature
				}));
			}

			return bodyList;
		}

		public static IEnumerable<KrsLegalEntityItemInfo> GetKrsLegalEntityItems(IDocumentItemHelper helper)
		{
			if (helper == null ||
				helper.DocumentItem == null ||
				helper.DocumentItem.KrsSections == null ||
				helper.DocumentItem.KrsSections.Count == 0)
			{
				yield break;
			}

			#region Section 2A (Table 2_3 - Prokurenci)

			KrsSectionItem sectionD2 = helper.DocumentItem.GetKrsSection(KrsSectionTypeItem.SECTION_D2);

			if (sectionD2 == null || sectionD2.KrsTables.Count == 0)
			{
				yield break;
			}

			KrsTableItem table_2_3 = sectionD2.GetKrsTable(KrsTableTypeItem.TABLE_2_3);

			if (table_2_3 != null && table_2_3.KrsObjects.Count > 0)
			{
				foreach (KrsObjectItem table_2_3_Object in table_2_3.KrsObjects.OrderBy(o => o.NumberInParent))
				{
					KrsEntityInfo krsEntityInfo = new KrsEntityInfo(table_2_3_Object);

					Tuple<HashSet<int>, HashSet<int>> indexes = krsEntityInfo.GetIndexes();

					// -1000000 and 1000000 are the values GetFromIndexes and GetToIndexes put in
					// when no index is given. They are removed here so they never reach the
					// output. The proxy kind is the attribute's last value, null when the
					// attribute or its values are missing.
					yield return new KrsLegalEntityItemInfo(
									table_2_3_Object,
									indexes.Item1.Where(i => i != -1000000).ToHashSet(),
									indexes.Item2.Where(i => i != 1000000).ToHashSet(),
									"Prokura",
									table_2_3_Object.GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_RODZAJ_PROKURY)?.GetLastKrsAttributeValue()?.Value,
									null
								);
				}
			}
			#endregion
		}
	}
}
