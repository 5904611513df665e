/*
 * Renders a black text string into a private bitmap and returns that bitmap pixel by pixel. The
 * text slides horizontally on a tangent curve and is split into an upper and a lower half drawn
 * three pixels apart. Progress redraws the bitmap for the given time, and the per-pixel Process
 * reads it back, transparent outside the bitmap.
 */
using System.Drawing;
using Lanrono.Drawing;
using System;

namespace Lanrono.DemoTest1.Shaders
{
    public class SnazzyTextShader : Shader
    {
        private Bitmap bmp;
        private Graphics gfx;
        private int cutOffset = 2;
        private string text;
        private float fontSize;
        private float stringWidth;
        private float stringHeight;
        private float xOffset;
        private float yOffset;
        private float speed;

        private int width;
        private int height;

        /// <summary>
        /// The new modifier hides an inherited Text member. Setting it recomputes xOffset from the
        /// current width and fontSize.
        /// </summary>
        public new string Text
        {
            get => text;
            set
            {
                text = value;
                xOffset = width / 2 - fontSize * 0.6f * text.Length / 2;
            }
        }

        public SnazzyTextShader(string text, float fontSize, int width, int height, float speed = 1)
        {
            Text = text;
            this.fontSize = fontSize;
            stringHeight = fontSize * 1.1f;
            stringWidth = fontSize * 0.6f * text.Length;

            this.speed = speed;

            bmp = new Bitmap(width, height);
            gfx = Graphics.FromImage(bmp);
            xOffset = width / 2 - stringWidth / 2f;
            yOffset = height / 2 - stringHeight / 2f;
            this.width = width;
            this.height = height;
        }

        public override Frame Progress(Frame frame, TimeSpan time)
        {
            float factor = 59f / 60f;
            float delay = 1.8f;
            // This is tan(a + π/2) with a = (s + 1.8)·(59/60)·(π/2)·speed. At speed 1 the shift is
            // about 2.6 at s = 0. It then comes in from far left after s ≈ 0.23, passes 0 at s ≈
            // 1.25 and runs off to the right near s ≈ 2.27.
            float off = (float)Math.Tan((float)((time.TotalSeconds + delay) * factor) * Math.PI / 2 * speed + Math.PI / 2);
            // Snaps small shifts to 0 so the text rests centred for a moment.
            if (Math.Abs(off) < 0.2)
                off = 0;
            if (speed == 0)
                off = 0;

            using var background = new SolidBrush(frame.Background);
            using var font = new Font("Consolas", fontSize, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Pixel);
            gfx.FillRectangle(background, 0, 0, frame.Width, frame.Height);
            float xPos = 0;
            float yPos = 0;
            var black = Brushes.Black;

            gfx.SetClip(new Rectangle(0, 0, frame.Width, frame.Height / 2 + cutOffset));
            // The top half is drawn one pixel up and the bottom half two pixels down, opening a
            // three-pixel seam at the clip line.
            gfx.DrawString(Text, font, black, xPos + off * 2 + xOffset, yPos + yOffset - 1);

            gfx.SetClip(new Rectangle(0, frame.Height / 2 + cutOffset, frame.Width, frame.Height));
            gfx.DrawString(Text, font, black, xPos + off * 2 + xOffset, yPos + yOffset + 1 + 1);

            gfx.ResetClip();
            gfx.Flush();
            return frame;
        }

        public override Frame Process(Frame frame, TimeSpan time)
        {
            return base.Process(frame, time);
        }

        public override Color Process(Color pixel, int x, int y, TimeSpan time)
        {
            if (x > bmp.Size.Width - 1)
                return Color.Transparent;
            if (y > bmp.Size.Height - 1)
                return Color.Transparent;
            return bmp.GetPixel(x, y);
        }
    }
}
