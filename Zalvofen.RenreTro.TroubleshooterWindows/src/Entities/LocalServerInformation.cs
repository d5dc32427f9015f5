using System.Collections.Generic;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    /// <summary>
    /// Holds the local server's Windows, .NET and IIS details, with any errors met while gathering
    /// them.
    /// </summary>
    public class LocalServerInformation
    {
        /// <summary>
        /// Holds windows product name
        /// </summary>
        public string windowsProductName;

        /// <summary>
        /// Holds windows version
        /// </summary>
        public double windowsVersion;

        /// <summary>
        /// Holds .NET version
        /// </summary>
        public List<string> dotNetVersions;

        /// <summary>
        /// Holds IIS major version
        /// </summary>
        public int iisMajorVersion;

        /// <summary>
        /// Holds IIS Minoir version
        /// </summary>
        public int iisMinorVersion;

        /// <summary>
        /// Holds IIS version
        /// </summary>
        public string iisVersion;

        /// <summary>
        /// Holds list of exception details
        /// </summary>
        public ExceptionDetailCollection exceptionDetails;

        /// <summary>
        /// Gets or sets the windows product name
        /// </summary>
        public string WindowsProductName
        {
            get
            {
                // Returns null until a value is set.
                return windowsProductName;
            }

            set
            {
                windowsProductName = value;
            }
        }

        /// <summary>
        /// Gets or sets the windows version
        /// </summary>
        public double WindowsVersion
        {
            get
            {
                // Stored as a double, so it can be compared with the constants in
                // WindowsInternalVersions, where 6.1 covers both Windows 7 and Windows 2008 R2.
                return windowsVersion;
            }

            set
            {
                windowsVersion = value;
            }
        }

        /// <summary>
        /// Gest or sets the .NET version collection
        /// </summary>
        public List<string> DotNetVersions
        {
            get
            {
                // Returns the same list instance, so callers that add to it change this object;
                // null until assigned.
                return dotNetVersions;
            }

            set
            {
                dotNetVersions = value;
            }
        }

        /// <summary>
        /// Gets or sets IIS Major version
        /// </summary>
        public int IISMajorVersion
        {
            get
            {
                // Zero until set, so a zero here may mean the value was never filled in.
                return iisMajorVersion;
            }

            set
            {
                iisMajorVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets IIS Minor version
        /// </summary>
        public int IISMinorVersion
        {
            get
            {
                return iisMinorVersion;
            }

            set
            {
                iisMinorVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets IIS version
        /// </summary>
        public string IISVersion
        {
            get
            {
                // Kept apart from the major and minor numbers; nothing here keeps the three in
                // step.
                return iisVersion;
            }

            set
            {
                iisVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets collection of exception details
        /// </summary>
        internal ExceptionDetailCollection ExceptionDetails
        {
            get
            {
                // Internal, but the public field of the same name still exposes this collection
                // outside the assembly.
                return exceptionDetails;
            }

            set
            {
                exceptionDetails = value;
            }
        }
    }
}
