/*
 * Draws a text string into a private bitmap with GDI+ and serves it back pixel by pixel. Progress
 * clears the bitmap to the frame's background and draws the text split at a horizontal line just
 * below the middle. The upper half is drawn in place and the lower half one pixel lower, each over
 * a black copy offset vertically. The per-pixel Process returns the bitmap's pixel, or transparent
 * outside it.
 */
using System.Drawing;
using Lanrono.Drawing;
using System;

namespace Lanrono.DemoTest1.Shaders
{
    public class BrutalTextShader : Shader
    {
        private Bitmap bmp;
        private Graphics gfx;
        private int cutOffset = 1;
        private string text;
        private float fontSize;
        private float stringWidth;
        private float stringHeight;
        private float xOffset;
        private float yOffset;
        private float speed;

        private int width;
        private int height;

        public string Text
        {
            get => text;
            set
            {
                text = value;
                // Centres the text using an estimated width of 0.6·fontSize per character. The
                // constructor sets Text before width and fontSize, then overwrites the xOffset
                // computed here.
                xOffset = width / 2 - fontSize * 0.6f * text.Length / 2;
            }
        }
        public float XPos { get; set; }
        public float YPos { get; set; }

        public BrutalTextShader(string text, float fontSize, int width, int height, float speed = 1)
        {
            Text = text;
            this.fontSize = fontSize;
            stringHeight = fontSize * 1.3f;
            stringWidth = fontSize * 0.6f * text.Length;

            this.speed = speed;

            bmp = new Bitmap(width, height);
            gfx = Graphics.FromImage(bmp);
            // With fontSize 20, text "HELLO" and width 160, stringWidth is 60, so xOffset is 80 -
            // 30 = 50.
            xOffset = width / 2 - stringWidth / 2f;
            yOffset = height / 2 - stringHeight / 2f;
            this.width = width;
            this.height = height;
        }

        public override Frame Progress(Frame frame, TimeSpan time)
        {
            // With off fixed at 0, the black and purple copies differ only vertically.
            float off = 0;
            if (Math.Abs(off) < 0.2)
                off = 0;
            if (speed == 0)
                off = 0;

            using var background = new SolidBrush(frame.Background);
            using var font = new Font("Consolas", fontSize, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Pixel);
            gfx.FillRectangle(background, 0, 0, frame.Width, frame.Height);
            float xPos = XPos;
            float yPos = YPos;
            var purple = Brushes.Purple;
            var black = Brushes.Black;

            // The upper clip ends at Height/2 + cutOffset, where the lower clip begins, so each
            // row comes from exactly one half.
            gfx.SetClip(new Rectangle(0, 0, frame.Width, frame.Height / 2 + cutOffset));
            gfx.DrawString(Text, font, black, xPos + off * 2 + xOffset, yPos + yOffset - 1);
            gfx.DrawString(Text, font, purple, xPos + off + xOffset, yPos + yOffset);

            gfx.SetClip(new Rectangle(0, frame.Height / 2 + cutOffset, frame.Width, frame.Height));
            gfx.DrawString(Text, font, black, xPos + off * 2 + xOffset, yPos + yOffset + 1 + 1);
            gfx.DrawString(Text, font, purple, xPos - off + xOffset, yPos + yOffset + 1);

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
            // Pixels to the right of or below the bitmap come back transparent.
            if (x > bmp.Size.Width - 1)
                return Color.Transparent;
            if (y > bmp.Size.Height - 1)
                return Color.Transparent;
            return bmp.GetPixel(x, y);
        }
    }
}
