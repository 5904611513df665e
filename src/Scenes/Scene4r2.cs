/*
 * Recolours a textured cylinder through an 8-entry palette on a white background, viewed from a
 * camera moving down the diagonal. Initialize loads the palette and one live recipe shared by the
 * sphere and the cylinder. UpdateScene derives two clocks: realTime drives the library Time and
 * the ball, and a 2.38-times faster time drives Beat, the palette step and the camera. It copies
 * the current palette entry's channels into the live recipe in rotated order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Numerics;
using Lanrono.Nodes.Dynamic;
using Lanrono.DemoTest1.Shaders;
using Lanrono.World;
using Lanrono.World.Nodes;

namespace Lanrono.DemoTest1.Scenes
{
    public class Scene4r2 : Scene
    {
        public Recipe MuhRecipe { get; set; }
        private List<Recipe> recipes = new List<Recipe>();
        private int recipeIndex;

        private INode pipe1;
        private INode light1;
        private INode ball1;

        private SnazzyTextShader snazzyShader;

        public override void Initialize()
        {
            Background = Color.White;

            Camera.SetFieldOfView(1.5655639f).SetScale(1.0f);

            Library.Set(LibValue.Time, 0.0);
            new Chef();

            recipes.Add(Chef.Load("636250272065412781"));
            recipes.Add(Chef.Load("636250274824879381"));
            recipes.Add(Chef.Load("636250275450890522"));
            recipes.Add(Chef.Load("636250275631414177"));
            recipes.Add(Chef.Load("636250275806413896"));
            recipes.Add(Chef.Load("636251047758424020"));
            recipes.Add(Chef.Load("636309090558881815"));
            recipes.Add(Chef.Load("636309670806222402"));

            MuhRecipe = Chef.Load("636309672143052265");

            ball1 = ObjectGenerator.DynamicSphere(12, MuhRecipe);
            ball1.Position = new Vector3(0.0f, 0.0f, 70.0f);
            pipe1 = ObjectGenerator.DynamicCylinder(20, 20, MuhRecipe);
            pipe1.Rotation = new Vector3((float)(Math.PI / 2.0f), 0, (float)(Math.PI / 2.0f));
            AddChild(pipe1);
            light1 = new Light(120.0f);
            AddChild(light1);
        }

        public override void UpdateScene(TimeSpan elapsed)
        {
            float time = (float) (elapsed.TotalSeconds * (118.0 / 60.0));
            time *= 1.007f;
            // The 0.25 offset means the clocks never start at zero, so the 1/time terms below
            // begin finite.
            time += 0.25f;
            float realTime = time;

            // From here time runs 2.38 times faster than realTime; both are published doubled to
            // the library.
            time *= 2.38f;

            Library.Set(LibValue.Time, realTime * 2.0f);

            Library.Set(LibValue.Beat, time * 2.0f);

            // Steps one palette entry per 2 units of the fast time and wraps after all 8 entries.
            int recipeIndex = (int) ((time / 2.0f) % recipes.Count);

            Recipe recipe = recipes.ElementAt(recipeIndex);
            // The channels are rotated, so the live recipe gets the entry's G as red, B as green
            // and R as blue, rather than a straight copy.
            MuhRecipe.R = recipe.G;
            MuhRecipe.G = recipe.B;
            MuhRecipe.B = recipe.R;

            // All three axes share the same value, so the camera slides along the (-1,-1,-1)
            // diagonal. It starts further out and approaches (-55,-55,-55) as 30/time shrinks.
            Vector3 cameraPosition = new Vector3(-55.0f - 1.0f / (time / 3) * 10, -55.0f - 1.0f / (time / 3) * 10, -55.0f - 1.0f / (time / 3) * 10);
            Camera.SetPosition(cameraPosition);

            ball1.Position = new Vector3(0.0f, 0.0f, 70.0f + 1.0f / (realTime / 3) * 10);

            float basFov = 0.0f;

            // With basFov fixed at 0 this leaves the field of view at its initial value.
            Camera.SetFieldOfView(1.5655639f - basFov * 0.1f);

            Camera.Update();
        }
    }
}
