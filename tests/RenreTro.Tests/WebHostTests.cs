using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using Xunit;

namespace RenreTro.Tests
{
    // The REST back end as deployed: the host program serves the web app folder's Services.REST/*.svc (040's services on 032).
    public class WebHostTests
    {
        [Fact]
        public void RestServiceAnswersThroughTheHost()
        {
            string webApp = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../041_RenreTroWeb"));
            var host = Process.Start(new ProcessStartInfo("mono", "bin/RenreTro.Web.Host.exe 8391 " + webApp)
            {
                WorkingDirectory = webApp, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            });
            try
            {
                string body = null;
                for (int attempt = 0; attempt < 60 && body == null; attempt++)
                {
                    try
                    {
                        body = new WebClient().DownloadString("http://127.0.0.1:8391/Services.REST/AlertService.svc/UpdateSMTPSettingRequestSample");
                    }
                    catch (WebException)
                    {
                        Thread.Sleep(500);
                    }
                }

                Assert.NotNull(body);
                Assert.Contains("\"adminEmailAddress\"", body);
            }
            finally
            {
                host.Kill();
            }
        }
    }
}
