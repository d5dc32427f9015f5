using System;
using System.Security;
using System.Collections.Generic;

using Microsoft.Test.BizTalk.PipelineObjects;
using Microsoft.BizTalk.Message.Interop;

namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// Represents a send pipeline
    /// </summary>
    public class SWPipeline : BWPipeline
    {

        #region Constructors...
        /// <summary>
        /// Constructor
        /// </summary>
        internal SWPipeline(IPipeline pipeline)
            : base(pipeline, false)
        {
            // Send stages, in the order a send pipeline runs them.
            FindStage(ppStage.PreAssembleStage);
            FindStage(ppStage.AssembleStage);
            FindStage(ppStage.EncodeStage);
        }
        #endregion Constructors...

        #region Class Methods...
        /// <summary>
        /// Executes the pipeline using the messages in the collection as the
        /// input messages.
        /// </summary>
        /// <param name="inputMessages">
        /// A collection of individual messages that will be added to the 
        /// pipeline.InputMessages collection
        /// </param>
        /// <returns>The next available output message</returns>
        public IBaseMessage Execute(MsgColl inputMessages)
        {
            // Null or empty input is rejected before anything is queued.
            if (inputMessages == null)
                throw new ArgumentNullException("inputMessages");
            if (inputMessages.Count <= 0)
                throw new ArgumentException("Must provide at least one input message", "inputMessages");

            //Execute the pipeline
            foreach (IBaseMessage inputMessage in inputMessages)
            {
                // All inputs are queued before the one run, so the pipeline processes them
                // together.
                Pipeline.InputMessages.Add(inputMessage);
            }
            MsgColl returnValue = new MsgColl();
            Pipeline.Execute(Context);

            //Collect the first output message and return it
            IBaseMessage currentOutputMessage = null;
            // Only the first output is returned, or null when there is none; any later outputs are
            // left unread.
            currentOutputMessage = Pipeline.GetNextOutputMessage(Context);
            return currentOutputMessage;

        }

        /// <summary>
        /// Executes the pipeline using the arguments as input messages
        /// </summary>
        /// <param name="inputMessages">Comma separated list of IBaseMessage instances</param>
        /// <returns>The next available output message</returns>
        public IBaseMessage Execute(params IBaseMessage[] inputMessages)
        {
            // Calling with no arguments passes an empty array, which the overload above rejects
            // with ArgumentException. A null array throws inside AddRange.
            MsgColl msgs = new MsgColl();
            msgs.AddRange(inputMessages);
            return Execute(msgs);
        }
        #endregion Class Methods...
    }
}
