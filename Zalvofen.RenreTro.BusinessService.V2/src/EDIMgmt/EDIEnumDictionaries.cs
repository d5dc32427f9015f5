using System.Collections.Generic;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
	/// <summary>
	/// Each instance builds its own three dictionaries in the constructor, and the fields are
	/// public and mutable, so a caller's changes affect only that instance.
	/// </summary>
	public class EDIEnumDictionaries
	{
        /// <summary>
        /// Dictionary to hold EDI Types in X12
        /// </summary>
        public Dictionary<string, int> transactionType = new Dictionary<string, int>();

        /// <summary>
        /// Dictionary to hold EDI Qualifier in X12
        /// </summary>
        public Dictionary<string, int> identityQualifier = new Dictionary<string, int>();

        /// <summary>
        /// Dictionary to hold EDI Qualifier in EDI Facts
        /// </summary>
        public Dictionary<string, int> ediFactIdentityQualifier = new Dictionary<string, int>();

        /// <summary>
        /// Constructor to fill all the dictionaries with respective values
        /// </summary>
        public EDIEnumDictionaries()
        {

            //X12 EDI Transaction Types
            transactionType.Add("837_D", 8371);
            // Keys are exact and case-sensitive, and Add throws on a duplicate key, so a repeated
            // code here fails construction.
            transactionType.Add("837_I", 8372);
            transactionType.Add("837_P", 8373);
            transactionType.Add("TX", 864);


            //X12 Qualifiers
            identityQualifier.Add("ZZ", 500);
            identityQualifier.Add("AM", 501);
            identityQualifier.Add("BT", 502);
            identityQualifier.Add("NR", 503);
            identityQualifier.Add("SA", 504);
            identityQualifier.Add("SN", 505);

            //EDIFACT Qualifiers
            ediFactIdentityQualifier.Add("ZZZ", 1000);
            // "BT" also appears among the X12 qualifiers but maps to a separate number, so the
            // lookup must use the table matching the interchange standard.
            ediFactIdentityQualifier.Add("BT", 1001);
            ediFactIdentityQualifier.Add("Z01", 1002);
            // "UnSpecified" maps to 0, set apart from the 1000-based qualifier numbers.
            ediFactIdentityQualifier.Add("UnSpecified", 0);

        }
    }
}
