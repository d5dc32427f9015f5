/*
 * Runs a periodic reporting pass over the product's environments. Execute first clears the shared
 * batched list, then records table sizes and disk usage for the MessageBox and Tracking databases
 * of every licensed environment, and finally walks each environment's report schedules. When a
 * schedule is due, each mapped dashboard has its widgets filled with query results. The result is
 * rendered to a one-page PDF from a local HTML page, mailed with an XSLT-built HTML body, and
 * saved as history. Schedule times are kept as yyyyMMddHHmmss longs: GetNextRunTime picks the next
 * slot, CanExecuteNow opens a ten-minute window before it, and hasExecuted stops a second run
 * inside that window.
 */
using Zalvofen.RenreTro.Analytics.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;
using System.Data;
using Zalvofen.RenreTro.Analytics.Utility.Database;
using System.Xml;
using System.IO;
using SelectPdf;
using System.Xml.Xsl;
using System.Text;
using System.Reflection;

using DatabaseManager = Zalvofen.RenreTro.Analytics.Utility.Database.DatabaseManager;
using SqlTableNames = Zalvofen.RenreTro.Analytics.Utility.Common.SqlTableNames;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using ReportingDB = Zalvofen.RenreTro.BusinessService.Reporting.ReportingDB;
using ReportingBusiness = Zalvofen.RenreTro.BusinessService.Reporting.ReportingBusiness;
using DependenciesManagement = Zalvofen.RenreTro.BusinessService.Admin.DependenciesManagement;
namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.Reporting
{
    /// <summary>
    /// Activity driven through IActivityImpl: Initialize seeds schedule run times, Execute does one
    /// full pass, and Dispose only logs. The only state is the static batchedSchedules list, so
    /// instances share nothing else.
    /// </summary>
    class ReportingActivityImpl : IActivityImpl
    {
        /// <summary>
        /// Prefix put in front of every info, warning and error message this class logs.
        /// </summary>
        private const string className = "ReportingImpl";
        /// <summary>
        /// Holds no resources, so disposal only writes a log line.
        /// </summary>
        public void Dispose()
        {
            LogInfo("MaintainSchedule", "Maintain Schedule Disposed");
        }
        /// <summary>
        /// Static, so every instance shares this one list; Execute empties it at the start of each
        /// pass.
        /// </summary>
        private static List<ReportingSchedule> batchedSchedules = new List<ReportingSchedule>();

        /// <summary>
        /// The two storage steps log and swallow their own errors, so reporting still runs when
        /// they fail; an exception from ExecuteReport propagates to the caller.
        /// </summary>
        public void Execute()
        {
            batchedSchedules.Clear();
            //Store TopTables Usage data everyday for BizTalk and Tracking DB
            StoreDataForBizTalkDatabaseTopTablesUsage();
            //Store DiskUsages for BizTalk and Tracking DB
            StoreDataForBizTalkDatabaseDiskUsages();
            ExecuteReport();
        }

        public void Initialize()
        {
            // Null is passed where ExecuteReport passes an environment id, so this loop covers
            // whatever schedules the database layer returns for null.
            ReportingDB reportingDB = new ReportingDB();
            var schedules = reportingDB.GetRPSchedules(null).ToList();
            // Uses the machine clock, whereas ExecuteReport uses the configured regional time from
            // GetCurrentDateTime.
            DateTime currentDate = DateTime.Now;
            // Packs the time into a sortable number: 14:30:05 on the 5th ends in ...05143005, so
            // comparing two such longs orders them by time.
            long currentDateTime = long.Parse(currentDate.ToString("yyyyMMddHHmmss"));
            foreach (var item in schedules)
            {
                var nextRunTime = GetNextRunTime(item, currentDate);
                //Make sure that the the RP task is executed when the schedule is created newly
                if (!item.hasExecuted || (!CanExecuteNow(currentDateTime, nextRunTime) && item.hasExecuted))
                {
                    item.nextRunTime = nextRunTime;
                    item.hasExecuted = false;
                }
                // Every schedule is written back here, whether or not its fields changed.
                reportingDB.UpdateScheduleNextRunTime(item);
            }
        }
        public ReportingActivityImpl()
        {
        }
        /// <summary>
        /// For each environment, skips it if unlicensed or under maintenance. Otherwise, for each
        /// schedule it computes the current slot, runs the mapped dashboards when the slot is due,
        /// and persists the next run time.
        /// </summary>
        private void ExecuteReport()
        {
            try
            {
                LogInfo("CalculateNextRunTime", "Calculating next run time for schedules started");
                // Checked once per pass; when missing, schedules still have their run times
                // maintained but no report is produced.
                bool isDependencyInstalled = DependenciesManagement.CheckDependencyFileExists("BizTalkReporting");
                ReportingDB reportingDB = new ReportingDB();
                foreach (var environment in B360Database.EnvironmentDb.GetConfiguredEnvironments(true))
                {
                    var schedules = new List<ReportingSchedule>();
                    if (!environment.isLicenseActive)
                    {
                        LogWarning("ExecuteReport", $"Environment({environment.name}) do not have a valid license. Hence no reporting operation will be performed");
                        continue;
                    }
                    else if (DatabaseManager.IsEnvironmentUnderMaintenance(environment.id))
                    {
                        LogInfo("ExecuteReport", $"Environment({environment.name}) under maintenance, no emails will be generated. ");
                        continue;
                    }
                    else
                    {
                        schedules = reportingDB.GetRPSchedules(environment.id).ToList();
                    }
                    if (schedules.Any())
                    {
                        long currentDateTime;
                        DateTime currentDate;
                        // Regional time is taken once per environment, before its schedules are
                        // looped.
                        GetCurrentDateTime(out currentDate, out currentDateTime);
                        foreach (var item in schedules)
                        {
                            // Recomputed on every pass because the slot depends on the current
                            // time; a daily 090000 schedule gives today's slot until 09:00:00 and
                            // tomorrow's after that.
                            var nextRunTime = GetNextRunTime(item, currentDate);
                            //Make sure that the the RP task is executed when the schedule is created newly
                            if (!CanExecuteNow(currentDateTime, nextRunTime) && item.hasExecuted)
                            {
                                item.hasExecuted = false;
                            }
                            // Disabled schedules, and schedules whose stored time is later than
                            // the computed slot, fall to the else branch and are only resynced.
                            if (!item.isScheduleDisabled && (item.nextRunTime <= nextRunTime))
                            {
                                // Example: a daily 090000 schedule checked at 08:55:00 is 5
                                // minutes ahead, inside the window, so it runs if it has not
                                // already and the dependency exists; at 08:49:59 it is 10 minutes
                                // and 1 second ahead and waits.
                                if (CanExecuteNow(currentDateTime, nextRunTime) && !item.hasExecuted && isDependencyInstalled)
                                {
                                    LogInfo("Reporting Execution", "executed");
                                    var allreportConfigurationsMappedForTheSchedule = reportingDB.GetAllMappedReports(item.id);
                                    foreach (var dashboard in allreportConfigurationsMappedForTheSchedule)
                                    {
                                        // Skips dashboards with no widget configuration, either
                                        // empty or an empty JSON array.
                                        if (!string.IsNullOrEmpty(dashboard.widgetConfigs) && dashboard.widgetConfigs != "[]")
                                        {
                                            // ProcessReport also sends the email; it returns the
                                            // history record that is stored next.
                                            ReportingHistory dashboardHistory = ProcessReport(dashboard, item, currentDate, nextRunTime, item.commaSeparatedEmails);
                                            reportingDB.CreateReport(dashboardHistory);
                                        }
                                    }
                                    // The clock is read again because generating and mailing
                                    // reports takes time, and passing true forces the slot after
                                    // the one just served (for daily, tomorrow's).
                                    GetCurrentDateTime(out currentDate, out currentDateTime);
                                    nextRunTime = GetNextRunTime(item, currentDate, true);
                                    item.hasExecuted = true;
                                }
                                // Persisted even when nothing ran, so the stored time follows the
                                // computed slot.
                                item.nextRunTime = nextRunTime;
                                reportingDB.UpdateScheduleNextRunTime(item);
                            }
                            else
                            {
                                // Writes only when the slot moved, avoiding a database update for
                                // every skipped schedule on each pass.
                                if (item.nextRunTime != nextRunTime)
                                {
                                    item.nextRunTime = nextRunTime;
                                    reportingDB.UpdateScheduleNextRunTime(item);
                                }
                            }
                        }
                    }
                    else
                    {
                        LogInfo("Schedule", $"Schedules are not created or enabled");
                    }

                }
            }
            catch (Exception)
            {
                // Rethrown as is, so the closing log line below is written only after a pass
                // without exceptions.
                throw;
            }
            LogInfo("CalculateNextRunTime", "Calculating next run time for schedules ended");
        }

        /// <summary>
        /// Estimates the page height in pixels as 116 per grid unit. It adds the largest widget
        /// row, the height of the first widget found on that row, and one extra unit for each item
        /// beyond the first in list-type widgets. Example: widgets on rows 0 and 2 with heights 3
        /// and 4, plus a SystemOverview widget holding 3 servers, give (2 + 4 + 2) * 116 = 928.
        /// </summary>
        private void GetPageDimension(IEnumerable<Widget> widgetCollection, out int height)
        {
            Dictionary<ReportWidgets, Type> mapper = new Dictionary<ReportWidgets, Type>()
            {
                { ReportWidgets.SystemOverview,  typeof (BizTalkDatabaseServerUsagesCollection) },
                { ReportWidgets.TopDatabases,  typeof (BizTalkDatabaseTopTablesCollection) },
                { ReportWidgets.EventLogHits,  typeof (EventLogDataServers) }
            };
            int count = 0, count1 = 0;
            int rowHeight = 116;
            int selectCount = 0;
            foreach (var widget in widgetCollection)
            {
                // Enum.Parse throws when serviceObject is not a ReportWidgets name.
                var widgetServiceObject = (ReportWidgets)Enum.Parse(typeof(ReportWidgets), widget.dataparams.parameter.serviceObject);
                if (mapper.ContainsKey(widgetServiceObject))
                {
                    // Only the three mapped widget types grow with their data; their stored JSON
                    // is read back into the collection type so its items can be counted.
                    var listObject = JsonConvert.DeserializeObject(widget.dataparams.parameter.reportData, mapper[widgetServiceObject]);
                    selectCount += Enumerable.Count((dynamic)listObject) - 1;
                }
                // Strict comparison, so when several widgets share the deepest row, the first
                // one's height is used.
                if (count < widget.row)
                {
                    count = widget.row;
                    count1 = widget.height;
                }
            }
            height = (count * rowHeight) + (count1 * rowHeight) + (selectCount * rowHeight);
        }

        /// <summary>
        /// Widgets without an error go into the PDF; the email body lists both groups. When every
        /// widget failed, no PDF is made and the mail is sent without an attachment. Exceptions are
        /// logged, not rethrown, so one dashboard's failure does not stop the caller's loop over
        /// dashboards.
        /// </summary>
        private void GeneratePDFandSendMail(List<Widget> widgetCollection, BizTalkEnvironmentSetting environment, ReportingSchedule schedule, string dashboardName, DateTime currentDate, string recieversEmail)
        {
            try
            {
                var widgetsFilteredWithNoError = widgetCollection.Where(wid => string.IsNullOrWhiteSpace(wid.dataparams.parameter.reportError)).Distinct();
                var widgetsFilteredWithError = widgetCollection.Where(wid => !string.IsNullOrWhiteSpace(wid.dataparams.parameter.reportError));
                // Stays empty when no widget succeeded; the attach flag passed to SendEmail is
                // then false.
                MemoryStream attchmentMemoryStream = new MemoryStream();
                if (widgetsFilteredWithNoError.Any())
                {
                    // The SelectPdf license key is set globally before any conversion.
                    SelectPdf.GlobalProperties.LicenseKey = Constants.SELECTPDF_LICENSEKEY;
                    HtmlToPdf htmlToPdf = new HtmlToPdf();
                    int height = 0;
                    int width = 1184;
                    // The widgets, with their reportData and dates, are serialized and written as
                    // a script assignment to sampleDB.
                    string json = JsonConvert.SerializeObject(widgetsFilteredWithNoError, Newtonsoft.Json.Formatting.None);
                    string jsonString = string.Format("var sampleDB={0};", json);
                    // The ReportRenderer folder is located next to the calling assembly and holds
                    // both report.js and index.html.
                    string reportRenderingFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetCallingAssembly().Location), "ReportRenderer");
                    // OpenOrCreate does not truncate, so SetLength(0) below clears the previous
                    // report before writing; otherwise a shorter JSON would leave old bytes at the
                    // end of the file.
                    FileStream fs = new FileStream(Path.Combine(reportRenderingFolder, "report.js"), FileMode.OpenOrCreate);
                    using (StreamWriter objWriter = new StreamWriter(fs))
                    {
                        fs.SetLength(0);
                        objWriter.Write(jsonString);
                        objWriter.Close();
                    }

                    // Height comes from the widget layout while width is fixed, so taller
                    // dashboards produce a longer single page rather than more pages.
                    GetPageDimension(widgetsFilteredWithNoError, out height);
                    htmlToPdf.Options.WebPageHeight = height;
                    htmlToPdf.Options.WebPageWidth = width;
                    htmlToPdf.Options.PdfPageSize = PdfPageSize.Letter;
                    htmlToPdf.Options.JavaScriptEnabled = true;
                    htmlToPdf.Options.RenderPageOnTimeout = true;
                    htmlToPdf.Options.KeepImagesTogether = true;
                    htmlToPdf.Options.KeepTextsTogether = true;
                    // Together with VisibleWebElementId, only the dashboard element is captured,
                    // on one page.
                    htmlToPdf.Options.GenerateSinglePagePdf = true;
                    htmlToPdf.Options.VisibleWebElementId = "reporting_dashboard_overview";
                    // Gives the page's scripts time to render the charts before capture;
                    // RenderPageOnTimeout still converts when loading does not finish.
                    htmlToPdf.Options.MinPageLoadTime = 10;
                    var doc = htmlToPdf.ConvertUrl(new Uri(Path.Combine(reportRenderingFolder, "index.html")).AbsoluteUri);
                    doc.Save(attchmentMemoryStream);
                    doc.Close();
                    // Rewound so the mail helper reads the PDF from its first byte.
                    attchmentMemoryStream.Position = 0;
                }
                // The file name uses the time passed in by the caller, in regional time, e.g.
                // Sales_20...143000 for a dashboard named Sales.
                var dashboardFileName = currentDate.ToString("yyyyMMddHHmmss");
                var dashboardName_FileName = string.Format("{0}_{1}", dashboardName, dashboardFileName);
                // Gives, for example, "RenreTro -Daily Report" for a daily schedule.
                var emailSubject = string.Format("RenreTro -{0} Report", (SchedulerType)schedule.scheduleType);

                // The history row is written before the template lookup and the send, so it exists
                // even if those later steps throw.
                DatabaseManager.InsertEmailHistory(environment?.id, schedule.name, dashboardName, dashboardName_FileName, recieversEmail, emailSubject, ((SchedulerType)schedule.scheduleType).ToString());
                // The email template is an XSLT stylesheet stored as a global property and applied
                // to the XML built next.
                var emailTemplate = B360Database.AdminDb.GetGlobalPropertyValue(Zalvofen.RenreTro.BusinessService.Utility.GlobalProperties.REPORTING_EMAIL_TEMPLATE);
                var report_XML = XmlGeneration(widgetsFilteredWithNoError, widgetsFilteredWithError, environment, schedule.name, (SchedulerType)schedule.scheduleType, schedule.description, dashboardName);
                var report_HTML = TransformXMLToHTML(emailTemplate, report_XML);
                MailBeeHelper mailBeeHelper = new MailBeeHelper();
                //Send Email with Attachment with particular email ID
                mailBeeHelper.SendEmail("BizTalk Reporting", recieversEmail, emailSubject, report_HTML.ToString(), widgetsFilteredWithNoError.Any(), attchmentMemoryStream, $"{dashboardName_FileName}.pdf");

            }
            catch (Exception ex)
            {
                Logger.Error(AnalyticsServiceType.ReportingActivity, ex.ToString());
            }
        }
        /// <summary>
        /// Builds the XML fed to the email template. Under RenreTroWidgetNotification it places
        /// HeaderDetail (FooterDetail, then CurrentDateTime), ReportDetail, ArrayOfWidgets and
        /// ArrayOfExceptionWidget. These element names are what the XSLT has to select.
        /// </summary>
        public string XmlGeneration(IEnumerable<Widget> widgetsWithoutError, IEnumerable<Widget> widgetsWithError, BizTalkEnvironmentSetting environment, string schedulerName, SchedulerType schedulerType, string scheduleDescription, string dashboardName)
        {

            // Creating the Basic XML structure
            XmlDocument xmlDoc = new XmlDocument();
            // DocumentElement is still null here, so InsertBefore places the declaration as the
            // document's first child.
            XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "");
            xmlDoc.InsertBefore(xmldecl, xmlDoc.DocumentElement);
            XmlElement docElement = xmlDoc.CreateElement("RenreTroWidgetNotification");
            xmlDoc.AppendChild(docElement);
            XmlNode lvl1E3 = xmlDoc.CreateElement("HeaderDetail");
            XmlNode lvl1E3sub1 = xmlDoc.CreateElement("CurrentDateTime");
            // FooterDetail is appended under HeaderDetail, not under the root.
            XmlNode lvl1E3sub2 = xmlDoc.CreateElement("FooterDetail");

            #region "footer code block here"

            // Create Footer Element
            XmlNode lvl2e2node4 = xmlDoc.CreateElement("footerLine1");  // Second level of Footer Element

            lvl2e2node4.InnerText = "If you don't want this notification anymore please access RenreTro, go to Schedule settings and change your settings.";

            lvl1E3sub2.AppendChild(lvl2e2node4);

            #endregion

            // Timestamp comes from Helper.GetLocalTimeStamp, not from the time the report was run.
            lvl1E3sub1.InnerText = Convert.ToString(Helper.GetLocalTimeStamp());

            XmlNode lvl2e2node2 = xmlDoc.CreateElement("footerLine2");  // Second level of Footer Element

            lvl2e2node2.InnerText = "This email is auto generated by RenreTro";

            lvl1E3sub2.AppendChild(lvl2e2node2);

            lvl1E3.AppendChild(lvl1E3sub2);

            lvl1E3.AppendChild(lvl1E3sub1);

            docElement.AppendChild(lvl1E3);


            // create report details element(2nd level in xml) code starts from here 
            XmlNode lvl2E1 = xmlDoc.CreateElement("ReportDetail");
            XmlNode lvl2E1sub1En = xmlDoc.CreateElement("Environment");  // first node in our 2nd level of xml

            // A null environment leaves the element without text rather than failing.
            lvl2E1sub1En.InnerText = environment?.name;

            lvl2E1.AppendChild(lvl2E1sub1En);

            XmlNode lvl2E1subSchedularName = xmlDoc.CreateElement("SchedularName");

            lvl2E1subSchedularName.InnerText = schedulerName;

            lvl2E1.AppendChild(lvl2E1subSchedularName);

            //For the new Mail template the Dashboard name need to be updated in the mail content
            XmlNode lvl2E1subDashboardName = xmlDoc.CreateElement("DashboardName");

            lvl2E1subDashboardName.InnerText = dashboardName;

            lvl2E1.AppendChild(lvl2E1subDashboardName);

            XmlNode lvl2E1subscheduleDescription = xmlDoc.CreateElement("Description");

            lvl2E1subscheduleDescription.InnerText = scheduleDescription;

            lvl2E1.AppendChild(lvl2E1subscheduleDescription);

            docElement.AppendChild(lvl2E1);
            // create report details element(2nd level in xml) code ends from here 

            //Generation of widget for which the schedule runs successfully (No error) 
            XmlNode lvl3E1 = xmlDoc.CreateElement("ArrayOfWidgets");
            foreach (var item in widgetsWithoutError)
            {
                XmlNode lvl3E1sub2 = xmlDoc.CreateElement("ConfiguredWidgets");
                XmlNode lvl3E1sub2sub1 = xmlDoc.CreateElement("name");
                // Removes a trailing schedule suffix such as "- Weekly" from the title, so "Top
                // Databases - Weekly" becomes "Top Databases " (the space before the dash
                // remains). The widget object itself is changed.
                Array schedulerTypes = Enum.GetNames(typeof(SchedulerType));
                foreach (var type in schedulerTypes)
                {
                    item.title = item.title.Replace($"- {type}", string.Empty);
                }
                lvl3E1sub2sub1.InnerText = item.title;
                lvl3E1sub2.AppendChild(lvl3E1sub2sub1);
                lvl3E1.AppendChild(lvl3E1sub2);
            }
            docElement.AppendChild(lvl3E1);
            // Widget Info shows run successfully code ends here

            // widget details with exception code starts from 
            XmlNode lvl4E2a1 = xmlDoc.CreateElement("ArrayOfExceptionWidget");
            foreach (var item in widgetsWithError)
            {
                XmlNode lvl4E2sub8 = xmlDoc.CreateElement("ExceptionWidget");

                XmlNode lvl4E2sub8sub2 = xmlDoc.CreateElement("name");

                XmlNode lvl4E2sub8sub3 = xmlDoc.CreateElement("Exception");
                Array schedulerTypes = Enum.GetNames(typeof(SchedulerType));
                foreach (var type in schedulerTypes)
                {
                    item.title = item.title.Replace($"- {type}", string.Empty);
                }
                lvl4E2sub8sub2.InnerText = item.title;

                lvl4E2sub8.AppendChild(lvl4E2sub8sub2);

                // Holds the full exception text captured in ProcessReport.
                lvl4E2sub8sub3.InnerText = item.dataparams?.parameter?.reportError;

                lvl4E2sub8.AppendChild(lvl4E2sub8sub3);

                lvl4E2a1.AppendChild(lvl4E2sub8);
            }
            docElement.AppendChild(lvl4E2a1);
            // widget details with exception code ends here 

            return xmlDoc.InnerXml;
        }
        /// <summary>
        /// Compiles the XSLT from its string on every call and applies it without arguments,
        /// returning the whole output as one string.
        /// </summary>
        private static string TransformXMLToHTML(string xsltString, string xmlData)
        {
            var xslCompiledTransform = new XslCompiledTransform();
            using (var reader = XmlReader.Create(new StringReader(xsltString)))
            {
                xslCompiledTransform.Load(reader);
            }
            var writer = new StringWriter();
            using (var reader = XmlReader.Create(new StringReader(xmlData)))
            {
                xslCompiledTransform.Transform(reader, null, writer);
            }
            return writer.ToString();
        }
        //Prepares the reporting data by executing the query
        private ReportingHistory ProcessReport(ReportingDashboard dashboard, ReportingSchedule schedule, DateTime currentDate, long nextRunTime, string emails)
        {
            // The range runs from the previous slot of this schedule to now, so each report covers
            // one period.
            DateTimeRange dateTime = GetDateTimeObject(currentDate, schedule, nextRunTime);
            // Deserializing the JSON literal "null" yields null, in which case no data is fetched
            // and no mail is sent.
            IList<Widget> widgets = JsonConvert.DeserializeObject<IList<Widget>>(dashboard.widgetConfigs);
            if (widgets != null)
            {
                foreach (var widget in widgets)
                {
                    // A failing widget keeps its exception text in reportError, so the other
                    // widgets still run and the failed ones are listed in the email.
                    try
                    {
                        object widgetData = ReportingBusiness.GetWidgetData(schedule.environmentId, dateTime, widget.dataparams.parameter.serviceObject, widget.dataparams.parameter.messageBoxServer, widget.dataparams.parameter.queryId, null, null);
                        widget.dataparams.parameter.reportData = JsonConvert.SerializeObject(widgetData);
                        widget.dataparams.parameter.scheduleType = schedule.scheduleType;
                        widget.dataparams.parameter.dateFrom = dateTime.from;
                        widget.dataparams.parameter.dateTo = dateTime.to;
                    }
                    catch (Exception e)
                    {
                        LogError("ProcessReport", e.ToString());
                        widget.dataparams.parameter.reportError = e.ToString();
                    }
                }
                // Environment details are loaded once per dashboard and used in the report and
                // email-history entries.
                BizTalkEnvironmentSetting environment = RestHelper.EnrichBizTalkEnvironmentSetting(schedule.environmentId);
                GeneratePDFandSendMail(widgets.ToList(), environment, schedule, dashboard.name, currentDate, emails);
            }
            // Returned even when widgets is null; report then holds the JSON text "null".
            return new ReportingHistory()
            {
                environmentId = dashboard.environmentId,
                generatedDate = Helper.ConvertToUTCDateTimeString(currentDate),
                reportID = dashboard.id,
                name = dashboard.name,
                scheduleId = schedule.id,
                schedulerType = schedule.scheduleType,
                report = JsonConvert.SerializeObject(widgets)
            };
        }
        //Calculates the time range for each schedule types
        private DateTimeRange GetDateTimeObject(DateTime currentDate, ReportingSchedule schedule, long nextRunTime)
        {
            // The end of the range is the run time itself.
            DateTime to = currentDate;
            // A schedule type outside the three cases gives 0 from GetPreviousRunTime, and
            // ParseExact rejects "0" with a FormatException.
            DateTime from = (DateTime)DateTime.ParseExact(GetPreviousRunTime(schedule, currentDate).ToString(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            return new DateTimeRange()
            {
                from = Helper.ConvertToUTCDateTimeString(from),
                to = Helper.ConvertToUTCDateTimeString(to),
                range = ((SchedulerType)schedule.scheduleType).ToString()
            };
        }
        //Caluculates the current date and time for the current system time
        private void GetCurrentDateTime(out DateTime currentDate, out long currentDateTime)
        {
            // Converts the system time to the configured regional time zone and also returns it
            // packed as yyyyMMddHHmmss.
            SystemRegionalSetting systemRegionalSetting = Helper.GetConfiguredSystemRegionalSetting();
            DateTime regionalDateTimeOfSelectedTimeZone = Helper.GetSystemDateTimeByRegionalSetting(systemRegionalSetting);
            currentDate = regionalDateTimeOfSelectedTimeZone;
            currentDateTime = long.Parse(currentDate.ToString("yyyyMMddHHmmss"));

        }

        //Calculates the previous run time of schedule
        private long GetPreviousRunTime(ReportingSchedule schedule, DateTime currentDate)
        {
            // Builds the previous slot from a past date plus scheduleTime, which must be a
            // six-digit HHmmss string. Example: daily 090000 on the 5th gives the 4th at 090000;
            // weekly goes back exactly 7 days. Unknown types return 0.
            long runTime = 0; var daysAgo = 0;
            switch (schedule.scheduleType)
            {
                case (long)SchedulerType.Daily:
                    runTime = long.Parse(currentDate.AddDays(-1).ToString("yyyyMMdd") + schedule.scheduleTime);
                    break;
                case (long)SchedulerType.Weekly:
                    runTime = long.Parse(currentDate.AddDays(-7).ToString("yyyyMMdd") + schedule.scheduleTime);
                    break;
                case (long)SchedulerType.Monthly:
                    // Steps back to the same day of the previous month, or that month's last day
                    // when it is shorter. Example: on 31 March of a non-leap year this gives
                    // 28 February.
                    daysAgo = (currentDate - currentDate.AddMonths(-1)).Days;
                    runTime = long.Parse(currentDate.AddDays(-1 * daysAgo).ToString("yyyyMMdd") + schedule.scheduleTime);
                    break;
            }
            return runTime;
        }

        //Calculates the next run time of schedule based on schedule types
        private long GetNextRunTime(ReportingSchedule schedule, DateTime currentDate, bool hasExecuted = false)
        {
            // Returns 0 for a type outside the three cases. Passing hasExecuted true makes the
            // daily and monthly helpers skip the current period's slot.
            long runTime = 0;
            switch (schedule.scheduleType)
            {
                case (long)SchedulerType.Daily:
                    runTime = NextDailySchedule(schedule, currentDate, hasExecuted);
                    break;
                case (long)SchedulerType.Weekly:
                    runTime = NextWeeklySchedule(schedule, currentDate, hasExecuted);
                    break;
                case (long)SchedulerType.Monthly:
                    runTime = NextMonthlySchedule(schedule, currentDate, hasExecuted);
                    break;
            }
            return runTime;
        }

        private long NextDailySchedule(ReportingSchedule schedule, DateTime currentDate, bool hasExecuted)
        {
            // Both times are compared as HHmmss numbers, which order correctly because each is six
            // digits. Example: at 08:55:00 (85500) a 090000 schedule gives today; at 09:00:01 or
            // after a run, tomorrow.
            int currentTime = int.Parse(currentDate.ToString("HHmmss"));
            int scheduleTime = int.Parse(schedule.scheduleTime);
            if (!hasExecuted && currentTime <= scheduleTime) return long.Parse(currentDate.ToString("yyyyMMdd") + schedule.scheduleTime);
            else return long.Parse(currentDate.AddDays(1).ToString("yyyyMMdd") + schedule.scheduleTime);
        }

        private long NextWeeklySchedule(ReportingSchedule schedule, DateTime currentDate, bool hasExecuted)
        {
            // GetNextWeekday can return today's date when today is the target day; if that slot
            // has already passed and has not run, the search starts from tomorrow, which lands a
            // week later.
            long currentTime = long.Parse(currentDate.ToString("yyyyMMddHHmmss"));
            long nextRunTime = GetNextWeekday(currentDate, schedule);
            if (!hasExecuted && currentTime > nextRunTime)
                nextRunTime = GetNextWeekday(currentDate.AddDays(1), schedule);
            return nextRunTime;
        }
        private long NextMonthlySchedule(ReportingSchedule schedule, DateTime currentDate, bool hasExecuted)
        {
            string nextRunTime;
            // Three branches. First: on or before the target day and not yet past the time gives
            // this month, with the day capped at the month's length (target 31 in a 30-day month
            // gives day 30). Second: a later day this month when today's time has passed, e.g. day
            // 15 at 10:00 with target 20. Otherwise: next month, capped the same way.
            if (!hasExecuted && int.Parse(currentDate.ToString("dd")) <= schedule.monthlyScheduleDate && int.Parse(currentDate.ToString("HHmmss")) <= int.Parse(schedule.scheduleTime))
                nextRunTime = currentDate.ToString("yyyyMM") + Math.Min(schedule.monthlyScheduleDate, DateTime.DaysInMonth(currentDate.Year, currentDate.Month)).ToString("00") + schedule.scheduleTime;
            else if (!hasExecuted && schedule.monthlyScheduleDate <= DateTime.DaysInMonth(currentDate.Year, currentDate.Month) && schedule.monthlyScheduleDate > int.Parse(currentDate.ToString("dd")) && int.Parse(currentDate.ToString("HHmmss")) > int.Parse(schedule.scheduleTime))
                nextRunTime = currentDate.ToString("yyyyMM") + schedule.monthlyScheduleDate.ToString("00") + schedule.scheduleTime;
            else
                nextRunTime = currentDate.AddMonths(1).ToString("yyyyMM") + Math.Min(schedule.monthlyScheduleDate, DateTime.DaysInMonth(currentDate.AddMonths(1).Year, currentDate.AddMonths(1).Month)).ToString("00") + schedule.scheduleTime;
            return long.Parse(nextRunTime);
        }
        private bool CanExecuteNow(long currentTime, long scheduleTime)
        {
            // Both longs must be valid yyyyMMddHHmmss values or ParseExact throws.
            DateTime currentDateTime = (DateTime)DateTime.ParseExact(currentTime.ToString(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            DateTime scheduleDateTime = (DateTime)DateTime.ParseExact(scheduleTime.ToString(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            // A slot already in the past never qualifies. Otherwise it qualifies at most 10
            // minutes ahead: now 08:51:00 with slot 09:00:00 is 9 minutes, so true.
            if (currentDateTime > scheduleDateTime)
                return false;
            else
                return Math.Abs(scheduleDateTime.Subtract(currentDateTime).TotalMinutes) <= 10;
        }

        private long GetNextWeekday(DateTime currentDate, ReportingSchedule schedule)
        {
            // weeklyScheduleDay must be one of these three-letter keys or the lookup throws
            // KeyNotFoundException; the numbers match DayOfWeek, where Sunday is 0.
            Dictionary<string, int> weekDictionary = new Dictionary<string, int>()
            {
                { "Sun", 0 },
                { "Mon", 1 },
                { "Tue", 2 },
                { "Wed", 3 },
                { "Thu", 4 },
                { "Fri", 5 },
                { "Sat", 6 }
            };
            int start = (int)currentDate.DayOfWeek;
            int target = (int)weekDictionary[schedule.weeklyScheduleDay];
            // Wraps into next week. Example: Friday (5) to Monday (1) becomes 8, so 3 days ahead;
            // the same day gives 0, today's date.
            if (target < start)
                target += 7;
            return long.Parse(currentDate.AddDays(target - start).ToString("yyyyMMdd") + schedule.scheduleTime);
        }
        #region Store BizTalk TopTable Usages previous day max data for reporting dashboard

        /// <summary>
        /// Fetches the MessageBox and Tracking databases of all licensed environments
        /// </summary>
        private List<KeyValuePair<string, string>> FetchAllConfiguredMsgBoxandTrackingDatabases()
        {
            // Collects (server, database) pairs for each licensed environment. Both storage steps
            // call this, so environments are enumerated twice per pass.
            List<KeyValuePair<string, string>> dbServerMappings = new List<KeyValuePair<string, string>>();
            try
            {
                ReportingDB reportingDB = new ReportingDB();
                foreach (var environment in B360Database.EnvironmentDb.GetConfiguredEnvironments(true).Where(env => env.isLicenseActive))
                {
                    DataTable msgboxdbs = reportingDB.GetAllMsgBoxDatabases(environment);
                    DataTable trackingdbs = reportingDB.GetTrackingDatabases(environment);
                    if (msgboxdbs != null && msgboxdbs.Rows.Count > 0)
                    {
                        dbServerMappings.AddRange(from msgDb in msgboxdbs.AsEnumerable()
                                                  select new KeyValuePair<string, string>(Convert.ToString(msgDb["ServerName"]), Convert.ToString(msgDb["DBName"])));
                    }
                    if (trackingdbs != null && trackingdbs.Rows.Count > 0)
                    {
                        dbServerMappings.AddRange(from tracking in trackingdbs.AsEnumerable()
                                                  select new KeyValuePair<string, string>(Convert.ToString(tracking["ServerName"]), Convert.ToString(tracking["DBName"])));
                    }
                }
                // KeyValuePair of strings compares by value, so a pair seen in several
                // environments or lists is kept once.
                return dbServerMappings.Distinct().ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Stores daily BizTalk DB top tables usage for the MessageBox and Tracking databases
        /// </summary>
        private void StoreDataForBizTalkDatabaseTopTablesUsage()
        {
            try
            {
                // Key is the server name and Value the database name, as in the pairs built above.
                List<KeyValuePair<string, string>> dbServerMappings = FetchAllConfiguredMsgBoxandTrackingDatabases(); //Key: ServerName, Value: DBName

                ReportingDB reportingDB = new ReportingDB();
                if (dbServerMappings != null)
                {
                    foreach (var dbServerMapping in dbServerMappings)
                    {
                        // Old rows are removed first, and new sizes are fetched and inserted only
                        // when the removal reports success, so a failed removal does not add a
                        // second set. Any exception ends the loop for the remaining databases and
                        // is logged with its message only.
                        if (reportingDB.RemoveTopTableUsagesData(dbServerMapping.Key, dbServerMapping.Value))
                        {
                            InsertBizTalkTableSizes(reportingDB.FetchBizTalkTablesSizes(dbServerMapping.Key, dbServerMapping.Value));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("Store BizTalk Table Usage", ex.Message);
            }
        }

        /// <summary>
        /// Inserts Top Table Usages for the current day
        /// </summary>
        /// <param name="dt"></param>
        private void InsertBizTalkTableSizes(DataTable dt)
        {
            try
            {
                // A null or empty result is skipped; otherwise all rows are bulk-inserted in one
                // call into the sizes table.
                if (dt != null && dt.Rows.Count > 0)
                {
                    DatabaseManager dbManager = new DatabaseManager();
                    dbManager.BulkInsert(dt, "selvetro_BizTalkDB_Tbl_Sizes", Constants.RENRETROCONNECTIONSTRING);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion "Store BizTalk TopTable Usages for the transacted day"

        #region "Store BizTalk DiskUsages for backup service reporting"

        private void StoreDataForBizTalkDatabaseDiskUsages()
        {
            try
            {
                // No removal step is needed here, because InsertBizTalkDbUsages deletes the day's
                // row itself before inserting.
                List<KeyValuePair<string, string>> dbServerMappings = FetchAllConfiguredMsgBoxandTrackingDatabases(); //Key: ServerName, Value: DBName
                ReportingDB reportingDB = new ReportingDB();
                if (dbServerMappings != null)
                {
                    foreach (var dbServerMapping in dbServerMappings)
                    {
                        InsertBizTalkDbUsages(reportingDB.FetchBizTalkDBDiskUsagesInGB(dbServerMapping.Key, dbServerMapping.Value), dbServerMapping.Key, dbServerMapping.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("Store BizTalk Table Usage", ex.Message);
            }
        }


        /// <summary>
        /// Inserts DB usages for the current day
        /// </summary>
        /// <param name="dt"></param>
        private void InsertBizTalkDbUsages(DataTable dt, string serverName, string dbName)
        {
            try
            {
                if (dt != null && dt.Rows.Count > 0)
                {
                    // The day is taken in UTC, so the delete targets the same calendar day
                    // regardless of server time zone.
                    DateTime now = DateTime.UtcNow;
                    string currentDate = now.Date.ToString("yyyy-MM-dd");//EntryDate Filter is a datetimeoffset so, it will ignore the server time (00:04) and date after 12'O clock

                    // Deleting the row for this server, database and day before inserting lets a
                    // second run on the same day replace the figures instead of adding another
                    // row. The insert below does not set EntryDate.
                    string sql = "Delete from selvetro_BizTalkDB_DiskUsages where ServerName=@serverName and DBName=@dbName and EntryDate=@entryDate";
                    using (SqlConnection deleteConnection = new SqlConnection(Constants.RENRETROCONNECTIONSTRING))
                    {
                        deleteConnection.Open();
                        using (SqlCommand deleteCommand = new SqlCommand(sql, deleteConnection))
                        {
                            // Null names are sent as empty strings because a parameter with a null
                            // Value is not sent to the server.
                            deleteCommand.Parameters.Add("@serverName", SqlDbType.NVarChar).Value = serverName ?? string.Empty;
                            deleteCommand.Parameters.Add("@dbName", SqlDbType.NVarChar).Value = dbName ?? string.Empty;
                            deleteCommand.Parameters.Add("@entryDate", SqlDbType.NVarChar).Value = currentDate;
                            deleteCommand.ExecuteNonQuery();
                        }
                    }


                    // The first row is read as the data file's figures and the second as the log
                    // file's.
                    decimal dataSpaceUsedInGB = Convert.ToDecimal(dt.Rows[0]["USEDSPACE"]);
                    decimal dataSpaceUnUsedInGB = Convert.ToDecimal(dt.Rows[0]["UNUSEDSPACE"]);
                    decimal logSpaceUsedInGB = Convert.ToDecimal(dt.Rows[1]["USEDSPACE"]);
                    decimal logSpaceUnUsedInGB = Convert.ToDecimal(dt.Rows[1]["UNUSEDSPACE"]);
                    StringBuilder builder = new StringBuilder();
                    builder.Append("INSERT INTO {0} ([DBName],[ServerName],[DataUsedSpaceInGB],[DataUnusedSpaceInGB],[LogUsedSpaceInGB],[LogUnusedSpaceInGB])");
                    builder.Append("VALUES ");
                    builder.Append("(@dbName,@serverName,@dataUsed,@dataUnused,@LogUsed, @LogUnused)");
                    // Only the table name is formatted into the text; all values go through typed
                    // parameters.
                    string sqlQuery = string.Format(builder.ToString(), SqlTableNames.selvetro_BizTalkDB_DiskUsages);
                    using (SqlConnection sourceConnection = new SqlConnection(Constants.RENRETROCONNECTIONSTRING))
                    {
                        sourceConnection.Open();
                        using (SqlCommand command = new SqlCommand(sqlQuery))
                        {
                            command.CommandType = CommandType.Text;
                            command.Connection = sourceConnection;
                            command.Parameters.Add("@dbName", SqlDbType.NVarChar);
                            command.Parameters["@dbName"].Value = dbName;
                            command.Parameters.Add("@serverName", SqlDbType.NVarChar);
                            command.Parameters["@serverName"].Value = serverName;
                            command.Parameters.Add("@dataUsed", SqlDbType.Decimal);
                            command.Parameters["@dataUsed"].Value = dataSpaceUsedInGB;
                            command.Parameters.Add("@dataUnused", SqlDbType.Decimal);
                            command.Parameters["@dataUnused"].Value = dataSpaceUnUsedInGB;
                            command.Parameters.Add("@LogUsed", SqlDbType.Decimal);
                            command.Parameters["@LogUsed"].Value = logSpaceUsedInGB;
                            command.Parameters.Add("@LogUnused", SqlDbType.Decimal);
                            command.Parameters["@LogUnused"].Value = logSpaceUnUsedInGB;
                            command.ExecuteNonQuery();

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion 

        private void LogInfo(string methodName, string message)
        {
            // Produces messages such as "ReportingImpl:ExecuteReport. text".
            Logger.Info(AnalyticsServiceType.ReportingActivity, string.Concat(className, ":", methodName, ". ", message));
        }

        private static void LogWarning(string methodName, string message)
        {
            // Unlike the other two log helpers, this adds a UTC timestamp on a 12-hour clock with
            // milliseconds and AM/PM.
            Logger.Warn(AnalyticsServiceType.ReportingActivity, string.Format("{0} - {1}:{2}. {3}", DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss.fff tt"), className, methodName, message));
        }

        private void LogError(string methodName, string message)
        {
            // Uses the same "class:method. message" format as LogInfo.
            Logger.Error(AnalyticsServiceType.TrackingDataActivity, string.Concat(className, ":", methodName, ". ", message));
        }
    }

}
