// Stand-in for the device's DirectX math (Microsoft.WindowsMobile.DirectX): left-handed view,
// projection and rotation matrices for row vectors, held in a System.Numerics.Matrix4x4.
using System;
using System.Numerics;

namespace Microsoft.WindowsMobile.DirectX
{
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        internal System.Numerics.Vector3 ToNumerics()
        {
            return new System.Numerics.Vector3(X, Y, Z);
        }
    }

    /// <summary>
    /// Unlike the library's Matrix, this one has no public fields or operators, so it can only be
    /// built by the static methods shown and read by the renderer through Value.
    /// </summary>
    public struct Matrix
    {
        internal Matrix4x4 Value;

        internal Matrix(Matrix4x4 value)
        {
            Value = value;
        }

        public static Matrix LookAtLH(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            System.Numerics.Vector3 eye = cameraPosition.ToNumerics();
            System.Numerics.Vector3 zAxis = System.Numerics.Vector3.Normalize(cameraTarget.ToNumerics() - eye);
            System.Numerics.Vector3 xAxis = System.Numerics.Vector3.Normalize(
                System.Numerics.Vector3.Cross(cameraUpVector.ToNumerics(), zAxis));
            System.Numerics.Vector3 yAxis = System.Numerics.Vector3.Cross(zAxis, xAxis);
            return new Matrix(new Matrix4x4(
                xAxis.X, yAxis.X, zAxis.X, 0,
                xAxis.Y, yAxis.Y, zAxis.Y, 0,
                xAxis.Z, yAxis.Z, zAxis.Z, 0,
                -System.Numerics.Vector3.Dot(xAxis, eye),
                -System.Numerics.Vector3.Dot(yAxis, eye),
                -System.Numerics.Vector3.Dot(zAxis, eye), 1));
        }

        public static Matrix PerspectiveFovLH(float fieldOfViewY, float aspectRatio, float znearPlane, float zfarPlane)
        {
            float yScale = 1.0f / (float)Math.Tan(fieldOfViewY / 2.0f);
            float xScale = yScale / aspectRatio;
            float depth = zfarPlane / (zfarPlane - znearPlane);
            return new Matrix(new Matrix4x4(
                xScale, 0, 0, 0,
                0, yScale, 0, 0,
                0, 0, depth, 1,
                0, 0, -znearPlane * depth, 0));
        }

        public static Matrix RotationZ(float angle)
        {
            return new Matrix(Matrix4x4.CreateRotationZ(angle));
        }
    }
}
