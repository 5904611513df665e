/*
 * Plays single scenes through ScenePlayer, one 50 ms frame at a time with no console, and checks
 * their timelines. It looks at whether anything besides the background is drawn, how many Purple
 * pixels appear (Purple is the BrutalTextShader ink in ShaderTests), which shader and caption a
 * scene holds, whether its recipe matches Chef.Load of an id, and when Finished turns true. Each
 * later PlayTo on a player continues from where the previous one stopped, so times within a test
 * must rise; an earlier time plays nothing and returns null.
 */
using System;
using System.Drawing;
using Lanrono.DemoTest1.Scenes;
using Lanrono.DemoTest1.Shaders;
using Lanrono.Nodes.Dynamic;
using Lanrono.World;
using Xunit;

namespace Lanrono.DemoTest1.Tests
{
    public class SceneTests
    {
        /// <summary>
        /// Kept as ARGB so pixel predicates compare plain ints; the alpha byte is part of the
        /// value, so only opaque purple matches.
        /// </summary>
        private static readonly int Purple = Color.Purple.ToArgb();

        private static int NotBackground(Scene scene, Lanrono.Drawing.Frame frame)
        {
            return ScenePlayer.Count(frame, argb => argb != scene.Background.ToArgb());
        }

        private static void AssertColour(Recipe expected, Recipe actual)
        {
            // Comparing channel arrays makes a mismatch report all three channels at once.
            Assert.Equal(new[] { expected.R, expected.G, expected.B }, new[] { actual.R, actual.G, actual.B });
        }

        [Fact]
        public void Scene3_SpheresOrbitThenCaptionsShowAndTheSceneFinishesAfter40HalvedBeats()
        {
            var player = new ScenePlayer(new Scene3());
            var frame = player.PlayTo(3);
            Assert.True(NotBackground(player.Scene, frame) > 0);
            // No Purple pixels may appear at 3 s, before the captions.
            Assert.Equal(0, ScenePlayer.Count(frame, argb => argb == Purple));

            frame = player.PlayTo(7.5);
            Assert.Equal("RensaTix", ((BrutalTextShader)player.Scene.Shader).Text);
            Assert.True(ScenePlayer.Count(frame, argb => argb == Purple) > 20);

            player.PlayTo(40.3);
            Assert.False(player.Scene.Finished);
            player.PlayTo(40.5);
            Assert.True(player.Scene.Finished);
        }

        [Fact]
        public void Scene8_ModelIsDrawnUntilItsScaleFallsToZero()
        {
            var player = new ScenePlayer(new Scene8());
            Assert.True(NotBackground(player.Scene, player.PlayTo(2)) > 0);
            // At 11.5 s every pixel must be background; with the DrawDisc shown, a radius of zero
            // draws nothing.
            Assert.Equal(0, NotBackground(player.Scene, player.PlayTo(11.5)));
        }

        [Fact]
        public void Scene5_RecipesStepCaptionsFollowThenFadesToBlackAndFinishes()
        {
            var player = new ScenePlayer(new Scene5());
            var scene = (Scene5)player.Scene;
            // Scene time is (elapsed * 59/60 - 0.2) * 2.
            Func<double, double> at = time => (time / 2 + 0.2) * 60 / 59;

            player.PlayTo(at(3.5));
            AssertColour(Chef.Load("636251048475950377"), scene.MuhRecipe);
            player.PlayTo(at(6.5));
            AssertColour(Chef.Load("636251048430497987"), scene.MuhRecipe);
            Assert.Equal("code:", ((SnazzyTextShader)scene.Shader).Text);
            player.PlayTo(at(8.5));
            Assert.Equal("morvek", ((SnazzyTextShader)scene.Shader).Text);

            var frame = player.PlayTo(at(20.5));
            Assert.IsType<FadeInShader>(scene.Shader);
            // Once FadeInShader is in place, no pixel may differ from black.
            Assert.Equal(0, ScenePlayer.Count(frame, argb => argb != Color.Black.ToArgb()));

            player.PlayTo(at(22.9));
            Assert.False(scene.Finished);
            player.PlayTo(at(23.1));
            Assert.True(scene.Finished);
        }

        [Fact]
        public void Scene4r2_PipeTakesItsRecipesWithTheChannelsTurned()
        {
            var player = new ScenePlayer(new Scene4r2());
            var scene = (Scene4r2)player.Scene;
            foreach (var (seconds, id) in new[] { (0.0, "636250272065412781"), (0.5, "636250274824879381") })
            {
                var frame = player.PlayTo(seconds);
                var recipe = Chef.Load(id);
                // The expected colour takes R from the recipe's G, G from its B and B from its R.
                AssertColour(new Recipe { R = recipe.G, G = recipe.B, B = recipe.R }, scene.MuhRecipe);
                // At 0 s only the stored recipe is checked; at 0.5 s a drawn pixel in that turned
                // colour must also exist.
                if (seconds > 0)
                    Assert.True(ScenePlayer.Count(frame, argb => argb == Color.FromArgb(recipe.G, recipe.B, recipe.R).ToArgb()) > 0);
            }
        }

        [Fact]
        public void Scene10_ShowsEndAndFinishesAfterThreeBeats()
        {
            var player = new ScenePlayer(new Scene10());
            Assert.True(ScenePlayer.Count(player.PlayTo(1.0), argb => argb == Purple) > 20);
            Assert.False(player.Scene.Finished);
            player.PlayTo(1.6);
            Assert.True(player.Scene.Finished);
        }

        [Fact]
        public void Scene4_ColoursFollowItsRecipes()
        {
            var player = new ScenePlayer(new Scene4());
            var scene = (Scene4)player.Scene;
            player.PlayTo(0.5);
            AssertColour(Chef.Load("636309199511277352"), scene.MuhRecipe);
            // The 24th recipe shows from beat 46; a beat is 60 / 118 / 1.0084 s.
            player.PlayTo(47 * 60 / 118.0 / 1.0084);
            AssertColour(Chef.Load("636309670867463176"), scene.MuhRecipe);
        }

        // Each scene plays up to where its code sets Finished, and on past it.
        [Theory]
        [InlineData(typeof(Scene1), 16.19)]
        [InlineData(typeof(Scene1Old), 31.19)]
        [InlineData(typeof(Scene2), double.NaN)]
        [InlineData(typeof(Scene3Old), 15.0)]
        [InlineData(typeof(Scene4), 24.2)]
        [InlineData(typeof(Scene6), 33.0)]
        [InlineData(typeof(Scene7), 21.25)]
        [InlineData(typeof(Scene9), 0.87)]
        public void OtherScenes_PlayTheirTimelinesAndFinishWhereTheirCodeSays(Type type, double finish)
        {
            var player = new ScenePlayer(type == typeof(Scene9) ? new Scene9() : (Scene)Activator.CreateInstance(type));
            // NaN marks a scene that must still be unfinished after 60 s of play.
            if (double.IsNaN(finish))
            {
                player.PlayTo(60);
                Assert.False(player.Scene.Finished);
                return;
            }
            // The window from 0.1 s before to 0.1 s after spans four 50 ms frames, so the listed
            // time is checked to about that precision.
            player.PlayTo(finish - 0.1);
            Assert.False(player.Scene.Finished);
            player.PlayTo(finish + 0.1);
            Assert.True(player.Scene.Finished);
        }
    }
}
