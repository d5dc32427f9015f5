/*
 * Declares the winhttp.dll interop needed for proxy discovery. The handle from WinHttpOpen is
 * passed as hSession to WinHttpGetProxyForUrl and finally released with WinHttpCloseHandle.
 * WinHttpGetProxyForUrl reads a filled WINHTTP_AUTOPROXY_OPTIONS and writes the chosen proxy into
 * WINHTTP_PROXY_INFO. Both structs use sequential Unicode layout, so their field order and types
 * must stay aligned with the native definitions.
 */
using System;
using System.Runtime.InteropServices;

namespace Zalvofen.BizTalkNoS.Addin
{
    public class Win32Api
    {
        /// <summary>
        /// Access-type values, used as the dwAccessType argument of WinHttpOpen and reported in
        /// WINHTTP_PROXY_INFO.dwAccessType.
        /// </summary>
        public const Int32 WINHTTP_ACCESS_TYPE_DEFAULT_PROXY = 0;
        public const Int32 WINHTTP_ACCESS_TYPE_NO_PROXY = 1;
        public const Int32 WINHTTP_ACCESS_TYPE_NAMED_PROXY = 3;

        /// <summary>
        /// Bit flags OR-ed into WINHTTP_AUTOPROXY_OPTIONS.dwFlags, such as AUTO_DETECT |
        /// CONFIG_URL, which gives 0x3.
        /// </summary>
        public const Int32 WINHTTP_AUTOPROXY_AUTO_DETECT = 0x00000001;
        public const Int32 WINHTTP_AUTOPROXY_CONFIG_URL = 0x00000002;
        public const Int32 WINHTTP_AUTOPROXY_RUN_INPROCESS = 0x00010000;
        public const Int32 WINHTTP_AUTOPROXY_RUN_OUTPROCESS_ONLY = 0x00020000;
        /// <summary>
        /// Bit flags for dwAutoDetectFlags; combining DHCP and DNS_A gives 0x3.
        /// </summary>
        public const int WINHTTP_AUTO_DETECT_TYPE_DHCP = 0x00000001;
        public const int WINHTTP_AUTO_DETECT_TYPE_DNS_A = 0x00000002;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WINHTTP_AUTOPROXY_OPTIONS
        {
            /// <summary>
            /// U4 marshals these signed Int32 fields as unsigned 32-bit native values.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public Int32 dwFlags;

            [MarshalAs(UnmanagedType.U4)]
            public Int32 dwAutoDetectFlags;

            public String lpszAutoConfigUrl;
            public IntPtr lpvReserved;

            [MarshalAs(UnmanagedType.U4)]
            public Int32 dwReserved;

            /// <summary>
            /// A Boolean struct field marshals by default as a 4-byte Win32 BOOL, which keeps the
            /// native size of this last field.
            /// </summary>
            public Boolean fAutoLoginIfChallenged;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WINHTTP_PROXY_INFO
        {
            [MarshalAs(UnmanagedType.U4)]
            public Int32 dwAccessType;
            public String lpszProxy;
            public String lpszProxyBypass;
        }

        [DllImport("winhttp.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "WinHttpGetProxyForUrl")]
        public static extern bool WinHttpGetProxyForUrl(IntPtr hSession, string lpcwszUrl, ref WINHTTP_AUTOPROXY_OPTIONS pAutoProxyOptions, ref WINHTTP_PROXY_INFO pProxyInfo);

        [DllImport("winhttp.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "WinHttpOpen")]
        public static extern IntPtr WinHttpOpen(string pwszUserAgent, Int32 dwAccessType, IntPtr pwszProxyName, IntPtr pwszProxyBypass, Int32 dwFlags);

        [DllImport("winhttp.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "WinHttpCloseHandle")]
        public static extern bool WinHttpCloseHandle(IntPtr hInternet);

        [DllImport("kernel32.dll")]
        public static extern int GetLastError();
    }
}
