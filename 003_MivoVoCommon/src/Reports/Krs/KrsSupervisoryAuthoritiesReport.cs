/*
 * Lists members of supervisory bodies from section 2 table 2.2 of a KRS document as CSV rows.
 * GetKrsLegalEntityItems takes the body names from the first table object's name attribute and the
 * members from a second lookup. It pairs every non-blank name value with every member and narrows
 * the member's indexes to the name value's window. Pairs whose window is out of order are skipped.
 * GetReportBody turns each pair into a row with the body name and the change documents found for
 * each set's first index.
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
    public class KrsSupervisoryAuthoritiesReport : KrsReportBase
    {
        public KrsSupervisoryAuthoritiesReport() : base("KrsSupervisoryAuthoritiesReport", "KRS - Raport z zestawieniem organów nadzoru podmiotów (Dział 2 Rubryka 2)", "KRS - Raport z zestawieniem organów nadzoru podmiotów.csv")
        {
        }

        public override string GetHeader() => string.Join(";", new[] {
            "Numer KRS",
			"Nazwa organu",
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

			// Count() and the foreach each run the iterator, so every pair is computed twice.
			if (krsLegalEntityItems == null || krsLegalEntityItems.Count() == 0)
				return null;

			foreach (KrsLegalEntityItemInfo item in krsLegalEntityItems)
			{
				KrsDocumentItem registrationDocument = helper.GetKrsDocument(item.RegistrationDocuments.FirstOrDefault());
				KrsDocumentItem cancelationDocument = helper.GetKrsDocument(item.CancelationDocuments.FirstOrDefault());

				bodyList.Add(string.Join(";", new[] {
					helper.DocumentItem.DocumentNumber,
					item.BodyName,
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

            #region Section 2B (Table 2_2 - Członkowie innych organów)

            // Two lookups of the same table: the first supplies the body name attribute; the
            // second passes the member-data attribute, and its objects are treated as members.
            List<KrsObjectItem> infoItemsObjects = helper.GetKrsObjects(KrsSectionTypeItem.SECTION_D2, KrsTableTypeItem.TABLE_2_2);

			if (infoItemsObjects == null || infoItemsObjects.Count == 0) 
				yield break;

			List<KrsObjectItem> objects = helper.GetKrsObjects(KrsSectionTypeItem.SECTION_D2, KrsTableTypeItem.TABLE_2_2, KrsAttributeTypeItem.ATTRIBUTE_DANE_OSOB_WCHODZACYCH_W_SKLAD_ORGANU);

			if (objects == null || objects.Count == 0) 
				yield break;

            // Only the first object's name attribute is read, and each of its values carries its
            // own From and To entry lists.
            KrsAttributeItem bodyName = infoItemsObjects.First().GetKrsAttribute(KrsAttributeTypeItem.ATTRIBUTE_NAZWA_ORGANU);

			if (bodyName == null || bodyName.KrsAttributeValues == null || bodyName.KrsAttributeValues.Count == 0) 
				yield break;

            foreach (KrsAttributeValueItem bodyNameValue in bodyName.KrsAttributeValues.OrderBy(v => v.NumberInAttribute))
            {
                // Blank names are skipped so no row is written without a body name.
                if(string.IsNullOrWhiteSpace(bodyNameValue.Value))
                    continue;
                
                HashSet<int> indexesFrom1 = GetFromIndexes(bodyNameValue.From);
                HashSet<int> indexesTo1 = GetToIndexes(bodyNameValue.To);

                // Equal sets skip trimming and the order check. Otherwise FixIndexes trims the
                // cancellation set, and an out-of-order window drops the name together with all
                // its members.
                bool theSameIndexes = CheckTheSameIndexes(indexesFrom1, indexesTo1); 

                if (!theSameIndexes)
                    FixIndexes(indexesFrom1, indexesTo1);

                if (!theSameIndexes && !CheckIndexIntegrity(indexesFrom1, indexesTo1))
                    continue;

                // Members are taken in list order, not by NumberInParent, and each is paired again
                // for every name value, so a member can appear once per name.
                foreach (KrsObjectItem krsObjectItem in objects)
                {
                    KrsEntityInfo krsEntityInfo = new KrsEntityInfo(krsObjectItem);

                    Tuple<HashSet<int>, HashSet<int>> indexes = krsEntityInfo.GetIndexes();

                    // The member's flag combines the name's result with the member's own result,
                    // so one member's result does not carry into later members of that name.
                    bool memberSameIndexes = theSameIndexes | CheckTheSameIndexes(indexes.Item1, indexes.Item2);

                    if (!memberSameIndexes)
                        FixIndexes(indexes.Item1, indexes.Item2);

                    // Worked case: the name has from {2} and to {1000000}, and the member has from
                    // {5} and to {9}. From takes the later start, {5}, and To the earlier end,
                    // {9}. Since 5 < 9, the pair is emitted with entry 5 and cancellation 9.
                    var indexesFrom = CalculateIndexesFrom(indexesFrom1, indexes.Item1);
                    var indexesTo = CalculateIndexesTo(indexesTo1, indexes.Item2);

                    if (!memberSameIndexes && !CheckIndexIntegrity(indexesFrom, indexesTo))
                        continue;

                    yield return new KrsLegalEntityItemInfo(
                                    krsObjectItem,
                                    indexesFrom.Where(i => i != -1000000).ToHashSet(),
                                    indexesTo.Where(i => i != 1000000).ToHashSet(),
                                    bodyNameValue.Value,
                                    null,
                                    null
                                );
                }
            }
			#endregion
		}
	}
}
