// Stand-in for the integration server's SDK (Microsoft.Test.BizTalk.PipelineObjects): the pipeline
// the code feeds messages to and runs.
using System.Collections.Generic;
using Microsoft.BizTalk.Component.Interop;
using Microsoft.BizTalk.Message.Interop;

namespace Microsoft.Test.BizTalk.PipelineObjects
{
    public interface IPipeline
    {
        IList<IBaseMessage> InputMessages { get; }

        void Execute(IPipelineContext pipelineContext);

        IBaseMessage GetNextOutputMessage(IPipelineContext pipelineContext);
    }
}
