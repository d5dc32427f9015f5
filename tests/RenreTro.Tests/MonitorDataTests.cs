/*
 * Checks two paths through the monitor engine's storage: a data monitor's tracking count over a
 * time window, and event log rows written by the engine and read back through the business layer's
 * database class. The engine's types are found by full name in its assembly and built with New,
 * which copies an anonymous object's properties onto a fresh instance. The business layer's types
 * are used directly. Each test first writes rows tied to a new environment and to a unique service
 * or computer name, so the read that follows can match only its own rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.InfoTrack.WMI.Management;
using static RenreTro.Tests.Product;

namespace RenreTro.Tests
{
    // The monitor engine's (037) data it reads and stores after its licence checks: a data monitor's tracking query and the
    // event log job's rows, read back by the business layer (032).
    [Collection("Configured environments")]
    public class MonitorDataTests
    {
        /// <summary>
        /// Types in this assembly are looked up by string, so a renamed or moved engine type fails
        /// when the test runs, not when it builds.
        /// </summary>
        private static readonly Assembly Engine = Assembly.Load("Zalvofen.RenreTro.InfoTrack");

        /// <summary>
        /// Creates the type with non-public constructors allowed, then sets each property of the
        /// same name from the anonymous object. Values are not converted, so each must already fit
        /// its target property. A name the type lacks leaves GetProperty null, and SetValue then
        /// fails.
        /// </summary>
        private static object New(string type, object properties)
        {
            object item = Activator.CreateInstance(Engine.GetType(type), true);
            foreach (var property in properties.GetType().GetProperties())
                item.GetType().GetProperty(property.Name).SetValue(item, property.GetValue(properties));
            return item;
        }

        // The window runs from 10:00 to 11:00: two instances run inside it, one started before it.
        [Fact]
        public void TrackingDataMonitorCountsOnlyTheInstancesInsideItsWindow()
        {
            // The service id also makes the service name unique, so the ServiceName filter below
            // can match only this test's instances.
            Guid environment = AddEnvironment(), service = Guid.NewGuid();
            string name = "Orders.Track" + service.ToString("N");
            SqlOn("BizTalkDTADb", "INSERT INTO dta_Services (uidServiceId, strServiceName, strServiceType) VALUES (@p0,@p1,'Orchestration')", service, name);
            DateTime from = new DateTime(2026, 3, 1, 10, 0, 0);
            // Offsets from 10:00 in minutes: 10:05–10:10 and 10:20–10:50 start inside the hour,
            // while 09:30–10:10 starts before it though it ends inside. A count of 2 shows the
            // window is applied to the Start Time column named below.
            foreach (int[] minutes in new[] { new[] { 5, 10 }, new[] { 20, 50 }, new[] { -30, 10 } })
                SqlOn("BizTalkDTADb", "INSERT INTO dta_ServiceInstances (uidServiceInstanceId, uidServiceId, strState, dtStartTime, dtEndTime) VALUES (@p0,@p1,'Completed',@p2,@p3)",
                    Guid.NewGuid(), service, from.AddMinutes(minutes[0]), from.AddMinutes(minutes[1]));
            // One And group with a single condition: ServiceName equals this test's unique service
            // name.
            var filter = new CompositeFilter { compositeFilterLogicalOperator = CompositeFilterLogicalOperator.And, filterDescriptorCollection = new FilterDescriptorCollection
                { new FilterDescriptor { member = "ServiceName", memberType = FilterMemberType.Standard, filterOperator = FilterOperator.IsEqualTo, value = name } } };
            // A tracking query for service instances in the new environment, with its date range
            // taken on the Start Time column.
            object query = New("Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask.DataMonitoring.DataMonitorQuery", new { environmentId = environment.ToString(),
                queryType = DataMonitorQueryType.TrackingDataQuery, querySubType = "TrackedServiceInstances", compositeFilter = filter, dateRangeColumnName = "Start Time" });

            Type helper = Engine.GetType("Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask.DataMonitoring.DataMonitoringHelper");
            // Assert.Equal compares as objects here, so the result must be a boxed int 2, not
            // another numeric type holding 2.
            Assert.Equal(2, Call(helper, "GetInstanceCount", query, from, from.AddHours(1), null));
        }

        // WMI gives Win32_NTLogEvent.EventType as a number (1 is an error); the job stores the event's type by its name.
        [Fact]
        public void AnErrorEventStoredByTheEventLogJobIsReadBackAsError()
        {
            Guid environment = AddEnvironment();
            // A fresh computer name makes this test's row the only one the read at the end can
            // match.
            string computer = "EV" + Guid.NewGuid().ToString("N");
            // The element type is known only by name, so the list is built with MakeGenericType
            // and filled through IList.
            var events = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(Engine.GetType("Zalvofen.RenreTro.InfoTrack.DataStructure.EventLogData")));
            // Casting 1 through byte to EventTypeValues and calling ToString gives the enum
            // member's name, which goes into Type. RecordNumber is written 7u so New can assign it
            // without conversion.
            events.Add(New("Zalvofen.RenreTro.InfoTrack.DataStructure.EventLogData", new { ServerId = Guid.NewGuid(), EnvironmentId = environment, EventLog = "Application",
                Type = ((NTLogEvent.EventTypeValues)(byte)1).ToString(), TimeStamp = DateTime.UtcNow, Source = "BizTalk Server", Category = "None", EventId = "5753",
                User = "N/A", Computer = computer, PhysicalServer = computer, Message = "A message sent to adapter FILE is suspended.", RecordNumber = 7u }));

            // The whole list goes to the static LogToDb, the only write in this test.
            Call(Engine.GetType("Zalvofen.RenreTro.InfoTrack.Utility.Database.DatabaseHelper"), "LogToDb", events);

            // The where clause is passed as text, '{2}' and all, together with a computer list
            // holding only this test's computer.
            var read = (EventLogDataCollection)Call(typeof(AEVDb), "GetEventLogData", environment.ToString(), "[Type] IN ('Error') AND [EnvironmentId] = '{2}'", 10, new List<string> { computer });
            // Assert.Single fails unless exactly one row came back, so a duplicate write would
            // also fail here.
            Assert.Equal(EventLogDataImageType.Error, Assert.Single(read).imageType);
        }

        // An event viewer search made of two groups, (Type is Error) or (Type is Warning), with no condition of its own
        // besides the groups: its where clause joins the groups, and the search finds the error and the warning.
        [Fact]
        public void EventViewerSearchOfTwoGroupsFindsTheEventsOfEither()
        {
            Guid environment = AddEnvironment();
            string computer = "EV" + Guid.NewGuid().ToString("N");
            var events = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(Engine.GetType("Zalvofen.RenreTro.InfoTrack.DataStructure.EventLogData")));
            // Information is stored too, so the search has to leave it out.
            foreach (string type in new[] { "Error", "Warning", "Information" })
                events.Add(New("Zalvofen.RenreTro.InfoTrack.DataStructure.EventLogData", new { ServerId = Guid.NewGuid(), EnvironmentId = environment, EventLog = "Application",
                    Type = type, TimeStamp = DateTime.UtcNow, Source = "BizTalk Server", Category = "None", EventId = "5753",
                    User = "N/A", Computer = computer, PhysicalServer = computer, Message = "An event.", RecordNumber = 7u }));
            Call(Engine.GetType("Zalvofen.RenreTro.InfoTrack.Utility.Database.DatabaseHelper"), "LogToDb", events);
            // Builds one And group with a single condition: Type equals the given name, as a
            // String member.
            Func<string, CompositeFilter> typeIs = type => new CompositeFilter { compositeFilterLogicalOperator = CompositeFilterLogicalOperator.And, filterDescriptorCollection = new FilterDescriptorCollection
                { new FilterDescriptor { member = "Type", memberType = FilterMemberType.String, filterOperator = FilterOperator.IsEqualTo, value = type } } };
            var filter = new CompositeFilter { compositeFilterLogicalOperator = CompositeFilterLogicalOperator.Or, compositeFilterCollection = new CompositeFilterCollection { typeIs("Error"), typeIs("Warning") } };

            // GetWhereClauseString turns the group tree into the text where clause that
            // GetEventLogData takes.
            var read = (EventLogDataCollection)Call(typeof(AEVDb), "GetEventLogData", environment.ToString(), CompositeFilter.GetWhereClauseString(filter), 10, new List<string> { computer });

            // Sorting removes any dependence on row order. The exact pair shows that Information
            // was left out and that nothing came back twice.
            Assert.Equal(new[] { "Error", "Warning" }, read.Select(e => e.imageType.ToString()).OrderBy(t => t));
        }
    }
}
