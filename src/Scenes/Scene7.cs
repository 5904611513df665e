/*
 * Shows a slowly twisting textured cylinder in front of the camera, with a text shader cycling
 * through credit lines from beat 8 on. Initialize builds the cylinder from a loaded recipe, adds a
 * light and installs an empty text shader. UpdateScene derives beat time and uses it for the
 * library values, the cylinder's rotation and position, the camera distance and the text index.
 * The cylinder flies away just before the scene ends at time 42.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Numerics;
using Lanrono.DemoTest1.Shaders;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Lanrono.World.Nodes;

namespace Lanrono.DemoTest1.Scenes
{
    public class Scene7 : Scene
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

            pipe1 = ObjectGenerator.DynamicCylinder(40, 17, Chef.Load("636251797789801872"));
            pipe1.Rotation = new Vector3((float)(Math.PI / 2.0f), 0, (float)(Math.PI / 2.0f));
            AddChild(pipe1);
            light1 = new Light(120.0f);
            AddChild(light1);

            Shader = textShader = new BrutalTextShader("", 16.0f, 160, 60, 0.85714f);
        }

        public override void UpdateScene(TimeSpan elapsed)
        {
            float time = (float)(elapsed.TotalSeconds * (118.0 / 60.0));
            time *= 1.0052f;

            Library.Set(LibValue.Time, time);

            // Beat is published at 0.83 times the Time rate, so the library's beat clock runs
            // slower than the scene clock.
            Library.Set(LibValue.Beat, time * 0.83f);

            // X and Y drift slowly and linearly. The Z twist grows as (0.3t)^1.5, so the spin
            // speeds up over the scene.
            pipe1.Rotation = new Vector3((float)(Math.PI / 2.0f) + time * 0.008f, time * 0.004f, (float)(Math.PI / 2.0f) - (float)Math.Pow(time * 0.3f, 1.5f));

            // The Z position is -75 - 30/time: far back at the start and approaching -75.
            Camera.SetPosition(0, 0, -75.0f - 1.0f / (time / 3) * 10);

            // Stays at 0 until time 41, then follows tan(time - 41) × 2500. That gives about 1366
            // at 41.5 and about 3893 at 42, when the scene finishes.
            double pipeZ = Math.Tan(Math.Max(41.0f, time) - 41.0f) * 2500.0;

            pipe1.Position = new Vector3(0, 0, (float)pipeZ);

            if (time > 42.0f)
            {
                Finished = true;
            }

            if (time > 8.0f)
            {
                float preTime = time - 8.0f;
                string[] texts = new[] {
                    "RensaTix",
                    "",
                    "greets you.",
                    "",
                    "thank",
                    "",
                    "you",
                    "",
                    "for watching",
                    "",
                    "greetz to",
                    "lumen",
                    "sparrow gang",
                    "trailerfolk",
                    "quillon",
                    "vexa",
                    "qrt",
                    "pixelstorm",
                    "rapid hackers",
                };

                // The exponent 1.56 makes line changes speed up as the scene goes on. At preTime 6
                // the index is floor(2^1.56) = 2, and the modulo wraps it through the 19 entries.
                int index = (int)Math.Floor(Math.Pow((preTime / 3.0f), 1.56f));

                textShader.Text = texts[index % texts.Length];
            }

            Camera.Update();
        }
    }
}
