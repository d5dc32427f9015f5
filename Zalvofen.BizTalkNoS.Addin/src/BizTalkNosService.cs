/*
 * Holds the Visual Studio DTE automation object taken from a service provider, either
 * synchronously or asynchronously; whichever initializer runs last sets _dte, and a provider
 * without DTE leaves it null.
 */
using EnvDTE;
using System;
using System.Threading;
using Microsoft.VisualStudio.Shell;
using Task = System.Threading.Tasks.Task;
namespace Zalvofen.BizTalkNoS.Addin
{
    public class BizTalkNosService
    {
        private DTE _dte;
        public void Initialize(IServiceProvider provider)
        {
            _dte = provider.GetService(typeof(DTE)) as DTE;
        }
        public async Task InitializeAsync(IAsyncServiceProvider provider, CancellationToken cancellationToken)
        {
            _dte = await provider.GetServiceAsync(typeof(DTE)).ConfigureAwait(false) as DTE;
        }
    }
}
