/*
 * Shows a textured core sphere orbited by five small lit spheres, with a text shader scrolling
 * through a list of lines and a jittering camera. Initialize loads two recipes through Chef: one
 * textures the core, the other the five satellites, which hang under a shared anchor node.
 * UpdateScene derives a half-speed beat time. From it, the same call drives the library time, a
 * growing jitter offset used both by the text shader and by the camera target, the text selection
 * after time 7, the satellite orbits and the camera. The scene finishes once time passes 40.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Numerics;
using Lanrono.DemoTest1.Shaders;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Lanrono.World.Nodes;

namespace Lanrono.DemoTest1.Scenes
{
    public class Scene3 : Scene
    {
        public Recipe MuhRecipe { get; set; }
        public Recipe MuhRecipe2 { get; set; }

        private INode anchor;
        private INode floor1, floor2;
        private INode core1, core2;
        private INode sphere1, sphere2, sphere3, sphere4, sphere5;
        private INode map1;
        private Light light1;

        private BrutalTextShader textShader;

        public override void Initialize()
        {
            Background = Color.White;

            Camera.SetFieldOfView(1.5655639f).SetScale(1.0f);

            Library.Set(LibValue.Time, 0.0);
            new Chef();

            MuhRecipe = Chef.Load("636309090558881815");
            MuhRecipe2 = Chef.Load("636251175880007938");


            core1 = ObjectGenerator.DynamicSphere(16, MuhRecipe);
            AddChild(core1);
            core1.Position = new Vector3(0, 0, 0);

            core2 = ObjectGenerator.Sphere(14, Color.White);
            core2.Position = new Vector3(0, 0, 0);

            anchor = new Node();
            anchor.Position = new Vector3(0, 0, 0);
            AddChild(anchor);

            sphere1 = ObjectGenerator.DynamicSphere(2, MuhRecipe2);
            anchor.AddChild(sphere1);

            sphere2 = ObjectGenerator.DynamicSphere(2, MuhRecipe2);
            anchor.AddChild(sphere2);

            sphere3 = ObjectGenerator.DynamicSphere(2, MuhRecipe2);
            anchor.AddChild(sphere3);

            sphere4 = ObjectGenerator.DynamicSphere(2, MuhRecipe2);
            anchor.AddChild(sphere4);

            sphere5 = ObjectGenerator.DynamicSphere(2, MuhRecipe2);
            anchor.AddChild(sphere5);

            sphere1.AddChild(new Light(50.0f));
            sphere2.AddChild(new Light(50.0f));
            sphere3.AddChild(new Light(50.0f));
            sphere4.AddChild(new Light(50.0f));
            sphere5.AddChild(new Light(50.0f));

            // The text starts empty and is replaced in UpdateScene once time passes 7.
            Shader = textShader = new BrutalTextShader("", 24.0f, 160, 60, 0.85714f);
        }

        public override void UpdateScene(TimeSpan elapsed)
        {
            float time = (float)(elapsed.TotalSeconds * (118.0 / 60.0));
            time *= 1.007f;

            // Beats at 118 per minute, stretched by 1.007 and then halved. Time 40 is therefore
            // reached at about 40.4 s of elapsed time.
            time /= 2.0f;

            // The library receives (time/2)^1.5, which starts slowly and accelerates. At time 8 it
            // is 4^1.5 = 8.
            Library.Set(LibValue.Time, Math.Pow(time / 2, 1.5));

            // A sawtooth from 0 to 5 that repeats every 0.05 units of time, scaled by
            // (time/10)^4/10. At time 20 the factor is 1.6, so tx swings up to 8; at time 5 it is
            // under 0.01, so the jitter is almost invisible early on.
            float tx = ((time % 0.05f) * 100) * ((float)Math.Pow(time / 10, 4) / 10.0f);
            textShader.XPos = tx * 0.2f;
            textShader.YPos = tx * 0.1f;

            if (time > 40.0f)
            {
                Finished = true;
            }

            // X and Z use different rates (3 and 1), so the camera traces a Lissajous-like path at
            // fixed height -20 rather than a circle.
            Vector3 cameraPosition = new Vector3((float)(Math.Sin(time * 3 * 1.067f + 1.0f) * 100), -20.0f, (float)(Math.Cos(time * 1 * 1.067f + 1.0f) * 120));

            if (time > 7.0f)
            {
                float preTime = time - 7.0f;
                string[] texts = new[] {
                    "RensaTix",
                    "partyhack",
                    "",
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

                // The index grows with the square of the time since 7, so lines change faster and
                // faster. At preTime 6 the index is 4; at 9 it is 9. The modulo wraps it back to
                // the start of the list.
                int index = (int)Math.Floor(Math.Pow(preTime / 3.0f, 2));

                textShader.Text = texts[index % texts.Length];
            }

            // Each satellite lags the previous one by 0.4, so they chase each other around a
            // 40-unit circle in the XY plane.
            float t1 = time;
            float t2 = time - 0.4f;
            float t3 = time - 0.8f;
            float t4 = time - 1.2f;
            float t5 = time - 1.6f;

            sphere1.Position = new Vector3((float)Math.Sin(t1 * 3) * 40, (float)Math.Cos(t1 * 3) * 40, 0);
            sphere2.Position = new Vector3((float)Math.Sin(t2 * 3) * 40, (float)Math.Cos(t2 * 3) * 40, 0);
            sphere3.Position = new Vector3((float)Math.Sin(t3 * 3) * 40, (float)Math.Cos(t3 * 3) * 40, 0);
            sphere4.Position = new Vector3((float)Math.Sin(t4 * 3) * 40, (float)Math.Cos(t4 * 3) * 40, 0);
            sphere5.Position = new Vector3((float)Math.Sin(t5 * 3) * 40, (float)Math.Cos(t5 * 3) * 40, 0);

            float basFov = 0.0f;

            Camera.SetFieldOfView(1.5655639f - basFov * 0.1f);

            // The target's X sweeps from the right toward the centre: 300 at time 2 and 0 from
            // time 3.5 on. Before time 2 the Min term is negative, so X starts even further out,
            // at 700 when time is 0. tx adds the jitter to both X and Y.
            Camera.SetTarget((300 - Math.Min(300, (time - 2.0f) * 200)) + tx, tx, 0);

            Camera.SetPosition(cameraPosition);

            Camera.Update();
        }
    }
}
