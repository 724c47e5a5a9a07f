// ArabicSupport plug-in stand-in: ArabicFixer.Fix shapes Arabic letters into their joined presentation forms (isolated,
// final, initial, medial; lam-alef ligatures) and puts each line in right-to-left display order, runs of digits and
// Latin letters keeping theirs. Harakat are dropped unless showTashkeel; useHinduNumbers writes digits as ٠-٩.
using System.Collections.Generic;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // Per letter from U+0621 to U+064A, its forms in Presentation Forms-B (from U+FE80, in the order isolated, final,
        // initial, medial): 1 joins nothing, 2 joins the letter before, 4 joins both sides, 0 is not shaped.
        const string Forms = "12222424244444222244444444" + "000000" + "4444444224";
        static readonly int[] first = new int[Forms.Length];

        static ArabicFixer()
        {
            for (int i = 0, n = 0xFE80; i < Forms.Length; n += Forms[i] - '0', i++) first[i] = n;
        }

        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
        {
            string[] lines = str.Split('\n');
            for (int i = 0; i < lines.Length; i++) lines[i] = FixLine(lines[i], showTashkeel, useHinduNumbers);
            return string.Join("\n", lines);
        }

        static int Count(char c) { return c >= '\u0621' && c <= '\u064A' ? Forms[c - 0x0621] - '0' : 0; }

        static bool Mark(char c) { return c >= '\u064B' && c <= '\u0652'; }

        static int Near(string s, int i, int step)
        {
            for (i += step; i >= 0 && i < s.Length && Mark(s[i]); i += step) { }
            return i >= 0 && i < s.Length ? i : -1;
        }

        static string FixLine(string line, bool showTashkeel, bool useHinduNumbers)
        {
            string s = string.Empty;
            foreach (char c in line)
                if (showTashkeel || !Mark(c)) s += useHinduNumbers && c >= '0' && c <= '9' ? (char)(c - '0' + 0x0660) : c;
            // Shaping: each letter (with its marks) becomes one unit of the line.
            List<string> units = new List<string>();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (Mark(c) && units.Count > 0) { units[units.Count - 1] += c; continue; }
                int prev = Near(s, i, -1), next = Near(s, i, 1);
                bool joinsBefore = prev >= 0 && Count(s[prev]) == 4 && Count(c) >= 2;
                int alef = c == '\u0644' && next >= 0 ? "\u0622\u0623\u0625\u0627".IndexOf(s[next]) : -1;
                if (alef >= 0)
                {
                    units.Add(((char)(0xFEF5 + alef * 2 + (joinsBefore ? 1 : 0))).ToString() + s.Substring(i + 1, next - i - 1));
                    i = next;
                    continue;
                }
                bool joinsAfter = Count(c) == 4 && next >= 0 && Count(s[next]) >= 2;
                units.Add(Count(c) > 0 ? ((char)(first[c - 0x0621] + (joinsBefore ? (joinsAfter ? 3 : 1) : (joinsAfter ? 2 : 0)))).ToString() : c.ToString());
            }
            // Display order: right to left, then each run of digits and Latin letters (with what stands between them) turned back.
            units.Reverse();
            for (int i = 0; i < units.Count; i++)
            {
                if (!LeftToRight(units[i][0])) continue;
                int end = i;
                for (int j = i + 1; j < units.Count && (LeftToRight(units[j][0]) || !char.IsLetter(units[j][0])); j++)
                    if (LeftToRight(units[j][0])) end = j;
                units.Reverse(i, end - i + 1);
                i = end;
            }
            return string.Concat(units);
        }

        static bool LeftToRight(char c) { return char.IsDigit(c) || (char.IsLetter(c) && c < '\u0590'); }
    }
}
