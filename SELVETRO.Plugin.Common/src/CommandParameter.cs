/*
 * Pairs a SQL parameter name and value with its SqlDbType.
 */
using System.Data;

namespace SELVETRO.Plugin.Common
{
    public class CommandParameter
    {
        public string Name { get; set; }

        public object Value { get; set; }

        public SqlDbType Type { get; set; }
    }
}
