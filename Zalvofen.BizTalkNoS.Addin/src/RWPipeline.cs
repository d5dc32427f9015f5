using System;
using System.IO;

using Microsoft.Test.BizTalk.PipelineObjects;
using Microsoft.BizTalk.Message.Interop;

namespace Zalvofen.BizTalkNoS.Addin
{
    public class RWPipeline : BWPipeline
    {
        /// <summary>
        /// Constructor
        /// </summary>
        internal RWPipeline(IPipeline pipeline)
            : base(pipeline, true)
        {
            // Receive stages, in the order a receive pipeline runs them.
            FindStage(ppStage.DecodeStage);
            FindStage(ppStage.DisassembleStage);
            FindStage(ppStage.ValidateStage);
            FindStage(ppStage.ResolvePartyStage);
        }

        /// <summary>
        /// Executes the pipeline by first adding a single input message
        /// and then running Execute
        /// </summary>
        /// <param name="inputMessage">
        /// Added to the pipeline.InputMessages collection
        /// </param>
        /// <returns>
        /// A collection containing all the output messages
        /// </returns>
        public MsgColl Execute(IBaseMessage inputMessage)
        {
            if (inputMessage == null)
                throw new ArgumentNullException("inputMessage");

            //Execute the pipeline
            Pipeline.InputMessages.Add(inputMessage);
            MsgColl returnValue = new MsgColl();
            // The input is queued before the single run. Outputs are then drained until none
            // remain, so a run with no output returns an empty collection.
            Pipeline.Execute(Context);

            //Collect output messages and return the collection
            IBaseMessage currentOutputMessage = null;
            while (null != (currentOutputMessage = Pipeline.GetNextOutputMessage(Context)))
            {
                returnValue.Add(currentOutputMessage);

                if (currentOutputMessage.BodyPart != null && currentOutputMessage.BodyPart.Data != null)
                {
                    // The message is already in the collection by reference, so swapping its body
                    // here also changes the returned message.
                    currentOutputMessage.BodyPart.Data = CopyStream(currentOutputMessage.BodyPart.Data);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Copies from the source's current position to its end into a seekable memory stream
        /// rewound to 0. The source is left at its end and is not closed.
        /// </summary>
        private Stream CopyStream(Stream source)
        {
            Stream clone = new MemoryStream();

            byte[] buffer = new byte[65536];
            int readBytes = 0;
            while ((readBytes = source.Read(buffer, 0, buffer.Length)) > 0)
            {

                clone.Write(buffer, 0, readBytes);
            }
            clone.Position = 0;
            return clone;

        }
    }
}
