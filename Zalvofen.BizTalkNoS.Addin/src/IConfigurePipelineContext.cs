using Microsoft.BizTalk.Component.Interop;

namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// Extended context interface used for configure pipeline.
    /// </summary>
    internal interface IConfigurePipelineContext : IPipelineContext, IPipelineContextEx
    {
        /// <summary>
        /// Adds a name/value pair (doc spec name, IDocumentSpec) to the list of document specs 
        /// associated with this pipeline.  This method can be called only on document processing 
        /// pipelines since this is the only place at runtime in biztalk where document specifications 
        /// are available.
        /// </summary>
        /// <param name="name">The doc spec name.</param>
        /// <param name="documentSpec">The doc spec.</param>
        void AddDocSpecByName(string name, IDocumentSpec documentSpec);

        /// <summary>
        /// Adds a name/value pair (doc spec type, IDocumentSpec) to the list of document specs 
        /// associated with this pipeline.  This method can be called only on document processing 
        /// pipelines since this is the only place at runtime in biztalk where document specifications 
        /// are available.
        /// </summary>
        /// <param name="type">The doc spec type.</param>
        /// <param name="documentSpec">The doc spec.</param>
        void AddDocSpecByType(string type, IDocumentSpec documentSpec);

        /// <summary>
        /// Sets whether authentication is required for current receive port.
        /// </summary>
        void SetAuthenticationRequiredOnReceivePort(bool value);

        /// <summary>
        /// Sets the group signing certificate value.
        /// </summary>
        /// <param name="certificate">The certificate.</param>
        void SetGroupSigningCertificate(string certificate);

        /// <summary>
        /// Enables transactional support for overrided pipeline.
        /// </summary>
        /// <returns></returns>
        TransactionControl EnableTransactionSupport();
    }
}
