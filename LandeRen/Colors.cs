/*
 * Holds the application's palette as mutable static Color fields that start out with the dark
 * theme's values. SetDarkModeColors and SetLightModeColors overwrite a subset of those fields in
 * place, so anything that reads a field after a switch gets the new theme. Fields that neither
 * method assigns, such as WhiteColor, the grey text colors, the element colors, ButtonColor and
 * TransparentColor, keep their initial values in both themes. Color is a struct, so a control that
 * copied a value earlier keeps the old color until it reads the field again.
 */
using System.Drawing;

namespace CyberLock
{
    internal static class Colors
    {
        // Panel & Card Colors
        internal static Color LargePanelColor = Color.FromArgb(255, 27, 28, 33); // #1B1C21
        internal static Color SmallPanelColor = Color.FromArgb(255, 32, 34, 46); // #20222E
        // Text Colors
        internal static Color WhiteColor = Color.White;
        /// <summary>
        /// LabelColor is separate from WhiteColor because the theme setters reassign it, while
        /// WhiteColor stays white in both themes.
        /// </summary>
        internal static Color LabelColor = Color.White;
        internal static Color LightGreyColor = Color.FromArgb(255, 199, 200, 205); // #C7C8CD
        internal static Color GreyTextColor = Color.FromArgb(255, 119, 121, 138); // #77798A
        internal static Color MediumGreyColor = Color.FromArgb(255, 69, 80, 110); // #45506E
        /// <summary>
        /// This shares its value with the dark SmallPanelColor, but no setter updates it, so it
        /// keeps this value in light mode too.
        /// </summary>
        internal static Color DarkGreyTextColor = Color.FromArgb(255, 32, 34, 46); // #20222E
        internal static Color BlueTextColor = Color.FromArgb(255, 75, 145, 255); // #4B91FF
        internal static Color RedTextColor = Color.FromArgb(255, 255, 85, 105); // #FF5569
        internal static Color BlueSimpleMiniPromptTextTextColor = Color.FromArgb(255, 75, 145, 255); // #4B91FF
        internal static Color RedSimpleMiniPromptTextColor = Color.FromArgb(255, 255, 85, 105); // #FF5569
        // Element Colors
        internal static Color BlueColor = Color.FromArgb(255, 75, 145, 255); // #4B91FF
        internal static Color YellowColor = Color.FromArgb(255, 255, 255, 128); // #FFFF80
        internal static Color GreenColor = Color.FromArgb(255, 57, 255, 222); // #39FFDE
        // State Colors
        internal static Color AnalyzingColor = Color.FromArgb(255, 57, 255, 222); // #39FFDE
        internal static Color OffBackColor = Color.FromArgb(255, 255, 255, 128); // #FFFF80
        internal static Color OffToggleColor = Color.FromArgb(255, 27, 28, 33); // #1B1C21
        internal static Color ControlBorderColor = Color.FromArgb(255, 100, 100, 100);
        // Button Colors
        internal static Color ButtonColor = Color.FromArgb(255, 45, 55, 80); // #2D3750
        // Context Menu Colors
        internal static Color PromptButtonColor = Color.FromArgb(255, 32, 34, 46); // #20222E
        internal static Color PromptButtonHoverColor = Color.FromArgb(255, 44, 48, 63); // #2C303F
        /// <summary>
        /// Before either setter runs, the context menu uses the large panel color. Both setters
        /// then reassign it to SmallPanelColor, so its look changes after the first theme call.
        /// </summary>
        internal static Color ContextMenuBackColor = LargePanelColor;
        internal static Color ContextMenuForeColor = Color.White;
        // Other Colors
        internal static Color GridColor = Color.FromArgb(255, 55, 55, 55);
        internal static Color AttackChainAllowColor = Color.FromArgb(255, 75, 145, 255);
        internal static Color AttackChainBlockColor = Color.FromArgb(255, 255, 85, 105);
        // Transparent Colors
        internal static Color TransparentColor = Color.Transparent;

        /// <summary>
        /// Restores the same values the initializers set, so it undoes a previous
        /// SetLightModeColors. The one difference from startup is the context menu background,
        /// which becomes SmallPanelColor.
        /// </summary>
        internal static void SetDarkModeColors()
        {
            // Panel & Card Colors
            LargePanelColor = Color.FromArgb(255, 27, 28, 33); // #1B1C21
            SmallPanelColor = Color.FromArgb(255, 32, 34, 46); // #20222E
            // Text Colors
            LabelColor = Color.White;
            BlueTextColor = Color.FromArgb(255, 75, 145, 255); // #4B91FF
            RedTextColor = Color.FromArgb(255, 255, 85, 105); // #FF5569
            // State Colors
            AnalyzingColor = Color.FromArgb(255, 57, 255, 222); // #39FFDE
            OffBackColor = Color.FromArgb(255, 255, 255, 128); // #FFFF80
            OffToggleColor = Color.FromArgb(255, 27, 28, 33); // #1B1C21
            ControlBorderColor = Color.FromArgb(255, 100, 100, 100);
            // Context Menu Colors
            PromptButtonColor = Color.FromArgb(255, 32, 34, 46); // #20222E
            PromptButtonHoverColor = Color.FromArgb(255, 44, 48, 63); // #2C303F
            // This copies SmallPanelColor's value at this moment, so it must come after
            // SmallPanelColor is set above. Moving it earlier would leave the previous theme's
            // color here.
            ContextMenuBackColor = SmallPanelColor;
            // This depends on LabelColor already being assigned above for the same reason.
            ContextMenuForeColor = LabelColor;
            // Other Colors
            GridColor = Color.FromArgb(255, 55, 55, 55);
            // The attack chain colors are identical in both themes, and they match the dark
            // BlueTextColor and RedTextColor.
            AttackChainAllowColor = Color.FromArgb(255, 75, 145, 255);
            AttackChainBlockColor = Color.FromArgb(255, 255, 85, 105);
        }

        internal static void SetLightModeColors()
        {
            // Panel & Card Colors
            LargePanelColor = Color.FromArgb(255, 45, 55, 80);
            SmallPanelColor = Color.White;
            // Text Colors
            LabelColor = Color.FromArgb(255, 45, 55, 80); // #2D3750
            BlueTextColor = Color.FromArgb(255, 24, 47, 115); // #182F73
            RedTextColor = Color.FromArgb(255, 150, 0, 24); // #960018
            // State Colors
            AnalyzingColor = Color.FromArgb(255, 108, 80, 245); // #6C50F5
            OffBackColor = Color.FromArgb(255, 216, 216, 229); // #D8D8E5
            OffToggleColor = Color.White;
            ControlBorderColor = Color.FromArgb(255, 200, 200, 205); // #C8C8CD
            // Context Menu Colors
            PromptButtonColor = Color.FromArgb(255, 247, 247, 247); // #F7F7F7
            PromptButtonHoverColor = Color.FromArgb(255, 230, 230, 230); // #E6E6E6
            // The ordering rule applies here too: SmallPanelColor is now white and LabelColor is
            // now #2D3750.
            ContextMenuBackColor = SmallPanelColor;
            ContextMenuForeColor = LabelColor;
            // Other Colors
            GridColor = Color.FromArgb(255, 200, 200, 200);
            AttackChainAllowColor = Color.FromArgb(255, 75, 145, 255);
            AttackChainBlockColor = Color.FromArgb(255, 255, 85, 105);
        }
    }
}
