// Stand-in for the integration server's SDK (Microsoft.BizTalk.Tracking): the reader of a
// pipeline's basic tracking options in a management database. It reads no database and holds no
// options, so every pipeline reads as having none set.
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
