// Stand-in for UnityEngine.Quaternion: rotations with Unity's Euler order (Z, then X, then Y) and 0..360 eulerAngles.
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        static Quaternion Axis(float deg, float ax, float ay, float az)
        {
            double h = deg * Mathf.Deg2Rad * 0.5;
            float s = (float)Math.Sin(h);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
        }

        public static Quaternion Euler(float x, float y, float z) =>
            Axis(y, 0f, 1f, 0f) * Axis(x, 1f, 0f, 0f) * Axis(z, 0f, 0f, 1f);

        public Vector3 eulerAngles
        {
            get
            {
                float sx = Mathf.Clamp(2f * (w * x - y * z), -1f, 1f);
                float ex = (float)Math.Asin(sx);
                float ey, ez;
                if (Math.Abs(sx) < 0.99999f)
                {
                    ey = (float)Math.Atan2(2f * (w * y + x * z), 1f - 2f * (x * x + y * y));
                    ez = (float)Math.Atan2(2f * (w * z + x * y), 1f - 2f * (x * x + z * z));
                }
                else
                {
                    // Gimbal lock: all of the turn about the vertical goes to y.
                    float m00 = 1f - 2f * (y * y + z * z), m01 = 2f * (x * y - w * z);
                    ey = (float)Math.Atan2(sx > 0f ? m01 : -m01, m00);
                    ez = 0f;
                }
                return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
            }
        }

        static float Wrap(float deg)
        {
            deg %= 360f;
            if (deg < 0f) deg += 360f;
            return deg >= 360f ? 0f : deg;
        }

        public static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (dot < 0f) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
            float ka, kb;
            if (dot > 0.9995f)
            {
                ka = 1f - t; kb = t;
            }
            else
            {
                double omega = Math.Acos(dot), s = Math.Sin(omega);
                ka = (float)(Math.Sin((1f - t) * omega) / s);
                kb = (float)(Math.Sin(t * omega) / s);
            }
            var r = new Quaternion(a.x * ka + b.x * kb, a.y * ka + b.y * kb, a.z * ka + b.z * kb, a.w * ka + b.w * kb);
            float len = (float)Math.Sqrt(r.x * r.x + r.y * r.y + r.z * r.z + r.w * r.w);
            return new Quaternion(r.x / len, r.y / len, r.z / len, r.w / len);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v + 2w(q x v) + 2 q x (q x v)
            float tx = 2f * (q.y * v.z - q.z * v.y);
            float ty = 2f * (q.z * v.x - q.x * v.z);
            float tz = 2f * (q.x * v.y - q.y * v.x);
            return new Vector3(
                v.x + q.w * tx + (q.y * tz - q.z * ty),
                v.y + q.w * ty + (q.z * tx - q.x * tz),
                v.z + q.w * tz + (q.x * ty - q.y * tx));
        }
    }
}
