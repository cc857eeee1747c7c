/*
 * Plays a 75 ms horizontal slide through the Win32 AnimateWindow call to show or hide a form. The
 * direction depends on whether the caller asks for side-aware behaviour and, if so, on which half
 * of the screen LocalSettings._FormLeft falls in.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CyberLock
{
    internal static class FormSlideEffect
    {
        /// <summary>
        /// Flag values passed to AnimateWindow; the code combines AW_SLIDE or AW_HIDE with one
        /// horizontal direction.
        /// </summary>
        internal enum AnimateWindowFlags
        {
            AW_HOR_POSITIVE = 0x00000001,
            AW_HOR_NEGATIVE = 0x00000002,
            AW_VER_POSITIVE = 0x00000004,
            AW_VER_NEGATIVE = 0x00000008,
            AW_CENTER = 0x00000010,
            AW_HIDE = 0x00010000,
            AW_ACTIVATE = 0x00020000,
            AW_SLIDE = 0x00040000,
            AW_BLEND = 0x00080000
        }

        /// <summary>
        /// showForm picks between showing and hiding; when switchLeftAndRight is false, showing
        /// slides leftward and hiding rightward, the same as for a form on the right half.
        /// </summary>
        internal static void animateWin(Form frmToAnimate, bool showForm, bool switchLeftAndRight)
        {
            // Only the width of the working area is used, as the dividing line for the left/right
            // decision, taken from the screen containing point (0,0), the primary monitor.
            var workingArea = Screen.GetWorkingArea(new Point(0, 0));

            if (switchLeftAndRight)
            {
                // Example: a working area 1920 pixels wide gives 960, so a form whose left edge is
                // at 1500 is on the right half and appears sliding leftward.
                if (LocalSettings._FormLeft > workingArea.Width / 2d)
                {
                    if (showForm)
                    {
                        // animate to left
                        NativeMethods.AnimateWindow(frmToAnimate.Handle, 75, AnimateWindowFlags.AW_SLIDE | AnimateWindowFlags.AW_HOR_NEGATIVE);
                    }
                    else
                    {
                        // animate to right
                        NativeMethods.AnimateWindow(frmToAnimate.Handle, 75, AnimateWindowFlags.AW_HIDE | AnimateWindowFlags.AW_HOR_POSITIVE);
                    }
                }
                else
                {
                    if (showForm)
                    {
                        // animate to right
                        NativeMethods.AnimateWindow(frmToAnimate.Handle, 75, AnimateWindowFlags.AW_SLIDE | AnimateWindowFlags.AW_HOR_POSITIVE);
                    }
                    else
                    {
                        // animate to left
                        NativeMethods.AnimateWindow(frmToAnimate.Handle, 75, AnimateWindowFlags.AW_HIDE | AnimateWindowFlags.AW_HOR_NEGATIVE);
                    }
                }
            }
            else
            {
                if (showForm)
                {
                    // animate to left
                    NativeMethods.AnimateWindow(frmToAnimate.Handle, 75, AnimateWindowFlags.AW_SLIDE | AnimateWindowFlags.AW_HOR_NEGATIVE);
                }
                else
                {
                    // animate to right
                    NativeMethods.AnimateWindow(frmToAnimate.Handle, 75, AnimateWindowFlags.AW_HIDE | AnimateWindowFlags.AW_HOR_POSITIVE);
                }
            }
        }
    }
}
