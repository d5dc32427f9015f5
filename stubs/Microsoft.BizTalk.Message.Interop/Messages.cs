// Stand-in for the integration server's SDK (Microsoft.BizTalk.Message.Interop): the message, its
// parts and context, and the factory the code makes them with. The messages live in memory.
using System.Collections.Generic;
using System.IO;

namespace Microsoft.BizTalk.Message.Interop
{
    public interface IBaseMessage
    {
        IBaseMessageContext Context { get; set; }

        IBaseMessagePart BodyPart { get; }

        void AddPart(string partName, IBaseMessagePart part, bool bodyPart);
    }

    public interface IBaseMessagePart
    {
        Stream Data { get; set; }

        string Charset { get; set; }

        string ContentType { get; set; }
    }

    public interface IBaseMessageContext
    {
        void Write(string strName, string strNameSpace, object obj);
    }

    public interface IBaseMessageFactory
    {
        IBaseMessage CreateMessage();

        IBaseMessageContext CreateMessageContext();

        IBaseMessagePart CreateMessagePart();
    }

    public class MessageFactory : IBaseMessageFactory
    {
        public IBaseMessage CreateMessage()
        {
            return new Message();
        }

        public IBaseMessageContext CreateMessageContext()
        {
            return new MessageContext();
        }

        public IBaseMessagePart CreateMessagePart()
        {
            return new MessagePart();
        }

        private sealed class Message : IBaseMessage
        {
            private readonly List<KeyValuePair<string, IBaseMessagePart>> parts = new List<KeyValuePair<string, IBaseMessagePart>>();

            public IBaseMessageContext Context { get; set; }

            public IBaseMessagePart BodyPart { get; private set; }

            public void AddPart(string partName, IBaseMessagePart part, bool bodyPart)
            {
                parts.Add(new KeyValuePair<string, IBaseMessagePart>(partName, part));
                if (bodyPart)
                {
                    BodyPart = part;
                }
            }
        }

        private sealed class MessagePart : IBaseMessagePart
        {
            public Stream Data { get; set; }

            public string Charset { get; set; }

            public string ContentType { get; set; }
        }

        private sealed class MessageContext : IBaseMessageContext
        {
            private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

            /// <summary>
            /// Values are only stored, and a later write with the same namespace and name replaces
            /// the earlier one; no member reads them back, while the real context also has Read.
            /// </summary>
            public void Write(string strName, string strNameSpace, object obj)
            {
                properties[strNameSpace + "#" + strName] = obj;
            }
        }
    }
}
