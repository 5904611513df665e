// A plain stand-in for the Lanrono engine's nodes, which are not in the project.
using System.Collections.Generic;
using System.Drawing;
using System.Numerics;
using Lanrono.Nodes.Dynamic;

namespace Lanrono.World.Nodes
{
    public interface INode
    {
        Vector3 Position { get; set; }
        Vector3 Rotation { get; set; }
        float Scale { get; set; }
        void AddChild(INode child);
    }

    public class Node : INode
    {
        internal List<INode> Children { get; } = new List<INode>();

        public Vector3 Position { get; set; }
        public Vector3 Rotation { get; set; }
        public float Scale { get; set; } = 1;

        public void AddChild(INode child)
        {
            Children.Add(child);
        }
    }

    // Lights are placed like any node but not drawn: the stand-in has no lighting.
    public class Light : Node
    {
        public Light(float range)
        {
        }
    }

    // A shape with a dynamic recipe takes the recipe's current colour when it is drawn.
    internal class Shape : Node
    {
        private Color color;
        private Recipe recipe;

        internal float Size { get; }
        internal Color Color => recipe == null ? color : Color.FromArgb(recipe.R, recipe.G, recipe.B);

        internal Shape(float size, Color color, Recipe recipe)
        {
            Size = size;
            this.color = color;
            this.recipe = recipe;
        }
    }
}
