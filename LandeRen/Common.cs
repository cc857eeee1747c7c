// Written from its caller (WinCmd): the command-line split pattern, which stands nowhere in the tree.
// Groups: path = the executable (quoted or not), args = the executable part matched, rest = what follows.
namespace CyberLock
{
    internal static class Common
    {
        internal const string CmdSplitPattern = @"^\s*(?<args>(?<path>""[^""]*""|[^\s""]+))(\s+(?<rest>.*))?$";
    }
}
