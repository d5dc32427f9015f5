/*
 * A message collection with an AddRange method, which appends each item of a sequence in order
 * through Add.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;

using Microsoft.BizTalk.Message.Interop;

namespace Zalvofen.BizTalkNoS.Addin
{
    public class MsgColl : Collection<IBaseMessage>
    {
        public void AddRange(IEnumerable<IBaseMessage> list)
        {
            foreach (var msg in list)
                this.Add(msg);
        }
    }
}
