/*
 * Flies the camera in toward a music-driven cube lit from the origin, holds, then climbs while
 * dropping the target before marking itself finished. Each phase is picked from the scene's
 * elapsed seconds, which are also written to Scene04.
 */
using System;
using System.Drawing;
using System.Numerics;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Lanrono.World.Nodes;
using static System.Math;

namespace Lanrono.DemoTest1.Scenes
{
    public class Scene3Old : Scene
    {
        INode floor1, floor2, sphere1, sphere2, sphere3, sphere4, sphere5, map1;

        public Recipe MuhRecipe { get; set; }

        Light light1;

        public override void Initialize()
        {
            Background = Color.Black;
            Camera.SetFieldOfView(1.5655639f).SetScale(1f);
            
            Library.Set(LibValue.Scene02, 0);
            Library.Set(LibValue.Scene04, 0);

            var audioChef = new Chef();
            MuhRecipe = Chef.Load("636251797789801872");

            #region Floor
            floor1 = ObjectGenerator.DynamicCube(60, 25, 60, MuhRecipe);
            AddChild(floor1);
            floor1.Position = new Vector3(0, 0, 0);
            light1 = new Light(100f);
            AddChild(light1);
            #endregion
        }
        public override void UpdateScene(TimeSpan elapsed)
        {
            float t = (float)elapsed.TotalSeconds;
            Library.Set(LibValue.Scene04, t);

            if (t < 5)
                Camera.SetPosition(Max(150, 10000 - t * 2080), 0, Max(150, 10000 - t * 2080));
            else if (t < 12)
            {
                Camera.SetPosition(150, 0, 150);
            }
            else if (t < 15)
            {
                var delta = t - 12;

                // targetDrop stays 0 until delta = 2. Because delta stays below 3 in this branch, it
                // only falls to about cos(0.15π) - 1 ≈ -0.109, putting the target near y = -2180.
                float targetDrop = (float)Cos(Min(1, Max(0, (delta - 2) * 0.3f)) * Math.PI / 2) - 1;

                // Height is tan(sin(delta))·300·delta. Since sin ≤ 1, tan stays below tan(1) ≈ 1.56.
                // At delta = 1 the height is about 335.
                Camera.SetPosition(150 - delta * 10, (float)Tan(Sin(delta)) * 300 * delta, 150 - delta * 10);
                Camera.SetTarget(0, targetDrop * 20000, 0);
            }
            else if (t < 100)
            {
                // From t = 15 the scene is finished. Past t = 100 no branch runs, but Finished
                // keeps the value set here.
                Finished = true;
            }

            // Runs every frame, including the finished phase, after the branch has set the
            // position and target.
            Camera.Update();
        }
    }
}
