/*
 * Fades the whole frame in from black between two scene times. Each pixel is blended with black
 * according to a progress value clamped to 0..1. All the work happens in the frame-level Process.
 */
using System;
using System.Drawing;
using Lanrono.Drawing;

namespace Lanrono.DemoTest1.Shaders
{
    class FadeInShader : Shader
    {
        private TimeSpan fadeStart, fadeEnd;

        public FadeInShader(double fadeStart, double fadeEnd)
        {
            this.fadeStart = TimeSpan.FromSeconds(fadeStart);
            this.fadeEnd = TimeSpan.FromSeconds(fadeEnd);
        }

        public override Frame Process(Frame frame, TimeSpan time)
        {
            // With fadeStart 1 and fadeEnd 3, a time of 2 s gives 0.5. Before the start it clamps
            // to 0 and after the end to 1.
            double progress = ((time.TotalSeconds - fadeStart.TotalSeconds) / (fadeEnd.TotalSeconds - fadeStart.TotalSeconds));
            progress = Math.Min(1, progress);
            progress = Math.Max(0, progress);

            for (int x = 0; x < frame.Width; x++)
            {
                for (int y = 0; y < frame.Height; y++)
                {
                    var before = frame[x, y];

                    var after = ColorMapper.GetAverage(Color.Black, before, progress);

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
