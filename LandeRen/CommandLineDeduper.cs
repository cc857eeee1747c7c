using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace CyberLock
{

internal static class CommandLineDeduper
{
    internal sealed class Options
    {
        public double TokenSimilarityThreshold = 0.85;
        public double OrderedTokenLcsGate = 0.60;
        public int MaxTokensForOrderedLcs = 128;
        public bool UseLevenshteinAsTieBreaker = true;
        public double LevenshteinGate = 0.75;
        public double MaxEditRatio = 0.20;
        public int MaxEditHardCap = 40;
        public bool NormalizeIPs = true;
        public bool NormalizeUrls = true;
        public int MinCanonicalLengthForApproximateMatching = 14;
        public int MinCanonicalLengthForAutoTokenAccept = 20;
        public int MaxImageBucketFallbackCandidates = 500;
        public int MaxCandidatesToScore = 300;
        public double NearMissLowerBound = 0.70;
    }

    internal sealed class Normalized
    {
        public string Original;
        public string Canonical;
        public string BucketKey;
        public string ImageKey;
        public string[] Tokens;
        public string CanonicalHash;
    }

    private static readonly Regex QuotedStringRegex = new Regex(@"""[^""]*""|'[^']*'", RegexOptions.Compiled);

    private static readonly Regex DashFlagRegex = new Regex(@"(?<![\w-])-{1,2}(/[a-z0-9:_-]*)?", RegexOptions.Compiled);

    private static readonly Regex SeparatorRegex = new Regex(@"[,;|]+", RegexOptions.Compiled);

    private static readonly Regex ControlCharRegex = new Regex(@"[\x00-\x1f]", RegexOptions.Compiled);

    private static readonly Regex HhAssignmentRegex = new Regex(@"(hh['""]?\s*(=|:)\s*['""]?[a-z])", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static readonly Regex ExePathRegex = new Regex(@"(^|\s)(?:[a-z]:[/\\])(?:[^\s]+[/\\])?([^/\\\s]+\.exe)\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static readonly Regex SlashSwitchRegex = new Regex(@"(?<![\w-])/[a-z0-9:_-]+(?=\s*=|\s*:|\s|$)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static readonly Regex DriveLetterRegex = new Regex(@"(?<!\w)([a-z]):[/\\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static readonly Regex UncHostRegex = new Regex(@"(\\\\)([a-z0-9._-]+)\\", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static readonly Regex ExecutableNameRegex = new Regex(@"(?<!\w)[a-z0-9._-]+\.(?:exe|dll|bat|cmd|ps1|sys|scr|com)\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static readonly Regex UrlRegex = new Regex(@"https?://[^\s""']+", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static readonly Regex IpAddressRegex = new Regex(@"(?<!\d)(?:\d{1,3}\.){3}\d{1,3}(?!\d)|(?<![0-9a-f:])(?:[0-9a-f]{1,4}:){2,7}[0-9a-f]{1,4}(?![0-9a-f:])", RegexOptions.Compiled);

    private static readonly Regex LoneSlashRegex = new Regex(@"(?<![\w/])/(?=\s|$)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static readonly Regex SlashAssignmentRegex = new Regex(@"(?<![\w/])/(?=[a-z0-9]+=)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static readonly Regex SlashRunRegex = new Regex(@"[\\/]+", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static readonly Regex SpecialCharRunRegex = new Regex(@"[\s$(){}\[\]<>/\\|&^%*?]+", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static readonly Regex EdgeUnderscoreRegex = new Regex(@"^_+|_+$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    internal static Normalized Normalize(string commandLine, Options opt = null)
    {
        if (opt == null) opt = new Options();
        if (string.IsNullOrWhiteSpace(commandLine))
        {
            return new Normalized { Original = commandLine, Canonical = string.Empty, BucketKey = string.Empty, ImageKey = string.Empty, Tokens = new string[0], CanonicalHash = string.Empty };
        }

        string canonical = commandLine.Trim().ToLowerInvariant();
        canonical = canonical.Replace("\u200B", "").Replace("\u200C", "");
        canonical = QuotedStringRegex.Replace(canonical, "");
        canonical = NormalizePathSeparators(canonical);
        canonical = CollapseSpecialChars(canonical);
        canonical = DriveLetterRegex.Replace(canonical, "c_");
        canonical = UncHostRegex.Replace(canonical, "$1host_");
        canonical = ExePathRegex.Replace(canonical, "$1bin_");
        canonical = SlashSwitchRegex.Replace(canonical, "_slash_");
        canonical = LoneSlashRegex.Replace(canonical, "_slash_");
        canonical = HhAssignmentRegex.Replace(canonical, "hh=l");
        canonical = DashFlagRegex.Replace(canonical, "_f_");
        canonical = SeparatorRegex.Replace(canonical, "_or_");
        canonical = ControlCharRegex.Replace(canonical, "");
        if (canonical.IndexOf("url=", StringComparison.OrdinalIgnoreCase) >= 0 || canonical.IndexOf("ws=", StringComparison.OrdinalIgnoreCase) >= 0)
        {
            canonical = ExecutableNameRegex.Replace(canonical, "_exec_");
        }
        if (opt.NormalizeUrls && canonical.IndexOf("http", StringComparison.OrdinalIgnoreCase) >= 0)
        {
            canonical = UrlRegex.Replace(canonical, "_url_");
        }
        if (opt.NormalizeIPs && canonical.IndexOf('.') >= 0)
        {
            canonical = IpAddressRegex.Replace(canonical, "_ip_");
        }
        canonical = QuotedStringRegex.Replace(canonical, "_q0_");
        canonical = canonical.Trim();

        string[] tokens = Tokenize(canonical);
        string imageKey = GetImageKey(tokens);

        var switchNames = tokens
            .Where(IsSwitchToken)
            .Select(GetSwitchName)
            .Where(k => k.Length > 0)
            .Distinct(StringComparer.Ordinal)
            .OrderBy(k => k, StringComparer.Ordinal)
            .ToArray();

        string bucketKey = imageKey + "|" + string.Join("|", switchNames);
        return new Normalized
        {
            Original = commandLine,
            Canonical = canonical,
            BucketKey = bucketKey,
            ImageKey = imageKey,
            Tokens = tokens,
            CanonicalHash = Sha256Hex(canonical)
        };
    }

    private static string[] Tokenize(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return new string[0];
        }

        var tokens = new List<string>(32);
        int pos = 0;

        while (pos < text.Length)
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
            {
                pos++;
            }

            if (pos >= text.Length)
            {
                break;
            }

            if (text[pos] == '"')
            {
                pos++;
                int quoteStart = pos;
                while (pos < text.Length && text[pos] != '"')
                {
                    pos++;
                }
                int quoteLength = pos - quoteStart;
                string quoted = quoteLength > 0 ? text.Substring(quoteStart, quoteLength) : string.Empty;
                if (pos < text.Length && text[pos] == '"')
                {
                    pos++;
                }
                if (!string.IsNullOrEmpty(quoted))
                {
                    tokens.Add(quoted);
                }
                continue;
            }

            int wordStart = pos;
            while (pos < text.Length && !char.IsWhiteSpace(text[pos]))
            {
                pos++;
            }
            int wordLength = pos - wordStart;
            if (wordLength > 0)
            {
                string word = text.Substring(wordStart, wordLength);
                if (!string.IsNullOrEmpty(word))
                {
                    tokens.Add(word);
                }
            }
        }

        return tokens.ToArray();
    }

    private static string GetImageKey(string[] tokens)
    {
        if (tokens == null || tokens.Length == 0)
        {
            return string.Empty;
        }

        string image = tokens[0] ?? string.Empty;
        image = image.Trim();
        int slash = image.LastIndexOf('\\');
        if (slash >= 0 && slash < image.Length - 1)
        {
            image = image.Substring(slash + 1);
        }
        image = image.TrimEnd('\\');
        return image;
    }

    private static bool IsSwitchToken(string token)
    {
        if (string.IsNullOrWhiteSpace(token))
        {
            return false;
        }

        string name = token.Trim();

        if (name.Length < 2)
        {
            return false;
        }

        if (name[0] != '-' && name[0] != '/')
        {
            return false;
        }

        while (name.Length > 0 && (name[0] == '-' || name[0] == '/'))
        {
            name = name.Substring(1);
        }

        name = name.Trim().Trim('"', '\'', ',', ';');

        if (name.Length == 0)
        {
            return false;
        }

        if (!char.IsLetter(name[0]))
        {
            return false;
        }

        int separator = name.IndexOf(':');
        if (separator < 0)
        {
            separator = name.IndexOf('=');
        }
        if (separator > 0)
        {
            name = name.Substring(0, separator);
        }

        name = name.Trim().Trim('"', '\'', ',', ';');
        if (name.Length == 0)
        {
            return false;
        }

        for (int i = 0; i < name.Length; i++)
        {
            char ch = name[i];
            if (!char.IsLetterOrDigit(ch) && ch != '_' && ch != '-')
            {
                return false;
            }
        }

        return true;
    }

    private static string GetSwitchName(string token)
    {
        if (string.IsNullOrEmpty(token))
        {
            return string.Empty;
        }

        string name = token.Trim();

        while (name.Length > 0 && (name[0] == '-' || name[0] == '/'))
        {
            name = name.Substring(1);
        }

        if (name.Length == 0)
        {
            return string.Empty;
        }

        int separator = name.IndexOf(':');
        if (separator < 0)
        {
            separator = name.IndexOf('=');
        }
        if (separator > 0)
        {
            name = name.Substring(0, separator);
        }

        name = name.Trim().Trim('"', '\'', ',', ';');

        if (name.Length == 0)
        {
            return string.Empty;
        }

        for (int i = 0; i < name.Length; i++)
        {
            char ch = name[i];
            if (!char.IsLetterOrDigit(ch) && ch != '_' && ch != '-')
            {
                return string.Empty;
            }
        }

        return name;
    }

    private static string Sha256Hex(string text)
    {
        using (var sha = SHA256.Create())
        {
            byte[] data = Encoding.UTF8.GetBytes(text ?? string.Empty);
            byte[] hash = sha.ComputeHash(data);
            var sb = new StringBuilder(hash.Length * 2);
            for (int j = 0; j < hash.Length; j++)
            {
                sb.Append(hash[j].ToString("x2"));
            }
            return sb.ToString();
        }
    }

    private static double JaccardSimilarity(string[] left, string[] right)
    {
        if ((left == null || right == null) || (left.Length == 0 && right.Length == 0))
        {
            return 1.0;
        }
        if (left.Length == 0 || right.Length == 0)
        {
            return 0.0;
        }

        var leftSet = new HashSet<string>(left, StringComparer.Ordinal);
        var rightSet = new HashSet<string>(right, StringComparer.Ordinal);

        int shared = 0;
        foreach (string token in leftSet)
        {
            if (rightSet.Contains(token))
            {
                shared++;
            }
        }

        int union = leftSet.Count + rightSet.Count - shared;
        return union == 0 ? 0.0 : (double)shared / union;
    }

    private static double OrderedLcsRatio(string[] c, string[] e)
    {
        if (c == null || e == null) return 0.0;
        int f = c.Length, l = e.Length;
        if (f == 0 && l == 0) return 1.0;
        if (f == 0 || l == 0) return 0.0;

        if (f > l) { var t = c; c = e; e = t; f = c.Length; l = e.Length; }

        var prev = new int[f + 1];
        var curr = new int[f + 1];

        for (int ti = 1; ti <= l; ti++)
        {
            string ej = e[ti - 1];
            for (int ci = 1; ci <= f; ci++)
            {
                if (string.Equals(c[ci - 1], ej, StringComparison.Ordinal))
                    curr[ci] = prev[ci - 1] + 1;
                else
                    curr[ci] = prev[ci] >= curr[ci - 1] ? prev[ci] : curr[ci - 1];
            }
            var tmp = prev; prev = curr; curr = tmp;
        }

        int m = prev[f];
        int mx = Math.Max(c.Length, e.Length);
        return mx == 0 ? 0.0 : (double)m / mx;
    }

    private static int MaxEditsFor(int leftLength, int rightLength, Options opt)
    {
        int longest = Math.Max(leftLength, rightLength);
        if (longest <= 0)
        {
            return 0;
        }
        int edits = Math.Min((int)Math.Ceiling(longest * opt.MaxEditRatio), opt.MaxEditHardCap);
        if (longest <= 40)
        {
            edits = Math.Min(edits, 6);
        }
        return edits;
    }

    private static int BoundedLevenshtein(string a, string b, int maxEdits)
    {
        if (a == null)
        {
            a = string.Empty;
        }
        if (b == null)
        {
            b = string.Empty;
        }

        int aLength = a.Length;
        int bLength = b.Length;

        if (Math.Abs(aLength - bLength) > maxEdits)
        {
            return -1;
        }

        if (aLength > bLength)
        {
            string swap = a;
            a = b;
            b = swap;
            aLength = a.Length;
            bLength = b.Length;
        }

        int[] prev = new int[aLength + 1];
        int[] curr = new int[aLength + 1];
        for (int col = 0; col <= aLength; col++)
        {
            prev[col] = col;
        }

        for (int row = 1; row <= bLength; row++)
        {
            char ch = b[row - 1];
            curr[0] = row;
            int rowMin = curr[0];

            int from = Math.Max(1, row - maxEdits);
            int to = Math.Min(aLength, row + maxEdits);

            for (int col = 1; col < from; col++)
            {
                curr[col] = maxEdits + 1;
            }

            for (int col = from; col <= to; col++)
            {
                int cost = (a[col - 1] == ch) ? 0 : 1;
                int deletion = prev[col] + 1;
                int insertion = curr[col - 1] + 1;
                int substitution = prev[col - 1] + cost;
                int best = deletion;
                if (insertion < best) best = insertion;
                if (substitution < best) best = substitution;
                curr[col] = best;
                if (best < rowMin) rowMin = best;
            }

            for (int col = to + 1; col <= aLength; col++)
            {
                curr[col] = maxEdits + 1;
            }

            if (rowMin > maxEdits)
            {
                return -1;
            }

            int[] tmp = prev;
            prev = curr;
            curr = tmp;
        }

        int distance = prev[aLength];
        return distance > maxEdits ? -1 : distance;
    }

    private static string NormalizePathSeparators(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        text = text.Replace("\\", "/");
        text = text.Replace("//", "/");
        text = text.Replace("~/", "/");
        text = text.Replace("/./", "/");
        text = text.Replace("...", "../");
        text = text.Replace("../", "/");
        text = text.Replace("/", "\\");
        return text;
    }

    private static string CollapseSpecialChars(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        text = SlashRunRegex.Replace(text, "");
        text = SpecialCharRunRegex.Replace(text, "_");
        text = EdgeUnderscoreRegex.Replace(text, "");
        return text;
    }

    internal sealed class Engine
    {
        private readonly Options options;
        private Dictionary<string, Normalized> byHash;
        private Dictionary<string, List<Normalized>> byBucket;
        private Dictionary<string, List<Normalized>> byImage;

        internal Engine(Options opt = null)
        {
            options = opt ?? new Options();
            byHash = new Dictionary<string, Normalized>(StringComparer.Ordinal);
            byBucket = new Dictionary<string, List<Normalized>>(StringComparer.Ordinal);
            byImage = new Dictionary<string, List<Normalized>>(StringComparer.Ordinal);
        }

        internal void BuildIndex(IEnumerable<string> commandLines)
        {
            var collection = commandLines as ICollection<string>;
            int capacity = collection != null ? collection.Count : 32768;
            var hashIndex = new Dictionary<string, Normalized>(capacity, StringComparer.Ordinal);
            var bucketIndex = new Dictionary<string, List<Normalized>>(capacity / 4, StringComparer.Ordinal);
            var imageIndex = new Dictionary<string, List<Normalized>>(256, StringComparer.Ordinal);

            if (commandLines != null)
            {
                foreach (string line in commandLines)
                {
                    if (string.IsNullOrWhiteSpace(line))
                    {
                        continue;
                    }

                    Normalized entry = Normalize(line, options);
                    if (string.IsNullOrEmpty(entry.Canonical))
                    {
                        continue;
                    }

                    if (!hashIndex.ContainsKey(entry.CanonicalHash))
                    {
                        hashIndex[entry.CanonicalHash] = entry;
                    }

                    if (!bucketIndex.TryGetValue(entry.BucketKey, out var bucket))
                    {
                        bucket = new List<Normalized>(64);
                        bucketIndex[entry.BucketKey] = bucket;
                    }
                    bucket.Add(entry);

                    if (!imageIndex.TryGetValue(entry.ImageKey, out var imageBucket))
                    {
                        imageBucket = new List<Normalized>(128);
                        imageIndex[entry.ImageKey] = imageBucket;
                    }
                    imageBucket.Add(entry);
                }
            }

            Interlocked.Exchange(ref byHash, hashIndex);
            Interlocked.Exchange(ref byBucket, bucketIndex);
            Interlocked.Exchange(ref byImage, imageIndex);
        }

        internal bool IsDuplicate(string commandLine, out Normalized matched, Action<string> nearMissLogger = null)
        {
            matched = null;
            Normalized query = Normalize(commandLine, options);
            if (string.IsNullOrEmpty(query.Canonical))
            {
                return false;
            }

            Dictionary<string, Normalized> hashIndex = byHash;
            Dictionary<string, List<Normalized>> bucketIndex = byBucket;
            Dictionary<string, List<Normalized>> imageIndex = byImage;

            if (hashIndex.TryGetValue(query.CanonicalHash, out var exact))
            {
                matched = exact;
                return true;
            }

            if (query.Canonical.Length < options.MinCanonicalLengthForApproximateMatching)
            {
                return false;
            }

            List<Normalized> candidates;
            bool usedImageFallback = false;
            if (!bucketIndex.TryGetValue(query.BucketKey, out candidates) || candidates == null || candidates.Count == 0)
            {
                if (!imageIndex.TryGetValue(query.ImageKey, out var imageCandidates) || imageCandidates == null || imageCandidates.Count == 0)
                {
                    return false;
                }
                if (imageCandidates.Count > options.MaxImageBucketFallbackCandidates)
                {
                    return false;
                }
                candidates = imageCandidates;
                usedImageFallback = true;
            }

            if (candidates.Count > options.MaxCandidatesToScore)
            {
                candidates = candidates.OrderBy(x => Math.Abs((x.Tokens != null ? x.Tokens.Length : 0) - (query.Tokens != null ? query.Tokens.Length : 0)))
                     .ThenByDescending(x => x.Tokens != null ? x.Tokens.Length : 0)
                     .Take(options.MaxCandidatesToScore)
                     .ToList();
            }

            double bestScore = 0;
            Normalized best = null;
            foreach (Normalized candidate in candidates)
            {
                double score = JaccardSimilarity(query.Tokens, candidate.Tokens);
                if (score > bestScore)
                {
                    bestScore = score;
                    best = candidate;
                }
            }

            if (best == null)
            {
                return false;
            }

            bool accept = (bestScore >= options.TokenSimilarityThreshold);
            if (accept)
            {
                if (options.OrderedTokenLcsGate > 0
                    && query.Canonical.Length >= options.MinCanonicalLengthForAutoTokenAccept
                    && query.Tokens.Length <= options.MaxTokensForOrderedLcs
                    && best.Tokens.Length <= options.MaxTokensForOrderedLcs
                    && OrderedLcsRatio(query.Tokens, best.Tokens) < options.OrderedTokenLcsGate)
                {
                    accept = false;
                }
            }
            if (accept && query.Canonical.Length >= options.MinCanonicalLengthForAutoTokenAccept)
            {
                matched = best;
                return true;
            }

            if (options.UseLevenshteinAsTieBreaker && bestScore >= options.LevenshteinGate)
            {
                int maxEdits = MaxEditsFor(query.Canonical.Length, best.Canonical.Length, options);
                if (maxEdits > 0 && BoundedLevenshtein(query.Canonical, best.Canonical, maxEdits) >= 0)
                {
                    matched = best;
                    return true;
                }
            }

            if (nearMissLogger != null && bestScore >= options.NearMissLowerBound && bestScore < options.TokenSimilarityThreshold)
            {
                nearMissLogger("nearmiss score=" + bestScore.ToString("F3") + " fallback=" + (usedImageFallback ? "image" : "bucket") + " bucket=" + query.BucketKey + " cand=" + query.Canonical + " match=" + best.Canonical);
            }

            return false;
        }
    }
}

}
