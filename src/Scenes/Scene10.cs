/*
 * Shows a black screen with a text shader drawing one fixed word, and ends itself after a few
 * beats. Initialize sets the camera, resets the library time and installs the shader. Each
 * UpdateScene call turns elapsed seconds into beat time, publishes it as both Time and Beat, and
 * sets Finished once it passes 3.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Numerics;
using Lanrono.DemoTest1.Shaders;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Lanrono.World.Nodes;

namespace Lanrono.DemoTest1.Scenes
{
    public class Scene10 : Scene
    {
        public Recipe MuhRecipe { get; set; }
        private List<Recipe> recipes = new List<Recipe>();

        private INode pipe1;
        private INode light1;
        private INode map1;

        private BrutalTextShader textShader;

        public override void Initialize()
        {
            Background = Color.Black;

            Camera.SetFieldOfView(1.5655639f).SetScale(1.0f);

            Library.Set(LibValue.Time, 0.0);
            new Chef();

            Shader = textShader = new BrutalTextShader("END", 36.0f, Console.WindowWidth, Console.WindowHeight, 0.85714f);
        }

        public override void UpdateScene(TimeSpan elapsed)
        {
            // Seconds times 118/60 gives beats at 118 per minute. The 1.007 factor then stretches
            // it slightly, so time crosses 3 at about 1.515 s of elapsed time.
            float time = (float)(elapsed.TotalSeconds * (118.0 / 60.0));
            time *= 1.007f;

            Library.Set(LibValue.Time, time);
            Library.Set(LibValue.Beat, time);

            if (time > 3.0f)
            {
                Finished = true;
            }

            Camera.Update();
        }
    }
}
