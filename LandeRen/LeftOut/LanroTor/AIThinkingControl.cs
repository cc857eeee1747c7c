/*
 * A square WinForms control that draws a rotating gradient ring, picks the ring's palette from an
 * integer assistant index, and swaps visibility with an optional logo PictureBox. A 50 ms
 * animation timer, started in the constructor, advances the rotation angle and a phase value with
 * random jitter and then repaints. A separate fade timer, started by ChangeAssistant or
 * ToggleAnimation, moves opacity up or down by FadeSpeed on each tick. The flags fadingIn,
 * fadingOut and temporaryShow, together with pendingAssistant and holdTicks, form a small state
 * machine that OnFadeTick advances. Opacity scales the alpha of every color the drawing methods
 * use, and OnPaint draws only the ring.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LanroTor
{
    internal class AIThinkingControl : Control
    {
        /// <summary>
        /// Optional picture that is shown when this control fades out or is switched off, and
        /// hidden whenever this control is made visible by a fade-in or toggle.
        /// </summary>
        private readonly PictureBox logo;
        /// <summary>
        /// Palette index read by DrawRing; values outside 0 to 16 fall back to the first palette.
        /// </summary>
        private int currentAssistant;
        /// <summary>
        /// Index waiting to be applied when a fade-out reaches zero opacity; null when no change is
        /// queued.
        /// </summary>
        private int? pendingAssistant;
        /// <summary>
        /// Set when the assistant changes while animation is off, so the control fades in, holds,
        /// then fades out again on its own.
        /// </summary>
        private bool temporaryShow;
        /// <summary>
        /// Fade-timer ticks to stay at full opacity during a temporary show; 20 ticks at 50 ms is
        /// about one second.
        /// </summary>
        private int holdTicks;
        /// <summary>
        /// Side length fixed at construction and at least 16 px; ring size and the other drawing
        /// sizes derive from it, not from later resizes.
        /// </summary>
        private readonly int controlSize;
        private readonly Timer animationTimer;
        private readonly Timer fadeTimer;
        private readonly Random random;
        /// <summary>
        /// Degrees, kept in the range 0 to 360 by the modulo in OnAnimationTick; also tilts the
        /// ring's gradient.
        /// </summary>
        private float rotationAngle;
        /// <summary>
        /// Grows by 0.12 each animation tick without bound; it only feeds sine terms, so its size
        /// does not matter.
        /// </summary>
        private float phase;
        private bool animationEnabled;
        /// <summary>
        /// Multiplier from 0 to MaxOpacity applied to the alpha of every drawn color.
        /// </summary>
        private float opacity;
        private bool fadingIn;
        private bool fadingOut;
        private float rotationSpeed;
        private bool fadeEnabled;
        private float fadeSpeed;
        private float maxOpacity;
        private int ringThickness;
        private int ringRadius;

        /// <summary>
        /// Degrees added per animation tick before jitter; read on every tick, so a change applies
        /// on the next one.
        /// </summary>
        internal float RotationSpeed
        {
            get { return rotationSpeed; }
            set { rotationSpeed = value; }
        }

        internal bool FadeEnabled
        {
            get { return fadeEnabled; }
            set { fadeEnabled = value; }
        }

        /// <summary>
        /// Opacity step per fade tick; with the default 0.1, a full fade from 1 to 0 takes about 10
        /// ticks, roughly half a second.
        /// </summary>
        internal float FadeSpeed
        {
            get { return fadeSpeed; }
            set { fadeSpeed = value; }
        }

        /// <summary>
        /// Target opacity of a fade-in and starting opacity of a fade-out.
        /// </summary>
        internal float MaxOpacity
        {
            get { return maxOpacity; }
            set { maxOpacity = value; }
        }

        /// <summary>
        /// A null backgroundColor gives a dark gray; size is clamped to at least 16. The animation
        /// timer starts at once, while the fade timer is only created and wired here and started
        /// later.
        /// </summary>
        internal AIThinkingControl(int size, Color? backgroundColor, int assistant, PictureBox logo = null)
        {
            random = new Random();
            animationEnabled = true;
            opacity = 1f;
            rotationSpeed = 12f;
            fadeEnabled = true;
            fadeSpeed = 0.1f;
            maxOpacity = 1f;
            controlSize = Math.Max(16, size);
            this.logo = logo;
            // Owner painting with double buffering keeps the repaint every 50 ms from flickering;
            // ResizeRedraw repaints the whole control after a resize.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            base.Size = new Size(controlSize, controlSize);
            Color? color = backgroundColor;
            base.BackColor = (color.HasValue ? color.GetValueOrDefault() : Color.FromArgb(27, 28, 33));
            currentAssistant = assistant;
            // Example: size 96 gives thickness 16 and radius 48 - 8 = 40, so the 16 px stroke
            // centred on radius 40 spans 32 to 48 and its outer edge meets the control's border.
            ringThickness = controlSize / 6;
            ringRadius = controlSize / 2 - ringThickness / 2;
            // WinForms timers raise Tick on the UI thread, so the handlers can change state and
            // call Invalidate directly.
            animationTimer = new Timer
            {
                Interval = 50
            };
            animationTimer.Tick += OnAnimationTick;
            animationTimer.Start();
            fadeTimer = new Timer
            {
                Interval = 50
            };
            fadeTimer.Tick += OnFadeTick;
        }

        /// <summary>
        /// Returns early when the index is unchanged. Without fading, the swap and repaint are
        /// immediate; with fading, the new index is queued in pendingAssistant and applied by
        /// OnFadeTick.
        /// </summary>
        internal void ChangeAssistant(int newAssistant)
        {
            Console.WriteLine(string.Format("", newAssistant));
            if (logo == null)
            {
                Console.WriteLine("");
            }
            if (currentAssistant == newAssistant)
            {
                return;
            }
            pendingAssistant = newAssistant;
            if (FadeEnabled)
            {
                // Animation is off and no temporary show is running: show the new assistant
                // briefly by fading in from 0. currentAssistant is set now, but pendingAssistant
                // stays set, so the closing fade-out applies the same value again and clears it.
                if (!animationEnabled && !temporaryShow)
                {
                    temporaryShow = true;
                    fadingOut = false;
                    fadingIn = true;
                    opacity = 0f;
                    currentAssistant = newAssistant;
                    Visible = true;
                    if (logo != null)
                    {
                        logo.Visible = false;
                    }
                    fadeTimer.Start();
                    Console.WriteLine(string.Format("", currentAssistant, pendingAssistant));
                }
                else
                {
                    // Any other case fades out from MaxOpacity, even if a fade was midway. When
                    // opacity reaches zero the pending index is applied, and the ring fades back
                    // in only if animation is enabled and no temporary show is running.
                    fadingOut = true;
                    fadingIn = false;
                    opacity = MaxOpacity;
                    fadeTimer.Start();
                    Console.WriteLine(string.Format("", currentAssistant, pendingAssistant));
                }
            }
            else
            {
                // With fading disabled there is no queue, so the pending value is cleared and the
                // next paint uses the new palette.
                currentAssistant = newAssistant;
                pendingAssistant = null;
                Invalidate();
                Console.WriteLine(string.Format("", currentAssistant));
            }
        }

        /// <summary>
        /// The jitter factor lies in [0.8, 1.2); at the default speed of 12, each tick turns the
        /// ring by 9.6 up to just under 14.4 degrees.
        /// </summary>
        private void OnAnimationTick(object sender, EventArgs e)
        {
            float num = 0.8f + (float)random.NextDouble() * 0.4f;
            rotationAngle = (rotationAngle + RotationSpeed * num) % 360f;
            phase += 0.12f;
            Invalidate();
        }

        /// <summary>
        /// Each tick runs one of three branches (fade in, fade out, or hold during a temporary
        /// show), then repaints so the new opacity is drawn.
        /// </summary>
        private void OnFadeTick(object sender, EventArgs e)
        {
            if (fadingIn)
            {
                // The 0.01 tolerance ends the fade even if float steps never land exactly on
                // MaxOpacity.
                if (opacity >= MaxOpacity - 0.01f)
                {
                    opacity = MaxOpacity;
                    fadingIn = false;
                    // A temporary show keeps the timer running to count down the hold, while a
                    // normal fade-in stops the timer here.
                    if (temporaryShow)
                    {
                        holdTicks = 20;
                    }
                    else
                    {
                        fadeTimer.Stop();
                    }
                }
                else
                {
                    // Example with defaults: 0, 0.1, 0.2 and so on, clamped so the last step
                    // cannot overshoot MaxOpacity.
                    opacity = Math.Min(MaxOpacity, opacity + FadeSpeed);
                }
            }
            else if (fadingOut)
            {
                // When the fade-out finishes, the control is hidden and the logo shown before any
                // queued assistant is applied.
                if (opacity <= 0.01f)
                {
                    opacity = 0f;
                    fadingOut = false;
                    Visible = false;
                    if (logo != null)
                    {
                        logo.Visible = true;
                    }
                    if (pendingAssistant.HasValue)
                    {
                        currentAssistant = pendingAssistant.Value;
                        pendingAssistant = null;
                    }
                    // Animation is still on, so the new palette starts fading in from zero at
                    // once. The control is made visible again in the same tick, so the hide above
                    // is not seen as a gap.
                    if (animationEnabled && !temporaryShow)
                    {
                        fadingIn = true;
                        Visible = true;
                        if (logo != null)
                        {
                            logo.Visible = false;
                        }
                    }
                    else if (temporaryShow)
                    {
                        temporaryShow = false;
                        fadeTimer.Stop();
                    }
                    else
                    {
                        fadeTimer.Stop();
                    }
                }
                else
                {
                    opacity = Math.Max(0f, opacity - FadeSpeed);
                }
            }
            else if (temporaryShow && holdTicks > 0)
            {
                holdTicks--;
                if (holdTicks <= 0)
                {
                    fadingOut = true;
                }
            }
            Invalidate();
        }

        /// <summary>
        /// The ring is centred in the client area, using half its width and height as floats.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            Size clientSize = base.ClientSize;
            float x = (float)clientSize.Width / 2f;
            clientSize = base.ClientSize;
            float y = (float)clientSize.Height / 2f;
            DrawRing(graphics, x, y, currentAssistant);
        }

        /// <summary>
        /// Radial glow whose diameter is 0.8 of controlSize (76.8 px for size 96), with alpha 30 ×
        /// opacity at the centre fading to 5 × opacity at the edge.
        /// </summary>
        private void DrawGlow(Graphics graphics, float centerX, float centerY)
        {
            float num = (float)controlSize * 0.8f;
            RectangleF rectangleF = new RectangleF(centerX - num / 2f, centerY - num / 2f, num, num);
            GraphicsPath graphicsPath = new GraphicsPath();
            try
            {
                graphicsPath.AddEllipse(rectangleF);
                PathGradientBrush pathGradientBrush = new PathGradientBrush(graphicsPath);
                try
                {
                    pathGradientBrush.CenterColor = Color.FromArgb((int)(30f * opacity), 100, 180, 255);
                    pathGradientBrush.SurroundColors = new Color[1]
                    {
                        Color.FromArgb((int)(5f * opacity), 100, 180, 255)
                    };
                    graphics.FillEllipse(pathGradientBrush, rectangleF);
                }
                finally
                {
                    if (pathGradientBrush != null)
                    {
                        pathGradientBrush.Dispose();
                    }
                }
            }
            finally
            {
                if (graphicsPath != null)
                {
                    graphicsPath.Dispose();
                }
            }
        }

        /// <summary>
        /// Rebuilds all seventeen palettes on every paint so their alpha follows the current
        /// opacity; for example, opacity 0.5 gives alpha 127 after truncation. The ring rectangle
        /// is a square of side 2 × ringRadius around the centre.
        /// </summary>
        private void DrawRing(Graphics graphics, float centerX, float centerY, int assistant)
        {
            RectangleF rect = new RectangleF(centerX - (float)ringRadius, centerY - (float)ringRadius, ringRadius * 2, ringRadius * 2);
            Color[] palette0 = new Color[4]
            {
                Color.FromArgb((int)(255f * opacity), 75, 145, 255),
                Color.FromArgb((int)(255f * opacity), 57, 255, 222),
                Color.FromArgb((int)(255f * opacity), 111, 82, 255),
                Color.FromArgb((int)(255f * opacity), 255, 255, 128)
            };
            Color[] palette1 = new Color[4]
            {
                Color.FromArgb((int)(255f * opacity), 75, 145, 255),
                Color.FromArgb((int)(255f * opacity), 178, 163, 254),
                Color.FromArgb((int)(255f * opacity), 111, 82, 255),
                Color.FromArgb((int)(255f * opacity), 255, 234, 150)
            };
            Color[] palette2 = new Color[4]
            {
                Color.FromArgb((int)(255f * opacity), 75, 145, 255),
                Color.FromArgb((int)(255f * opacity), 255, 234, 150),
                Color.FromArgb((int)(255f * opacity), 111, 82, 255),
                Color.FromArgb((int)(255f * opacity), 114, 169, 255)
            };
            Color[] palette3 = new Color[4]
            {
                Color.FromArgb((int)(255f * opacity), 75, 145, 255),
                Color.FromArgb((int)(255f * opacity), 120, 100, 255),
                Color.FromArgb((int)(255f * opacity), 200, 150, 255),
                Color.FromArgb((int)(255f * opacity), 114, 169, 255)
            };
            Color[] palette4 = new Color[4]
            {
                Color.FromArgb((int)(255f * opacity), 255, 105, 180),
                Color.FromArgb((int)(255f * opacity), 60, 179, 113),
                Color.FromArgb((int)(255f * opacity), 138, 43, 226),
                Color.FromArgb((int)(255f * opacity), 255, 215, 0)
            };
            Color[] palette5 = new Color[4]
            {
                Color.FromArgb((int)(255f * opacity), 50, 150, 255),
                Color.FromArgb((int)(255f * opacity), 100, 255, 200),
                Color.FromArgb((int)(255f * opacity), 200, 100, 255),
                Color.FromArgb((int)(255f * opacity), 150, 255, 255)
            };
            Color[] palette6 = new Color[4]
            {
                Color.FromArgb((int)(255f * opacity), 0, 200, 150),
                Color.FromArgb((int)(255f * opacity), 50, 255, 100),
                Color.FromArgb((int)(255f * opacity), 0, 150, 200),
                Color.FromArgb((int)(255f * opacity), 100, 255, 255)
            };
            Color[] palette7 = new Color[4]
            {
                Color.FromArgb((int)(255f * opacity), 255, 80, 150),
                Color.FromArgb((int)(255f * opacity), 200, 50, 200),
                Color.FromArgb((int)(255f * opacity), 100, 100, 255),
                Color.FromArgb((int)(255f * opacity), 255, 100, 200)
            };
            Color[] palette8 = new Color[4]
            {
                Color.FromArgb((int)(255f * opacity), 50, 200, 100),
                Color.FromArgb((int)(255f * opacity), 100, 255, 150),
                Color.FromArgb((int)(255f * opacity), 50, 150, 200),
                Color.FromArgb((int)(255f * opacity), 150, 255, 200)
            };
            Color[] palette9 = new Color[4]
            {
                Color.FromArgb((int)(255f * opacity), 100, 100, 255),
                Color.FromArgb((int)(255f * opacity), 150, 50, 255),
                Color.FromArgb((int)(255f * opacity), 200, 100, 200),
                Color.FromArgb((int)(255f * opacity), 255, 150, 255)
            };
            Color[] palette10 = new Color[4]
            {
                Color.FromArgb((int)(255f * opacity), 150, 200, 255),
                Color.FromArgb((int)(255f * opacity), 200, 255, 255),
                Color.FromArgb((int)(255f * opacity), 100, 150, 255),
                Color.FromArgb((int)(255f * opacity), 255, 255, 200)
            };
            Color[] palette11 = new Color[4]
            {
                Color.FromArgb((int)(255f * opacity), 255, 100, 50),
                Color.FromArgb((int)(255f * opacity), 255, 150, 100),
                Color.FromArgb((int)(255f * opacity), 200, 50, 100),
                Color.FromArgb((int)(255f * opacity), 255, 200, 150)
            };
            Color[] palette12 = new Color[4]
            {
                Color.FromArgb((int)(255f * opacity), 80, 50, 150),
                Color.FromArgb((int)(255f * opacity), 120, 80, 200),
                Color.FromArgb((int)(255f * opacity), 150, 100, 255),
                Color.FromArgb((int)(255f * opacity), 200, 150, 255)
            };
            Color[] palette13 = new Color[4]
            {
                Color.FromArgb((int)(255f * opacity), 255, 150, 50),
                Color.FromArgb((int)(255f * opacity), 255, 100, 100),
                Color.FromArgb((int)(255f * opacity), 200, 50, 150),
                Color.FromArgb((int)(255f * opacity), 255, 200, 200)
            };
            Color[] palette14 = new Color[4]
            {
                Color.FromArgb((int)(255f * opacity), 50, 200, 255),
                Color.FromArgb((int)(255f * opacity), 255, 80, 80),
                Color.FromArgb((int)(255f * opacity), 150, 50, 255),
                Color.FromArgb((int)(255f * opacity), 255, 200, 50)
            };
            Color[] palette15 = new Color[4]
            {
                Color.FromArgb((int)(255f * opacity), 255, 140, 0),
                Color.FromArgb((int)(255f * opacity), 255, 215, 0),
                Color.FromArgb((int)(255f * opacity), 90, 60, 180),
                Color.FromArgb((int)(255f * opacity), 255, 180, 100)
            };
            Color[] palette16 = new Color[4]
            {
                Color.FromArgb((int)(255f * opacity), 0, 150, 136),
                Color.FromArgb((int)(255f * opacity), 70, 130, 180),
                Color.FromArgb((int)(255f * opacity), 240, 248, 255),
                Color.FromArgb((int)(255f * opacity), 0, 206, 209)
            };
            Color[] colors;
            // Indices 0 to 16 map to their own palette; any other value, including negatives, uses
            // palette0.
            switch (assistant)
            {
                case 0:
                    colors = palette0;
                    break;
                case 1:
                    colors = palette1;
                    break;
                case 2:
                    colors = palette2;
                    break;
                case 3:
                    colors = palette3;
                    break;
                case 4:
                    colors = palette4;
                    break;
                case 5:
                    colors = palette5;
                    break;
                case 6:
                    colors = palette6;
                    break;
                case 7:
                    colors = palette7;
                    break;
                case 8:
                    colors = palette8;
                    break;
                case 9:
                    colors = palette9;
                    break;
                case 10:
                    colors = palette10;
                    break;
                case 11:
                    colors = palette11;
                    break;
                case 12:
                    colors = palette12;
                    break;
                case 13:
                    colors = palette13;
                    break;
                case 14:
                    colors = palette14;
                    break;
                case 15:
                    colors = palette15;
                    break;
                case 16:
                    colors = palette16;
                    break;
                default:
                    colors = palette0;
                    break;
            }
            // Four evenly spaced stops spread the palette's four colors across the gradient band.
            float[] positions = new float[4]
            {
                0f,
                0.33f,
                0.66f,
                1f
            };
            // The gradient band is twice the ring's width and shifted left by one width. Its angle
            // is the rotation plus a random 3 to 12 degrees, because Next's upper bound is
            // exclusive, so the colors shimmer on each paint on top of the steady turn.
            LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new RectangleF(rect.X - rect.Width, rect.Y, rect.Width * 2f, rect.Height), colors[0], colors[1], rotationAngle + (float)random.Next(3, 13));
            try
            {
                linearGradientBrush.InterpolationColors = new ColorBlend
                {
                    Colors = colors,
                    Positions = positions
                };
                // TileFlipXY mirrors the gradient beyond its rectangle, so no hard seam shows
                // where it repeats.
                linearGradientBrush.WrapMode = WrapMode.TileFlipXY;
                // The pen width equals ringThickness, so the stroke centred on ringRadius fills
                // the band worked out in the constructor.
                Pen pen = new Pen(linearGradientBrush, ringThickness);
                try
                {
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;
                    graphics.DrawEllipse(pen, rect);
                }
                finally
                {
                    if (pen != null)
                    {
                        pen.Dispose();
                    }
                }
            }
            finally
            {
                if (linearGradientBrush != null)
                {
                    linearGradientBrush.Dispose();
                }
            }
        }

        /// <summary>
        /// Dot count is controlSize / 16 with a minimum of 3; size 96 gives 6 dots spaced evenly
        /// around the centre.
        /// </summary>
        private void DrawOrbitDots(Graphics graphics, float centerX, float centerY)
        {
            int count = Math.Max(3, controlSize / 16);
            float orbitRadius = ringRadius + ringThickness + 2;
            for (int i = 0; i < count; i++)
            {
                // Evenly spaced base angles plus a sine wobble of up to ±30 degrees, offset per
                // dot by its index; the result is in degrees and is converted to radians below.
                float angle = rotationAngle + (float)i * 360f / (float)count + (float)Math.Sin((double)(phase + (float)i)) * 30f;
                float dotX = centerX + (float)Math.Cos((double)angle * Math.PI / 180.0) * orbitRadius;
                float dotY = centerY + (float)Math.Sin((double)angle * Math.PI / 180.0) * orbitRadius;
                // Alpha factor 0.4 ± 0.3 lies between 0.1 and 0.7, then is scaled by 255 and by
                // the current opacity.
                Color color = Color.FromArgb((int)((0.4f + (float)(Math.Sin((double)(phase * 2f + (float)i)) * 0.30000001192092896)) * 255f * opacity), 150, 200, 255);
                // Equals controlSize / 12 with a minimum of 1; size 96 gives 8 px dots.
                float dotSize = Math.Max(1f, (float)controlSize / 24f * 2f);
                SolidBrush solidBrush = new SolidBrush(color);
                try
                {
                    graphics.FillEllipse(solidBrush, dotX - dotSize / 2f, dotY - dotSize / 2f, dotSize, dotSize);
                }
                finally
                {
                    if (solidBrush != null)
                    {
                        solidBrush.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Diameter is controlSize / 12 (at least 1) plus a sine pulse of ±controlSize / 24; for
        /// size 96 it swings between 4 and 12 px.
        /// </summary>
        private void DrawCore(Graphics graphics, float centerX, float centerY)
        {
            float num = Math.Max(1f, (float)controlSize / 12f) + (float)(Math.Sin((double)(phase * 2f)) * (double)controlSize / 24.0);
            SolidBrush solidBrush = new SolidBrush(Color.FromArgb((int)(220f * opacity), 255, 255, 255));
            try
            {
                graphics.FillEllipse(solidBrush, centerX - num / 2f, centerY - num / 2f, num, num);
            }
            finally
            {
                if (solidBrush != null)
                {
                    solidBrush.Dispose();
                }
            }
        }

        /// <summary>
        /// Does nothing if the state is unchanged. Enabling with fading cancels any temporary show
        /// and fades in from zero. Disabling fades out from MaxOpacity, and OnFadeTick then hides
        /// the control, shows the logo and stops the timer.
        /// </summary>
        internal void ToggleAnimation(bool enable)
        {
            if (animationEnabled == enable)
            {
                return;
            }
            animationEnabled = enable;
            if (FadeEnabled)
            {
                if (animationEnabled)
                {
                    temporaryShow = false;
                    fadingIn = true;
                    fadingOut = false;
                    opacity = 0f;
                    Visible = true;
                    if (logo != null)
                    {
                        logo.Visible = false;
                    }
                    fadeTimer.Start();
                }
                else
                {
                    fadingOut = true;
                    fadingIn = false;
                    opacity = MaxOpacity;
                    fadeTimer.Start();
                }
            }
            else
            {
                // Without fading, opacity, the control's visibility and the logo's visibility all
                // switch at once.
                opacity = (animationEnabled ? MaxOpacity : 0f);
                Visible = animationEnabled;
                if (logo != null)
                {
                    logo.Visible = !animationEnabled;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// The interval is 80 ms divided by speed, with speed floored at 0.1 and the interval
        /// floored at 20 ms. For example, speed 2 gives 40 ms, speed 8 gives 20 ms after the floor,
        /// and speed 0 gives 800 ms.
        /// </summary>
        internal void SetThinkingSpeed(float speed)
        {
            animationTimer.Interval = Math.Max(20, (int)(80f / Math.Max(0.1f, speed)));
        }

        /// <summary>
        /// Both timers are disposed only on the disposing path; the logo passed to the constructor
        /// is not disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                animationTimer?.Dispose();
                fadeTimer?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
