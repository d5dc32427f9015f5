/*
 * Reads the current user's Windows Internet Settings to say whether a proxy is enabled, which
 * proxy server is set, and whether a host, port or scheme is on the ProxyOverride bypass list. On
 * a read error, the first two return false or an empty string, or they wrap the error in a
 * ConnectionException when throwOnError is set; IsBypassed returns false on any error.
 */
using System;

namespace SftpServer {

sealed class ProxySettings : SettingsBase {
  public string ProxyUrl;

  public ProxySettings() {
    // Starts as an empty string, not null.
    this.ProxyUrl = "";
  }

  public static bool IsProxyEnabled(bool throwOnError) {
    try {
      // The value is compared as text, so a stored number 1 matches because the reader turns it
      // into "1"; a missing key or value reads as empty and gives false.
      return RegistryReader.ReadRegistryValue("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", "ProxyEnable").Equals("1");
    } catch (Exception ex) {
      if (throwOnError) {
        throw new ConnectionException(0, ConnectionException.Y(ex));
      }
    }
    return false;
  }

  public static string GetProxyServer(bool throwOnError) {
    try {
      return RegistryReader.ReadRegistryValue("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", "ProxyServer");
    } catch (Exception ex) {
      if (throwOnError) {
        throw new ConnectionException(0, ConnectionException.Y(ex));
      }
    }
    return "";
  }

  public static bool IsBypassed(string host, int port, string scheme) {
    try {
      string[] entries;
      string overrides;
      bool matched;
      string remaining;
      string pattern;
      int starIndex;
      string literal;
      int foundIndex;
      overrides = RegistryReader.ReadRegistryValue("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", "ProxyOverride");
      if (overrides == null || (overrides.Trim().Length == 0)) {
        return false;
      }
      // Entries are split on semicolons, empty entries are dropped, and each is trimmed and
      // lowercased, so " 8080 ;*.Local" gives "8080" and "*.local".
      entries = overrides.Split(new string[] {
        ";"
      }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < entries.Length; i++) {
        entries[i] = entries[i].Trim().ToLower();
      }
      if (entries.Length == 0) {
        return false;
      }
      if (scheme != null && (scheme.Trim().Length > 0)) {
        scheme = scheme.Trim().ToLower();
        if (!scheme.EndsWith("://")) {
          scheme += "://";
        }
        for (int j = 0; j < entries.Length; j++) {
          if (entries[j].Equals(scheme)) {
            return true;
          }
        }
      }
      // Ports match as decimal text: port 8080 matches entry "8080". Zero or negative ports skip
      // this check.
      if (port > 0) {
        for (int k = 0; k < entries.Length; k++) {
          if (entries[k].Equals(port + "")) {
            return true;
          }
        }
      }
      if (host != null && (host.Trim().Length > 0)) {
        host = host.Trim().ToLower();
        for (int l = 0; l < entries.Length; l++) {
          if (entries[l].ToLower().Equals(host)) {
            return true;
          }
          // A pattern that is just "*" or only stars sets matched. A literal after leading stars
          // that IndexOf cannot find in the remaining host ends the loop unmatched. A star-free
          // pattern must equal the remaining host. If either string empties first, the entry
          // fails.
          if (entries[l].Contains("*")) {
            matched = false;
            remaining = host;
            for (pattern = entries[l]; (remaining.Length > 0) && (pattern.Length > 0); ) {
              if (pattern == "*") {
                matched = true;
                break;
              }
              if (pattern[0] == '*') {
                while (pattern.Length > 0 && (pattern[0] == '*')) {
                  pattern = BufferHelper.I(pattern, 1);
                }
                if (pattern.Length == 0) {
                  matched = true;
                  break;
                }
                starIndex = pattern.IndexOf("*");
                literal = ((starIndex >= 0) ? BufferHelper.G(pattern, 0, starIndex) : pattern);
                foundIndex = remaining.IndexOf(literal);
                if (foundIndex < 0) {
                  break;
                }
                remaining = BufferHelper.I(remaining, foundIndex);
              } else {
                starIndex = pattern.IndexOf("*");
                if (starIndex < 0) {
                  matched = pattern.Equals(remaining);
                  break;
                }
                if (!BufferHelper.G(remaining, 0, starIndex).Equals(BufferHelper.G(pattern, 0, starIndex))) {
                  break;
                }
                remaining = BufferHelper.I(remaining, starIndex);
                pattern = BufferHelper.I(pattern, starIndex);
              }
            }
            if (matched) {
              return true;
            }
          }
        }
      }
    } catch (Exception) {
      return false;
    }
    return false;
  }

  /// <summary>
  /// Returns a shallow field-by-field copy made by MemberwiseClone.
  /// </summary>
  public override object Clone() {
    return MemberwiseClone();
  }
}

}
