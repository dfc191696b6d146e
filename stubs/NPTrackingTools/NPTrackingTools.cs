// Stand-in for the tracking-camera API (NPTrackingTools, the managed face of the camera software)
// that 008's Camera calls. Three simulated cameras keep their settings and masks; trackables come
// from project and trackable files in this stand-in's text format (see TrackableFile) or from
// TT_CreateTrackable; frames come only from a recording that the caller loads or pushes through
// NPTrackingToolsReplay.Replay, in the format MotiveCapture reads. Each TT_Update takes the next
// frame; a trackable is tracked in it when it is enabled and the frame holds its id.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using NPTrackingToolsReplay;

public class CTrackableSettings
{
    public int MinimumMarkerCount;
    public float MaxMarkerDeflection;
    public bool UseUntrackedRays;
}

public static class NPTrackingTools
{
    const int Success = 0, Failed = 1, FileNotFound = 2, NoFrameAvailable = 3, NotInitialized = 4, InvalidIndex = 5;
    const int CameraCount = 3, MaskWidth = 80, MaskHeight = 64, MaskGrid = 8;

    internal class Trackable
    {
        public string Name;
        public int Id;
        public bool Enabled = true;
        public CTrackableSettings Settings = new CTrackableSettings { MinimumMarkerCount = 3, MaxMarkerDeflection = 0.004f };
        public List<float> Markers = new List<float>();   // body space, metres, x y z per marker
        public float[] Pivot = new float[3];              // body space, metres
    }

    internal class CameraState
    {
        public int VideoType, Exposure, Threshold, Intensity;
        public bool ContinuousIR;
        public byte[] Mask = new byte[MaskWidth * MaskHeight];
    }

    static readonly object _lock = new object();
    static readonly List<Trackable> _trackables = new List<Trackable>();
    static CameraState[] _cameras = NewCameras();
    static bool _initialized, _suppressOutOfOrder;
    static Frame _frame;

    static CameraState[] NewCameras()
    {
        return Enumerable.Range(0, CameraCount).Select(i => new CameraState()).ToArray();
    }

    public static int TT_Initialize()
    {
        _initialized = true;
        return Success;
    }

    public static void TT_Shutdown()
    {
        _initialized = false;
    }

    public static void TT_FinalCleanup()
    {
        lock (_lock)
        {
            _trackables.Clear();
            _cameras = NewCameras();
            _frame = null;
        }
    }

    public static void TT_SetFrameIDBasedTiming(bool value)
    {
        // Replayed frames carry their recorded times either way.
    }

    public static void TT_SetSuppressOutOfOrder(bool value)
    {
        _suppressOutOfOrder = value;
    }

    public static string TT_GetResultString(int result)
    {
        switch (result)
        {
            case Success: return "Success";
            case FileNotFound: return "File not found";
            case NoFrameAvailable: return "No frame available";
            case NotInitialized: return "Not initialized";
            case InvalidIndex: return "Invalid index";
            default: return "Failed";
        }
    }

    /// <summary>
    /// Takes the next frame of the replay; with out-of-order suppression on, frames not later than
    /// the current one are dropped.
    /// </summary>
    public static int TT_Update()
    {
        if (!_initialized) return NotInitialized;
        lock (_lock)
        {
            Frame next;
            do
            {
                next = Replay.Next();
                if (next == null) return NoFrameAvailable;
            } while (_suppressOutOfOrder && _frame != null && next.TimeStamp <= _frame.TimeStamp);
            _frame = next;
            return Success;
        }
    }

    public static double TT_FrameTimeStamp()
    {
        Frame frame = _frame;
        return frame == null ? 0 : frame.TimeStamp;
    }

    public static int TT_FrameMarkerCount()
    {
        Frame frame = _frame;
        return frame == null ? 0 : frame.Markers.Count;
    }

    public static float TT_FrameMarkerX(int index) { return _frame.Markers[index][0]; }
    public static float TT_FrameMarkerY(int index) { return _frame.Markers[index][1]; }
    public static float TT_FrameMarkerZ(int index) { return _frame.Markers[index][2]; }

    #region Trackables

    public static int TT_LoadProject(string path)
    {
        return LoadFile(path, true, true);
    }

    public static int TT_SaveProject(string path)
    {
        return SaveFile(path, true);
    }

    public static int TT_LoadTrackables(string path)
    {
        return LoadFile(path, true, false);
    }

    public static int TT_AddTrackables(string path)
    {
        return LoadFile(path, false, false);
    }

    public static int TT_SaveTrackables(string path)
    {
        return SaveFile(path, false);
    }

    public static void TT_ClearTrackableList()
    {
        lock (_lock) _trackables.Clear();
    }

    /// <summary>
    /// Markers are x, y, z triples in metres around the body's pivot.
    /// </summary>
    public static int TT_CreateTrackable(string name, int id, int markerCount, float[] markers)
    {
        if (markerCount < 3 || markers.Length < markerCount * 3) return Failed;
        lock (_lock)
        {
            if (_trackables.Any(t => t.Id == id)) return Failed;
            _trackables.Add(new Trackable { Name = name, Id = id, Markers = markers.Take(markerCount * 3).ToList() });
        }
        return Success;
    }

    public static int TT_TrackableCount()
    {
        lock (_lock) return _trackables.Count;
    }

    public static string TT_TrackableName(int index) { return Get(index)?.Name ?? ""; }
    public static int TT_TrackableUserData(int index) { return Get(index)?.Id ?? 0; }

    public static bool TT_TrackableEnabled(int index)
    {
        Trackable trackable = Get(index);
        return trackable != null && trackable.Enabled;
    }

    public static void TT_SetTrackableEnabled(int index, bool enabled)
    {
        Trackable trackable = Get(index);
        if (trackable != null) trackable.Enabled = enabled;
    }

    public static int TT_TrackableSettings(int index, CTrackableSettings settings)
    {
        Trackable trackable = Get(index);
        if (trackable == null) return InvalidIndex;
        settings.MinimumMarkerCount = trackable.Settings.MinimumMarkerCount;
        settings.MaxMarkerDeflection = trackable.Settings.MaxMarkerDeflection;
        settings.UseUntrackedRays = trackable.Settings.UseUntrackedRays;
        return Success;
    }

    public static int TT_SetTrackableSettings(int index, CTrackableSettings settings)
    {
        Trackable trackable = Get(index);
        if (trackable == null) return InvalidIndex;
        trackable.Settings = new CTrackableSettings
        {
            MinimumMarkerCount = settings.MinimumMarkerCount,
            MaxMarkerDeflection = settings.MaxMarkerDeflection,
            UseUntrackedRays = settings.UseUntrackedRays
        };
        return Success;
    }

    /// <summary>
    /// Moves the pivot by the body-space offset (metres): the reported position moves with it and
    /// the markers keep their place.
    /// </summary>
    public static int TT_TrackableTranslatePivot(int index, float x, float y, float z)
    {
        Trackable trackable = Get(index);
        if (trackable == null) return InvalidIndex;
        float[] offset = { x, y, z };
        for (int i = 0; i < 3; i++) trackable.Pivot[i] += offset[i];
        for (int i = 0; i < trackable.Markers.Count; i++) trackable.Markers[i] -= offset[i % 3];
        return Success;
    }

    public static bool TT_IsTrackableTracked(int index)
    {
        return Pose(index) != null;
    }

    /// <summary>
    /// Position in metres, orientation as a quaternion and as yaw, pitch and roll in degrees. Left
    /// unchanged while the trackable is not tracked.
    /// </summary>
    public static void TT_TrackableLocation(int index, ref float x, ref float y, ref float z, ref float qx, ref float qy, ref float qz, ref float qw,
        ref float yaw, ref float pitch, ref float roll)
    {
        Body body = Pose(index);
        if (body == null) return;
        float[] p = body.Rotate(Get(index).Pivot);
        x = body.X / 1000f + p[0];
        y = body.Y / 1000f + p[1];
        z = body.Z / 1000f + p[2];
        qx = body.Qx; qy = body.Qy; qz = body.Qz; qw = body.Qw;
        yaw = body.Yaw; pitch = body.Pitch; roll = body.Roll;
    }

    /// <summary>
    /// The markers the frame holds for a tracked trackable, body space, metres.
    /// </summary>
    public static int TT_TrackableMarkerCount(int index)
    {
        Body body = Pose(index);
        return body == null ? 0 : body.Markers.Count;
    }

    public static void TT_TrackableMarker(int index, int markerIndex, ref float x, ref float y, ref float z)
    {
        float[] marker = Pose(index).Markers[markerIndex];
        x = marker[0] / 1000f;
        y = marker[1] / 1000f;
        z = marker[2] / 1000f;
    }

    static Trackable Get(int index)
    {
        lock (_lock) return index >= 0 && index < _trackables.Count ? _trackables[index] : null;
    }

    static Body Pose(int index)
    {
        Trackable trackable = Get(index);
        Frame frame = _frame;
        if (trackable == null || !trackable.Enabled || frame == null) return null;
        return frame.Bodies.FirstOrDefault(b => b.Id == trackable.Id);
    }

    #endregion

    #region Cameras

    public static bool TT_SetCameraSettings(int camera, int videoType, int exposure, int threshold, int intensity)
    {
        if (camera < 0 || camera >= CameraCount) return false;
        CameraState state = _cameras[camera];
        state.VideoType = videoType;
        state.Exposure = exposure;
        state.Threshold = threshold;
        state.Intensity = intensity;
        return true;
    }

    public static int TT_CameraExposure(int camera) { return _cameras[camera].Exposure; }
    public static int TT_CameraIntensity(int camera) { return _cameras[camera].Intensity; }
    public static bool TT_ContinuousIR(int camera) { return _cameras[camera].ContinuousIR; }
    public static void TT_SetContinuousIR(int camera, bool value) { _cameras[camera].ContinuousIR = value; }

    /// <summary>
    /// Each camera's mask is a grid of MaskWidth x MaskHeight cells of MaskGrid pixels.
    /// </summary>
    public static bool TT_CameraMaskInfo(int camera, out int width, out int height, out int grid)
    {
        width = MaskWidth;
        height = MaskHeight;
        grid = MaskGrid;
        return camera >= 0 && camera < CameraCount;
    }

    public static bool TT_CameraMask(int camera, byte[] buffer, int length)
    {
        if (camera < 0 || camera >= CameraCount || length != MaskWidth * MaskHeight) return false;
        Array.Copy(_cameras[camera].Mask, buffer, length);
        return true;
    }

    public static bool TT_SetCameraMask(int camera, byte[] buffer, int length)
    {
        if (camera < 0 || camera >= CameraCount || length != MaskWidth * MaskHeight) return false;
        Array.Copy(buffer, _cameras[camera].Mask, length);
        return true;
    }

    #endregion

    #region Files

    /// <summary>
    /// Project and trackable files (this stand-in's format), one item a line, comma-separated:
    /// "rigidbody,name,id[,enabled,minimum marker count,max marker deflection,use untracked rays,
    /// pivot x,y,z,marker x,y,z,...]" (metres; a recording's heading lines have this form, so a
    /// recording also loads as a trackable file) and, in projects,
    /// "camera,index,video type,exposure,threshold,intensity,continuous IR". Frame lines and the
    /// marker lines after them are skipped.
    /// </summary>
    static int LoadFile(string path, bool replaceTrackables, bool isProject)
    {
        if (!File.Exists(path)) return FileNotFound;
        var trackables = new List<Trackable>();
        try
        {
            foreach (string[] f in File.ReadLines(path).Select(l => l.Split(',')).TakeWhile(f => f[0] != "frame"))
            {
                if (f[0] == "rigidbody")
                {
                    var trackable = new Trackable { Name = f[1], Id = Int(f[2]) };
                    if (f.Length > 3)
                    {
                        trackable.Enabled = f[3] == "1";
                        trackable.Settings = new CTrackableSettings { MinimumMarkerCount = Int(f[4]), MaxMarkerDeflection = Float(f[5]), UseUntrackedRays = f[6] == "1" };
                        trackable.Pivot = f.Skip(7).Take(3).Select(Float).ToArray();
                        trackable.Markers = f.Skip(10).Select(Float).ToList();
                    }
                    trackables.Add(trackable);
                }
                else if (f[0] == "camera" && isProject)
                {
                    TT_SetCameraSettings(Int(f[1]), Int(f[2]), Int(f[3]), Int(f[4]), Int(f[5]));
                    TT_SetContinuousIR(Int(f[1]), f[6] == "1");
                }
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            return Failed;
        }
        lock (_lock)
        {
            if (replaceTrackables) _trackables.Clear();
            _trackables.AddRange(trackables);
        }
        return Success;
    }

    static int SaveFile(string path, bool isProject)
    {
        var lines = new List<string>();
        lock (_lock)
        {
            foreach (Trackable t in _trackables)
            {
                lines.Add(string.Join(",", new[] { "rigidbody", t.Name, Text(t.Id), t.Enabled ? "1" : "0", Text(t.Settings.MinimumMarkerCount),
                    Text(t.Settings.MaxMarkerDeflection), t.Settings.UseUntrackedRays ? "1" : "0" }.Concat(t.Pivot.Concat(t.Markers).Select(v => Text(v)))));
            }
        }
        if (isProject)
        {
            for (int i = 0; i < CameraCount; i++)
            {
                CameraState c = _cameras[i];
                lines.Add(string.Join(",", "camera", Text(i), Text(c.VideoType), Text(c.Exposure), Text(c.Threshold), Text(c.Intensity), c.ContinuousIR ? "1" : "0"));
            }
        }
        try
        {
            File.WriteAllLines(path, lines);
            return Success;
        }
        catch (IOException)
        {
            return Failed;
        }
    }

    internal static int Int(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }
    internal static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    static string Text(IFormattable v) { return v.ToString(null, CultureInfo.InvariantCulture); }

    #endregion
}
