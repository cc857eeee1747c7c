namespace CyberLock
{
    // The UI font families that HowItWorks sets for high-DPI screens; declared nowhere else.
    // Values: the faces the HowItWorks designer uses ("Segoe UI", "Segoe UI Semibold", "Segoe UI Light", "Segoe UI Semilight").
    internal static partial class CurrentData
    {
        internal static readonly string FontFamilyUI = "Segoe UI";
        internal static readonly string FontFamilyUIRegular = "Segoe UI";
        internal static readonly string FontFamilyUITitle = "Segoe UI";
        internal static readonly string FontFamilyUITooltip = "Segoe UI";
        internal static readonly string FontFamilyUIRemarks = "Segoe UI";
        internal static readonly string FontFamilyUIMenu = "Segoe UI";
        internal static readonly string FontFamilySemibold = "Segoe UI Semibold";
        internal static readonly string FontFamilyUISemibold = "Segoe UI Semibold";
        internal static readonly string FontFamilyUISemilight = "Segoe UI Semilight";
        internal static readonly string FontFamilyUILight = "Segoe UI Light";
    }
}
