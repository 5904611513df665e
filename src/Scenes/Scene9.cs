/*
 * Shows an empty black scene that only advances the library clocks and ends after a short span set
 * by a speed factor. The constructor takes the speed; Initialize sets the camera and resets Time.
 * UpdateScene multiplies beat time by the speed and sets Finished once it passes 2.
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
    public class Scene9 : Scene
    {
        public Recipe MuhRecipe { get; set; }
        private List<Recipe> recipes = new List<Recipe>();

        private INode pipe1;
        private INode light1;
        private INode map1;

        private BlurShader blurShader;

        private float speed = 1.2f;

        /// <summary>
        /// The constructor always runs and assigns its parameter, so the 1.2 field initializer is
        /// replaced; with no argument the speed is 1.17.
        /// </summary>
        public Scene9(float speed = 1.17f) : base()
        {
            this.speed = speed;
        }

        public override void Initialize()
        {
            Background = Color.Black;

            Camera.SetFieldOfView(1.5655639f).SetScale(1.0f);

            Library.Set(LibValue.Time, 0.0);
            new Chef();
        }

        public override void UpdateScene(TimeSpan elapsed)
        {
            float time = (float)(elapsed.TotalSeconds * (118.0 / 60.0));
            time *= speed;

            Library.Set(LibValue.Time, time);
            Library.Set(LibValue.Beat, time);

            // With speed 1.17, time reaches 2 after about 0.87 s of elapsed time, since 2 /
            // (118/60 × 1.17) ≈ 0.869.
            if (time > 2.0f)
            {
                Finished = true;
            }

            Camera.Update();
        }
    }
}
