namespace Zalvofen.BizTalkNos.TestPipeline
{
    /// <summary>
    /// Test Pipeline Component: the add-in starts this program beside its assembly with one argument,
    /// "assembly&amp;projectDir&amp;typeName&amp;instanceFile&amp;contextFile&amp;pipelineFile", and attaches Visual
    /// Studio's debugger to it; it waits for the debugger (ten seconds at most) and runs Test Pipeline's test in
    /// this process, which opens its result in the running Visual Studio.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            string[] a = args[0].Split('&');
            for (int i = 0; i < 100 && !System.Diagnostics.Debugger.IsAttached; i++) System.Threading.Thread.Sleep(100);
            EnvDTE80.DTE2 dte = null;
            try { dte = (EnvDTE80.DTE2)System.Runtime.InteropServices.Marshal.GetActiveObject("VisualStudio.DTE"); } catch (System.Exception) { }
            new Zalvofen.BizTalkNoS.Addin.ArtifactsHelper().TestPipeline(a[0], a[1], a[2], a[3], a[4], a[5], dte);
        }
    }
}
