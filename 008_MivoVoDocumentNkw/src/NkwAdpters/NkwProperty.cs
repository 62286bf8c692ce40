/*
 * Builds a property designation from section I-O of a land register record and flattens it into
 * one semicolon-separated report line. GetNkwProperty checks the section, picks tables 1.3 and
 * 1.4.1 to 1.4.4 by their number text and hands them to the constructor. The constructor keeps the
 * 1.4 tables for later and builds the location and address lists at once. GetRaportLine then reads
 * the kept land table row by row and joins its fields with the distinct location and address texts
 * into the four columns named by GetRaportHeader.
 */
using MivoVo.Document.Nkw.NkwInfoObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Nkw.NkwAdpters
{
    /// <summary>
    /// Oznaczenie nieruchomości
    /// </summary>
    public class NkwProperty
    {
        /// <summary>
        /// Kept so GetRaportLine can read the rows again later; any of these four may be null when
        /// the section lacks that table or holds it under another type.
        /// </summary>
        private NkwTable_1_4_1_Info _landTable;    
        private NkwTable_1_4_2_Info _buildingTable;  
        private NkwTable_1_4_3_Info _deviceTable;   
        private NkwTable_1_4_4_Info _premiseTable;
        /// <summary>
        /// Stays null when no table 1.3 was given, which GetRaportLine checks; PropertyAddresses,
        /// by contrast, is always a list after construction, empty when no 1.4 table is present.
        /// </summary>
        public List<NkwPropertyLocation> PropertyLocations { get; }
        public List<NkwPropertyAddress> PropertyAddresses { get; set; }


        ///<param name="landTable">Podrubryka 1.4.1 - Grunty</param>
        ///<param name="buildingTable">Podrubryka 1.4.2 - Budynki</param>
        ///<param name="deviceTable">Podrubryka 1.4.3 - budowle i urządzenia budowlane, w tym infrastruktura podziemna</param>
        ///<param name="premiseTable">Podrubryka 1.4.4 - lokale</param>
        ///<param name="locationTable">Rubryka 1.3 - Jednostka rejestrowa i położenie nieruchomości</param>
        public NkwProperty(
            NkwTable_1_4_1_Info landTable,
            NkwTable_1_4_2_Info buildingTable,
            NkwTable_1_4_3_Info deviceTable,
            NkwTable_1_4_4_Info premiseTable,
            NkwTable_1_3_Info locationTable)
        {
            this._landTable = landTable;
            this._buildingTable = buildingTable;
            this._deviceTable = deviceTable;
            this._premiseTable = premiseTable;

            if(locationTable != null)
            this.PropertyLocations = NkwPropertyLocation.GetPropertyLocations(locationTable.Items);

            // Addresses are gathered from whichever of the tables 1.4.1 to 1.4.4 are present.
            this.PropertyAddresses = new List<NkwPropertyAddress>();
            // The table number is passed along with its rows, and tables are appended in order
            // 1.4.1 to 1.4.4, so the addresses keep that order.
            if (landTable != null) this.PropertyAddresses.AddRange(NkwPropertyAddress.GetPropertyAddresses(landTable.Items, "1.4.1"));
            if (buildingTable != null) this.PropertyAddresses.AddRange(NkwPropertyAddress.GetPropertyAddresses(buildingTable.Items, "1.4.2"));
            if (deviceTable != null) this.PropertyAddresses.AddRange(NkwPropertyAddress.GetPropertyAddresses(deviceTable.Items, "1.4.3"));
            if (premiseTable != null) this.PropertyAddresses.AddRange(NkwPropertyAddress.GetPropertyAddresses(premiseTable.Items, "1.4.4"));
        }

        public static string GetRaportHeader()
        {
            // Four columns, matching in order the four parts joined at the end of GetRaportLine.
            return "Numer działki;Sposób korzystania;Położenie (podział:woj. pow. gm. msc.);Adres nieruchomości";
        }

        public string GetRaportLine()
        {
            // landLotNumbers and landValue each get one entry per land row, an empty string when
            // the field is missing, so their positions line up across the first two columns.
            List<string> landLotNumbers = new List<string>();
            List<string> landValue = new List<string>();
            List<string> building = new List<string>();
            List<string> buildingValue = new List<string>();

            if (_landTable != null)
            {
                foreach (var item in _landTable.Items.Value)
                {
                    var z = item.Value.GetLatestValues();

                    // Fields are matched by key prefix, so a key of "20" also matches "2"; the
                    // first match in dictionary order wins. Field "2" is the lot number.
                    if (NkwProperty.AnyKeyStartsWith(z, "2"))
                        landLotNumbers.Add(NkwProperty.GetValueForKeyStartsWith(z, "2"));
                    else
                        landLotNumbers.Add("");

                    // Field "6" fills the second report column.
                    if (NkwProperty.AnyKeyStartsWith(z, "6"))
                        landValue.Add(NkwProperty.GetValueForKeyStartsWith(z, "6"));
                    else
                        landValue.Add("");
                }
            }

            if (_buildingTable != null)
            {
                foreach (var item in _buildingTable.Items.Value)
                {
                    var z = item.Value.GetLatestValues();

                    if (NkwProperty.AnyKeyStartsWith(z, "1"))
                        building.Add(NkwProperty.GetValueForKeyStartsWith(z, "1"));
                    else
                        building.Add("");

                    if (NkwProperty.AnyKeyStartsWith(z, "8"))
                        buildingValue.Add(NkwProperty.GetValueForKeyStartsWith(z, "8"));
                    else
                        buildingValue.Add("");
                }
            }

            // Stays null when there are no locations, and String.Join writes a null element as an
            // empty column; Distinct drops repeated texts, so several rows sharing one place list
            // it once.
            string land = null;
            if(PropertyLocations != null)
                 land = String.Join(", ", PropertyLocations.Where(l => l.HasValue).Select(l => l.GetRaportLine()).Distinct());

            string buildings = null;
            if (PropertyAddresses != null)
                buildings = String.Join(", ", PropertyAddresses.Where(l => l.HasValue).Select(l => l.GetRaportLine()).Distinct());

            // For land rows with lot 12/3 and use R, plus lot 15 without field 6, the first two
            // columns read "12/3, 15;R, " followed by the location and address columns.
            return String.Join(";",
                String.Join(", ", landLotNumbers),
                String.Join(", ", landValue),
                land,
                buildings);
        }

        /// <summary>
        /// Pobranie oznaczenia nieruchomości
        /// </summary>
        /// <param name="section">Dział I-O - oznaczenie nieruchomości</param>
        public static NkwProperty GetNkwProperty(NkwSection section)
        {
            // Each check throws a plain Exception whose code tells which step failed; the section
            // name match ignores case.
            if (section == null)
                throw new Exception("Błąd określenia oznaczenia nieruchomości [ERR1]");

            if (!section.SectionName.Equals("DZIAŁ I-O - OZNACZENIE NIERUCHOMOŚCI", StringComparison.InvariantCultureIgnoreCase))
                throw new Exception("Błąd określenia oznaczenia nieruchomości [ERR2]");

            // FirstOrDefault takes the first table with this number, and the as cast yields null
            // if it is missing or of another type; a location table is therefore optional, but
            // when present it must have at least one row.
            NkwTable_1_3_Info locationTable = section.NkwTableInfos.FirstOrDefault(t => t.Number.Equals("Rubryka 1.3", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_1_3_Info;

            if (locationTable != null)
                if (locationTable.Items.Value.Count < 1)
                    throw new Exception("Błąd określenia oznaczenia nieruchomości [ERR4]");

            // Any of the 1.4 tables may be absent and is then passed on as null.
            NkwTable_1_4_1_Info landTable = section.NkwTableInfos.FirstOrDefault(t => t.Number.Equals("Podrubryka 1.4.1", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_1_4_1_Info;
            NkwTable_1_4_2_Info buildingTable = section.NkwTableInfos.FirstOrDefault(t => t.Number.Equals("Podrubryka 1.4.2", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_1_4_2_Info;
            NkwTable_1_4_3_Info deviceTable = section.NkwTableInfos.FirstOrDefault(t => t.Number.Equals("Podrubryka 1.4.3", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_1_4_3_Info;
            NkwTable_1_4_4_Info premiseTable = section.NkwTableInfos.FirstOrDefault(t => t.Number.Equals("Podrubryka 1.4.4", StringComparison.InvariantCultureIgnoreCase)) as NkwTable_1_4_4_Info;

            return new NkwProperty(landTable, buildingTable, deviceTable, premiseTable, locationTable);
        }

        private static bool AnyKeyStartsWith(Dictionary<string, string> values, string value)
        {
            // StartsWith without a comparison argument uses the current culture.
            return values.Any(v => v.Key.StartsWith(value));
        }

        private static bool AnyKeyStartsWith(Dictionary<string, ListItemValueBase> values, string value)
        {
            return values.Any(v => v.Key.StartsWith(value));
        }

        private static string GetValueForKeyStartsWith(Dictionary<string, string> values, string value)
        {
            // With no matching key FirstOrDefault returns a default pair whose Value is null,
            // which is why callers test AnyKeyStartsWith first.
            return values.FirstOrDefault(v => v.Key.StartsWith(value)).Value;
        }

        private static ListItemValueBase GetValueForKeyStartsWith(Dictionary<string, ListItemValueBase> values, string value)
        {
            return values.FirstOrDefault(v => v.Key.StartsWith(value)).Value;
        }

        private static ListOfVersionedValues GetValueForKeyStartsWith(Dictionary<string, ListOfVersionedValues> values, string value)
        {
            return values.FirstOrDefault(v => v.Key.StartsWith(value)).Value;
        }

    }
}
