// Stand-in for the integration server's SDK (Microsoft.BizTalk.Tracking): the reader of a
// pipeline's basic tracking options in a management database. A plain stand-in, as the integration
// server is a host that is not here: it reads no database, so every pipeline reads as having none set.
using System;

namespace Microsoft.BizTalk.Tracking.Compiler
{
    public class BasicTracking
    {
        public BasicTracking(string server, string database)
        {
        }

        public int GetBasicOptions(Guid id)
        {
            return 0;
        }
    }
}
