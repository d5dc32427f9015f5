// Stand-in for the integration server's SDK (Microsoft.BizTalk.Component.Interop): the pipeline
// component interfaces the code implements or names.
namespace Microsoft.BizTalk.Component.Interop
{
    public interface IPropertyBag
    {
        void Read(string propName, out object ptrVar, int errorLog);

        void Write(string propName, ref object ptrVar);
    }

    public interface IPipelineContext
    {
    }

    public interface IPipelineContextEx
    {
    }

    public interface IDocumentSpec
    {
    }
}
