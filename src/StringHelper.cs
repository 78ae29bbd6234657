using System;
using System.Linq;

namespace Obsalin
{
    public static class StringHelper
    {
        // The text between the first start and the end after it, or "" when either is missing.
        public static string GetBetween(string text, string start, string end)
        {
            int from = text.IndexOf(start, StringComparison.Ordinal);
            if (from < 0) return "";
            from += start.Length;
            int to = text.IndexOf(end, from, StringComparison.Ordinal);
            return to < 0 ? "" : text.Substring(from, to - from);
        }

        // The number as SetFilterPhoneInitial's preview shows it: the format's prefix, then the number;
        // "" when the filter has initials and the number starts with none of them.
        public static string FormatPhone(string phone, string phoneFormat, string filterPhoneInitial)
        {
            string prefix = GetBetween(phoneFormat, Module1.SERT("큥", 1367068749), Module1.SERT("睕", 177174396));
            string formatted = prefix + phone;
            if (string.IsNullOrEmpty(filterPhoneInitial)) return formatted;

            string[] initials = filterPhoneInitial.Split(new[] { Module1.SERT("\uD900", 1523177787) }, StringSplitOptions.None);
            return initials.Any(initial => formatted.StartsWith(prefix + initial, StringComparison.Ordinal)) ? formatted : "";
        }

        // The part after the last separator (with it when includeSeparator), or the whole text when there is none.
        public static string SplitLast(this string text, string separator, bool includeSeparator)
        {
            int at = text.LastIndexOf(separator, StringComparison.Ordinal);
            return at < 0 ? text : text.Substring(includeSeparator ? at : at + separator.Length);
        }
    }

    public class RandomGenerator
    {
        private static readonly Random random = new Random();

        // A whole number from min to max, both included.
        public int RandomNumber(int min, int max)
        {
            return random.Next(min, max + 1);
        }
    }
}
