// Stand-in for the device's renderer (Microsoft.WindowsMobile.DirectX.Direct3D). It draws each
// frame with GDI+ on the window that the device is given: the clear colour, then every triangle
// of the stream, transformed by World, View and Projection, filled with its vertex colours
// blended. There is no lighting and no depth buffer.
using System;
using System.Drawing;
using System.Windows.Forms;
using Matrix = Microsoft.WindowsMobile.DirectX.Matrix;

namespace Microsoft.WindowsMobile.DirectX.Direct3D
{
    public enum DeviceType { Default }
    public enum CreateFlags { None }
    public enum SwapEffect { Discard }
    public enum ClearFlags { Target }
    public enum PrimitiveType { TriangleList }
    public enum Usage { Dynamic }
    public enum Pool { SystemMemory }
    public enum LockFlags { None }
    [Flags]
    public enum VertexFormats { Position = 1, Diffuse = 2 }

    public class PresentParameters
    {
        public bool Windowed;
        public SwapEffect SwapEffect;
    }

    public class CustomVertex
    {
        public struct PositionColored
        {
            public const VertexFormats Format = VertexFormats.Position | VertexFormats.Diffuse;
            public float X;
            public float Y;
            public float Z;
            public int Color;
        }
    }

    public class RenderStates
    {
        public bool Lighting = true;
    }

    public class Transforms
    {
        public Matrix World = new Matrix(System.Numerics.Matrix4x4.Identity);
        public Matrix View = new Matrix(System.Numerics.Matrix4x4.Identity);
        public Matrix Projection = new Matrix(System.Numerics.Matrix4x4.Identity);
    }

    public class VertexBuffer
    {
        internal CustomVertex.PositionColored[] Vertices = new CustomVertex.PositionColored[0];

        /// <summary>
        /// All arguments are ignored here, whereas the library allocates a buffer of numVerts
        /// vertices; the array is only sized by what SetData later copies in.
        /// </summary>
        public VertexBuffer(Type vertexType, int numVerts, Device device, Usage usage,
            VertexFormats vertexFormat, Pool pool)
        {
        }

        /// <summary>
        /// lockAtOffset and flags are ignored and the whole array is replaced, where the library
        /// writes the data into the buffer from that offset.
        /// </summary>
        public void SetData(object data, int lockAtOffset, LockFlags flags)
        {
            Vertices = (CustomVertex.PositionColored[])((CustomVertex.PositionColored[])data).Clone();
        }
    }

    public class Device
    {
        private const int BlendSteps = 12;
        private readonly Control window;
        private Bitmap frame;
        private Graphics frameGraphics;
        private VertexBuffer stream;

        public readonly RenderStates RenderState = new RenderStates();
        public readonly Transforms Transform = new Transforms();

        public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags,
            PresentParameters presentationParameters)
        {
            window = renderWindow;
        }

        /// <summary>
        /// flags, zdepth and stencil are ignored; every call only fills the frame with the colour.
        /// </summary>
        public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
        {
            Size size = new Size(Math.Max(window.ClientSize.Width, 1), Math.Max(window.ClientSize.Height, 1));
            if (frame == null || frame.Size != size)
            {
                if (frame != null)
                {
                    frameGraphics.Dispose();
                    frame.Dispose();
                }
                frame = new Bitmap(size.Width, size.Height);
                frameGraphics = Graphics.FromImage(frame);
            }
            frameGraphics.Clear(color);
        }

        /// <summary>
        /// Empty here, and nothing checks that drawing comes between BeginScene and EndScene, as
        /// the library requires.
        /// </summary>
        public void BeginScene()
        {
        }

        /// <summary>
        /// streamNumber and offsetInBytes are ignored; drawing always reads this buffer from its
        /// start.
        /// </summary>
        public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes)
        {
            stream = streamData;
        }

        /// <summary>
        /// primitiveType is ignored and every call draws a triangle list; a triangle with any
        /// corner at or behind the camera (W not above zero) is dropped whole, where the library
        /// clips it.
        /// </summary>
        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount)
        {
            System.Numerics.Matrix4x4 transform = Transform.World.Value * Transform.View.Value * Transform.Projection.Value;
            for (int i = 0; i < primitiveCount; i++)
            {
                PointF[] points = new PointF[3];
                Color[] colors = new Color[3];
                bool visible = true;
                for (int corner = 0; corner < 3; corner++)
                {
                    CustomVertex.PositionColored vertex = stream.Vertices[startVertex + 3 * i + corner];
                    System.Numerics.Vector4 clip = System.Numerics.Vector4.Transform(
                        new System.Numerics.Vector4(vertex.X, vertex.Y, vertex.Z, 1), transform);
                    visible &= clip.W > 0;
                    points[corner] = new PointF((clip.X / clip.W + 1) / 2 * frame.Width,
                        (1 - clip.Y / clip.W) / 2 * frame.Height);
                    colors[corner] = Color.FromArgb(vertex.Color);
                }
                if (!visible)
                    continue;
                FillBlended(points, colors);
            }
        }

        /// <summary>
        /// Blends the corner colours by filling the triangle as small triangles, each in the
        /// colour of its centre.
        /// </summary>
        private void FillBlended(PointF[] corners, Color[] colors)
        {
            for (int a = 0; a < BlendSteps; a++)
                for (int b = 0; a + b < BlendSteps; b++)
                {
                    FillPart(corners, colors, new int[] { a, b, a + 1, b, a, b + 1 });
                    if (a + b + 1 < BlendSteps)
                        FillPart(corners, colors, new int[] { a + 1, b, a, b + 1, a + 1, b + 1 });
                }
        }

        private void FillPart(PointF[] corners, Color[] colors, int[] grid)
        {
            PointF[] part = new PointF[3];
            float[] centre = new float[3];
            for (int i = 0; i < 3; i++)
            {
                float[] weight = { grid[2 * i] / (float)BlendSteps, grid[2 * i + 1] / (float)BlendSteps, 0 };
                weight[2] = 1 - weight[0] - weight[1];
                part[i] = new PointF(
                    weight[0] * corners[0].X + weight[1] * corners[1].X + weight[2] * corners[2].X,
                    weight[0] * corners[0].Y + weight[1] * corners[1].Y + weight[2] * corners[2].Y);
                for (int corner = 0; corner < 3; corner++)
                    centre[corner] += weight[corner] / 3;
            }
            Color color = Color.FromArgb(
                (int)(centre[0] * colors[0].R + centre[1] * colors[1].R + centre[2] * colors[2].R),
                (int)(centre[0] * colors[0].G + centre[1] * colors[1].G + centre[2] * colors[2].G),
                (int)(centre[0] * colors[0].B + centre[1] * colors[1].B + centre[2] * colors[2].B));
            using (SolidBrush brush = new SolidBrush(color))
            {
                frameGraphics.FillPolygon(brush, part);
            }
        }

        public void EndScene()
        {
        }

        public void Present()
        {
            using (Graphics graphics = window.CreateGraphics())
            {
                graphics.DrawImageUnscaled(frame, 0, 0);
            }
        }
    }
}
