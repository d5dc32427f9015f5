// Stand-in for the integration server's SDK (Microsoft.BizTalk.B2B.PartnerManagement): the trading
// partner store of a management database. It reads no database: each (server, database) has one
// store held in memory, with its partners, agreements and fallback settings, empty by default.
using System;
using System.Collections.Generic;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.Serialization;

namespace Microsoft.BizTalk.B2B.PartnerManagement
{
    /// <summary>
    /// The callers treat the context as an entity context (they close its connection and dispose it
    /// as one), so it is one; it is made without a model, as it reaches no database.
    /// </summary>
    public class TpmContext : ObjectContext
    {
        private static readonly Dictionary<string, TpmContext> Stores = new Dictionary<string, TpmContext>();

        private TpmContext()
            : base((EntityConnection)null)
        {
        }

        public List<Partner> Partners { get; private set; }

        public List<Agreement> Agreements { get; private set; }

        private Dictionary<Type, FallbackSettings> Fallbacks { get; set; }

        public static TpmContext Create(SqlConnectionStringBuilder connectionStringBuilder)
        {
            string key = connectionStringBuilder.DataSource + "|" + connectionStringBuilder.InitialCatalog;
            lock (Stores)
            {
                TpmContext stored;
                if (!Stores.TryGetValue(key, out stored))
                {
                    stored = New();
                    stored.Partners = new List<Partner>();
                    stored.Agreements = new List<Agreement>();
                    stored.Fallbacks = new Dictionary<Type, FallbackSettings>();
                    Stores.Add(key, stored);
                }

                // Each call gets its own context over the same store, as each would over the database.
                var context = New();
                context.Partners = stored.Partners;
                context.Agreements = stored.Agreements;
                context.Fallbacks = stored.Fallbacks;
                return context;
            }
        }

        public FallbackSettings GetFallbackSettings<TProtocolSettings>() where TProtocolSettings : ProtocolSettings, new()
        {
            lock (Fallbacks)
            {
                FallbackSettings settings;
                if (!Fallbacks.TryGetValue(typeof(TProtocolSettings), out settings))
                {
                    settings = new FallbackSettings();
                    settings.SetProtocolSettings(new TProtocolSettings());
                    if (typeof(TProtocolSettings) == typeof(X12ProtocolSettings))
                    {
                        // The X12 interchange identities of the fallback settings are mutually defined (qualifier ZZ).
                        settings.SenderIdentity = new QualifierIdentity { Qualifier = "ZZ" };
                        settings.ReceiverIdentity = new QualifierIdentity { Qualifier = "ZZ" };
                    }
                    Fallbacks.Add(typeof(TProtocolSettings), settings);
                }
                return settings;
            }
        }

        /// <summary>Changes are made on the objects held in memory, so there is nothing to write.</summary>
        public override int SaveChanges(SaveOptions options)
        {
            return 0;
        }

        private static TpmContext New()
        {
            // An entity context cannot be built without a model; this one is made without its
            // constructor and given an unopened connection, so closing and disposing it work.
            var context = (TpmContext)FormatterServices.GetUninitializedObject(typeof(TpmContext));
            typeof(ObjectContext).GetField("_connection", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(context, new EntityConnection());
            return context;
        }
    }
}
