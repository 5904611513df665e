/*
 * Checks shaders on small hand-built frames: exact grey levels from FadeInShader, ink counts and
 * one untouched pixel for the text shaders, and how far BlurShader spreads a single white pixel.
 */
using System;
using System.Drawing;
using Lanrono.DemoTest1.Shaders;
using Lanrono.Drawing;
using Xunit;

namespace Lanrono.DemoTest1.Tests
{
    public class ShaderTests
    {
        [Fact]
        public void FadeInShader_BlendsToBlackByItsProgressBetweenStartAndEnd()
        {
            var shader = new FadeInShader(1, 3);
            // With start 1 and end 3, 2 s is halfway, so white should reach 128, half of 255
            // rounded; before the start it stays 255 and after the end it is 0.
            foreach (var (seconds, expected) in new[] { (0.5, 255), (2.0, 128), (4.0, 0) })
            {
                var frame = new Frame(4, 4, Color.White);
                shader.Process(frame, TimeSpan.FromSeconds(seconds));
                Assert.Equal(Color.FromArgb(expected, expected, expected).ToArgb(), frame[1, 1].ToArgb());
            }
        }

        [Fact]
        public void TextShaders_DrawTheirTextAndLeaveTheRestOfTheSceneAlone()
        {
            foreach (var (shader, ink) in new (Shader, Color)[] { (new BrutalTextShader("END", 36, 160, 60), Color.Purple), (new SnazzyTextShader("END", 36, 160, 60), Color.Black) })
            {
                var frame = new Frame(160, 60, Color.White);
                // This red corner pixel, drawn at depth 10, must survive the text shader's pass.
                frame.SetColor(0, 0, Color.Red, 10);
                shader.Process(frame, TimeSpan.FromSeconds(1.25));
                Assert.Equal(Color.Red.ToArgb(), frame[0, 0].ToArgb());
                Assert.True(ScenePlayer.Count(frame, argb => argb == ink.ToArgb()) > 20);
            }
        }

        [Fact]
        public void BlurShader_SpreadsAPixelOverItsNeighbours()
        {
            var frame = new Frame(20, 20, Color.Black);
            frame.SetColor(10, 10, Color.White, 1);
            new BlurShader().Process(frame, TimeSpan.Zero);
            // BlurShader's weights give 128 here and 32 beside it; three pixels away nothing
            // reaches.
            Assert.InRange(frame[10, 10].R, 1, 254);
            Assert.InRange(frame[11, 10].R, 1, 254);
            Assert.Equal(Color.Black.ToArgb(), frame[13, 10].ToArgb());
        }
    }
}
