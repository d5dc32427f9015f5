using System.Runtime.Serialization;

namespace SELVETRO.Common.Azure.Models
{
    /// <summary>
    /// The token endpoint's JSON answer; only the access token is read.
    /// </summary>
    [DataContract]
    public class AzureTokenResponse
    {
        [DataMember(Name = "access_token")]
        public string AccessToken { get; set; }
    }
}
