/*
 * Static text helpers that wrap text into length-limited lines, split and trim fields, trim spaces
 * and newlines, and capitalize words. The methods share no state and do not call each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimera.Common
{
	public static class StringServices
	{
		/// <summary>
		/// Splits the text on '\n' and then on spaces, dropping empty lines and the empty words
		/// left by repeated spaces. The current line is flushed once the next word would bring it
		/// to maxLength, so a wrapped line stays shorter than maxLength unless a single word fills
		/// it.
		/// </summary>
		public static string [] SplitTextInLines (string text, int maxLength)
		{
			List<string> lines = new List<string> ();
			if (!string.IsNullOrWhiteSpace (text)) {
				string[] textlines = text.Split ('\n');
				foreach (var textline in textlines) {
					if (textline.Length == 0)
						continue;
					string [] words = textline.Split (' ');
					string line = string.Empty;
					foreach (var word in words) {

						if (word.Length == 0)
							continue;
						// An over-long word flushes the pending line and is cut into maxLength
						// chunks. For example, with maxLength 4, 'abcdefghij' emits 'abcd' and
						// 'efgh', and 'ij' starts the next line.
						if (word.Length > maxLength) {
							if (line.Length > 0) {
								lines.Add (line.Trim ());
								line = string.Empty;
							}
							string t = word;
							do {
								lines.Add (t.Substring (0, maxLength));
								t = t.Substring (maxLength);
							} while (t.Length > maxLength);

							if (t.Length > 0) {
								line += t;
							}
						}
						else {
							int ln = line.Length == 0 ? word.Length : line.Length + 1 + word.Length;
							if (ln >= maxLength) {
								if (line.Length > 0)
									lines.Add (line.Trim ());
								line = string.Empty;
								line += word;
							}
							else {
								if (line.Length == 0)
									line = word;
								else
									line = line + " " + word;
							}
						}
					}
					if (line.Length > 0)
						lines.Add (line.Trim ());
				}
			}
			return lines.ToArray ();
		}

		public static string [] SplitAndTrim (char separator, string line)
		{
			return line.Split (separator).Select (p => p.Trim ()).ToArray ();
		}

		public static string Trim (string text)
		{
			try
			{
				if (string.IsNullOrEmpty (text))
					return text;
				return text.Trim (' ', '\n');
			}
			catch
			{
				return text;
			}
		}

		public static string CapitalizeFirstLetter (string str) {
            if (String.IsNullOrEmpty(str))
                return str;

            // Lowercases every character after the first, so 'hELLO' becomes 'Hello'.
            return char.ToUpper(str[0]) + str.Substring(1).ToLower();
        }
	}
}
