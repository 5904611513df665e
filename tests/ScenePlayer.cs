using System;
using Lanrono.Drawing;
using Lanrono.World;

namespace Lanrono.DemoTest1.Tests
{
    // Plays a scene the way Program does, one frame every 50 ms of scene time.
    class ScenePlayer
    {
        private const double Step = 0.05;
        private int frames;

        public Scene Scene { get; }

        public ScenePlayer(Scene scene)
        {
            Scene = scene;
        }

        // Plays up to the given second and returns the last frame drawn.
        public Frame PlayTo(double seconds)
        {
            Frame frame = null;
            for (; frames * Step <= seconds; frames++)
            {
                var elapsed = TimeSpan.FromSeconds(frames * Step);
                Scene.Update(Scene.Camera, elapsed);
                frame = new Frame(160, 60, Scene.Background);
                if (!Scene.Finished)
                    Frame.BlitNode(frame, Scene);
                Scene.Shader?.Process(frame, elapsed);
            }
            return frame;
        }

        public static int Count(Frame frame, Func<int, bool> match)
        {
            int count = 0;
            for (int x = 0; x < frame.Width; x++)
                for (int y = 0; y < frame.Height; y++)
                    if (match(frame[x, y].ToArgb()))
                        count++;
            return count;
        }
    }
}
