/*
 * Draws a thick circular ring in a four-colour gradient. An assistant index chooses the colour
 * set, and the ring rotates on a timer. A second timer fades the ring in and out, and its
 * visibility swaps with an optional logo picture box. The animation timer runs from construction
 * and only advances the angle and repaints; the fade timer runs only during a transition and stops
 * when that sequence ends. ChangeAssistant and ToggleAnimation set the fade flags, opacity and
 * pending index, then FadeTimer_Tick steps through fade-in, an optional hold countdown and
 * fade-out, applying the pending index once the ring is hidden.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CyberLock
{
    /// <summary>
    /// Every drawn colour takes its alpha from 255f * opacity, and Color.FromArgb throws for alpha
    /// above 255, so MaxOpacity must stay within 0 to 1 for painting to succeed.
    /// </summary>
    internal class AIThinkingControl : Control
    {
        /// <summary>
        /// May be null; when present it is shown whenever the ring is hidden and hidden whenever
        /// the ring is shown, so the two take turns in the same spot.
        /// </summary>
        private readonly PictureBox logoPictureBox;
        /// <summary>
        /// Palette index read by DrawRing on every paint; 0 to 16 pick a set, any other value falls
        /// back to the first set.
        /// </summary>
        private int currentAssistant;
        /// <summary>
        /// Index to apply when a fade-out completes, so the colour change happens while the ring is
        /// invisible rather than mid-fade.
        /// </summary>
        private int? pendingAssistant;
        /// <summary>
        /// True during the preview sequence started by ChangeAssistant while the ring is idle: fade
        /// in, hold, fade out, then stop.
        /// </summary>
        private bool isSwitching = false;
        /// <summary>
        /// Fade-timer ticks left in the hold between fade-in and fade-out; 20 ticks at 50 ms is
        /// roughly one second.
        /// </summary>
        private int switchCountdown = 0;

        // 粒子系统組件
        private readonly int controlSize;
        /// <summary>
        /// Runs from construction at 50 ms by default and drives rotation; SetThinkingSpeed changes
        /// its interval.
        /// </summary>
        private readonly Timer animationTimer;
        /// <summary>
        /// Started only by ChangeAssistant or ToggleAnimation and stopped by FadeTimer_Tick once a
        /// sequence ends.
        /// </summary>
        private readonly Timer fadeTimer;
        private readonly Random random = new Random();
        private float rotationAngle = 0;           // 主旋轉角度
        private float waveAngle = 0;           // 波動角度
        private bool isAnimating = true;        // 主動畫開關
        private float opacity = 1.0f;       // 全局透明度
        private bool isFadingIn = false;       // 淡入中
        private bool isFadingOut = false;       // 淡出中
        private float rotationSpeed = 12f;        // 旋轉速度
        private bool fadeEnabled = true;       // 過渡動畫開關
        private float fadeSpeed = 0.1f;       // 透明度變化速度
        private float maxOpacity = 1.0f;       // 最大不透明度
        private int penWidth;
        private int ringRadius;

        internal float RotationSpeed { get => rotationSpeed; set => rotationSpeed = value; }
        internal bool FadeEnabled { get => fadeEnabled; set => fadeEnabled = value; }
        internal float FadeSpeed { get => fadeSpeed; set => fadeSpeed = value; }
        internal float MaxOpacity { get => maxOpacity; set => maxOpacity = value; }

        internal AIThinkingControl(int size, Color? backgroundColor, int assistant, PictureBox logo = null)
        {
            // Sizes below 16 are raised to 16 so the integer divisions for pen width and radius
            // stay above zero.
            controlSize = Math.Max(16, size);
            logoPictureBox = logo;

            // 初始化繪圖樣式
            SetStyle(ControlStyles.UserPaint |
                    ControlStyles.ResizeRedraw |
                    ControlStyles.AllPaintingInWmPaint |
                    ControlStyles.OptimizedDoubleBuffer, true);
            // The control is square; ring geometry is fixed here from controlSize and is not
            // recomputed if the control is resized later.
            Size = new Size(controlSize, controlSize);
            BackColor = backgroundColor ?? Color.FromArgb(27, 28, 33);
            currentAssistant = assistant;
            // The stroke is centred on the radius, so half the pen width is taken off to keep the
            // whole ring inside the box. For size 48: penWidth 8, ringRadius 24 - 4 = 20, so the
            // stroke spans radius 16 to 24.
            penWidth = controlSize / 6;
            ringRadius = controlSize / 2 - penWidth / 2;

            // 初始化動畫計時器
            animationTimer = new Timer { Interval = 50 };
            animationTimer.Tick += AnimationTimer_Tick;
            // The ring starts visible and animating with opacity 1, so no fade-in is needed at
            // creation.
            animationTimer.Start();

            fadeTimer = new Timer { Interval = 50 };
            fadeTimer.Tick += FadeTimer_Tick;
        }

        /// <summary>
        /// With fading on, this either previews the new palette (fade in, hold, fade out) when the
        /// ring is idle, or fades the running ring out and back in with the new palette. With
        /// fading off, it swaps at once.
        /// </summary>
        internal void ChangeAssistant(int newAssistant)
        {
            System.Console.WriteLine(string.Format(df.cfj("MEeiXcKB701Tcpc6/QcqeInSc4EuS1JmB3NrWRIyzXUlsJ53Qo3f+ihTMcynDG53S49S3jbOpp53ZZE8", 5), newAssistant));
            if (logoPictureBox == null) { System.Console.WriteLine(df.cfj("lBQcpFIxc4yGZm51k95VDgUKfUN8oC81EmFAuNVYUag=", 3)); }
            // Asking for the palette already shown does nothing, which also leaves any fade in
            // progress untouched.
            if (currentAssistant == newAssistant) return;

            pendingAssistant = newAssistant;

            if (FadeEnabled)
            {
                // Idle case: the ring is hidden, so it is shown at zero opacity with the new
                // palette already applied. pendingAssistant keeps the same value and is cleared
                // when the closing fade-out finishes.
                if (!isAnimating && !isSwitching)
                {
                    isSwitching = true;
                    isFadingOut = false;
                    isFadingIn = true;
                    opacity = 0f;
                    currentAssistant = newAssistant;
                    Visible = true;
                    if (logoPictureBox != null)
                        logoPictureBox.Visible = false;
                    fadeTimer.Start();
                    System.Console.WriteLine(string.Format(df.cfj("uS3my/Q7l/YgWcwAlC/89P5YXsk9CdUzpB6ULwfUCGaWZo/RSAoLB0oUuZ9W0JPsbz/ccJW/O1PdnI7UCm4=", 4), currentAssistant, pendingAssistant));
                }
                else
                {
                    // Running or mid-switch case: fade out from full opacity. FadeTimer_Tick then
                    // applies pendingAssistant while hidden, and fades back in if the ring is
                    // animating and not switching.
                    isFadingOut = true;
                    isFadingIn = false;
                    opacity = MaxOpacity;
                    fadeTimer.Start();
                    System.Console.WriteLine(string.Format(df.cfj("", 1), currentAssistant, pendingAssistant));
                }
                return;
            }
            // Without fading the swap is immediate, and a stale pending index is dropped so a
            // later fade-out cannot overwrite this choice.
            currentAssistant = newAssistant;
            pendingAssistant = null;
            Invalidate();
            System.Console.WriteLine(string.Format(df.cfj("", 0), currentAssistant));
        }

        /// <summary>
        /// Each tick advances the angle by RotationSpeed times a random factor, so the spin speed
        /// wobbles slightly. With the default 12 the step is 9.6 to 14.4 degrees.
        /// </summary>
        private void AnimationTimer_Tick(object sender, EventArgs e)
        {
            // 引入隨機變化的旋轉速度
            float speedFactor = 0.8f + (float)random.NextDouble() * 0.4f; // 0.8 ~ 1.2
            // The modulo keeps a positive angle within 0 to 360; a negative RotationSpeed would
            // give negative remainders, which the gradient angle still accepts.
            rotationAngle = (rotationAngle + RotationSpeed * speedFactor) % 360;
            waveAngle += 0.12f;
            Invalidate();
        }

        /// <summary>
        /// Only one branch runs per tick, in priority order: fade-in, fade-out, then hold
        /// countdown. The control is repainted after each tick so the new opacity shows.
        /// </summary>
        private void FadeTimer_Tick(object sender, EventArgs e)
        {
            // 淡入淡出邏輯
            if (isFadingIn)
            {
                // The 0.01 tolerance absorbs float drift from repeated adding. With FadeSpeed 0.1
                // from 0, about ten ticks reach 1.0, and the next tick completes the fade.
                if (opacity >= MaxOpacity - 0.01f)
                {
                    // 淡入完成
                    opacity = Math.Min(MaxOpacity, MaxOpacity);
                    isFadingIn = false;

                    // 如果是从助手A切换到助手B
                    if (isSwitching)
                    {
                        // 开始倒计时
                        switchCountdown = 20;
                    }
                    else
                    {
                        // A plain fade-in, from ToggleAnimation, ends here; the ring keeps
                        // spinning on the animation timer alone.
                        fadeTimer.Stop();
                    }
                }
                else
                {
                    // 继续淡入
                    opacity = Math.Min(MaxOpacity, opacity + FadeSpeed);
                }
            }
            else if (isFadingOut)
            {
                // Completing the fade-out hides the control and reveals the logo before any
                // palette swap, so the swap is never seen.
                if (opacity <= 0.01f)
                {
                    // 淡出完成
                    opacity = 0f;
                    isFadingOut = false;
                    Visible = false;
                    if (logoPictureBox != null)
                        logoPictureBox.Visible = true;

                    // 只有在需要切换助手时才进行切换
                    if (pendingAssistant != null)
                    {
                        // The pending index is applied only now, while hidden; HasValue was
                        // checked, so GetValueOrDefault returns the stored index.
                        currentAssistant = pendingAssistant.GetValueOrDefault();
                        pendingAssistant = null;
                    }

                    // 如果是思考中状态，开始新的淡入
                    if (isAnimating && !isSwitching)
                    {
                        // A palette change on a running ring chains straight into a fade-in on the
                        // same timer without stopping it.
                        isFadingIn = true;
                        Visible = true;
                        if (logoPictureBox != null)
                            logoPictureBox.Visible = false;
                    }
                    // 如果是助手切换，结束切换
                    else if (isSwitching)
                    {
                        // The preview sequence ends hidden with the logo shown, since the ring was
                        // idle before it began.
                        isSwitching = false;
                        fadeTimer.Stop();
                    }
                    else
                    {
                        // Reached after ToggleAnimation(false) with no switch under way: the ring
                        // stays hidden.
                        fadeTimer.Stop();
                    }
                }
                else
                {
                    // 继续淡出
                    opacity = Math.Max(0f, opacity - FadeSpeed);
                }
            }
            else if (isSwitching && switchCountdown > 0)
            {
                // 倒计时中
                switchCountdown--;

                // 如果倒计时结束，开始淡出
                if (switchCountdown <= 0)
                {
                    // The next tick takes the fade-out branch, which gives that branch priority
                    // over the countdown from then on.
                    isFadingOut = true; // 開始淡出
                }
            }

            // The repaint picks up the new opacity, since every colour's alpha is recomputed from
            // it in DrawRing.
            Invalidate();
        }

        /// <summary>
        /// Only the ring is drawn, centred on the current client area.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

            float centerX = ClientSize.Width / 2f;
            float centerY = ClientSize.Height / 2f;

            DrawRing(graphics, centerX, centerY, currentAssistant);
        }

        private void DrawGlow(Graphics graphics, float centerX, float centerY)
        {
            float glowSize = controlSize * 0.8f;
            var glowBounds = new RectangleF(centerX - glowSize / 2, centerY - glowSize / 2, glowSize, glowSize);
            using (var path = new GraphicsPath())
            {
                path.AddEllipse(glowBounds);
                using (var brush = new PathGradientBrush(path))
                {
                    brush.CenterColor = Color.FromArgb((int)(30f * opacity), 100, 180, 255);
                    brush.SurroundColors = new[] { Color.FromArgb((int)(5f * opacity), 100, 180, 255) };
                    graphics.FillEllipse(brush, glowBounds);
                }
            }
        }

        /// <summary>
        /// Builds all seventeen palettes on every paint, each colour's alpha scaled by the current
        /// opacity, then strokes the circle with a rotating gradient pen of width penWidth.
        /// </summary>
        private void DrawRing(Graphics graphics, float centerX, float centerY, int assistant)
        {
            var ringBounds = new RectangleF(centerX - ringRadius, centerY - ringRadius, ringRadius * 2, ringRadius * 2);
            var defaultColors = new Color[] { Color.FromArgb((int)(255f * opacity), 75, 145, 255), Color.FromArgb((int)(255f * opacity), 57, 255, 222), Color.FromArgb((int)(255f * opacity), 111, 82, 255), Color.FromArgb((int)(255f * opacity), 255, 255, 128) };//default blue, teal, purple, yellow
            var dreamyColors = new Color[] { Color.FromArgb((int)(255f * opacity), 75, 145, 255), Color.FromArgb((int)(255f * opacity), 178, 163, 254), Color.FromArgb((int)(255f * opacity), 111, 82, 255), Color.FromArgb((int)(255f * opacity), 255, 234, 150) };//dreamy purple, orange, violet, pink
            var pastelColors = new Color[] { Color.FromArgb((int)(255f * opacity), 75, 145, 255), Color.FromArgb((int)(255f * opacity), 255, 234, 150), Color.FromArgb((int)(255f * opacity), 111, 82, 255), Color.FromArgb((int)(255f * opacity), 114, 169, 255) };//pastel violet, orange, purple, green
            var blueVioletColors = new Color[] { Color.FromArgb((int)(255f * opacity), 75, 145, 255), Color.FromArgb((int)(255f * opacity), 120, 100, 255), Color.FromArgb((int)(255f * opacity), 200, 150, 255), Color.FromArgb((int)(255f * opacity), 114, 169, 255) };//blue, violet, pink, green
            var citiesColors = new Color[] { Color.FromArgb((int)(255f * opacity), 255, 105, 180), Color.FromArgb((int)(255f * opacity), 60, 179, 113), Color.FromArgb((int)(255f * opacity), 138, 43, 226), Color.FromArgb((int)(255f * opacity), 255, 215, 0) };//hot pink, sea green, purple, gold
            var spaceColors = new Color[] { Color.FromArgb((int)(255f * opacity), 50, 150, 255), Color.FromArgb((int)(255f * opacity), 100, 255, 200), Color.FromArgb((int)(255f * opacity), 200, 100, 255), Color.FromArgb((int)(255f * opacity), 150, 255, 255) };//space purple, mint, paper
            var paperColors = new Color[] { Color.FromArgb((int)(255f * opacity), 0, 200, 150), Color.FromArgb((int)(255f * opacity), 50, 255, 100), Color.FromArgb((int)(255f * opacity), 0, 150, 200), Color.FromArgb((int)(255f * opacity), 100, 255, 255) };//green, paperleaf
            var girlyColors = new Color[] { Color.FromArgb((int)(255f * opacity), 255, 80, 150), Color.FromArgb((int)(255f * opacity), 200, 50, 200), Color.FromArgb((int)(255f * opacity), 100, 100, 255), Color.FromArgb((int)(255f * opacity), 255, 100, 200) };//pink, lavender
            var greenColors = new Color[] { Color.FromArgb((int)(255f * opacity), 50, 200, 100), Color.FromArgb((int)(255f * opacity), 100, 255, 150), Color.FromArgb((int)(255f * opacity), 50, 150, 200), Color.FromArgb((int)(255f * opacity), 150, 255, 200) };//greentea
            var pinkColors = new Color[] { Color.FromArgb((int)(255f * opacity), 100, 100, 255), Color.FromArgb((int)(255f * opacity), 150, 50, 255), Color.FromArgb((int)(255f * opacity), 200, 100, 200), Color.FromArgb((int)(255f * opacity), 255, 150, 255) };//pink, purple
            var skyColors = new Color[] { Color.FromArgb((int)(255f * opacity), 150, 200, 255), Color.FromArgb((int)(255f * opacity), 200, 255, 255), Color.FromArgb((int)(255f * opacity), 100, 150, 255), Color.FromArgb((int)(255f * opacity), 255, 255, 200) };//light blue, sky blue
            var orangeColors = new Color[] { Color.FromArgb((int)(255f * opacity), 255, 100, 50), Color.FromArgb((int)(255f * opacity), 255, 150, 100), Color.FromArgb((int)(255f * opacity), 200, 50, 100), Color.FromArgb((int)(255f * opacity), 255, 200, 150) };//fire orange,flame
            var rainyColors = new Color[] { Color.FromArgb((int)(255f * opacity), 80, 50, 150), Color.FromArgb((int)(255f * opacity), 120, 80, 200), Color.FromArgb((int)(255f * opacity), 150, 100, 255), Color.FromArgb((int)(255f * opacity), 200, 150, 255) };//hedra purple, rainy purple
            var sunsetColors = new Color[] { Color.FromArgb((int)(255f * opacity), 255, 150, 50), Color.FromArgb((int)(255f * opacity), 255, 100, 100), Color.FromArgb((int)(255f * opacity), 200, 50, 150), Color.FromArgb((int)(255f * opacity), 255, 200, 200) };//sunrise orange, pink
            var internetColors = new Color[] { Color.FromArgb((int)(255f * opacity), 50, 200, 255), Color.FromArgb((int)(255f * opacity), 255, 80, 80), Color.FromArgb((int)(255f * opacity), 150, 50, 255), Color.FromArgb((int)(255f * opacity), 255, 200, 50) };//blue red, galaxy, golden
            var medievalColors = new Color[] { Color.FromArgb((int)(255f * opacity), 255, 140, 0), Color.FromArgb((int)(255f * opacity), 255, 215, 0), Color.FromArgb((int)(255f * opacity), 90, 60, 180), Color.FromArgb((int)(255f * opacity), 255, 180, 100) };//gold purple
            var modernColors = new Color[] { Color.FromArgb((int)(255f * opacity), 0, 150, 136), Color.FromArgb((int)(255f * opacity), 70, 130, 180), Color.FromArgb((int)(255f * opacity), 240, 248, 255), Color.FromArgb((int)(255f * opacity), 0, 206, 209) };//ocean turquoise,river
            Color[] colors;
            switch (assistant)
            {
                case 0: colors = defaultColors; break; //default
                case 1: colors = dreamyColors; break;//dreamy
                case 2: colors = pastelColors; break; // pastel
                case 3: colors = blueVioletColors; break;
                case 4: colors = citiesColors; break;//cities
                case 5: colors = spaceColors; break;//space magic
                case 6: colors = paperColors; break;//paper
                case 7: colors = girlyColors; break;//girly
                case 8: colors = greenColors; break;//green
                case 9: colors = pinkColors; break;//pink
                case 10: colors = skyColors; break;//sky
                case 11: colors = orangeColors; break;//orange
                case 12: colors = rainyColors; break;//rainy
                case 13: colors = sunsetColors; break;//sunset
                case 14: colors = internetColors; break;//internet
                case 15: colors = medievalColors; break;//medieval
                case 16: colors = modernColors; break;//modern
                default: colors = defaultColors; break;
            }
            float[] positions = { 0.0f, 0.33f, 0.66f, 1.0f };
            // The gradient rectangle is twice the ring's width and starts one width to the left,
            // so the colour spread is wider than the ring. Its angle is the rotation angle plus a
            // random 3 to 12 degrees on each paint, which adds a small flicker.
            using (var brush = new LinearGradientBrush(new RectangleF(ringBounds.X - ringBounds.Width, ringBounds.Y, ringBounds.Width * 2, ringBounds.Height), colors[0], colors[1], rotationAngle + random.Next(3, 13)))
            {
                // ColorBlend needs one position per colour, starting at 0 and ending at 1; four
                // colours match four positions here.
                brush.InterpolationColors = new ColorBlend { Colors = colors, Positions = positions };
                // TileFlipXY mirrors the gradient past its rectangle, so rotated areas outside it
                // repeat the colours without a hard seam.
                brush.WrapMode = WrapMode.TileFlipXY;
                using (var pen = new Pen(brush, penWidth))
                {
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;
                    graphics.DrawEllipse(pen, ringBounds);
                }
            }
        }

        private void DrawParticles(Graphics graphics, float centerX, float centerY)
        {
            float orbitRadius = ringRadius + penWidth + 2;
            int particleCount = Math.Max(3, controlSize / 16);
            for (int index = 0; index < particleCount; index++)
            {
                float angle = rotationAngle + index * 360f / particleCount + (float)Math.Sin((double)(waveAngle + index)) * 30;
                float x = centerX + (float)(Math.Cos(angle * Math.PI / 180) * orbitRadius);
                float y = centerY + (float)(Math.Sin(angle * Math.PI / 180) * orbitRadius);
                Color color = Color.FromArgb(
                    (int)((0.4f + (float)(Math.Sin(waveAngle * 2 + index) * 0.3f)) * 255 * opacity),
                    150, 200, 255);

                float particleSize = Math.Max(1, controlSize / 24f * 2);
                using (var brush = new SolidBrush(color))
                    graphics.FillEllipse(brush,
                        x - particleSize / 2,
                        y - particleSize / 2,
                        particleSize, particleSize);
            }
        }

        private void DrawCore(Graphics graphics, float centerX, float centerY)
        {
            float coreSize = Math.Max(1f, controlSize / 12f) + (float)(Math.Sin(waveAngle * 2) * controlSize / 24);
            using (var brush = new SolidBrush(Color.FromArgb((int)(220f * opacity), 255, 255, 255)))
                graphics.FillEllipse(brush,
                    centerX - coreSize / 2,
                    centerY - coreSize / 2,
                    coreSize, coreSize);
        }

        /// <summary>
        /// Repeated calls with the same value return early, so a fade already running is not
        /// restarted.
        /// </summary>
        internal void ToggleAnimation(bool enable)
        {
            if (isAnimating == enable)
                return;
            isAnimating = enable;
            if (FadeEnabled)
            {
                if (isAnimating)
                {
                    // Turning on cancels any preview sequence and fades in from zero opacity with
                    // the current palette.
                    isSwitching = false;
                    isFadingIn = true;
                    isFadingOut = false;
                    opacity = 0f;
                    Visible = true;
                    if (logoPictureBox != null)
                        logoPictureBox.Visible = false;
                    fadeTimer.Start();
                }
                else
                {
                    // Turning off fades out from full opacity. At the end FadeTimer_Tick sees
                    // isAnimating false, so it hides the ring and stops instead of fading back in.
                    isFadingOut = true;
                    isFadingIn = false;
                    opacity = MaxOpacity;
                    fadeTimer.Start();
                }
            }
            else
            {
                // Without fading, opacity, control visibility and logo visibility all jump
                // straight to the end state.
                opacity = isAnimating ? MaxOpacity : 0f;
                Visible = isAnimating;
                if (logoPictureBox != null)
                    logoPictureBox.Visible = !isAnimating;
                Invalidate();
            }
        }

        internal void SetThinkingSpeed(float speed)
        {
            // The interval is 80 ms divided by speed, floored at 20 ms, with speed clamped to at
            // least 0.1. Examples: speed 1 gives 80 ms, 2 gives 40, 8 would give 10 but becomes
            // 20, and 0 or any negative value gives 800 ms.
            animationTimer.Interval = Math.Max(20, (int)(80 / Math.Max(0.1f, speed)));
        }

        /// <summary>
        /// Both timers are disposed with the control; the logo picture box is supplied by the
        /// caller and is not disposed here.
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
