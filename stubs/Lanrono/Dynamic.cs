// A plain stand-in for the Lanrono engine's dynamic recipes, which are not in the project.
namespace Lanrono.Nodes.Dynamic
{
    public class Recipe
    {
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }
    }

    public class Chef
    {
        // The recipe files are not in the project: each id's colour is made from its number.
        public static Recipe Load(string id)
        {
            long number = long.Parse(id);
            return new Recipe { R = (int)(number & 255), G = (int)(number >> 8 & 255), B = (int)(number >> 16 & 255) };
        }
    }
}
