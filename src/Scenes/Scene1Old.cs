/*
 * Circles four small lit spheres and one audio-driven sphere around a tilted anchor while the
 * camera swings along a widening path with a periodic zoom pulse. Near the end the camera is
 * pulled in and the field of view collapses before the scene finishes. Initialize builds the nodes
 * once, and UpdateScene recomputes every position from a single time value t.
 */
using System;
using System.Drawing;
using System.Numerics;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Lanrono.World.Nodes;

namespace Lanrono.DemoTest1.Scenes
{
    public class Scene1Old : Scene
    {
        INode floor1, pillar1, anchor, sphere1, sphere2, sphere3, sphere4, sphere5, sphere6;
        public override void Initialize()
        {
            Background = Color.Black;
            Camera.SetFieldOfView(1.497496f).SetScale(1f);

            Library.Set(LibValue.Scene02, 0);

            var audioChef = new Chef();
            var musicAudioRecipe = Chef.Load("636250272065412781");

            #region Floor
            // color5 is a field initializer, so it is already assigned when Initialize reads it.
            floor1 = ObjectGenerator.Cube(30, 1, 30, color5);
            floor1.Position = new Vector3(0, 75, 0);
            #endregion
            #region Lights

            anchor = new Node();
            anchor.Position = new Vector3(0, 0, 0);
            AddChild(anchor);

            sphere1 = ObjectGenerator.Sphere(6);
            anchor.AddChild(sphere1);

            sphere2 = ObjectGenerator.Sphere(4);
            anchor.AddChild(sphere2);

            sphere3 = ObjectGenerator.Sphere(2);
            anchor.AddChild(sphere3);

            sphere4 = ObjectGenerator.Sphere(1);
            anchor.AddChild(sphere4);

            sphere5 = ObjectGenerator.DynamicSphere(20, musicAudioRecipe);
            anchor.AddChild(sphere5);

            sphere5.Position = new Vector3(0, 0, 0);

            sphere1.AddChild(new Light(100f));
            sphere2.AddChild(new Light(60f));
            sphere3.AddChild(new Light(40f));
            sphere4.AddChild(new Light(20f));
            #endregion
        }

        Color color1 = Color.FromArgb(23, 190, 187);
        Color color2 = Color.FromArgb(51, 92, 103);
        Color color3 = Color.FromArgb(45, 49, 66);
        Color color4 = Color.FromArgb(232, 27, 20);
        Color color5 = Color.FromArgb(196, 166, 157);

        public override void UpdateScene(TimeSpan elapsed)
        {
            // 10 s of scene time gives (10·(59/30)·1.006 + 0.3)/4 ≈ 5.02.
            float t = (float)(elapsed.TotalSeconds * (59d / 30d)) * 1.006f + 0.3f;
            t /= 4;

            // Grows as a power curve: at t = 5 the value is 3.5^2.58 ≈ 25.
            Library.Set(LibValue.Scene02, Math.Pow(t * 0.7f, 2.58f));

            double targetY = -(-1 - Math.Sin(-Math.Min(1, t + 0.6f) * Math.PI / 2)) * 3000;

            Camera.SetTarget(0f, (float)targetY, 0f);

            float tf = 1.067f;
            // x runs at twice the frequency of z, so the camera traces a figure-eight of radius
            // 350.
            Vector3 pos = new Vector3((float)Math.Sin(t * 4 * tf + 1) * 350, 0, (float)Math.Cos(t * 2 * tf + 1) * 350);
            // The scale is sin(min(1, (t - 1)·0.1)·π/2) + 0.01. It is negative before t = 1,
            // equals 0.01 at t = 1 and holds its full 1.01 from t = 11 on.
            pos *= (float)Math.Sin(Math.Min(1, (t - 1) * 0.1f) * (Math.PI / 2)) + 0.01f;

            float tt1 = t;
            float tt2 = t - 0.4f;
            float tt3 = t - 0.7f;
            float tt4 = t - 0.9f;

            sphere1.Position = new Vector3((float)Math.Sin(tt1 * 3) * 60, 0, (float)Math.Cos(tt1 * 3) * 60);
            sphere2.Position = new Vector3((float)Math.Sin(tt2 * 3) * 60, 0, (float)Math.Cos(tt2 * 3) * 60);
            sphere3.Position = new Vector3((float)Math.Sin(tt3 * 3) * 60, 0, (float)Math.Cos(tt3 * 3) * 60);
            sphere4.Position = new Vector3((float)Math.Sin(tt4 * 3) * 60, 0, (float)Math.Cos(tt4 * 3) * 60);
            // Tilts the whole ring, using the last sphere's time on x and a fixed -0.7 on z.
            anchor.Rotation = new Vector3(tt4, 0, -0.7f);

            // The pulse restarts every quarter unit. At t % 0.25 = 0.125 it is about 2.08, so the
            // field of view drops by about 0.15.
            float pulse = (float)Math.Max(0.2, -Math.Log(t % 0.25f));
            Camera.SetFieldOfView(1.5655639f - pulse * 0.072f);

            float endTime = 15;

            if (t > endTime)
            {
                float delta = t - endTime;
                // Divides the position by 1 + 100·delta. For example, delta = 0.1 puts the camera
                // at one eleventh of its path position.
                pos = pos / (1 + delta * 100);
                Camera.SetFieldOfView(Math.Max(0.01f, 1.5655639f - delta * 3));
            }

            if (t > endTime + 0.5f)
            {
                Finished = true;
            }

            Camera.SetPosition(pos);
            Camera.Update();
        }
    }
}
