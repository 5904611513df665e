/*
 * Orbits the camera around an imported voxel model that drops into place from below, while a text
 * shader cycles through a fixed list of lines. Initialize loads the model and sizes the shader to
 * the largest console window. UpdateScene works directly in elapsed seconds: it sets the orbit,
 * the model's drop, a flickering field of view, the current text line and a zoom that grows later
 * on. It ends after 33 s.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Numerics;
using Lanrono.DemoTest1.Shaders;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Lanrono.World.Nodes;

namespace Lanrono.DemoTest1.Scenes
{
    public class Scene6 : Scene
    {
        public Recipe MuhRecipe1 { get; set; }

        private INode floor1;
        private INode pillar1;
        private INode sphere1, sphere2, sphere3, sphere4, sphere5;
        private INode map1;

        private SnazzyTextShader snazzyShader;

        public override void Initialize()
        {
            Background = Color.Black;

            Camera.SetFieldOfView(1.36136f).SetScale(1.0f);

            Library.Set(LibValue.Time, 0.0);

            map1 = VoxelImporter.LoadModel("tg");
            AddChild(map1);

            Shader = snazzyShader = new SnazzyTextShader("123456789", 16.0f, Console.LargestWindowWidth, Console.LargestWindowHeight, 0.85714f);
        }

        public override void UpdateScene(TimeSpan elapsed)
        {
            float time = (float)elapsed.TotalSeconds;

            Library.Set(LibValue.Time, time);

            Vector3 cameraPosition = new Vector3((float)(Math.Sin(time * 0.7) * 450), 0, (float)(Math.Cos(time * 0.7) * 450));
            Camera.SetPosition(cameraPosition.X, cameraPosition.Y, cameraPosition.Z);

            // Y is -100/t³: -100 at 1 s and -12.5 at 2 s, so the model rises quickly toward 0.
            // Near t = 0 the offset is very large.
            map1.Position = new Vector3(0, -100.0f / (float)Math.Pow(time,3.0), 0);

            // The tangent term makes short spikes as sin(15t) + 0.4 nears π/2. Clamping to the
            // range 0 to 1 keeps the widening between 0 and 1.
            Camera.SetFieldOfView(1.4294279f + (float)Math.Max(0.0f, Math.Min(1.0f, Math.Tan(Math.Sin(time * 15.0f) + 0.4f) / 30.0f)));

            string[] texts = new[] {
                "",
                "",
                "",
                "RensaTix",
                "greets you.",
                "coding:",
                "kestrel",
                "tracking:",
                "marlow",
                "thank",
                "you",
                "for watching"
            };

            // A new line every 2.333 s, wrapping through the 12 entries. The first three entries
            // are empty, so text appears from about 7 s.
            int index = (int) Math.Floor(time / 2.3333411f);

            snazzyShader.Text = texts[index % texts.Length];

            // The scale stays at 1 until t² exceeds 10 (about 3.16 s), then grows; at 5 s it is 1
            // + 15 × 0.05 = 1.75.
            Camera.SetScale(1.0f + Math.Max(0, (float)Math.Pow(time, 2.0f) - 10.0f) * 0.05f);

            if(time > 33.0f)
            {
                Finished = true;
            }

            Camera.Update();
        }
    }
}
