/*
 * Runs a fixed-length console demo. It sizes the console to 160×60 and starts looping audio. Each
 * iteration picks the scene whose start time in sceneTimes has passed, updates and renders it into
 * a Frame, runs the scene's optional shader over that frame and draws it with ConsoleRenderer.
 * Scene time restarts from zero on each switch while the global stopwatch keeps running, so
 * switches follow the wall clock and each scene animates from its own zero. The loop paces itself
 * by sleeping and exits when the scene list runs out or Escape or C is pressed.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Timers;
using Lanrono.Drawing;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Lanrono.World.Nodes;
using Timer = System.Timers.Timer;
using Font = System.Drawing.Font;
using Lanrono.DemoTest1.Scenes;

using Colour = System.Drawing.Color;
using Lanrono.DemoTest1.Shaders;
using System.Media;

namespace Lanrono.DemoTest1
{
    class Program
    {
        static void Main(string[] args)
        {
            ColorMapper.Initialize();

            int fps = 200;
            // At 200 fps each frame gets 5 ms, and faster iterations sleep off the rest.
            TimeSpan frameTime = TimeSpan.FromMilliseconds(1000d / fps);

            int width = 160;
            int height = 60;

            Console.SetWindowSize(width, height);
            try
            {
                Console.SetBufferSize(width, height);
            }
            catch (NotImplementedException)
            {
                // Mono can't set the buffer of a terminal; the terminal itself must be 160×60.
            }
            Console.CursorVisible = false;

            // Entry i is shown from sceneTimes[i] until sceneTimes[i + 1] seconds of wall time.
            // The two Scene10 entries are separate instances.
            var scenes = new Scene[]
            {
                new Scene3(),
                new Scene8(),

                new Scene5(),
                new Scene4r2(),
                new Scene10(),
                new Scene10(),
            };

            int sceneCount = scenes.Length;



            var soundPlayer = new SoundPlayer("audio.wav");
            soundPlayer.Load();

            var sceneTimes = new double[]{ 0, 12.2, 24.1, 36.5, 46.2, 49, 999 };
            // Starts at -1 as the seed of an exponential moving average. After a first 10 ms frame
            // it reads -1·0.9 + 10·0.1 = 0.1.
            double avgTime = -1d;

            var now = Stopwatch.StartNew();
            var frameTimer = Stopwatch.StartNew();
            var currentSceneElapsedTime = TimeSpan.FromSeconds(0);

            int currentSceneIndex = 0;

            double prevStart = sceneTimes[currentSceneIndex];
            double nextSceneStart = sceneTimes[currentSceneIndex + 1];

            soundPlayer.PlayLooping();

            while (true)
            {
                // Checked before rendering, so the frame drawn after a switch already belongs to
                // the new scene.
                if (now.Elapsed.TotalSeconds > nextSceneStart)
                {
                    currentSceneIndex++;
                    if (currentSceneIndex >= sceneCount)
                    {
                        return;
                    }

                    currentSceneElapsedTime = TimeSpan.FromSeconds(0);

                    prevStart = sceneTimes[currentSceneIndex];
                    if (currentSceneIndex + 1 < sceneCount)
                        nextSceneStart = sceneTimes[currentSceneIndex + 1];
                }

                var scene = scenes[currentSceneIndex];
                scene.Update(scene.Camera, currentSceneElapsedTime);
                var frame = new Frame(width, height, scene.Background);
                if (!scene.Finished)
                    Frame.BlitNode(frame, scene);
                scene.Shader?.Process(frame, currentSceneElapsedTime);

                ConsoleRenderer.Draw(frame);

                if(Console.KeyAvailable)
                {
                    var key = Console.ReadKey(true);
                    switch(key.Key)
                    {
                        case ConsoleKey.Escape:
                        case ConsoleKey.C:
                            return;
                    }
                }

                if (frameTimer.Elapsed < frameTime)
                    Thread.Sleep(frameTime - frameTimer.Elapsed);
                // Read after the sleep, so scene time advances by the full paced frame (about 5
                // ms) rather than just the render work.
                currentSceneElapsedTime += frameTimer.Elapsed;
                Console.Title = $"Playground Scene {currentSceneIndex} [{now.Elapsed.TotalSeconds:N2}s] ({Math.Round(avgTime = avgTime * 0.9 + frameTimer.ElapsedMilliseconds * 0.1)}ms)";
                frameTimer.Restart();
            }
        }
    }
}
