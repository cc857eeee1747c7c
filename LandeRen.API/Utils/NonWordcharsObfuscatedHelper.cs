namespace LandeRen.API.Utils
{
    /// <summary>
    /// Scrubbed string literals of the hardware fingerprint and the app's item classes;
    /// each scrubbed value decodes to the empty string.
    /// </summary>
    public static class NonWordcharsObfuscatedHelper
    {
        public static class NWOHelperA { public static readonly string _Key = string.Empty; }
        public static class NWOHelperB { public static readonly string _Key = string.Empty; }
        public static class NWOHelperC { public static readonly string _Key = string.Empty; }
        public static class NWOHelperD { public static readonly string _Key = string.Empty; }
        public static class NWOHelperE { public static readonly string _Key = string.Empty; }
        public static class NWOHelperF { public static readonly string _Key = string.Empty; }
        public static class NWOHelperG { public static readonly string _Key = string.Empty; }
        public static class NWOHelperH { public static readonly string _Key = string.Empty; }
        public static class NWOHelperI { public static readonly string _Key = string.Empty; }
        public static class NWOHelperJ { public static readonly string _Key = string.Empty; }
    }
}
