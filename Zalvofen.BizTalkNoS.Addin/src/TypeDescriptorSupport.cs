/*
 * Reads a named property from any object through the component-model type descriptor and returns
 * it as an invariant-culture string, logging and returning an empty string when lookup or
 * conversion fails.
 */
using EnvDTE;
using Zalvofen.BizTalkNoS.EntityObjects;
using Microsoft.VisualStudio.PlatformUI;
using Microsoft.VisualStudio.Shell;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Windows.Forms;

namespace Zalvofen.BizTalkNoS.Addin
{
    public static class TypeDescriptorSupport
    {
        public static string GetPropertyValue(this object source, string propertyName)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (propertyName == null) throw new ArgumentNullException("propertyName");

            object obj = null;
            try
            {
                // The name indexer yields null for an unknown property, so a missing property
                // gives an empty string rather than an exception.
                var property = TypeDescriptor.GetProperties(source)[propertyName];
                if (property != null)
                {
                    obj = property.GetValue(source);
                }

                // A double 1.5 becomes "1.5" whatever the user's locale; values that cannot
                // convert throw into the catch.
                return obj == null ? string.Empty : (string)Convert.ChangeType(obj, typeof(string), CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General, "CustomPropertiesExtenderProvider.GetPropertyValue : " + ex.Message);
                return string.Empty;
            }
        }
    }

}
