using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using SELVETRO.Common.EntityObjects.Notifier.ExternalNotifications;

namespace Zalvofen.RenreTro.BusinessService.Utility.NotificationChannelMigration
{
    /// <summary>
    /// Turns a notification channel schema stored as XML before V10 (given as the JSON that
    /// JsonConvert.SerializeXmlNode makes of it) into the channel sections stored from V10 on.
    /// Each child element of the root element is a section, each child element of a section is a
    /// setting; the attributes name, displayName, type and value, or the element text, fill them.
    /// </summary>
    internal class NotificationChannelMigrationService
    {
        internal List<CustomNotificationChannel> GetAlarmPropertiesSchema(string serializedSchema)
        {
            return GetCustomNotificationChannelSettings(JObject.Parse(serializedSchema));
        }

        /// <summary>
        /// Returns the schema with each setting's value taken from the values document, matched by
        /// setting name.
        /// </summary>
        internal JObject GetSchemaWithValue(string serializedSchema, string serializedValues)
        {
            JObject schema = JObject.Parse(serializedSchema);
            var values = new Dictionary<string, string>();
            JObject valuesRoot = GetRoot(JObject.Parse(string.IsNullOrWhiteSpace(serializedValues) ? "{}" : serializedValues));
            if (valuesRoot != null)
            {
                foreach (var section in GetChildren(valuesRoot))
                    foreach (var setting in GetChildren(section.Value as JObject))
                        values[SettingName(setting)] = SettingValue(setting.Value);
            }

            JObject root = GetRoot(schema);
            if (root != null)
            {
                foreach (var section in GetChildren(root))
                    foreach (var setting in GetChildren(section.Value as JObject))
                    {
                        string value;
                        if (setting.Value is JObject settingObject && values.TryGetValue(SettingName(setting), out value))
                            settingObject["@value"] = value;
                    }
            }
            return schema;
        }

        internal List<CustomNotificationChannel> GetCustomNotificationChannelSettings(JObject schema)
        {
            var channels = new List<CustomNotificationChannel>();
            JObject root = GetRoot(schema);
            if (root == null)
                return channels;

            foreach (var section in GetChildren(root))
            {
                var sectionObject = section.Value as JObject;
                string name = (string)sectionObject?["@name"] ?? section.Key;
                channels.Add(new CustomNotificationChannel
                {
                    Name = name,
                    DisplayName = (string)sectionObject?["@displayName"] ?? name,
                    Data = GetChildren(sectionObject).Select(setting => new CustomNotificationChannelSettings
                    {
                        Name = SettingName(setting),
                        DisplayName = (string)(setting.Value as JObject)?["@displayName"] ?? SettingName(setting),
                        Type = (string)(setting.Value as JObject)?["@type"],
                        Value = SettingValue(setting.Value)
                    }).ToList()
                });
            }
            return channels;
        }

        /// <summary>
        /// The document element: the one property that is not the XML declaration.
        /// </summary>
        private static JObject GetRoot(JObject document)
        {
            return document.Properties().Where(p => !p.Name.StartsWith("?")).Select(p => p.Value).OfType<JObject>().FirstOrDefault();
        }

        /// <summary>
        /// Child elements of an element, a repeated element giving one entry per occurrence.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, JToken>> GetChildren(JObject element)
        {
            if (element == null)
                yield break;
            foreach (var property in element.Properties().Where(p => !p.Name.StartsWith("@") && !p.Name.StartsWith("#")))
            {
                if (property.Value is JArray array)
                    foreach (var item in array)
                        yield return new KeyValuePair<string, JToken>(property.Name, item);
                else
                    yield return new KeyValuePair<string, JToken>(property.Name, property.Value);
            }
        }

        private static string SettingName(KeyValuePair<string, JToken> setting)
        {
            return (string)(setting.Value as JObject)?["@name"] ?? setting.Key;
        }

        private static string SettingValue(JToken setting)
        {
            var settingObject = setting as JObject;
            if (settingObject == null)
                return setting.Type == JTokenType.Null ? null : setting.ToString();
            return (string)(settingObject["@value"] ?? settingObject["#text"]);
        }
    }
}
