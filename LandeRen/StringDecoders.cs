// The string decoder that the scrubbed literals call. Every name under which the
// files call it hands on to df.cfj: the plain text that is left stands as it is,
// and a scrubbed (empty) literal decodes to the empty string.
namespace CyberLock
{
    internal static class df
    {
        internal static string cfj(string s, int key) => s ?? string.Empty;
    }

    internal static class StringCipher { internal static string Decode(string s, int key) => df.cfj(s, key); }
    internal static class bb { internal static string afg(string s, int key) => df.cfj(s, key); }
    internal static class StringTable { internal static string Get(string s, int key) => df.cfj(s, key); }
    internal static class StringDecryptor { internal static string Decrypt(string s, int key) => df.cfj(s, key); }
    internal static class StringResources { internal static string Decode(string s, int key) => df.cfj(s, key); }
    internal static class StringDecoder { internal static string Decode(string s, int key) => df.cfj(s, key); }
    internal static class crypto { internal static string i6jLZDhCUtndF889(int key) => df.cfj(string.Empty, key); }
    internal static class av { internal static string br(int key) => df.cfj(string.Empty, key); }

    internal static class Local
    {
        internal static string fn => df.cfj(string.Empty, 0);
        internal static string fo => df.cfj(string.Empty, 1);
        internal static string fp => df.cfj(string.Empty, 2);
        internal static string fr => df.cfj(string.Empty, 3);
        internal static string fs => df.cfj(string.Empty, 4);
        internal static string ft => df.cfj(string.Empty, 5);
        internal static string fu => df.cfj(string.Empty, 6);
        internal static string fv => df.cfj(string.Empty, 7);
        internal static string fw => df.cfj(string.Empty, 8);
        internal static string fy => df.cfj(string.Empty, 9);
    }

    // scrubbed constants of the rules wizard
    internal static class Protection
    {
        internal const string sym = "";
        internal const string buank = "";
        internal const string map = "";
        internal const string skim = "";
        internal const string board = "";
        internal const string str = "";
        internal const string pre = "";
        internal const string book = "";
        internal const string bac = "";
    }
}
