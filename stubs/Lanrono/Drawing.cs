// A plain stand-in for the Lanrono engine's drawing part, which is not in the project: a frame
// with a z-buffer, flat discs for shapes, the 16 console colours and a console writer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Numerics;
using Lanrono.World;
using Lanrono.World.Nodes;

namespace Lanrono.Drawing
{
    public class Frame
    {
        private Color[,] pixels;
        public float[,] zBuffer;

        public int Width { get; }
        public int Height { get; }
        public Color Background { get; }

        public Frame(int width, int height, Color background)
        {
            Width = width;
            Height = height;
            Background = background;
            pixels = new Color[width, height];
            zBuffer = new float[width, height];
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    pixels[x, y] = background;
                    zBuffer[x, y] = float.MaxValue;
                }
            }
        }

        public Color this[int x, int y] => pixels[x, y];

        public void SetColor(int x, int y, Color color, float z)
        {
            if (x < 0 || y < 0 || x >= Width || y >= Height || z > zBuffer[x, y])
                return;
            pixels[x, y] = color;
            zBuffer[x, y] = z;
        }

        public static void BlitNode(Frame frame, Scene scene)
        {
            BlitNode(frame, scene.Camera, scene, Matrix4x4.Identity, 1);
        }

        private static void BlitNode(Frame frame, Camera camera, INode node, Matrix4x4 parent, float parentScale)
        {
            float scale = parentScale * node.Scale;
            var world = Matrix4x4.CreateScale(node.Scale)
                * Matrix4x4.CreateRotationX(node.Rotation.X)
                * Matrix4x4.CreateRotationY(node.Rotation.Y)
                * Matrix4x4.CreateRotationZ(node.Rotation.Z)
                * Matrix4x4.CreateTranslation(node.Position)
                * parent;
            if (node is Shape shape)
                DrawDisc(frame, camera, Vector3.Transform(Vector3.Zero, world), shape.Size * scale, shape.Color);
            if (node is Node parentNode)
            {
                foreach (var child in parentNode.Children)
                    BlitNode(frame, camera, child, world, scale);
            }
        }

        // A cell is about twice as tall as it is wide, so x is doubled.
        private static void DrawDisc(Frame frame, Camera camera, Vector3 position, float size, Color color)
        {
            var view = Vector3.Transform(position, camera.View);
            float depth = -view.Z;
            float focal = camera.FocalLength(frame.Height);
            float radius = size * focal / depth;
            float cx = frame.Width / 2f + view.X * focal / depth * 2;
            float cy = frame.Height / 2f - view.Y * focal / depth;
            if (!(depth > 0) || !(radius > 0) || !IsFinite(radius) || !IsFinite(cx) || !IsFinite(cy))
                return;

            int left = (int)Math.Max(0, cx - radius * 2), right = (int)Math.Min(frame.Width - 1, cx + radius * 2);
            int top = (int)Math.Max(0, cy - radius), bottom = (int)Math.Min(frame.Height - 1, cy + radius);
            for (int x = left; x <= right; x++)
            {
                for (int y = top; y <= bottom; y++)
                {
                    float dx = (x + 0.5f - cx) / 2, dy = y + 0.5f - cy;
                    if (dx * dx + dy * dy <= radius * radius)
                        frame.SetColor(x, y, color, depth);
                }
            }
        }

        private static bool IsFinite(float value) => !float.IsNaN(value) && !float.IsInfinity(value);
    }

    public static class ColorMapper
    {
        private static Dictionary<ConsoleColor, Color> table;

        // ConsoleColor's bits are blue 1, green 2, red 4 and bright 8; Gray and DarkGray break
        // the pattern.
        public static void Initialize()
        {
            table = new Dictionary<ConsoleColor, Color>();
            for (int i = 0; i < 16; i++)
            {
                int on = i == 7 ? 192 : i > 8 ? 255 : 128;
                int off = i == 8 ? 128 : 0;
                table[(ConsoleColor)i] = Color.FromArgb((i & 4) != 0 ? on : off, (i & 2) != 0 ? on : off, (i & 1) != 0 ? on : off);
            }
        }

        public static ConsoleColor Nearest(Color color)
        {
            var nearest = ConsoleColor.Black;
            int best = int.MaxValue;
            foreach (var entry in table)
            {
                int dr = color.R - entry.Value.R, dg = color.G - entry.Value.G, db = color.B - entry.Value.B;
                int distance = dr * dr + dg * dg + db * db;
                if (distance < best)
                {
                    best = distance;
                    nearest = entry.Key;
                }
            }
            return nearest;
        }

        public static Color GetAverage(Color a, Color b, double weight)
        {
            return Color.FromArgb(
                (int)Math.Round(a.R * weight + b.R * (1 - weight)),
                (int)Math.Round(a.G * weight + b.G * (1 - weight)),
                (int)Math.Round(a.B * weight + b.B * (1 - weight)));
        }
    }

    public static class ConsoleRenderer
    {
        public static void Draw(Frame frame)
        {
            var row = new ConsoleColor[frame.Width];
            for (int y = 0; y < frame.Height; y++)
            {
                for (int x = 0; x < frame.Width; x++)
                    row[x] = ColorMapper.Nearest(frame[x, y]);

                Console.SetCursorPosition(0, y);
                for (int x = 0; x < frame.Width;)
                {
                    int run = 1;
                    while (x + run < frame.Width && row[x + run] == row[x])
                        run++;
                    Console.BackgroundColor = row[x];
                    Console.Write(new string(' ', run));
                    x += run;
                }
            }
        }
    }

    public abstract class Shader
    {
        public virtual Frame Progress(Frame frame, TimeSpan time)
        {
            return frame;
        }

        // Writes each pixel's result in front of the scene, but not where it is transparent or
        // the frame's background, so what a shader draws lies over the scene.
        public virtual Frame Process(Frame frame, TimeSpan time)
        {
            frame = Progress(frame, time);
            int background = frame.Background.ToArgb();
            for (int x = 0; x < frame.Width; x++)
            {
                for (int y = 0; y < frame.Height; y++)
                {
                    var color = Process(frame[x, y], x, y, time);
                    if (color.A != 0 && color.ToArgb() != background)
                        frame.SetColor(x, y, color, float.MinValue);
                }
            }
            return frame;
        }

        public abstract Color Process(Color pixel, int x, int y, TimeSpan time);
    }
}
