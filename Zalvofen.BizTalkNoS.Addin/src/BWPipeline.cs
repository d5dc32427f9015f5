using System;
using System.Collections.Generic;
using System.Transactions;
using Microsoft.BizTalk.Component.Interop;
using Microsoft.Test.BizTalk.PipelineObjects;

namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// Stage categories of BizTalk pipelines, by the stage ids that pipeline files carry.
    /// </summary>
    public static class ppStage
    {
        public static readonly Guid DecodeStage = new Guid("9d0e4103-4cce-4536-83fa-4a5040674ad6");
        public static readonly Guid DisassembleStage = new Guid("9d0e4105-4cce-4536-83fa-4a5040674ad6");
        public static readonly Guid ValidateStage = new Guid("9d0e410d-4cce-4536-83fa-4a5040674ad6");
        public static readonly Guid ResolvePartyStage = new Guid("9d0e410e-4cce-4536-83fa-4a5040674ad6");
        public static readonly Guid PreAssembleStage = new Guid("9d0e4101-4cce-4536-83fa-4a5040674ad6");
        public static readonly Guid AssembleStage = new Guid("9d0e4107-4cce-4536-83fa-4a5040674ad6");
        public static readonly Guid EncodeStage = new Guid("9d0e4108-4cce-4536-83fa-4a5040674ad6");
    }

    /// <summary>
    /// Base of the receive (RWPipeline) and send (SWPipeline) pipeline wrappers: the pipeline, the
    /// context it runs in, its stages and the document specs added for the test.
    /// </summary>
    public abstract class BWPipeline
    {
        private readonly List<Guid> stages = new List<Guid>();
        private readonly BWPipelineContext context = new BWPipelineContext();
        private readonly bool isReceivePipeline;

        protected BWPipeline(IPipeline pipeline, bool isReceivePipeline)
        {
            if (pipeline == null)
                throw new ArgumentNullException("pipeline");
            Pipeline = pipeline;
            this.isReceivePipeline = isReceivePipeline;
        }

        protected IPipeline Pipeline { get; private set; }

        protected IPipelineContext Context
        {
            get { return context; }
        }

        /// <summary>Registers a stage of the pipeline, in the order the wrapper runs them.</summary>
        protected void FindStage(Guid stageId)
        {
            if (!stages.Contains(stageId))
                stages.Add(stageId);
        }

        /// <summary>Makes a schema known to the pipeline's components, by its type name.</summary>
        public void AddDocSpec(Type schemaType)
        {
            if (schemaType == null)
                throw new ArgumentNullException("schemaType");
            context.AddDocSpecByName(schemaType.AssemblyQualifiedName, new BWDocumentSpec(schemaType));
        }
    }

    /// <summary>A schema made known to a test pipeline.</summary>
    internal class BWDocumentSpec : IDocumentSpec
    {
        private readonly Type schemaType;

        internal BWDocumentSpec(Type schemaType)
        {
            this.schemaType = schemaType;
        }
    }

    /// <summary>The context a test pipeline runs in.</summary>
    internal class BWPipelineContext : IConfigurePipelineContext
    {
        private readonly Dictionary<string, IDocumentSpec> docSpecsByName = new Dictionary<string, IDocumentSpec>();
        private readonly Dictionary<string, IDocumentSpec> docSpecsByType = new Dictionary<string, IDocumentSpec>();

        private bool authenticationRequiredOnReceivePort;
        private string groupSigningCertificate;

        public void AddDocSpecByName(string name, IDocumentSpec documentSpec)
        {
            docSpecsByName[name] = documentSpec;
        }

        public void AddDocSpecByType(string type, IDocumentSpec documentSpec)
        {
            docSpecsByType[type] = documentSpec;
        }

        public void SetAuthenticationRequiredOnReceivePort(bool value)
        {
            authenticationRequiredOnReceivePort = value;
        }

        public void SetGroupSigningCertificate(string certificate)
        {
            groupSigningCertificate = certificate;
        }

        public TransactionControl EnableTransactionSupport()
        {
            return new TransactionControl(new CommittableTransaction());
        }
    }

    /// <summary>
    /// Makes the receive or send wrapper for a compiled pipeline type. Running a compiled pipeline
    /// needs the integration server's pipeline engine, which is a host not present on these machines.
    /// </summary>
    internal static class MainPipelineHelper
    {
        internal static RWPipeline RetReceivePipeline(Type type)
        {
            return new RWPipeline(CreatePipeline(type));
        }

        internal static SWPipeline RetSendPipeline(Type type)
        {
            return new SWPipeline(CreatePipeline(type));
        }

        private static IPipeline CreatePipeline(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            throw new NotSupportedException("The integration server's pipeline engine is needed to run " + type.FullName + ".");
        }
    }
}
