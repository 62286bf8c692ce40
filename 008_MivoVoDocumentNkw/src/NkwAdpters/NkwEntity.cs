/*
 * Abstract base for a party listed in a land register entry. Each subclass supplies its name,
 * identifying number and seat. GetRaportLine joins these after EntityType into one
 * semicolon-separated row, whose four columns line up with GetRaportHeader.
 */
using MivoVo.Document.Nkw.NkwInfoObjects;
using System.Collections.Generic;
using System.Linq;

namespace MivoVo.Document.Nkw.NkwAdpters
{
    /// <summary>
    /// Reprezentuje podmioty w dziale II i III. W dziale IV reprezentuje właścicieli w hipotece
    /// </summary>
    public abstract class NkwEntity
    {
        #region Konstruktor
        public NkwEntity(string entityType)
        {
            EntityType = entityType;            
        }
        #endregion

        #region Właściwości

        public List<string> PartNumbers { get; set; }

        public string EntityType { get; }

        protected abstract string GetName();

        protected abstract string GetNumber();

        protected abstract string GetLocation();

        #endregion

        #region Metody

        #region Metody statyczne
        public static string GetRaportHeader()
        {
            // The column order here must stay in step with the array order in GetRaportLine, or
            // rows would sit under the wrong headings.
            return "Typ osoby;Imię i nazwisko/Nazwa;Numer PESEL/REGON/KRS;Siedziba";
        }
        #endregion

        #region Metody składowe publiczne
        public string GetRaportLine()
        {
            // string.Join writes a null element as an empty field, so a subclass returning null
            // still yields four columns.
            string [] values = { EntityType, GetName(), GetNumber(), GetLocation() };
            return string.Join(";", values);
        }
        #endregion


        #endregion
    }


}
