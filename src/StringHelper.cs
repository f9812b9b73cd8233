using System;
using System.Linq;

namespace Obsalin
{
    public static class StringHelper
    {
        public static bool IsNumber(string text)
        {
            return int.TryParse(text, out _);
        }

        public static string Left(string text, int length)
        {
            return text.Substring(0, Math.Min(length, text.Length));
        }

        public static string Right(string text, int length)
        {
            return text.Substring(Math.Max(0, text.Length - length));
        }

        /// <summary>The text between the first start mark and the end mark after it; empty when either is missing.</summary>
        public static string GetBetween(string text, string start, string end)
        {
            var from = text.IndexOf(start, StringComparison.Ordinal);
            if (from < 0) return "";
            from += start.Length;
            var to = text.IndexOf(end, from, StringComparison.Ordinal);
            return to < 0 ? "" : text.Substring(from, to - from);
        }

        /// <summary>
        /// Writes a phone in the chosen format: the format's text before [PHONE_INITIAL_x], with (+code)
        /// written as +code, then the national number. A number that does not start with x followed by
        /// the phone-initial filter is dropped (empty result).
        /// </summary>
        public static string FormatPhone(string phone, string format, string filterInitial)
        {
            var code = GetBetween(format, "(+", ")");
            var initial = GetBetween(format, "[PHONE_INITIAL_", "]");
            var number = new string(phone.Where(char.IsDigit).ToArray());
            number = code.Length > 0 && number.StartsWith(code) ? number.Substring(code.Length) : number.TrimStart('0');
            if (!number.StartsWith(initial + filterInitial)) return "";
            var prefix = format.Substring(0, format.IndexOf("[PHONE_INITIAL_", StringComparison.Ordinal));
            return prefix.Replace("(+" + code + ")", "+" + code).Trim() + number;
        }
    }
}
