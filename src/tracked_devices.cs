/*
 * Plain data holders for a tracked pose (position and rotation quaternion), a 2D stick position
 * and a timestamp. The subclasses add nothing; they only tag which headset, hand or stick a value
 * belongs to. to_string gives the fields separated by spaces, and deep_copy builds a new object
 * from the struct values.
 */
using UnityEngine;


public class TrackableDevice
{
    	
    public Vector3 position;
    public Quaternion rotation;
    public TrackableDevice(Vector3 pos, Quaternion rot)
    {
        position.x = pos.x;
        position.y = pos.y;
        position.z = pos.z;
        rotation.x = rot.x;
        rotation.y = rot.y;
        rotation.z = rot.z;
        rotation.w = rot.w;
    }
    /// <summary>
    /// Every rotation component, w included, is set to 0, so the result is a zero quaternion rather
    /// than the identity (w = 1).
    /// </summary>
    public TrackableDevice()
    {
        position.x = 0;
        position.y = 0;
        position.z = 0;
        rotation.x = 0;
        rotation.y = 0;
        rotation.z = 0;
        rotation.w = 0;
    }
    /// <summary>
    /// Seven numbers with single spaces and no trailing space, formatted by float.ToString in the
    /// current culture; position (1,2,3) with identity rotation gives "1 2 3 0 0 0 1".
    /// </summary>
    public string to_string()
    {
        string val = string.Empty;
        val += position.x.ToString() + " " + position.y.ToString() + " " + position.z.ToString() + " ";
        val += rotation.x.ToString() + " " + rotation.y.ToString() + " " + rotation.z.ToString() + " " + rotation.w.ToString();
        return val;
    }
    /// <summary>
    /// Vector3 and Quaternion are structs, so the copy shares no data with the source; the result
    /// is always a base TrackableDevice, even when given a subclass.
    /// </summary>
    public static TrackableDevice deep_copy(TrackableDevice device)
    {
        return new TrackableDevice(device.position, device.rotation);
    }
};

public class Headset : TrackableDevice
{
    public Headset()
    {

    }
    public Headset(Vector3 pos, Quaternion rot):base(pos, rot)
    {

    }
};

public class LeftHandController : TrackableDevice
{
    public LeftHandController()
    {

    }
    public LeftHandController(Vector3 pos, Quaternion rot):base(pos, rot)
    {

    }
};
public class RightHandController : TrackableDevice
{
    public RightHandController()
    {

    }
    public RightHandController(Vector3 pos, Quaternion rot):base(pos, rot)
    {

    }
};

public class Joystick
{
    public Vector2 position;
    public Joystick()
    {
        position.x = 0;
        position.y = 0;
    }
    public Joystick(Vector2 pos)
    {
        position.x = pos.x;
        position.y = pos.y;
    }
    public string to_string()
    {
        return string.Empty + position.x.ToString() + " " + position.y.ToString();
    }
    /// <summary>
    /// Copies the argument, not the instance it is called on.
    /// </summary>
    public Joystick deep_copy(Joystick device)
    {
        return new Joystick(device.position);
    }

};
public class LeftJoystick : Joystick
{
    public LeftJoystick()
    {

    }
    public LeftJoystick(Vector2 pos) : base(pos)
    {

    }
};
public class RightJoystick : Joystick
{
    public RightJoystick()
    {

    }
    public RightJoystick(Vector2 pos) : base(pos)
    {

    }
};

public class Timestamp
{
    public System.DateTime time;
    public Timestamp(System.DateTime t)
    {
        time = t;
    }
};
