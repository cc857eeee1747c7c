/*
 * Holds one process-wide palette in static fields that any caller reads directly. The static
 * constructor fills every field with dark values before first use. SetDarkModeColors and
 * SetLightModeColors later overwrite the same 14 theme-dependent fields and leave the rest as the
 * constructor set them. Color is a struct, so anything that already copied a field keeps the old
 * value until it reads the field again after a mode switch.
 */
using System.Drawing;

namespace LandeRen
{
    internal static class Colors
    {
        /// <summary>
        /// Fields not named in either mode setter, such as the text colors, WhiteColor, ButtonColor
        /// and TransparentColor, keep their constructor values whichever mode is active.
        /// </summary>
        internal static Color LargePanelColor,
            SmallPanelColor,
            WhiteColor,
            LabelColor,
            LightGreyColor,
            GreyTextColor,
            MediumGreyColor,
            DarkGreyTextColor,
            BlueTextColor,
            RedTextColor,
            BlueSimpleMiniPromptTextTextColor,
            RedSimpleMiniPromptTextColor,
            BlueColor,
            YellowColor,
            GreenColor,
            AnalyzingColor,
            OffBackColor,
            OffToggleColor,
            ControlBorderColor,
            ButtonColor,
            PromptButtonColor,
            PromptButtonHoverColor,
            ContextMenuBackColor,
            ContextMenuForeColor,
            GridColor,
            AttackChainAllowColor,
            AttackChainBlockColor,
            TransparentColor;

        /// <summary>
        /// Repeats the constructor's values for the theme-dependent fields, except
        /// ContextMenuBackColor, which becomes SmallPanelColor instead of LargePanelColor.
        /// </summary>
        internal static void SetDarkModeColors()
        {
            LargePanelColor = Color.FromArgb(255, 27, 28, 33);
            SmallPanelColor = Color.FromArgb(255, 32, 34, 46);
            LabelColor = Color.White;
            AnalyzingColor = Color.FromArgb(255, 57, 255, 222);
            OffBackColor = Color.FromArgb(255, 255, 255, 128);
            OffToggleColor = Color.FromArgb(255, 27, 28, 33);
            ControlBorderColor = Color.FromArgb(255, 100, 100, 100);
            PromptButtonColor = Color.FromArgb(255, 32, 34, 46);
            PromptButtonHoverColor = Color.FromArgb(255, 44, 48, 63);
            // This must come after SmallPanelColor is assigned, because it copies the value
            // present at this moment; for example, it takes 32, 34, 46 here rather than any
            // earlier value.
            ContextMenuBackColor = SmallPanelColor;
            ContextMenuForeColor = LabelColor;
            GridColor = Color.FromArgb(255, 55, 55, 55);
            AttackChainAllowColor = Color.FromArgb(255, 75, 145, 255);
            AttackChainBlockColor = Color.FromArgb(255, 255, 85, 105);
        }

        /// <summary>
        /// Swaps panel and label roles for a light theme. LargePanelColor and LabelColor share the
        /// dark slate 45, 55, 80, and SmallPanelColor becomes white.
        /// </summary>
        internal static void SetLightModeColors()
        {
            LargePanelColor = Color.FromArgb(255, 45, 55, 80);
            SmallPanelColor = Color.White;
            LabelColor = Color.FromArgb(255, 45, 55, 80);
            AnalyzingColor = Color.FromArgb(255, 108, 80, 245);
            OffBackColor = Color.FromArgb(255, 216, 216, 229);
            OffToggleColor = Color.White;
            ControlBorderColor = Color.FromArgb(255, 200, 200, 205);
            PromptButtonColor = Color.FromArgb(255, 247, 247, 247);
            PromptButtonHoverColor = Color.FromArgb(255, 230, 230, 230);
            ContextMenuBackColor = SmallPanelColor;
            // Copies the LabelColor set two steps above, so context menu text matches the
            // light-mode label color rather than white.
            ContextMenuForeColor = LabelColor;
            GridColor = Color.FromArgb(255, 200, 200, 200);
            // The attack chain colors are the same in both modes and match BlueColor and
            // RedTextColor.
            AttackChainAllowColor = Color.FromArgb(255, 75, 145, 255);
            AttackChainBlockColor = Color.FromArgb(255, 255, 85, 105);
        }

        /// <summary>
        /// Runs once before any field is read, so every field has a defined value even if neither
        /// mode setter is ever called.
        /// </summary>
        static Colors()
        {
            LargePanelColor = Color.FromArgb(255, 27, 28, 33);
            SmallPanelColor = Color.FromArgb(255, 32, 34, 46);
            WhiteColor = Color.White;
            LabelColor = Color.White;
            LightGreyColor = Color.FromArgb(255, 199, 200, 205);
            GreyTextColor = Color.FromArgb(255, 119, 121, 138);
            MediumGreyColor = Color.FromArgb(255, 69, 80, 110);
            DarkGreyTextColor = Color.FromArgb(255, 32, 34, 46);
            BlueTextColor = Color.FromArgb(255, 75, 145, 255);
            RedTextColor = Color.FromArgb(255, 255, 85, 105);
            BlueSimpleMiniPromptTextTextColor = Color.FromArgb(255, 75, 145, 255);
            RedSimpleMiniPromptTextColor = Color.FromArgb(255, 255, 85, 105);
            BlueColor = Color.FromArgb(255, 75, 145, 255);
            YellowColor = Color.FromArgb(255, 255, 255, 128);
            GreenColor = Color.FromArgb(255, 57, 255, 222);
            AnalyzingColor = Color.FromArgb(255, 57, 255, 222);
            OffBackColor = Color.FromArgb(255, 255, 255, 128);
            OffToggleColor = Color.FromArgb(255, 27, 28, 33);
            ControlBorderColor = Color.FromArgb(255, 100, 100, 100);
            ButtonColor = Color.FromArgb(255, 45, 55, 80);
            PromptButtonColor = Color.FromArgb(255, 32, 34, 46);
            PromptButtonHoverColor = Color.FromArgb(255, 44, 48, 63);
            // Unlike SetDarkModeColors, the startup context menu background is the large panel
            // color, 27, 28, 33.
            ContextMenuBackColor = LargePanelColor;
            ContextMenuForeColor = Color.White;
            GridColor = Color.FromArgb(255, 55, 55, 55);
            AttackChainAllowColor = Color.FromArgb(255, 75, 145, 255);
            AttackChainBlockColor = Color.FromArgb(255, 255, 85, 105);
            TransparentColor = Color.Transparent;
        }
    }
}
