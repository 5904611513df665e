/*
 * Plays a 24-step colour sequence on a textured sphere that pulses toward a camera which drifts
 * closer over time. Initialize loads 24 palette recipes plus one live recipe that textures the
 * sphere. Every two beats, UpdateScene copies the R, G and B of the next palette entry into that
 * live recipe. A 2-beat looped time drives the library Time value and the sphere's pulse, while
 * the unlooped time drives Beat, the camera and the end of the scene after one pass through the
 * palette.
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
    public class Scene4 : Scene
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
            Background = Color.Black;

            Camera.SetFieldOfView(1.5655639f).SetScale(1.0f);

            Library.Set(LibValue.Time, 0.0);
            new Chef();

            // Only the R, G and B values of these entries are used: they are copied into MuhRecipe
            // one entry per two beats.
            recipes.Add(Chef.Load("636309199511277352"));
            recipes.Add(Chef.Load("636309199889793364"));
            recipes.Add(Chef.Load("636309199932665614"));
            recipes.Add(Chef.Load("636309200295050773"));
            recipes.Add(Chef.Load("636309200512373512"));
            recipes.Add(Chef.Load("636309209562770345"));
            recipes.Add(Chef.Load("636309209096207676"));
            recipes.Add(Chef.Load("636309208996303166"));
            recipes.Add(Chef.Load("636309208584423763"));
            recipes.Add(Chef.Load("636309208400781194"));
            recipes.Add(Chef.Load("636309672164734169"));
            recipes.Add(Chef.Load("636309672371811108"));
            recipes.Add(Chef.Load("636309672920972888"));
            recipes.Add(Chef.Load("636309673002046916"));
            recipes.Add(Chef.Load("636309673215952800"));
            recipes.Add(Chef.Load("636309673396187178"));
            recipes.Add(Chef.Load("636309673416856176"));
            recipes.Add(Chef.Load("636309673641717778"));
            recipes.Add(Chef.Load("636309674183774710"));
            recipes.Add(Chef.Load("636309675391819343"));
            recipes.Add(Chef.Load("636309675679727063"));
            recipes.Add(Chef.Load("636309675708929726"));
            recipes.Add(Chef.Load("636309670806222402"));
            recipes.Add(Chef.Load("636309670867463176"));


            // The sphere holds this recipe object, so changing its R, G and B in UpdateScene
            // recolours the sphere without rebuilding it.
            MuhRecipe = Chef.Load("636309672143052265");

            ball1 = ObjectGenerator.DynamicSphere(14, MuhRecipe);
            ball1.Position = new Vector3(0.0f, 0.0f, 70.0f);
            AddChild(ball1);
            pipe1 = ObjectGenerator.DynamicCylinder(40, 17, Chef.Load("636251797789801872"));
            pipe1.Rotation = new Vector3((float)(Math.PI / 2.0f), 0, (float)(Math.PI / 2.0f));
            light1 = new Light(120.0f);
            AddChild(light1);
        }

        public override void UpdateScene(TimeSpan elapsed)
        {
            float time = (float) (elapsed.TotalSeconds * (118.0 / 60.0));
            time *= 1.0084f;
            float realTime = time;
            // realTime keeps the full beat count, while time is folded into the range 0 to 2. That
            // makes the sphere pulse restart every two beats.
            time %= 2.0f;

            Library.Set(LibValue.Time, time);

            Library.Set(LibValue.Beat, realTime);

            // Advances one palette entry every 2 beats. At realTime 9.5 the index is 4, and the
            // modulo keeps it inside the 24 entries.
            int recipeIndex = (int) ((realTime / 2.0f) % recipes.Count);

            Recipe recipe = recipes.ElementAt(recipeIndex);
            MuhRecipe.R = recipe.R;
            MuhRecipe.G = recipe.G;
            MuhRecipe.B = recipe.B;

            // With 24 recipes the scene ends after 48 beats, which is once through the palette.
            if (realTime > recipes.Count * 2)
            {
                Finished = true;
            }

            pipe1.Rotation = new Vector3((float)(Math.PI / 2.0f), 0, (float)(Math.PI / 2.0f) - realTime * 0.2f);

            // The Z position is -75 - 30/realTime: -85 at beat 3 and -75.6 at beat 48. The camera
            // is pushed far back at the start and then creeps in toward -75.
            Camera.SetPosition(0, 0, -75.0f - 1.0f / (realTime / 3) * 10);

            // The ball's Z is 70 + 30/time on the looped time, so each 2-beat cycle starts with
            // the ball pushed far away, and it settles near 85 by the end of the cycle.
            ball1.Position = new Vector3(0, 0, 70.0f + 1.0f / (time / 3) * 10);
            // The scale stays at 1 until looped time 0.9, then rises linearly; at time 1.5 it is 7
            // and just before the wrap it nears 12.
            ball1.Scale = 1.0f + (Math.Max(0.9f, time) - 0.9f) * 10;

            Camera.Update();
        }
    }
}
