/*
 * Builds a tilted dark pillar carrying five spheres, one of which holds a light, next to an
 * imported voxel model, and circles the camera around them. Initialize builds the node tree once.
 * UpdateScene is driven only by total elapsed time: it moves the camera and the four small
 * spheres, tilts the pillar and aims the camera. No end condition is set, so Finished stays as the
 * base class leaves it.
 */
using System;
using System.Drawing;
using System.Numerics;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Lanrono.World.Nodes;

namespace Lanrono.DemoTest1.Scenes
{
    public class Scene2 : Scene
    {
        private INode floor1;
        private INode pillar1;
        private INode sphere1, sphere2, sphere3, sphere4, sphere5;
        private INode map1;

        public override void Initialize()
        {
            Background = Color.Black;

            Camera.SetFieldOfView(1.36136f).SetScale(1.0f);

            Library.Set(LibValue.Time, 0.0);

            // The spheres are children of the pillar, so their positions below are relative to it,
            // and they tilt along with it when its rotation changes.
            pillar1 = ObjectGenerator.Cube(3, 40, 3, Color.DarkGray);
            pillar1.Position = new Vector3(-50.0f, 0.0f, 0);
            AddChild(pillar1);

            sphere1 = ObjectGenerator.Sphere(6);
            pillar1.AddChild(sphere1);

            sphere2 = ObjectGenerator.Sphere(4);
            pillar1.AddChild(sphere2);

            sphere3 = ObjectGenerator.Sphere(2);
            pillar1.AddChild(sphere3);

            sphere4 = ObjectGenerator.Sphere(1);
            pillar1.AddChild(sphere4);

            sphere5 = ObjectGenerator.Sphere(10);
            pillar1.AddChild(sphere5);
            // Sphere5 is set once, 40 units below the pillar's origin. Its light moves with it
            // because the light is its child.
            sphere5.Position = new Vector3(0.0f, -40.0f, 0.0f);

            Light light2 = new Light(100);
            sphere5.AddChild(light2);

            map1 = VoxelImporter.LoadModel("birdie");
            map1.Position = new Vector3(0.0f, 0.0f, 0.0f);
            AddChild(map1);
        }

        public override void UpdateScene(TimeSpan elapsed)
        {
            // The time fed to the animation runs three times faster than real seconds. The library
            // still receives the unscaled seconds.
            float time = (float)elapsed.TotalSeconds * 3;

            Library.Set(LibValue.Time, elapsed.TotalSeconds);

            float height = 100.0f;

            // The camera orbits at radius 350 and height 100 at half the animation rate; one lap
            // takes 2π/1.5, about 4.2 s.
            Vector3 cameraPosition = new Vector3((float)(Math.Sin(time * 0.5) * 350), height, (float)(Math.Cos(time * 0.5) * 350));
            Camera.SetPosition(cameraPosition.X, cameraPosition.Y, cameraPosition.Z);

            float time1 = time;
            // Each sphere lags the one before it in phase, so the four trail each other around the
            // same 20-unit circle.
            float time2 = time - 0.4f;
            float time3 = time - 0.7f;
            float time4 = time - 0.9f;

            sphere1.Position = new Vector3((float)Math.Sin(time1 * 3) * 20, 0, (float)Math.Cos(time1 * 3) * 20);
            sphere2.Position = new Vector3((float)Math.Sin(time2 * 3) * 20, 0, (float)Math.Cos(time2 * 3) * 20);
            sphere3.Position = new Vector3((float)Math.Sin(time3 * 3) * 20, 0, (float)Math.Cos(time3 * 3) * 20);
            sphere4.Position = new Vector3((float)Math.Sin(time4 * 3) * 20, 0, (float)Math.Cos(time4 * 3) * 20);

            // Tilt around X follows the most-lagged time value and keeps growing without bound.
            // The Z tilt stays fixed at -0.7.
            pillar1.Rotation = new Vector3(time4, 0, -0.7f);

            Camera.SetTarget(0.0f, height, 0);
            Camera.Update();
        }
    }
}
