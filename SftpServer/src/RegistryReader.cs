/*
 * Reads a named value under a key of HKEY_CURRENT_USER as a string, giving an empty string when
 * the key or value is missing or the read throws.
 */
using System;

namespace SftpServer {

sealed class RegistryReader {

  public static string ReadRegistryValue(string keyPath, string valueName) {
    return RegistryReader.ReadValue(Microsoft.Win32.Registry.CurrentUser, keyPath, valueName);
  }

  private static string ReadValue(Microsoft.Win32.RegistryKey root, string keyPath, string valueName) {
    Microsoft.Win32.RegistryKey registryKey;
    string value;
    registryKey = root.OpenSubKey(keyPath);
    if (registryKey == null) {
      return string.Empty;
    }
    try {
      // Non-string data goes through ToString, so a DWORD 1 reads as "1".
      value = registryKey.GetValue(valueName, string.Empty).ToString();
    } catch (Exception) {
      value = string.Empty;
    }
    return value;
  }
}

}
