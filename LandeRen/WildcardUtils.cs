/*
 * Decides whether some string could match two wildcard patterns at once. It uses a backtracking
 * recursion that walks both patterns with one index each. Here '*' stands for any run of
 * characters, and '?' for at most one character, since a '?' may be skipped without consuming
 * anything.
 */
namespace CyberLock
{
    /// <summary>
    /// Utilities for dealing with wildcard strings.
    /// </summary>
    internal static class WildcardUtils
    {
        /// <summary>
        /// Returns whether two wildcard strings intersect.
        /// </summary>
        internal static bool WildcardsIntersect(string wildcard1, string wildcard2)
        {
            return WildcardsIntersectInternal(wildcard1, 0, wildcard2, 0);
        }
        private static bool WildcardsIntersectInternal(string wildcard1, int i, string wildcard2, int j)
        {
            // Once either pattern is used up, the other's leftover must match the empty string,
            // which only wildcards can.
            if (i == wildcard1.Length || j == wildcard2.Length)
            {
                return OnlyWildcardsFrom(wildcard1, i) && OnlyWildcardsFrom(wildcard2, j);
            }
            else if (wildcard1[i] == '*' || wildcard2[j] == '*' || ( wildcard1[i] == '?' && wildcard2[j] == '?' ))
            {
                // Try both ways: advance one index while the other stays, so a '*' can absorb
                // characters of the other side or end. For example, 'a*' against '?b' succeeds:
                // the '?' takes 'a', then the '*' absorbs 'b'.
                return WildcardsIntersectInternal(wildcard1, i + 1, wildcard2, j) || WildcardsIntersectInternal(wildcard1, i, wildcard2, j + 1);
            }
            else if( wildcard1[i] == '?' )
            {
                // A '?' facing a literal either matches nothing or consumes that literal.
                return WildcardsIntersectInternal(wildcard1, i + 1, wildcard2, j) || WildcardsIntersectInternal(wildcard1, i + 1, wildcard2, j + 1);
            }
            else if( wildcard2[j] == '?' )
            {
                return WildcardsIntersectInternal(wildcard1, i, wildcard2, j + 1) || WildcardsIntersectInternal(wildcard1, i + 1, wildcard2, j + 1);
            }
            else
            {
                return wildcard1[i] == wildcard2[j] && WildcardsIntersectInternal(wildcard1, i + 1, wildcard2, j + 1);
            }
        }
        private static bool OnlyWildcardsFrom(string wildcard, int k)
        {
            // When k already equals Length, the remainder is empty and counts as all wildcards.
            for (; k < wildcard.Length; k++)
            {
                if (wildcard[k] != '*' && wildcard[k] != '?')
                {
                    return false;
                }
            }
            return true;
        }
    }
}
