namespace SftpServer {
   /// <summary>
   /// A regular expression container class.
   /// </summary>
   internal sealed class RegexReplacer {

      /// <summary>
      /// Create a regular expression container, using the default option flags.
      /// </summary>
      /// <param name="expr">The regular expression.</param>
      public RegexReplacer(string expr) : this(expr, 0) {}

      private System.Text.RegularExpressions.RegexOptions options = System.Text.RegularExpressions.RegexOptions.None;
      private string pattern = "";

      /// <summary>
      /// Create a regular expression container using the specified option flags.
      /// </summary>
      /// <param name="expr">The regular expression.</param>
      /// <param name="flags">The regular expression option flags.</param>
      public RegexReplacer(string expr, int flags) {
         options = System.Text.RegularExpressions.RegexOptions.None;
         // Bit 1 takes precedence over bit 2, so the two line modes never combine: flags 3 gives
         // Singleline only. Bits above 4 are ignored.
         if ((flags & 1) == 1) {
            options |= System.Text.RegularExpressions.RegexOptions.Singleline;
         }
         else if ((flags & 2) == 2) {
            options |= System.Text.RegularExpressions.RegexOptions.Multiline;
         }
         // Bit 4 combines with either mode, so flags 5 gives Singleline plus IgnoreCase.
         if ((flags & 4) == 4) {
            options |= System.Text.RegularExpressions.RegexOptions.IgnoreCase;
         }
         // Always added, so case-insensitive matching does not depend on the current thread
         // culture.
         options |= System.Text.RegularExpressions.RegexOptions.CultureInvariant;
         pattern = expr;
      }

      /// <summary>
      /// Attempt to match the regular expression against the given string.
      /// </summary>
      /// <param name="s">The string to match.</param>
      /// <returns>True if the string tested matches the regular expression.</returns>
      public bool IsMatch(string s) {
         return System.Text.RegularExpressions.Regex.IsMatch(s, pattern, options);
      }

      /// <summary>
      /// Perform a regular expression match against a string.
      /// </summary>
      /// <param name="s">The input string.</param>
      /// <returns>The group of match results.</returns>
      public RegexMatchSet FindMatches(string s) {
         return new RegexMatchSet(s, System.Text.RegularExpressions.Regex.Matches(s, pattern, options));
      }

      /// <summary>
      /// Perform a substring substitution based on the provided regular expression.
      /// </summary>
      /// <param name="input">The string to perform substitution on.</param>
      /// <param name="expr">The regular expression pattern.</param>
      /// <param name="replacement">The replacement string.</param>
      /// <returns>The substituted string.</returns>
      public static string Replace(string input, string expr, string replacement) {
         // Flags 0 means a case-sensitive match with only CultureInvariant set.
         RegexReplacer r = new RegexReplacer(expr, 0);
         RegexMatchSet rm = r.FindMatches(input);
         // With no matches, the same input instance comes back and ReplaceAll is never called.
         if (!rm.HasMatches()) {
            return input;
         }
         return rm.ReplaceAll(replacement);
      }

   }

}
