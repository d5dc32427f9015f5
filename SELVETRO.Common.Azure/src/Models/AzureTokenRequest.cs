/*
 * Form fields for the token request; GetQueryString uses each property name verbatim as a field
 * name.
 */
namespace SELVETRO.Common.Azure.Models
{
    public class AzureTokenRequest
    {
        public AzureTokenRequest()
        { 
        }
        public string client_id { get; set; }
        public string client_secret { get; set; }
        public string resource { get; set; }
        public string grant_type { get; set; }
    }
}
