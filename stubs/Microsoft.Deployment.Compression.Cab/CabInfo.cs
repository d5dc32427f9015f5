// Stand-in for Microsoft.Deployment.Compression.Cab: the cabinet file type the VS add-in (042)
// unpacks deployed assemblies with. No cabinet engine is here, so Unpack throws NotSupportedException
// (the add-in's callers catch and log it).
using System;

namespace Microsoft.Deployment.Compression.Cab
{
    public class CabInfo
    {
        private readonly string path;

        public CabInfo(string path)
        {
            this.path = path;
        }

        public void Unpack(string destDirectory)
        {
            throw new NotSupportedException("Cabinet files cannot be unpacked here: " + path);
        }
    }
}
