/*
 * Defines response types that each extend BaseResponse with one collection of integration-account
 * resources. The collection is serialized under a lower-case JSON name such as "accounts",
 * "schemas" or "maps". Only agreements are held as an untyped JToken; the other collections use
 * typed lists.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Microsoft.Azure.Management.Logic.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Zalvofen.RenreTro.BusinessService.Azure.Models
{
    public class IntegrationAccountReponse: BaseResponse
    {
        /// <summary>
        /// The JSON name "accounts" differs from the property name, so the attribute is needed for
        /// the payload to bind.
        /// </summary>
        [JsonProperty(PropertyName = "accounts")]
        public List<IntegrationAccount> IntegrationAccounts { get; set; }
    }

    public class IntegrationAccountSchemasReponse:BaseResponse
    {
        [JsonProperty(PropertyName = "schemas")]
        public List<IntegrationAccountSchema> IntegrationAccountSchemas { get; set; }
    }

    public class IntegrationAccountMapsReponse : BaseResponse
    {
        [JsonProperty(PropertyName = "maps")]
        public List<IntegrationAccountMap> IntegrationAccountMaps { get; set; }
    }

    public class IntegrationAccountPartnersReponse : BaseResponse
    {
        [JsonProperty(PropertyName = "partners")]
        public List<IntegrationAccountPartner> IntegrationAccountPartners { get; set; }
    }

    public class IntegrationAccountCertificatesReponse : BaseResponse
    {
        [JsonProperty(PropertyName = "certificates")]
        public List<IntegrationAccountCertificate> IntegrationAccountCertificates { get; set; }
    }

    public class IntegrationAccountAgreementsReponse : BaseResponse
    {
        /// <summary>
        /// A JToken is kept as raw JSON, so any agreement structure passes through without mapping
        /// to a typed model.
        /// </summary>
        [JsonProperty(PropertyName = "agreements")]
        public JToken IntegrationAccountAgreements { get; set; }
    }
}
