/*
 * Response shapes for integration-account queries, one class per resource kind. Each class adds a
 * single property to BaseResponse, and JsonProperty names set the JSON field name, such as "maps"
 * or "partners". Certificates, maps, partners, accounts and schemas are typed lists of Azure Logic
 * management SDK models. Agreements are held as a raw JSON token instead.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Microsoft.Azure.Management.Logic.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Zalvofen.RenreTro.BusinessService.V2.Azure.Models
{
    public class IntegrationAccountAgreementsReponse : BaseResponse
    {
        /// <summary>
        /// Held as a JToken rather than a typed list, so whatever JSON structure it contains is
        /// carried through as is, without being bound to a model class.
        /// </summary>
        [JsonProperty(PropertyName = "agreements")]
        public JToken IntegrationAccountAgreements { get; set; }
    }

    public class IntegrationAccountCertificatesReponse : BaseResponse
    {
        [JsonProperty(PropertyName = "certificates")]
        public List<IntegrationAccountCertificate> IntegrationAccountCertificates { get; set; }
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

    public class IntegrationAccountReponse : BaseResponse
    {
        [JsonProperty(PropertyName = "accounts")]
        public List<IntegrationAccount> IntegrationAccounts { get; set; }
    }

    public class IntegrationAccountSchemasReponse : BaseResponse
    {
        [JsonProperty(PropertyName = "schemas")]
        public List<IntegrationAccountSchema> IntegrationAccountSchemas { get; set; }
    }
}
