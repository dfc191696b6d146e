/*
 * Parses a recorded comma-separated capture file into MocapFrame objects, kept in file order.
 * Rigidbody lines that come before the first frame line supply names by id. Each frame line then
 * starts a new frame and builds its rigid bodies. Each later rigidbody line adds marker positions
 * to the body with the same id in the current frame. Lines whose first field is neither frame nor
 * rigidbody are skipped.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Quadavex.LiveArc.Shared;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Realtime.RigidBodies;


namespace Quadavex.LiveArc.Realtime.Cameras
{
    public class MotiveCapture
    {
        public static IList<MocapFrame> GetMocapFramesFromFile(string path)
        {
            MocapFrame currentMocapFrame = new MocapFrame(0);
            // Names by body id; a body whose id was never named gets no name.
            Dictionary<int, string> rigidBodyNames = new Dictionary<int, string>();
            bool found_first_frame = false;
            List<MocapFrame> oldmocapframes = new List<MocapFrame>();


            // The whole file is read into memory at once, and an empty file yields an empty list.
            string[] recorded = File.ReadAllLines(path);
            string[][] parsed_lines = (from line in recorded
                                       select line.Split(',')).ToArray();


            foreach (string[] split in parsed_lines)
            {
                //Add the current mocap frame to the list of frames before starting a new one
                if (split[0] == "frame")
                {
                    // The frame in progress is stored when the next "frame" line starts, and the
                    // last one after the loop.
                    if (found_first_frame) oldmocapframes.Add(currentMocapFrame);
                    found_first_frame = true;
                    currentMocapFrame = new MocapFrame(Int32.Parse(split[1]));
                    // Bodies are read only when the timestamp field is positive; otherwise the
                    // frame is kept with an empty body list.
                    if (Double.Parse(split[2]) > 0)
                    {
                        // The timestamp is scaled by 1000 and rounded, so 2.5 becomes 2500.
                        currentMocapFrame.NormalizedTimeStamp = Int64.Parse(Math.Round(float.Parse(split[2]) * 1000f).ToString());
                        int slidersx = Int32.Parse(split[3]);
                        for (int i = 0; i < slidersx; i++)
                        {
                            // Each body takes 11 fields starting at index 4: id, x, y, z, the four
                            // quaternion parts, then yaw, pitch and roll. Body 1 therefore starts
                            // at split[15], and its z is negated as it is read.
                            RigidBody x = new RigidBody
                            {
                                Index = i,
                                Name = rigidBodyNames.GetValueOrDefault(Int32.Parse(split[i * 11 + 4])),
                                Id = Int32.Parse(split[i *11 + 4]),
                                Tracked = true,
                                x = float.Parse(split[ i * 11 + 5]),
                                y = float.Parse(split[i * 11 + 6]),
                                z = -float.Parse(split[i * 11 + 7]),
                                qx = float.Parse(split[i * 11 + 8]),
                                qy = float.Parse(split[i * 11 + 9]),
                                qz = float.Parse(split[i * 11 + 10]),
                                qw = float.Parse(split[i * 11 + 11]),
                                Yaw = float.Parse(split[i * 11 + 12]),
                                Pitch = float.Parse(split[i * 11 + 13]),
                                Roll = float.Parse(split[i * 11 + 14])
                            };
                            currentMocapFrame.RigidBodyList.Add(x);
                        }
                    }                    
                }
                if (found_first_frame && split[0] == "rigidbody")
                {
                    // Field 6 holds the marker count, and marker i takes fields 7+3i to 9+3i, so
                    // the second marker is read from fields 10 to 12.
                    int sliders = Int32.Parse(split[6]);
                    for (int i = 0; i < sliders; i++)
                    {
                        // Markers for an id that has no body in the current frame are discarded.
                        RigidBody rb = currentMocapFrame.RigidBodyList.FirstOrDefault(x => x.Id == Int32.Parse(split[4]));
                        if(rb != null) rb.Markers.Add(new Vector3(float.Parse(split[i * 3 + 7]), float.Parse(split[i * 3 + 8]), float.Parse(split[i * 3 + 9])));
                    }
                }
                else if(found_first_frame == false && split[0] == "rigidbody")
                {
                    // Before the first frame, field 1 is the name and field 2 the id; if an id
                    // repeats, the last name wins.
                    rigidBodyNames[Int32.Parse(split[2])] = split[1];
                }
            }

            if (found_first_frame) oldmocapframes.Add(currentMocapFrame);
            return oldmocapframes;
        }
    }
}
