// Stand-in for Saxon.Api (Saxon's .NET XSLT processor): the members the business-rule composer
// calls. It hands the transform on to System.Xml.Xsl.XslCompiledTransform, so only XSLT 1.0
// stylesheets run.
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Saxon.Api
{
    public class Processor
    {
        public DocumentBuilder NewDocumentBuilder()
        {
            return new DocumentBuilder();
        }

        public XsltCompiler NewXsltCompiler()
        {
            return new XsltCompiler();
        }

        public Serializer NewSerializer()
        {
            return new Serializer();
        }
    }

    public class XdmNode
    {
        internal XdmNode(XPathDocument document)
        {
            Document = document;
        }

        internal XPathDocument Document { get; }
    }

    public class DocumentBuilder
    {
        public Uri BaseUri { get; set; }

        public XdmNode Build(TextReader reader)
        {
            using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings(), BaseUri?.ToString()))
            {
                return new XdmNode(new XPathDocument(xmlReader));
            }
        }
    }

    public class XsltCompiler
    {
        public Uri BaseUri { get; set; }

        public XsltExecutable Compile(TextReader reader)
        {
            XslCompiledTransform transform = new XslCompiledTransform();
            using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings(), BaseUri?.ToString()))
            {
                // XsltSettings.Default turns off the document() function and embedded script, so a
                // stylesheet that calls document() fails here although Saxon runs it.
                transform.Load(xmlReader, XsltSettings.Default, new XmlUrlResolver());
            }
            return new XsltExecutable(transform);
        }
    }

    public class XsltExecutable
    {
        private readonly XslCompiledTransform transform;

        internal XsltExecutable(XslCompiledTransform transform)
        {
            this.transform = transform;
        }

        public XsltTransformer Load()
        {
            return new XsltTransformer(transform);
        }
    }

    public class XsltTransformer
    {
        private readonly XslCompiledTransform transform;

        internal XsltTransformer(XslCompiledTransform transform)
        {
            this.transform = transform;
        }

        public XdmNode InitialContextNode { get; set; }

        public void Run(Serializer destination)
        {
            transform.Transform(InitialContextNode.Document, null, destination.OutputWriter);
        }
    }

    public class Serializer
    {
        internal TextWriter OutputWriter { get; private set; }

        public void SetOutputWriter(TextWriter writer)
        {
            OutputWriter = writer;
        }
    }
}
