/*
 * Flies a camera around an imported voxel model on a teal background, with a light riding along at
 * the camera's position, and later shrinks the model away. UpdateScene derives an offset beat time
 * and uses it for the library values, the camera and light path, a drifting target, a pulsing
 * field of view and the model's scale. No end condition is set here.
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
    public class Scene8 : Scene
    {
        public Recipe MuhRecipe { get; set; }
        private List<Recipe> recipes = new List<Recipe>();

        private INode pipe1;
        private INode light1;
        private INode map1;

        private BlurShader blurShader;

        public override void Initialize()
        {
            Background = Color.Teal;

            Camera.SetFieldOfView(1.5655639f).SetScale(1.0f);

            Library.Set(LibValue.Time, 0.0);
            new Chef();

            map1 = VoxelImporter.LoadModel("asm");
            map1.Position = new Vector3(0, 4.0f, 0);

            light1 = new Light(300.0f);
            AddChild(light1);
            AddChild(map1);
        }

        public override void UpdateScene(TimeSpan elapsed)
        {
            float time = (float)(elapsed.TotalSeconds * (118.0 / 60.0));
            time *= 1.0066f;
            time += 0.35f;
            // Together these shift the clock by -1.65, so time is negative for about the first
            // 0.83 s. During that span the target term below is negative too.
            time -= 2.0f;

            Library.Set(LibValue.Time, time);
            Library.Set(LibValue.Beat, time);

            // The three axes use different rates and amplitudes, giving a looping path. The light
            // copies the camera position, so the model is lit from the viewpoint.
            Vector3 camPos = new Vector3((float)Math.Cos(time * 0.25f + 1.0f) * 100.0f, (float)Math.Sin(time * 0.5f + 1.0f) * 50, (float)Math.Cos(time * 0.5f + 1.0f) * 95.0f);

            light1.Position = camPos;
            Camera.SetPosition(camPos);

            // targetX is 96/time: 4.8 at time 20, and larger near zero.
            float targetX = 1.0f / (time / 64.0f) * 1.5f;
            Camera.SetTarget(targetX, 0, 0);

            // The field of view swings between 1.5 and 2.7 with a period of 3π in time.
            float asmFov = (float)Math.Abs(Math.Sin(time / 3.0f)) * 1.2f + 1.5f;

            Camera.SetFieldOfView(asmFov);

            // The scale stays at 1 until time 20.5, then falls by 2 per unit and reaches 0 at time
            // 21; the outer Max keeps it from going negative.
            map1.Scale = Math.Max(0.0f, 1.0f - (Math.Max(20.5f, time) - 20.5f) * 2.0f);

            Camera.Update();
        }
    }
}
