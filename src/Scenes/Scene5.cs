/*
 * Builds a sphere carrying its own light, adds three free lights, and animates everything from
 * elapsed time. UpdateScene turns elapsed seconds into a local clock that drives the lights, the
 * sphere's colours, captions, shaders, the camera and the end of the scene. Initialize must run
 * first, because UpdateScene uses the nodes, recipe and shader it creates.
 */
using System;
using Lanrono.DemoTest1.Shaders;

using Lanrono.Drawing;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Lanrono.World.Nodes;

namespace Lanrono.DemoTest1.Scenes
{
	public class Scene5:Scene
	{
		private INode road1;
		private INode road2;
		private INode road3;
		private INode lightA;
		private INode light1;
		private INode light2;
		private INode light3;

		public Recipe MuhRecipe { get; set; }
		private SnazzyTextShader snazzyShader;

		/// <summary>
		/// Cycled by UpdateScene, one entry per 3 units of local time.
		/// </summary>
		string[] recipes = new[]{
			"636251047758424020",
			"636251048475950377",
			"636251048430497987",
			"636251172633764424",
			"636251049298746764",
			"636303933570262275",
			"636309674183774710",
			"636309675708929726",
			"636309675679727063",
			"636309675391819343",
			"636309208400781194",
			"636309208584423763",
		};

		string[] texts = new[] {
			" ",
			" ",
			" ",
			"code:",
			"morvek",
			"audio:",
			"talsan",
			" ",
			" ",
			" ",
			" ",
		};


		public override void Initialize()
		{
			Background = System.Drawing.Color.Black;

			Camera
				.SetFieldOfView(1.5655639f)
				.SetScale(1);

			// Initialize Library values
			Library.Set(LibValue.Value0, 0.0);

			new Chef();
			MuhRecipe = Chef.Load("636251047758424020");

			road1 = ObjectGenerator.DynamicSphere(18, MuhRecipe);

			lightA = new Light(80);
			road1.AddChild(lightA);
			

			AddChild(road1);

			light1 = new Light(30);
			AddChild(light1);

			light2 = new Light(30);
			AddChild(light2);
			light3 = new Light(30);
			AddChild(light3);

			snazzyShader = new SnazzyTextShader("", 14, Console.WindowWidth, Console.WindowHeight, speed: 1.0f);
		}

		/// <summary>
		/// Starts at 0 to match the first recipe, which Initialize already loaded.
		/// </summary>
		int prev_ind = 0;

		public override void UpdateScene(TimeSpan elapsed)
		{


			float factor = 59f / 60f;

			// Example: 6 s elapsed gives 6*59/60 - 0.2 = 5.7, doubled to 11.4.
			float time = (float)elapsed.TotalSeconds*factor - 0.2f;
			time *= 2;

			Library.Set(LibValue.Value0, (Math.Pow(Math.Max(time * 0.3f, 0f), 1.35f) + 0.35f) * 2.5);
			lightA.Position = new System.Numerics.Vector3(0, 0, (float)Math.Sin(time)*30);

			float tempTime = time;
			light1.Position = new System.Numerics.Vector3((float)Math.Sin(tempTime * 2) * 50, (float)Math.Cos(tempTime * 2) * 30, 0);
			// Each light lags the previous by 0.8, which is 1.6 radians after the doubling, so the
			// three follow one ellipse.
			tempTime = time - 0.8f;
			light2.Position = new System.Numerics.Vector3((float)Math.Sin(tempTime * 2) * 50, (float)Math.Cos(tempTime * 2) * 30, 0);
			tempTime = time - 1.6f;
			light3.Position = new System.Numerics.Vector3((float)Math.Sin(tempTime * 2) * 50, (float)Math.Cos(tempTime * 2) * 30, 0);


			// Example: time 11.4 gives 11.4/3 = 3.8, truncated to recipe 3; truncation also yields
			// 0 while time is slightly negative.
			int recipe_index = (int)(time / 3) % recipes.Length;
			if (recipe_index != prev_ind)
			{
				prev_ind = recipe_index;
				var newrecipe = Chef.Load(recipes[recipe_index]);
				// Copies the colours into the existing recipe object instead of replacing it, so
				// the instance handed to the sphere is the one updated.
				MuhRecipe.R = newrecipe.R;
				MuhRecipe.G = newrecipe.G;
				MuhRecipe.B = newrecipe.B;
			}



			if (time<12)
			{
				Camera.SetPosition(0, 0, -210);
				Camera.SetTarget(3, 0, 0);
			}

			if (time > 4.37f && time < 20)
			{
				if (!(Shader is SnazzyTextShader))
				{
					Shader = snazzyShader;
				}
				// Time above 4.37 makes this at least 2; the modulo wraps past the end of texts.
				var captionIndex = (int)Math.Floor(time / 2);
				if (captionIndex >= 0)
				{
					var newText = texts[captionIndex%texts.Length];
					if (snazzyShader.Text != newText)
					{
						snazzyShader.Text = newText;
					}
				}
			}
			else if (time>20 && time<21)
			{
				Shader = new FadeInShader(23f * factor, 22f * factor);
			}



			if (time>23)
			{
				Finished = true;
			}


			Camera.SetFieldOfView((float)Math.Sin(time) / 7 + 1.3f);
			Camera.Update();
		}
	}
}
