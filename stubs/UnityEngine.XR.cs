// Stand-in for Unity's XR runtime and its devices, which are not rebuilt here: the example and the
// tests connect devices by hand, and the scripts find and read them as they would in the headset.
using System;
using System.Collections.Generic;

namespace UnityEngine.XR
{
    [Flags]
    public enum InputDeviceCharacteristics
    {
        Controller = 1,
        Left = 2,
        Right = 4
    }

    public struct InputFeatureUsage<T>
    {
        public string name { get; }

        public InputFeatureUsage(string name) => this.name = name;
    }

    public static class CommonUsages
    {
        public static readonly InputFeatureUsage<float> trigger = new InputFeatureUsage<float>("Trigger");
        public static readonly InputFeatureUsage<float> grip = new InputFeatureUsage<float>("Grip");
    }

    public struct InputDevice
    {
        /// <summary>The float features that the device reports, read as they stand at each call.</summary>
        private readonly IDictionary<string, float> features;

        public string name { get; }
        public InputDeviceCharacteristics characteristics { get; }

        internal InputDevice(string name, InputDeviceCharacteristics characteristics, IDictionary<string, float> features)
        {
            this.name = name;
            this.characteristics = characteristics;
            this.features = features;
        }

        public bool isValid => InputDevices.connected.Contains(this);

        public bool TryGetFeatureValue(InputFeatureUsage<float> usage, out float value)
        {
            value = 0;
            return isValid && features.TryGetValue(usage.name, out value);
        }
    }

    public static class InputDevices
    {
        internal static readonly List<InputDevice> connected = new List<InputDevice>();

        /// <summary>Connects a device; a later change to features is what the device reports next.</summary>
        public static InputDevice Connect(string name, InputDeviceCharacteristics characteristics, IDictionary<string, float> features)
        {
            var device = new InputDevice(name, characteristics, features);
            connected.Add(device);
            return device;
        }

        public static void Disconnect(InputDevice device) => connected.Remove(device);

        public static void GetDevicesWithCharacteristics(InputDeviceCharacteristics desiredCharacteristics, List<InputDevice> inputDevices)
        {
            inputDevices.Clear();
            inputDevices.AddRange(connected.FindAll(device => (device.characteristics & desiredCharacteristics) == desiredCharacteristics));
        }
    }
}
