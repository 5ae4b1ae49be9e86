// Plays Unity's part for the scripts: builds the scene, runs four frames and presses the settings button.
// Usage: dotnet run --project example -- "<device name>" [trigger] [grip]; the keyboard text comes from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using Google.Protobuf;
using UnityEngine;
using UnityEngine.XR;

// Exits with code 1 before any scene is built when no device name is given; trigger and grip are
// optional.
if (args.Length == 0)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- \"<device name>\" [trigger] [grip]");
    return 1;
}

// The scene, with blank placeholders for the art.
var hand = new GameObject("Hand");
// The Animator on the hand prefab is where Frame later reads Trigger and Grip from on the spawned
// hand child.
hand.AddComponent<Animator>();
var leftHand = new GameObject("Left Hand");
var presence = leftHand.AddComponent<HandPresence>();
// The device connected later gets these same flags, so it is one HandPresence can match.
presence.controllerCharacteristics = InputDeviceCharacteristics.Controller | InputDeviceCharacteristics.Left;
// Both controller prefabs are named like devices; a matching device name gets that prefab spawned
// beside the hand.
presence.controllerPrefabs = new List<GameObject> { new GameObject("Left Controller"), new GameObject("Right Controller") };
presence.handModelPrefab = hand;
var settings = new GameObject("Settings").AddComponent<SettingsDisplay>();
var config = new GameObject("Config").AddComponent<Config>();

// Delivers a frame's Update, then prints what Left Hand shows.
void Frame(string label)
{
    // SendMessage stands in for Unity calling Update once per frame.
    leftHand.SendMessage("Update");
    Console.WriteLine($"{label}: Left Hand has {leftHand.transform.childCount} children");
    for (int i = 0; i < leftHand.transform.childCount; i++)
    {
        GameObject child = leftHand.transform.GetChild(i).gameObject;
        Animator animator = child.GetComponent<Animator>();
        // Only a child with an Animator, the spawned hand, prints a pose; the controller model
        // prints just its active flag.
        string pose = animator ? $", Trigger {animator.GetFloat("Trigger")}, Grip {animator.GetFloat("Grip")}" : "";
        Console.WriteLine($"  {child.name}: {(child.activeSelf ? "active" : "inactive")}{pose}");
    }
}

// Start is delivered once before any frame, as Unity would.
leftHand.SendMessage("Start");
Frame("frame 1, no device");

var features = new Dictionary<string, float>();
// Invariant culture makes "0.8" parse the same on any locale; a missing argument leaves the
// feature out of the dictionary.
if (args.Length > 1) features["Trigger"] = float.Parse(args[1], CultureInfo.InvariantCulture);
if (args.Length > 2) features["Grip"] = float.Parse(args[2], CultureInfo.InvariantCulture);
// Connects with the characteristics the presence looks for, so the next Update can spawn models.
InputDevices.Connect(args[0], presence.controllerCharacteristics, features);

Frame($"frame 2, \"{args[0]}\" connected");
Frame("frame 3");
// The next Update shows the controller model and hides the hand.
presence.showController = true;
Frame("frame 4, showController");

// getFields followed by Update reads one line from standard input into the static
// SettingsDisplay.input.
settings.getFields();
settings.gameObject.SendMessage("Update");
Console.WriteLine($"settings input: \"{SettingsDisplay.input}\"");
Console.WriteLine($"config: player_id {config.player_id}, player_name {config.player_name}, lobby {config.lobby}, " +
                  $"controller_sleep_ms {config.controller_sleep_ms}, heartbeat_sleep_ms {config.heartbeat_sleep_ms}");

// A headset at height 1.6 on y with identity rotation (w = 1).
var headset = new Headset(new Vector3(0, 1.6f, 0), new Quaternion(0, 0, 0, 1));
Console.WriteLine($"headset pose: {headset.to_string()}");
var request = new ADS.ContinuousRequest
{
    Data = new ADS.ContinuousData
    {
        Headset = new ADS.Transform
        {
            Position = new ADS.Vector3 { X = headset.position.x, Y = headset.position.y, Z = headset.position.z },
            Rotation = new ADS.Quaternion { X = headset.rotation.x, Y = headset.rotation.y, Z = headset.rotation.z, W = headset.rotation.w }
        }
    }
};
// The inner request travels as opaque bytes in Data, so reading it back takes two parses, as in
// the next lines.
byte[] bytes = new ADS.Message { SenderId = config.player_id, Type = ADS.Type.Continuous, Data = request.ToByteString() }.ToByteArray();
ADS.Message parsed = ADS.Message.Parser.ParseFrom(bytes);
// parsed.Data is parsed a second time as a ContinuousRequest to recover the headset pose.
Console.WriteLine($"message: {bytes.Length} bytes, parsed back: {parsed.Type} from {parsed.SenderId}, {ADS.ContinuousRequest.Parser.ParseFrom(parsed.Data)}");
return 0;
