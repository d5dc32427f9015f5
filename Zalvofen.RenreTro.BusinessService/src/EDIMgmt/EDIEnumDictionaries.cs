/*
 * Builds three lookup tables that map EDI code strings to integers, filled in the constructor, so
 * each instance holds its own mutable copy behind public fields.
 */
using System.Collections.Generic;

namespace Zalvofen.RenreTro.BusinessService.EDIMgmt
{
    public class EDIEnumDictionaries
    {
        public Dictionary<string, int> transactionType = new Dictionary<string, int>();
        public Dictionary<string, int> identityQualifier = new Dictionary<string, int>();
        public Dictionary<string, int> ediFactIdentityQualifier = new Dictionary<string, int>();

        /// <summary>
        /// Add throws on a repeated key, so a duplicated code here makes construction fail.
        /// </summary>
        public EDIEnumDictionaries()
        {
            transactionType.Add("837_D", 8371);
            transactionType.Add("837_I", 8372);
            transactionType.Add("837_P", 8373);
            transactionType.Add("TX", 864);
            identityQualifier.Add("ZZ", 500);
            identityQualifier.Add("AM", 501);
            identityQualifier.Add("BT", 502);
            identityQualifier.Add("NR", 503);
            identityQualifier.Add("SA", 504);
            identityQualifier.Add("SN", 505);
            ediFactIdentityQualifier.Add("ZZZ", 1000);
            // BT also appears in identityQualifier with a different value, so the table chosen
            // decides the number.
            ediFactIdentityQualifier.Add("BT", 1001);
            ediFactIdentityQualifier.Add("Z01", 1002);
            ediFactIdentityQualifier.Add("UnSpecified", 0);
        }
    }
}
