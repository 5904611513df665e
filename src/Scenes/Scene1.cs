/*
 * Moves two audio-driven spheres, each carrying a light, around a voxel model while the camera
 * orbits the origin. Near the end it narrows the field of view and marks itself finished.
 * Initialize builds the node tree once. UpdateScene derives a time value t from the scene's
 * elapsed time, sets the spheres, the camera target, position and field of view from it, and calls
 * Camera.Update last.
 */
using System;
using System.Drawing;
using System.Numerics;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Lanrono.World.Nodes;

namespace Lanrono.DemoTest1.Scenes
{
    public class Scene1 : Scene
    {
        INode map1;
        INode floor1, pillar1, anchor, sphere1, sphere2, sphere3, sphere4, sphere5, sphere6;
        public override void Initialize()
        {
            Background = Color.Black;
            Camera.SetFieldOfView(1.497496f).SetScale(1f);

            Library.Set(LibValue.Scene02, 0);

            var audioChef = new Chef();
            var musicAudioRecipe = Chef.Load("636251041482896611");

            #region Lights

            anchor = new Node();
            anchor.Position = new Vector3(0, 0, 0);
            AddChild(anchor);

            // Both spheres are built from the same recipe loaded above.
            sphere1 = ObjectGenerator.DynamicSphere(14, musicAudioRecipe);
            anchor.AddChild(sphere1);

            sphere2 = ObjectGenerator.DynamicSphere(14, musicAudioRecipe);
            anchor.AddChild(sphere2);

            sphere1.AddChild(new Light(110f));
            sphere2.AddChild(new Light(110f));
            #endregion
            #region Cherry
            map1 = VoxelImporter.LoadModel("birdie");
            map1.Position = new Vector3(0, 0, 0);

            AddChild(map1);
            #endregion
        }

        Color color1 = Color.FromArgb(23, 190, 187);
        Color color2 = Color.FromArgb(51, 92, 103);
        Color color3 = Color.FromArgb(45, 49, 66);
        Color color4 = Color.FromArgb(232, 27, 20);
        Color color5 = Color.FromArgb(196, 166, 157);

        public override void UpdateScene(TimeSpan elapsed)
        {
            // t runs at about 0.988 of real seconds: 10 s gives 10·(59/30)·1.005/2 ≈ 9.88.
            float t = (float)(elapsed.TotalSeconds * (59d / 30d)) * 1.005f;
            t /= 2;

            Library.Set(LibValue.Scene02, t * 0.8f + 0.5f);

            // Reduces to (1 - sin(min(1, t + 0.3)·π/2))·3000. That is about 1362 at t = 0 and
            // falls to 0 once t reaches 0.7.
            double targetY = -(-1 - Math.Sin(-Math.Min(1, t + 0.3f) * Math.PI / 2)) * 3000;

            Camera.SetTarget(0f, (float)targetY, 0f);

            // Orbit of radius 450 in the horizontal plane, turning two radians per unit of t.
            Vector3 pos = new Vector3((float)Math.Sin(t * 2 + 1) * 450, 0, (float)Math.Cos(t * 2 + 1) * 450);

            float tt1 = t;
            float tt2 = t - 3;

            // x moves three times as fast as z, tracing a looping path, and sphere2 follows the
            // same path 3 units of t behind.
            sphere1.Position = new Vector3((float)Math.Sin(tt1 * 3) * 80, 10, (float)Math.Cos(tt1 * 1) * 80);
            sphere2.Position = new Vector3((float)Math.Sin(tt2 * 3) * 80, 10, (float)Math.Cos(tt2 * 1) * 80);

            // t % 0.5 restarts every half unit, and -log spikes at each restart to give a zoom
            // pulse. At t % 0.5 = 0.25, pulse ≈ 1.386 and FOV drops by about 0.1.
            float pulse = (float)Math.Max(0.2, -Math.Log(t % 0.5f));
            Camera.SetFieldOfView(1.5655639f - pulse * 0.072f);

            float endTime = 16;

            // In the last half unit the field of view shrinks by 5 per unit of t and reaches the
            // 0.01 floor near t = 15.81.
            if (t > endTime - 0.5f)
            {
                float delta = t - endTime + 0.5f;
                Camera.SetFieldOfView(Math.Max(0.01f, 1.5655639f - delta * 5));
            }

            if (t > endTime)
            {
                // Once this is set, Program stops blitting the scene.
                Finished = true;
            }

            Camera.SetPosition(pos);
            Camera.Update();
        }
    }
}
