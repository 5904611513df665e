/*
 * Blurs a frame in place. Each pixel is blended half and half with the mean of its four
 * neighbours, which are read from an unchanged copy, and the result is written back just in front
 * of the depth already stored there.
 */
using System;
using System.Drawing;
using Lanrono.Drawing;

namespace Lanrono.DemoTest1.Shaders
{
    class BlurShader : Shader
    {
        public override Frame Process(Frame frame, TimeSpan time)
        {
            // Reading from this copy keeps pixels already blurred in this pass out of their
            // neighbours' averages.
            var before = new Color[frame.Width, frame.Height];
            for (int x = 0; x < frame.Width; x++)
                for (int y = 0; y < frame.Height; y++)
                    before[x, y] = frame[x, y];

            for (int x = 0; x < frame.Width; x++)
            {
                for (int y = 0; y < frame.Height; y++)
                {
                    // Each pixel is averaged with its four neighbours; edges repeat their own pixel.
                    var horizontal = ColorMapper.GetAverage(before[Math.Max(0, x - 1), y], before[Math.Min(frame.Width - 1, x + 1), y], 0.5);
                    var vertical = ColorMapper.GetAverage(before[x, Math.Max(0, y - 1)], before[x, Math.Min(frame.Height - 1, y + 1)], 0.5);
                    var neighbours = ColorMapper.GetAverage(horizontal, vertical, 0.5);
                    // So each neighbour weighs one eighth: a lone white pixel on black becomes 128
                    // (127.5 rounded), its four neighbours 32, and pixels two away stay black.
                    var after = ColorMapper.GetAverage(before[x, y], neighbours, 0.5);

                    // SetColor rejects only a greater z, so depth never refuses this write.
                    frame.SetColor(x, y, after, frame.zBuffer[x, y] - 1);
                }
            }

            return frame;
        }

        public override Color Process(Color pixel, int x, int y, TimeSpan time)
        {
            return pixel;
        }
    }
}
