// Test hook of the tracking-camera stand-in: the frames that NPTrackingTools.TT_Update hands out,
// from a recording the caller names (Load) or pushes line by line (Push). Recordings use the format
// MotiveCapture reads:
//   frame,<frame id>,<time in s>,<body count>,{<id>,x,y,z,qx,qy,qz,qw,yaw,pitch,roll} per body
//   rigidbody,<name>,<frame id>,<unused>,<id>,<unused>,<marker count>,{x,y,z} per marker
// Positions are in millimetres with z negated (the file's convention; the API reports metres with
// z as seen by the cameras), body markers in body space. A "marker,x,y,z" line (camera space, mm,
// z as seen) adds a loose marker to the frame; MotiveCapture skips such lines. Heading lines
// "rigidbody,<name>,<id>" before the frames are skipped here: the trackables come from the project.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NPTrackingToolsReplay
{
    public static class Replay
    {
        static readonly object _lock = new object();
        static readonly Queue<Frame> _frames = new Queue<Frame>();
        static Frame _last;
        static bool _isDrained;

        /// <summary>
        /// The camera asked for a frame after the last one pushed was taken, so it is done with
        /// every frame taken before.
        /// </summary>
        public static bool IsDrained
        {
            get { lock (_lock) return _isDrained; }
        }

        public static void Clear()
        {
            lock (_lock)
            {
                _frames.Clear();
                _last = null;
            }
        }

        public static void Load(string path)
        {
            foreach (string line in File.ReadLines(path))
            {
                Push(line);
            }
        }

        public static void Push(string line)
        {
            string[] f = line.Split(',');
            lock (_lock)
            {
                _isDrained = false;
                if (f[0] == "frame")
                {
                    _last = new Frame { TimeStamp = double.Parse(f[2], System.Globalization.CultureInfo.InvariantCulture) };
                    int count = NPTrackingTools.Int(f[3]);
                    for (int i = 0; i < count; i++)
                    {
                        float[] v = f.Skip(i * 11 + 5).Take(10).Select(NPTrackingTools.Float).ToArray();
                        _last.Bodies.Add(new Body
                        {
                            Id = NPTrackingTools.Int(f[i * 11 + 4]),
                            X = v[0], Y = v[1], Z = -v[2],
                            Qx = v[3], Qy = v[4], Qz = v[5], Qw = v[6],
                            Yaw = v[7], Pitch = v[8], Roll = v[9]
                        });
                    }
                    _frames.Enqueue(_last);
                }
                else if (f[0] == "rigidbody" && f.Length > 6 && _last != null)
                {
                    Body body = _last.Bodies.FirstOrDefault(b => b.Id == NPTrackingTools.Int(f[4]));
                    for (int i = 0; body != null && i < NPTrackingTools.Int(f[6]); i++)
                    {
                        body.Markers.Add(f.Skip(i * 3 + 7).Take(3).Select(NPTrackingTools.Float).ToArray());
                    }
                }
                else if (f[0] == "marker" && _last != null)
                {
                    _last.Markers.Add(f.Skip(1).Take(3).Select(v => NPTrackingTools.Float(v) / 1000f).ToArray());
                }
            }
        }

        internal static Frame Next()
        {
            lock (_lock)
            {
                _isDrained = _frames.Count == 0;
                return _isDrained ? null : _frames.Dequeue();
            }
        }
    }

    internal class Frame
    {
        public double TimeStamp;
        public List<Body> Bodies = new List<Body>();
        public List<float[]> Markers = new List<float[]>();   // camera space, metres
    }

    internal class Body
    {
        public int Id;
        public float X, Y, Z, Qx, Qy, Qz, Qw, Yaw, Pitch, Roll;   // mm, quaternion, degrees
        public List<float[]> Markers = new List<float[]>();   // body space, mm

        /// <summary>
        /// Rotates a body-space vector by the body's quaternion.
        /// </summary>
        public float[] Rotate(float[] v)
        {
            // v + 2w (q x v) + 2 q x (q x v)
            float[] q = { Qx, Qy, Qz };
            float[] t = Cross(q, v).Select(c => 2 * c).ToArray();
            float[] u = Cross(q, t);
            return new[] { v[0] + Qw * t[0] + u[0], v[1] + Qw * t[1] + u[1], v[2] + Qw * t[2] + u[2] };
        }

        static float[] Cross(float[] a, float[] b)
        {
            return new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
        }
    }
}
