/*
 * Keeps add-in state in static fields and provides helpers for a per-user XML file of BizTalk
 * environment settings, checks against the BizTalk management database, message boxes, e-mail and
 * XML validation, and an internet check through an optional proxy. ReadEnvironmentSettings first
 * calls checkExistSettingFile, so a default four-environment file exists, and then parses each
 * Environment node; WriteEnvironmentSettings serializes a whole list back to the same path from
 * GetSettingsFile. IsValidEmail and DomainMapper share the static invalidEmail flag, which is
 * reset and read within one IsValidEmail call. CheckForInternetConnection reads the shared
 * gatewayProxy and may build a WebProxy through GetWebProxy, which can resolve a PAC script with
 * WinHTTP. Most failures are logged through LoggerHelper and turned into false, empty or default
 * results.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using EnvDTE;
using Zalvofen.BizTalkNoS.Addin.Gateway;
using Zalvofen.BizTalkNoS.EntityObjects;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;


namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// Helper for get the setting environment  details 
    /// </summary>
    public static class GlobalHelper
    {

        #region Global Variable Declaration

        /// <summary>
        /// Used for Assign CompanyName
        /// </summary>
        internal static string CompanyName = "Zalvofen Ltd";
        /// <summary>
        /// Used for Assign AddIn Name
        /// </summary>
        internal static string AddinName = "BizTalk NoS Ultimate";

        /// <summary>
        /// Used for store LicenceKey1 File Path
        /// </summary>
        internal static string licenseKey1 = "\\lk1.txt";
        /// <summary>
        /// Used for store LicenceKey2 File Path
        /// </summary>
        internal static string licenseKey2 = @"\1\lk2.txt";

        /// <summary>
        /// Used for store URL for Internet Connection check
        /// </summary>
        internal static string internetCheckURL = "http://www.google.com";

        /// <summary>
        /// Used for GatewayProxy Global Variable 
        /// </summary>
        internal static GatewayProxy gatewayProxy = new GatewayProxy();

        /// <summary>
        /// Used for check wether the License is Trial or Not
        /// </summary>
        internal static bool isTrialLicense = false;

        /// <summary>
        /// Used for Check wether the License is Valid or Not
        /// </summary>
        internal static bool hasValidLicense = true;

        /// <summary>
        /// Used for assign ConfigPath for Addin Config File
        /// </summary>
        internal static string configPath = "\\Config";

        /// <summary>
        /// Used for Assign 
        /// Auto proxy Config for Addin has Valid
        /// </summary>
        internal static bool isAutomaticProxyConfiguration = false;

        /// <summary>
        /// Used for Assign 
        /// Manual proxy Config for Addin has Valid
        /// </summary>
        internal static bool isManualProxyConfiguration = false;

        /// <summary>
        /// Used for assign the email Id is Valid or not
        /// </summary>
        internal static bool invalidEmail = false;

        /// <summary>
        /// Holds license details as process-wide static strings, each starting as an empty string
        /// rather than null.
        /// </summary>
        internal static class LicenseInfo
        {
            /// <summary>
            /// Used for Assign UserName for License
            /// </summary>
            internal static string UserName = string.Empty;
            /// <summary>
            /// Used for Assign Email for License
            /// </summary>
            internal static string Email = string.Empty;
            /// <summary>
            /// Used for Assign LicenseCode for License
            /// </summary>
            internal static string LicenseCode = string.Empty;
            /// <summary>
            /// Used for Assign OrderNumber for License
            /// </summary>
            internal static string OrderNumber = string.Empty;
            /// <summary>
            /// Used for Assign ExpiryDateTime for License
            /// </summary>
            internal static string ExpiryDateTime = string.Empty;
        }

        #endregion Global Variable Declaration

        #region Check Existence of settingfile
        /// <summary>
        /// Method used for Create setting xml file
        /// </summary>
        internal static void checkExistSettingFile()
        {
            // Every failure in folder creation or file writing is only logged, so a caller can go
            // on to load a file that is not there; ReadEnvironmentSettings then catches the load
            // error and returns an empty list.
            try
            {
                var xmlFilePath = GetSettingsFile();
                // A separate FileHelper is built here, and GetApplicationFolder builds its own
                // with the same arguments, so both resolve the same base folder.
                FileHelper helper = new FileHelper(CompanyName, AddinName, false);
                // This is the folder GetSettingsFile appends the file name to, so it must exist
                // before WriteAllText below.
                var sPath = GetApplicationFolder() + configPath;

                if (!Directory.Exists(sPath))
                {
                    helper.CreateFolder(sPath);
                }

                // An existing file is left as it is; defaults are written only when the file is
                // missing.
                if (!File.Exists(xmlFilePath))
                {
                    // The default file has four Environment entries that differ only in name and
                    // IsCurrentEnvironment, all pointing at the local server "." and the same
                    // database. Only the first is marked current, so GetCurrentEnvironmentDetails
                    // finds Development. The element names must match the ones
                    // ReadEnvironmentSettings selects.
                    StringBuilder xmlData = new StringBuilder();
                    xmlData.AppendLine("<ArrayOfEnvironment>");

                    xmlData.AppendLine("<Environment>");
                    xmlData.AppendLine("<IsCurrentEnvironment>true</IsCurrentEnvironment>");
                    xmlData.AppendLine("<EnvironmentName>Development</EnvironmentName>");
                    xmlData.AppendLine("<BizTalkServer>.</BizTalkServer>");
                    xmlData.AppendLine("<ConfigurationDatabase>BizTalkMgmtDB</ConfigurationDatabase>");
                    xmlData.AppendLine("<ApplicationName></ApplicationName>");
                    xmlData.AppendLine("<beVerbose>false</beVerbose>");
                    xmlData.AppendLine("<IsDynamicNavigationSelection>false</IsDynamicNavigationSelection>");
                    xmlData.AppendLine("<IsDynamicNavigationFeature>true</IsDynamicNavigationFeature>");
                    xmlData.AppendLine("</Environment>");

                    xmlData.AppendLine("<Environment>");
                    xmlData.AppendLine("<IsCurrentEnvironment>false</IsCurrentEnvironment>");
                    xmlData.AppendLine("<EnvironmentName>System Integration Testing</EnvironmentName>");
                    xmlData.AppendLine("<BizTalkServer>.</BizTalkServer>");
                    xmlData.AppendLine("<ConfigurationDatabase>BizTalkMgmtDB</ConfigurationDatabase>");
                    xmlData.AppendLine("<ApplicationName></ApplicationName>");
                    xmlData.AppendLine("<beVerbose>false</beVerbose>");
                    xmlData.AppendLine("<IsDynamicNavigationSelection>false</IsDynamicNavigationSelection>");
                    xmlData.AppendLine("<IsDynamicNavigationFeature>true</IsDynamicNavigationFeature>");
                    xmlData.AppendLine("</Environment>");

                    xmlData.AppendLine("<Environment>");
                    xmlData.AppendLine("<IsCurrentEnvironment>false</IsCurrentEnvironment>");
                    xmlData.AppendLine("<EnvironmentName>User Acceptance Testing</EnvironmentName>");
                    xmlData.AppendLine("<BizTalkServer>.</BizTalkServer>");
                    xmlData.AppendLine("<ConfigurationDatabase>BizTalkMgmtDB</ConfigurationDatabase>");
                    xmlData.AppendLine("<ApplicationName></ApplicationName>");
                    xmlData.AppendLine("<beVerbose>false</beVerbose>");
                    xmlData.AppendLine("<IsDynamicNavigationSelection>false</IsDynamicNavigationSelection>");
                    xmlData.AppendLine("<IsDynamicNavigationFeature>true</IsDynamicNavigationFeature>");
                    xmlData.AppendLine("</Environment>");

                    xmlData.AppendLine("<Environment>");
                    xmlData.AppendLine("<IsCurrentEnvironment>false</IsCurrentEnvironment>");
                    xmlData.AppendLine("<EnvironmentName>Production</EnvironmentName>");
                    xmlData.AppendLine("<BizTalkServer>.</BizTalkServer>");
                    xmlData.AppendLine("<ConfigurationDatabase>BizTalkMgmtDB</ConfigurationDatabase>");
                    xmlData.AppendLine("<ApplicationName></ApplicationName>");
                    xmlData.AppendLine("<beVerbose>false</beVerbose>");
                    xmlData.AppendLine("<IsDynamicNavigationSelection>false</IsDynamicNavigationSelection>");
                    xmlData.AppendLine("<IsDynamicNavigationFeature>true</IsDynamicNavigationFeature>");
                    xmlData.AppendLine("</Environment>");

                    xmlData.AppendLine("</ArrayOfEnvironment>");
                    File.WriteAllText(xmlFilePath, xmlData.ToString());
                }


            }
            catch (Exception ex)
            {
                // Logged at Info level and not rethrown; the method returns normally.
                LoggerHelper.Info(LoggingArea.General, "GlobalHelper.checkExistSettingFile : " + ex.Message);
            }
        }

        /// <summary>
        /// Tests whether the current Windows token is in the built-in Administrators role. An
        /// exception while getting the identity yields false.
        /// </summary>
        internal static bool CurrentUserISAdministrator()
        {
            bool isAdmin = false;
            try
            {
                WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent();
                WindowsPrincipal wp = new WindowsPrincipal(currentIdentity);
                isAdmin = wp.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (Exception excp)
            {
                LoggerHelper.Info(LoggingArea.General, "GlobalHelper.CurrentUserISAdministrator : " + excp.Message);
            }
            return isAdmin;
        }

        #endregion Check Existence of settingfile


        #region Get Envirnment Settings values
        /// <summary>
        /// This Method used to get the Current Environment Details
        /// </summary>
        /// <returns>EnvironmentDetails</returns>
        internal static EnvironmentDetails GetCurrentEnvironmentDetails()
        {
            // The file is read again on every call. The result is the first entry with
            // IsCurrentEnvironment true, or null when none is marked or reading failed and the
            // list is empty, so callers must handle null.
            List<EnvironmentDetails> lstEnvironmentDetails = ReadEnvironmentSettings();
            EnvironmentDetails objEnvironmentDetails = lstEnvironmentDetails.FirstOrDefault(objEnvironment => objEnvironment.IsCurrentEnvironment);
            return objEnvironmentDetails;
        }


        /// <summary>
        /// This Method Used to Get The Environment Settings for Any Selected Environment by User
        /// </summary>
        /// <param name="environmentName"></param>
        /// <returns>EnvironmentDetails</returns>
        internal static EnvironmentDetails GetEnvironmentDetails(string environmentName)
        {
            List<EnvironmentDetails> lstEnvironmentDetails = ReadEnvironmentSettings();
            // The match is exact and case-sensitive against the trimmed argument. For example, "
            // Production " finds Production, but "production" does not. A null argument throws
            // here.
            EnvironmentDetails objEnvironmentDetails = lstEnvironmentDetails.FirstOrDefault(objEnvironment => objEnvironment.EnvironmentName.Equals(environmentName.Trim()));
            return objEnvironmentDetails;
        }

        /// <summary>
        /// Used for reading Environment Settings XML 
        ///  and Assign the value to EnvironmentDetails Object
        /// </summary>
        /// <returns>List<EnvironmentDetails></returns>
        internal static List<EnvironmentDetails> ReadEnvironmentSettings()
        {
            // Returned even when reading fails, so callers get an empty list rather than null.
            List<EnvironmentDetails> lstEnvironmentDetails = new List<EnvironmentDetails>();
            try
            {
                // Makes sure a default file exists before it is loaded.
                GlobalHelper.checkExistSettingFile();
                var filePath = GlobalHelper.GetSettingsFile();

                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);

                // The XPath is absolute, so a file with a different root element yields no nodes
                // and an empty list without any error.
                XmlNodeList xmlNodeList = doc.SelectNodes("/ArrayOfEnvironment/Environment");

                foreach (XmlNode xmlNode in xmlNodeList)
                {
                    // Each node has its own try. If a child element is missing, SelectSingleNode
                    // returns null and the dereference throws; if a flag is not a boolean,
                    // Boolean.Parse throws. That node is skipped, logged and reported with one
                    // message box per bad node, and the remaining nodes are still read.
                    try
                    {
                        EnvironmentDetails objEnvironmentDetails = new EnvironmentDetails();

                        objEnvironmentDetails.EnvironmentName = xmlNode.SelectSingleNode("EnvironmentName").InnerXml;
                        objEnvironmentDetails.BizTalkServer = xmlNode.SelectSingleNode("BizTalkServer").InnerXml;
                        objEnvironmentDetails.ConfigurationDatabase = xmlNode.SelectSingleNode("ConfigurationDatabase").InnerXml;
                        objEnvironmentDetails.ApplicationName = xmlNode.SelectSingleNode("ApplicationName").InnerXml;
                        // Boolean.Parse accepts "true" or "false" in any case with surrounding
                        // whitespace; "1" or an empty element throws and the whole node is
                        // skipped.
                        objEnvironmentDetails.IsCurrentEnvironment = Boolean.Parse(xmlNode.SelectSingleNode("IsCurrentEnvironment").InnerXml);

                        objEnvironmentDetails.beVerbose = Boolean.Parse(xmlNode.SelectSingleNode("beVerbose").InnerXml);

                        objEnvironmentDetails.IsDynamicNavigationSelection = Boolean.Parse(xmlNode.SelectSingleNode("IsDynamicNavigationSelection").InnerXml);

                        objEnvironmentDetails.IsDynamicNavigationFeature = Boolean.Parse(xmlNode.SelectSingleNode("IsDynamicNavigationFeature").InnerXml); 

                        lstEnvironmentDetails.Add(objEnvironmentDetails);
                    }
                    catch (Exception excp)
                    {
                        LoggerHelper.Info(LoggingArea.General, "GlobalHelper.ReadSettingValueFromXML : " + excp.Message);
                        MessageBox.Show("Error in reading XML", "xmlError", MessageBoxButtons.OK);
                    }
                }


            }
            catch (Exception excp)
            {
                // Covers a missing or malformed file; any entries already added are still
                // returned.
                LoggerHelper.Info(LoggingArea.General, "GlobalHelper.btnSearch_Click : " + excp.Message);
            }
            return lstEnvironmentDetails;
        }


        /// <summary>
        /// This method Used for Write The Eniroment Settings into XML File
        /// </summary>
        /// <returns></returns>
        internal static bool WriteEnvironmentSettings(List<EnvironmentDetails> lstEnvironmentDetails)
        {
            // Starts true and becomes false only in the catch below.
            bool isWriteSettings = true;
            try
            {
                StringBuilder objstringData = new StringBuilder();
                string xmlFilePath = GetSettingsFile();
                // The serializer is built from the list's runtime type, so the element names come
                // from the EnvironmentDetails type and have to line up with the names
                // ReadEnvironmentSettings selects.
                System.Xml.Serialization.XmlSerializer objXmlSerializer = new System.Xml.Serialization.XmlSerializer(lstEnvironmentDetails.GetType());

                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    objXmlSerializer.Serialize(ms, lstEnvironmentDetails);
                    // Rewinds the stream after Serialize leaves it at the end; without this,
                    // ReadToEnd would return an empty string.
                    ms.Position = 0;
                    objstringData.AppendLine(new System.IO.StreamReader(ms).ReadToEnd());
                }

                if (!String.IsNullOrEmpty(objstringData.ToString()))
                {
                    // Parsing happens before Save, so output that does not parse leaves the
                    // existing file unchanged. Save then replaces the whole file, and it throws,
                    // giving false, when the Config folder is missing.
                    XElement xelementFormat = XElement.Parse(objstringData.ToString());
                    xelementFormat.Save(xmlFilePath);
                }
            }
            catch (Exception excp)
            {
                isWriteSettings = false;
                LoggerHelper.Info(LoggingArea.General, "GlobalHelper.WriteEnvironmentSettings : " + excp.Message);
            }
            return isWriteSettings;
        }

        /// <summary>
        /// Delegates to checkExistSettingFile, which writes defaults only when the file is missing;
        /// an existing file keeps its contents.
        /// </summary>
        internal static void ResetSettingFile()
        {
            GlobalHelper.checkExistSettingFile();
        }
        /// <summary>
        /// A DWORD 1 or a string "1" both convert to "1" and give true; any other value, including
        /// the default 0 used when the key exists but the value name does not, gives false.
        /// </summary>
        internal static bool isVerbose()
        {
            // This reads the value from the 64-bit or 32-bit registry view depending on the
            // process; a missing key returns null, which is treated as not verbose.
            return Convert.ToString(Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\BTSG\BizTalkNoSAddin\", "BeVerbose", 0)) == "1";
        }

        /// <summary>
        /// Builds the string by concatenation, using Windows authentication, multiple active result
        /// sets and a 2-second connect timeout. For example, "." and "BizTalkMgmtDB" give "Data
        /// Source=.;Initial Catalog=BizTalkMgmtDB;...".
        /// </summary>
        internal static string GetBTSSQLConnection(string server, string database)
        {
            return "Data Source=" + server + ";Initial Catalog=" + database + ";Integrated Security=True;MultipleActiveResultSets=True;Connection Timeout=2";
        }

        /// <summary>
        /// Returns true only when Open succeeds within the 2-second timeout; an unreachable server,
        /// a missing database or a refused login is logged and gives false.
        /// </summary>
        internal static bool CheckBTSConnectionsbtsDatabase(string server, string database)
        {
            SqlConnection conn;

            try
            {
                conn = new SqlConnection(GetBTSSQLConnection(server, database));
                conn.Open();
                // Closes the connection that was just opened so it goes back to the pool.
                if (conn.State == System.Data.ConnectionState.Open) conn.Close();
                return true;
            }
            catch (Exception e)
            {
                conn = null;
                LoggerHelper.Info(LoggingArea.General, "GlobalHelper.CheckBTSConnectionsbtsDatabase : " + e.Message);
                return false;
            }

        }


        /// <summary>
        /// Returns true when bts_application has at least one row whose nvcName equals the
        /// argument, and false on any error.
        /// </summary>
        internal static bool CheckBTSConnectionsbtsDatabaseApplication(string server, string database, string application)
        {
            SqlConnection conn;
            try
            {
                conn = new SqlConnection(GetBTSSQLConnection(server, database));
                conn.Open();

                SqlCommand cmd = new SqlCommand("SELECT nvcName FROM bts_application where bts_application.nvcName = @application", conn);
                // The name is passed as a parameter. A null name becomes DBNull, and "= NULL"
                // matches no rows, so a null name gives false.
                cmd.Parameters.AddWithValue("@application", (object)application ?? DBNull.Value);

                SqlDataReader dataReader = cmd.ExecuteReader();
                // Only the existence of a first row matters; no column value is read.
                bool result = dataReader.Read();

                dataReader.Close();
                conn.Close();
                return result;
            }
            catch (Exception e)
            {
                conn = null;
                LoggerHelper.Info(LoggingArea.General, "GlobalHelper.CheckBTSConnectionsbtsDatabaseApplication : " + e.Message);

                return false;
            }

        }

        /// <summary>
        /// Returns application names sorted by nvcName. On any failure it logs and returns whatever
        /// was collected so far, possibly an empty list, but never null.
        /// </summary>
        internal static List<string> GetApplicationListFromBTS(string server, string database)
        {
            List<string> list = new List<string>();
            SqlConnection conn;
            try
            {
                conn = new SqlConnection(GetBTSSQLConnection(server, database));
                conn.Open();

                SqlCommand cmd = new SqlCommand("SELECT nvcName FROM bts_application order by nvcName", conn);

                SqlDataReader dataReader = cmd.ExecuteReader();

                while (dataReader.Read())
                {
                    // Column 0 is nvcName; a DBNull value becomes an empty string through
                    // ToString.
                    list.Add(dataReader[0].ToString());
                }


                dataReader.Close();
                conn.Close();
            }
            catch (Exception e)
            {
                conn = null;
                LoggerHelper.Info(LoggingArea.General, "GlobalHelper.GetApplicationListFromBTS : " + e.Message);
            }
            return list;
        }

        /// <summary>
        /// Output goes to the debugger only; Debug.WriteLine calls are compiled in only when DEBUG
        /// is defined. "hh" is a 12-hour clock, so 14:05:09.123456 appears as 02.05.09.123456.
        /// </summary>
        internal static void VerboseMessage(String methodname, String message, OutputWindowPane windowOutputWindowPane = null)
        {
            System.Diagnostics.Debug.WriteLine("-" + AddinName + "-" + methodname + "---" + message + "..." + DateTime.Now.ToString("hh.mm.ss.ffffff")+ "\r\n");
        }
        /// <summary>
        /// Every dialog here uses AddinName as its caption; this one has only an OK button.
        /// </summary>
        internal static void message(String text, MessageBoxIcon msgicon)
        {
            MessageBox.Show(text, GlobalHelper.AddinName, MessageBoxButtons.OK, msgicon);
        }

        /// <summary>
        /// Returns DialogResult.Yes or DialogResult.No.
        /// </summary>
        internal static DialogResult messageDialogYN(String text, MessageBoxIcon msgicon)
        {
            return MessageBox.Show(text, GlobalHelper.AddinName, MessageBoxButtons.YesNo, msgicon);
        }

        /// <summary>
        /// Returns DialogResult.OK or DialogResult.Cancel.
        /// </summary>
        internal static DialogResult messageDialog(String text, MessageBoxIcon msgicon)
        {
            return MessageBox.Show(text, GlobalHelper.AddinName, MessageBoxButtons.OKCancel, msgicon);
        }

        /// <summary>
        /// Folder that holds the loaded add-in assembly.
        /// </summary>
        internal static string assemblyexecutionpath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// FileInfo.Length throws FileNotFoundException for a missing file.
        /// </summary>
        internal static long GetFileSize(string fileName)
        {
            FileInfo fi = new FileInfo(fileName);
            // Integer arithmetic truncates: 123456 bytes gives 1234560 / 1000 = 1234.
            return fi.Length * 10 / 1000;
        }

        internal static string GetBizTalkServerVersion()
        {
            // Registry.GetValue returns null when the key itself is missing, and ToString then
            // throws; it returns "" when the key exists without ProductVersion.
            return Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\BizTalk Server\3.0", "ProductVersion", "").ToString();
        }

        /// <summary>
        /// Used for Get SettingFilePath
        /// </summary>
        /// <returns>string</returns>
        internal static string GetSettingsFile()
        {
            // Built by concatenation from the application folder, configPath and the file name, so
            // it points into the folder that checkExistSettingFile creates.
            return GetApplicationFolder() + configPath + @"\BizTalkNoSSettings.xml";
        }

        internal static string GetApplicationFolder()
        {
            FileHelper helper = new FileHelper(GlobalHelper.CompanyName, GlobalHelper.AddinName, false);
            return helper.ApplicationFolderPath;
        }
        internal static void WriteToHTMLFile(string filePath, string sHTMLContent)
        {
            // FileMode.Create truncates an existing file. Disposing the writer also closes the
            // stream, and Encoding.UTF8 writes a byte order mark first.
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                using (StreamWriter sw = new StreamWriter(fs, Encoding.UTF8))
                {
                    sw.WriteLine(sHTMLContent);
                }
            }

        }
        #endregion Get Envirnment Settings values

        /// <summary>
        /// Used for Validate the given Email is Valid or not
        /// </summary>
        /// <param name="strIn"></param>
        /// <returns>bool</returns>
        internal static bool IsValidEmail(string strIn)
        {
            // Reset first because DomainMapper reports an IDN failure only by setting this shared
            // flag; a value left over from an earlier call would otherwise reject this address.
            invalidEmail = false;

            if (String.IsNullOrEmpty(strIn))
                return false;

            // Use IdnMapping class to convert Unicode domain names. 
            try
            {
                strIn = Regex.Replace(strIn, @"(@)(.+)$", DomainMapper, RegexOptions.None, TimeSpan.FromMilliseconds(200));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
            if (invalidEmail)
                return false;

            // Return true if strIn is in valid e-mail format. 
            try
            {
                return Regex.IsMatch(strIn,
                    @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
                    @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
                    RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }


        /// <summary>
        /// Returns false only for malformed XML. Other errors, such as a missing file or no access,
        /// throw to the caller.
        /// </summary>
        internal static bool IsValidXML(string xmlFile)
        {
            try
            {
                XmlDocument xd = new XmlDocument();
                xd.Load(xmlFile);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }
        /// <summary>
        /// Regex.Replace calls this for the match: group 1 is "@" and group 2 is the domain. When
        /// IdnMapping rejects the domain, the domain is returned unchanged and the failure is
        /// signalled through invalidEmail.
        /// </summary>
        private static string DomainMapper(Match match)
        {
            // IdnMapping class with default property values.
            System.Globalization.IdnMapping idn = new System.Globalization.IdnMapping();

            string domainName = match.Groups[2].Value;
            try
            {
                domainName = idn.GetAscii(domainName);
            }
            catch (ArgumentException)
            {
                invalidEmail = true;
            }
            return match.Groups[1].Value + domainName;
        }
        /// <summary>
        /// Sets a proxy only when a server or PAC URI is configured; otherwise WebClient keeps its
        /// default proxy. Any exception, including one from GetWebProxy, is logged as an error and
        /// gives false.
        /// </summary>
        public static bool CheckForInternetConnection()
        {
            try
            {
                LoggerHelper.Info(LoggingArea.General, string.Format(" Gateway Settings[ Server Name: {0}, Port Number: {1} ]", gatewayProxy.server, gatewayProxy.port));
                WebClient webNetClient = new WebClient();
                if (!string.IsNullOrEmpty(gatewayProxy.server) || !string.IsNullOrEmpty(gatewayProxy.pacURI))
                    webNetClient.Proxy = GetWebProxy(gatewayProxy);
                LoggerHelper.Info(LoggingArea.General, " Proxy is successfully fetched");
                // Only opens the response stream and disposes it at once; no content is read.
                using (webNetClient.OpenRead(internetCheckURL))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "CheckForInternetConnection " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Asks WinHTTP which proxy the PAC script at PacUri picks for DestinationUrl, returning
        /// that string on success or null otherwise. The session handle is closed right after the
        /// lookup in both cases.
        /// </summary>
        public static string GetProxyForUrlUsingPac(string DestinationUrl, string PacUri)
        {
            IntPtr session = Win32Api.WinHttpOpen("User", 0, System.IntPtr.Zero, IntPtr.Zero, 0);
            Win32Api.WINHTTP_AUTOPROXY_OPTIONS AutoProxyOptions = new Win32Api.WINHTTP_AUTOPROXY_OPTIONS();
            Win32Api.WINHTTP_PROXY_INFO ProxyInfo = new Win32Api.WINHTTP_PROXY_INFO();

            AutoProxyOptions.dwFlags = Win32Api.WINHTTP_AUTOPROXY_CONFIG_URL;
            AutoProxyOptions.dwAutoDetectFlags = Win32Api.WINHTTP_AUTO_DETECT_TYPE_DNS_A | Win32Api.WINHTTP_AUTO_DETECT_TYPE_DHCP;
            AutoProxyOptions.lpszAutoConfigUrl = PacUri;

            bool success = Win32Api.WinHttpGetProxyForUrl(session, DestinationUrl, ref AutoProxyOptions, ref ProxyInfo);
            Win32Api.WinHttpCloseHandle(session);
            if (success)
            {
                LoggerHelper.Info(LoggingArea.General, " Client URL Using Pac: " + ProxyInfo.lpszProxy);
                return ProxyInfo.lpszProxy;
            }
            else
            {
                Console.WriteLine("Error: {0}", Win32Api.GetLastError());
                return null;
            }
        }

        static WebProxy GetWebProxy(GatewayProxy proxy)
        {

            WebProxy wp;
            // Only an exactly empty pacURI selects the server and port branch; a null pacURI takes
            // the PAC branch.
            if (proxy.pacURI == string.Empty)
            {
                if (string.IsNullOrEmpty(proxy.server))
                    throw new ArgumentNullException("proxy", "Gateway proxy details not supplied");
                wp = new WebProxy(proxy.server, proxy.port);
            }
            else
            {
                // The PAC script is evaluated for internetCheckURL, so the proxy is the one chosen
                // for that address.
                wp = new WebProxy(GetProxyForUrlUsingPac(GlobalHelper.internetCheckURL, proxy.pacURI));
            }
            // Uses either the process's default credentials or an explicit credential built from
            // the configured user name, password and domain.
            if (proxy.useDefaultCredential)
                wp.UseDefaultCredentials = true;
            else
            {
                NetworkCredential nc = new NetworkCredential(proxy.userName, proxy.password, proxy.domain);
                wp.Credentials = nc;
            }
            return wp;
        }
        /// <summary>
        /// Re-indents the XML with one space per level and CRLF line ends; LoadXml throws
        /// XmlException on malformed input.
        /// </summary>
        public static string FormatXMLString(string xmlString)
        {
            StringBuilder sb = new StringBuilder();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlString);
            XmlWriterSettings settings = new XmlWriterSettings()
            {
                Indent = true,
                IndentChars = " ",
                NewLineChars = "\r\n",
                NewLineHandling = NewLineHandling.Replace
            };
            using (XmlWriter writer = XmlWriter.Create(sb, settings))
            {
                xmlDoc.Save(writer);
            }
            // The writer targets a StringBuilder, so any declaration it writes says utf-16. That
            // exact text is removed, but a declaration with other attributes would stay.
            sb.Replace(@"<?xml version=""1.0"" encoding=""utf-16""?>", "");
            return sb.ToString();
        }
    }
}
