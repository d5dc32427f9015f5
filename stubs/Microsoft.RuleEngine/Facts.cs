// Stand-in for the integration server's SDK (Microsoft.RuleEngine): fact bindings and the policy
// tester. There is no rule engine here: a policy test asserts the facts and fires no rule, and the
// binding finder finds no bindings.
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Xml;

namespace Microsoft.RuleEngine
{
    public static class RuleSetBindingFinder
    {
        public static ArrayList GetBindings(RuleSet ruleSet)
        {
            return new ArrayList();
        }
    }

    public abstract class ObjectBinding
    {
    }

    public class ClassBinding : ObjectBinding
    {
        public Type Type { get; set; }
    }

    public class XMLDocumentBinding : ObjectBinding
    {
        public string DocumentType { get; set; }
    }

    public class DatabaseBinding : ObjectBinding
    {
        public string DatasetName { get; set; }

        public string TableName { get; set; }
    }

    public class DataConnectionBinding : DatabaseBinding
    {
    }

    public interface IFactCreator
    {
        object[] CreateFacts(RuleSetInfo ruleSetInfo);
    }

    public class TypedXmlDocument
    {
        public TypedXmlDocument(string documentType, XmlNode document)
        {
            Document = document;
        }

        public XmlNode Document { get; }
    }

    public class TypedDataTable
    {
        public TypedDataTable(DataTable dataTable)
        {
        }
    }

    public class DataConnection
    {
        public DataConnection(string datasetName, string tableName, SqlConnection connection, SqlTransaction transaction)
        {
        }

        /// <summary>Writes the rows the rules changed: none, as no rule fires.</summary>
        public void Update()
        {
        }
    }

    public class DebugTrackingInterceptor
    {
        public string GetTraceOutput()
        {
            return string.Empty;
        }
    }

    public class PolicyTester
    {
        public PolicyTester(RuleSet ruleSet)
        {
        }

        public void Execute(object[] facts, DebugTrackingInterceptor interceptor)
        {
        }
    }
}
