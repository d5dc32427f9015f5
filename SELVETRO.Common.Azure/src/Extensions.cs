using System.Linq;
using System.Reflection;
using System.Web;

namespace SELVETRO.Common.Azure
{
    /// <summary>
    /// Extension methods.
    /// </summary>
    internal static class Extensions
    {
        /// <summary>
        /// Method to determine that the value is in one of the provided values.
        /// </summary>
        /// <typeparam name="T"><![CDATA[<T>]]>Type of the target and values objects.</typeparam>
        /// <param name="val"><see cref="T"/></param>
        /// <param name="values">Set of values to be searched for a matching value.</param>
        /// <returns><see langword="true"/> if the <paramref name="val"/> matches one of the <paramref name="values"/>; otherwise, <see langword="false"/>.</returns>
        public static bool In<T>(this T val, params T[] values) where T : struct
        {
            // Uses default equality for T; an empty values array always returns false.
            return values.ToList().Contains(val);
        }

        /// <summary>
        /// Method to convert the properties and values of the target object into query string parameters (name/value pairs).
        /// </summary>
        /// <param name="obj"><see cref="object"/></param>
        /// <returns>A <see cref="HttpRequest.QueryString"/>.</returns>
        /// <remarks>This method uses properties to build out the query string. The order of the query string name/value pairs is based on the order
        /// of the properties returned from the "GetProperties" method.
        /// If the value is null, the query string name is omitted. For example, let b = null... a?b={null} goes to a?a.
        /// </remarks>
        public static string GetQueryString(this object obj)
        {
            // Only properties with a non-null value are emitted, and each value is URL-encoded
            // while names are not. Example: client_id "a b" becomes client_id=a+b. The order
            // follows GetProperties, which is not guaranteed.
            var properties = from p in obj.GetType().GetProperties()
                             where p.GetValue(obj, null) != null
                             select p.Name + "=" + HttpUtility.UrlEncode(p.GetValue(obj, null).ToString());

            // With no non-null properties the result is an empty string.
            return string.Join("&", properties.ToList());
        }
    }
}
