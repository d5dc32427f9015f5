/*
 * Describes one settings field of a custom channel: its labels, flags, tooltip, default value,
 * type and length limit. It can hold a single value or several values, and it has a list of
 * label-value items built from the LabelValues pair type declared below.
 */
using System.Collections.Generic;

namespace SELVETRO.Common.EntityObjects.Notifier.ExternalNotifications
{
    public class CustomNotificationChannelSettings
    {
        /// <summary>
        /// Items starts as an empty list so callers can add to it without a null check; Values is
        /// not set here and stays null until it is assigned.
        /// </summary>
        public CustomNotificationChannelSettings()
        {
            Items = new List<LabelValues>();
        }

        public string Name { get; set; }
        public string DisplayName { get; set; }

        /// <summary>
        /// These flags are nullable, so null means "not stated" and is kept apart from false.
        /// </summary>
        public bool? IsMandatory { get; set; }
        public bool? Disabled { get; set; }
        public string Tooltip { get; set; }
        public object DefaultValue { get; set; }
        public string Type { get; set; }
        public long? MaxLength { get; set; }
        public string Value { get; set; }
        public List<string> Values { get; set; }
        public List<LabelValues> Items { get; set; }
    }

    public class LabelValues
    {
        public string Label { get; set; }
        public string Value { get; set; }
    }
}
