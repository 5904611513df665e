// A plain stand-in for the Lanrono engine's world, which is not in the project: scenes, a
// look-at camera, the value library and plain shapes. No meshes, voxels or lighting.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Numerics;
using Lanrono.Drawing;
using Lanrono.Nodes.Dynamic;
using Lanrono.World.Nodes;

namespace Lanrono.World
{
    public abstract class Scene : Node
    {
        public Camera Camera { get; } = new Camera();
        public Color Background { get; set; }
        public bool Finished { get; set; }
        public Shader Shader { get; set; }

        protected Scene()
        {
            Initialize();
        }

        public abstract void Initialize();

        public abstract void UpdateScene(TimeSpan elapsed);

        public void Update(Camera camera, TimeSpan elapsed)
        {
            UpdateScene(elapsed);
        }
    }

    public class Camera
    {
        private Vector3 position;
        private Vector3 target;
        private float fieldOfView = 1.5f;
        private float scale = 1;

        internal Matrix4x4 View { get; private set; }

        public Camera SetFieldOfView(float radians)
        {
            fieldOfView = radians;
            return this;
        }

        public Camera SetScale(float scale)
        {
            this.scale = scale;
            return this;
        }

        public void SetPosition(Vector3 position)
        {
            this.position = position;
        }

        public void SetPosition(float x, float y, float z)
        {
            position = new Vector3(x, y, z);
        }

        public void SetTarget(float x, float y, float z)
        {
            target = new Vector3(x, y, z);
        }

        public void Update()
        {
            View = Matrix4x4.CreateLookAt(position, target, Vector3.UnitY);
        }

        // The field of view is vertical, in rows; the scale enlarges the picture.
        internal float FocalLength(int height)
        {
            return height / 2f / (float)Math.Tan(fieldOfView / 2) * scale;
        }
    }

    public enum LibValue
    {
        Time,
        Beat,
        Value0,
        Scene02,
        Scene04,
    }

    public static class Library
    {
        private static Dictionary<LibValue, double> values = new Dictionary<LibValue, double>();

        public static void Set(LibValue key, double value)
        {
            values[key] = value;
        }
    }

    public static class ObjectGenerator
    {
        public static INode Cube(float width, float height, float depth, Color color)
        {
            return new Shape(Math.Max(width, Math.Max(height, depth)) / 2, color, null);
        }

        public static INode Sphere(float radius)
        {
            return Sphere(radius, Color.White);
        }

        public static INode Sphere(float radius, Color color)
        {
            return new Shape(radius, color, null);
        }

        public static INode DynamicSphere(float radius, Recipe recipe)
        {
            return new Shape(radius, Color.Empty, recipe);
        }

        public static INode DynamicCube(float width, float height, float depth, Recipe recipe)
        {
            return new Shape(Math.Max(width, Math.Max(height, depth)) / 2, Color.Empty, recipe);
        }

        public static INode DynamicCylinder(float radius, float height, Recipe recipe)
        {
            return new Shape(Math.Max(radius, height / 2), Color.Empty, recipe);
        }
    }

    public static class VoxelImporter
    {
        // The model files are not in the project: every model is the same grey placeholder.
        public static INode LoadModel(string name)
        {
            return ObjectGenerator.Sphere(40, Color.Gray);
        }
    }
}
