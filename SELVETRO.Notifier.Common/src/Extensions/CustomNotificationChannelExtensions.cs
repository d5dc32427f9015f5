/*
 * Reads proxy and notification options from a list of named channel sections, matching section and
 * setting names case-insensitively. `GetHttpHandler` finds the "proxySettings" section and reads
 * its `useProxy` flag. Only when that flag is true does it attach the `WebProxy` that
 * `GetProxySettings` builds, which finds the same section again and re-reads the flag.
 * `IsProxyEnabled` performs the flag read on its own. `ApplyCommonSettings` copies an
 * errors-and-warnings-only flag from a "notificationSettings" section onto an
 * `ExternalNotificationSettings` object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using SELVETRO.Common.EntityObjects.Notifier.ExternalNotifications;

namespace SELVETRO.Notifier.Common.Extensions
{
    public static class CustomNotificationChannelExtensions
    {
        const string UseProxy = "useProxy";
        const string ProxySettings = "proxySettings";
        const string ServerName = "ServerName";
        const string DomainName = "DomainName";
        const string PortName = "PortName";
        const string UserName = "UserName";
        const string Password = "Password";
        const string UseDefaultCredentials = "UseDefaultCredentials";
        const string ErrorsAndWarningsOnly = "errorswarningsonly";

        public static HttpClientHandler GetHttpHandler(this List<CustomNotificationChannel> notificationChannels)
        {
            HttpClientHandler httpHandler = new HttpClientHandler();
            // The list must not be null, because `Find` is called on it directly. The result is
            // the first section named proxySettings in any casing, or null.
            CustomNotificationChannel proxySettingsSection = notificationChannels.Find(x => x.Name.CaseInsensitiveEquals(ProxySettings));

            bool isProxyEnabled = false;

            if (proxySettingsSection != null)
            {
                // If several `useProxy` entries exist, each parse overwrites the flag, so the last
                // one wins. Text other than "true" or "false" in any casing sets the flag to
                // false.
                foreach (CustomNotificationChannelSettings setting in proxySettingsSection.Data.Where(setting => setting.Name.CaseInsensitiveEquals(UseProxy)))
                {
                    Boolean.TryParse(setting.Value.ToString(), out isProxyEnabled);
                }
            }

            // The handler does not use a proxy when the section is missing or the flag is false.
            httpHandler.UseProxy = isProxyEnabled;

            if (isProxyEnabled)
            {
                httpHandler.Proxy = GetProxySettings(notificationChannels);
            }

            return httpHandler;
        }

        public static WebProxy GetProxySettings(this List<CustomNotificationChannel> notificationChannels)
        {
            // This empty `WebProxy` is returned unchanged when the section is missing or no server
            // and port are configured.
            WebProxy proxyToUse = new WebProxy();
            bool isProxyEnabled = false;
            bool useDefaultCredentials = false;

            var proxySettingsSection = notificationChannels.Find(x => x.Name.CaseInsensitiveEquals(ProxySettings));

            if (proxySettingsSection != null)
            {
                string serverName = string.Empty, domainName = string.Empty, portName = string.Empty, userName = string.Empty, password = string.Empty;

                foreach (CustomNotificationChannelSettings setting in proxySettingsSection.Data.Where(setting => setting.Name.CaseInsensitiveEquals(UseProxy)))
                {
                    Boolean.TryParse(setting.Value.ToString(), out isProxyEnabled);
                }

                // The remaining settings are read only when the flag is true. Otherwise every
                // string stays empty and no address is built.
                if (isProxyEnabled)
                {
                    // A later entry with the same name overwrites an earlier one, and names that
                    // match no key are ignored.
                    foreach (var setting in proxySettingsSection.Data)
                    {
                        if (setting.Name.CaseInsensitiveEquals(ServerName))
                            serverName = setting.Value;
                        if (setting.Name.CaseInsensitiveEquals(DomainName))
                            domainName = setting.Value;
                        if (setting.Name.CaseInsensitiveEquals(PortName))
                            portName = setting.Value;
                        if (setting.Name.CaseInsensitiveEquals(UserName))
                            userName = setting.Value;
                        if (setting.Name.CaseInsensitiveEquals(Password))
                            password = setting.Value;
                        if (setting.Name.CaseInsensitiveEquals(UseDefaultCredentials))
                            Boolean.TryParse(setting.Value.ToString(), out useDefaultCredentials);
                    }
                }

                if (!string.IsNullOrEmpty(serverName) && !string.IsNullOrEmpty(portName))
                {
                    proxyToUse = new WebProxy(serverName, Convert.ToInt32(portName));

                    // Credentials are attached only when user, password and domain are all
                    // non-empty. A missing domain leaves the proxy without explicit credentials.
                    if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password) && !string.IsNullOrEmpty(domainName))
                    {
                        proxyToUse.Credentials = new NetworkCredential(userName, password, domainName);
                    }
                }
                // Applied whenever the section exists and the flag is true, even if no server and
                // port were built.
                if (useDefaultCredentials)
                    proxyToUse.UseDefaultCredentials = true;
            }

            return proxyToUse;
        }

        /// <summary>
        /// Uses the same last-entry-wins parse as the other methods and returns false when the
        /// proxySettings section is absent.
        /// </summary>
        public static bool IsProxyEnabled(this List<CustomNotificationChannel> notificationChannels)
        {
            var proxySettingsSection = notificationChannels.Find(x => x.Name.CaseInsensitiveEquals(ProxySettings));

            if (proxySettingsSection != null)
            {
                bool isProxyEnabled = false;

                foreach (CustomNotificationChannelSettings setting in proxySettingsSection.Data.Where(setting => setting.Name.CaseInsensitiveEquals(UseProxy)))
                {
                    Boolean.TryParse(setting.Value.ToString(), out isProxyEnabled);
                }

                return isProxyEnabled;
            }

            return false;
        }

        public static void ApplyCommonSettings(this ExternalNotificationSettings externalNotificationSettings, List<CustomNotificationChannel> channelSettings)
        {
            // A null list makes the null-conditional yield null, so the method returns without
            // changing anything.
            var notificationSettingSection = channelSettings?.Find(x => x.Name.CaseInsensitiveEquals("notificationSettings"));

            if (notificationSettingSection != null)
            {
                // The property keeps its current value when no errorswarningsonly entry exists.
                // Each entry found overwrites it, and text that does not parse sets it to false.
                foreach (CustomNotificationChannelSettings setting in notificationSettingSection.Data.Where(setting => setting.Name.CaseInsensitiveEquals(ErrorsAndWarningsOnly)))
                {
                    var errorsAndWarningsOnly = false;
                    Boolean.TryParse(setting.Value.ToString(), out errorsAndWarningsOnly);
                    externalNotificationSettings.NotifyOnlyOnErrorsAndWarnings = errorsAndWarningsOnly;
                }
            }
        }
    }
}
