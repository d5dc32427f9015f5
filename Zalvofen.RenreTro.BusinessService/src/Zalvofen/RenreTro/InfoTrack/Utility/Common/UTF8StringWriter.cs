/*
 * StringWriter whose Encoding property reports UTF-8 rather than the base class's UTF-16, so XML
 * writers that take their declaration from it declare utf-8; every constructor just forwards to
 * the base.
 */
using System;
using System.Text;

namespace Zalvofen.RenreTro.InfoTrack.Utility.Common
{
    public class UTF8StringWriter : System.IO.StringWriter
    {
        public UTF8StringWriter()
        {
        }

        public UTF8StringWriter(IFormatProvider formatProvider)
            : base(formatProvider)
        {
        }

        public UTF8StringWriter(System.Text.StringBuilder sb)
            : base(sb)
        {
        }

        public UTF8StringWriter(System.Text.StringBuilder sb, IFormatProvider formatProvider)
            : base(sb, formatProvider)
        {
        }

        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }
    }
}
