/*
 * Read-only record that ties one KRS object to the document numbers where it is registered and
 * cancelled. It also carries an optional body name, function and participation value.
 */
using MivoVo.Common.Models.Krs;
using System.Collections.Generic;


namespace MivoVo.Common.Reports.Krs.Info
{
    public class KrsLegalEntityItemInfo
    {
        public KrsObjectItem Entity { get; }
        public string BodyName { get; }
        public HashSet<int> RegistrationDocuments { get; }
        public HashSet<int> CancelationDocuments { get; }
        public string FunctionInBody { get; }
        public string ParticipationValue { get; }

        /// <summary>
        /// Sets each property once. The optional text arguments default to null. The two sets are
        /// stored by reference, so later changes the caller makes to them show through.
        /// </summary>
        public KrsLegalEntityItemInfo(KrsObjectItem entity, HashSet<int> registrationDocuments, HashSet<int> cancelationDocuments, string bodyName = null, string functionInBody = null, string participationValue = null)
        {
            Entity = entity;
            BodyName = bodyName;
            RegistrationDocuments = registrationDocuments;
            CancelationDocuments = cancelationDocuments;
            BodyName = bodyName;
            FunctionInBody = functionInBody;
            ParticipationValue = participationValue;
        }
    }
}
