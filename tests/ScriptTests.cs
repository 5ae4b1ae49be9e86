/*
 * Tests the hand, settings and device scripts by sending Start and Update messages directly
 * instead of running an engine loop. Each HandPresenceTests instance builds a fresh left hand with
 * an Animator-bearing hand prefab and two controller prefabs. It connects fake devices through
 * InputDevices and disconnects them in Dispose. Children renders each child as "name:active", so
 * one assert covers both what spawned and what shows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.XR;
using Xunit;

// Connected devices, standard input and SettingsDisplay.input are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HandPresenceTests : IDisposable
{
    /// <summary>
    /// A device must carry both flags for the presence to pick it up.
    /// </summary>
    private const InputDeviceCharacteristics LeftController = InputDeviceCharacteristics.Controller | InputDeviceCharacteristics.Left;
    private readonly List<InputDevice> devices = new List<InputDevice>();
    private readonly GameObject leftHand = new GameObject("Left Hand");
    private readonly HandPresence presence;

    public HandPresenceTests()
    {
        var hand = new GameObject("Hand");
        hand.AddComponent<Animator>();
        presence = leftHand.AddComponent<HandPresence>();
        presence.controllerCharacteristics = LeftController;
        presence.controllerPrefabs = new List<GameObject> { new GameObject("Left Controller"), new GameObject("Right Controller") };
        presence.handModelPrefab = hand;
    }

    /// <summary>
    /// The device list outlives each test instance, so devices are disconnected here or they would
    /// still be listed in later tests.
    /// </summary>
    public void Dispose() => devices.ForEach(InputDevices.Disconnect);

    /// <summary>
    /// A null features argument becomes an empty dictionary, a device reporting neither Trigger nor
    /// Grip.
    /// </summary>
    private void Connect(string name, InputDeviceCharacteristics characteristics, Dictionary<string, float> features = null)
    {
        devices.Add(InputDevices.Connect(name, characteristics, features ?? new Dictionary<string, float>()));
    }

    private GameObject Child(int index) => leftHand.transform.GetChild(index).gameObject;

    /// <summary>
    /// For a shown controller and hidden hand this gives ["Left Controller:True", "Hand:False"].
    /// </summary>
    private string[] Children() =>
        Enumerable.Range(0, leftHand.transform.childCount).Select(i => Child(i).name + ":" + Child(i).activeSelf).ToArray();

    [Fact]
    public void SpawnsTheHandAndTheControllerNamedLikeTheDeviceOnceOneMatches()
    {
        // A right controller lacks the Left flag, so the following Start and Update spawn nothing.
        Connect("Right Controller", InputDeviceCharacteristics.Controller | InputDeviceCharacteristics.Right);
        leftHand.SendMessage("Start");
        leftHand.SendMessage("Update");
        Assert.Empty(Children());

        Connect("Left Controller", LeftController);
        leftHand.SendMessage("Update");
        // The controller model comes first and the hand second, at child indexes 0 and 1.
        Assert.Equal(new[] { "Left Controller", "Hand" }, Children().Select(child => child.Split(':')[0]));

        // A reconnect replaces the models instead of adding to them.
        InputDevices.Disconnect(devices[1]);
        // An Update is delivered with no matching device between the disconnect and the new
        // connection.
        leftHand.SendMessage("Update");
        Connect("Generic Controller", LeftController);
        leftHand.SendMessage("Update");
        // "Generic Controller" matches no prefab name, so only the hand remains and the earlier
        // controller model is gone.
        Assert.Equal(new[] { "Hand" }, Children().Select(child => child.Split(':')[0]));
    }

    [Fact]
    public void ADeviceNoPrefabIsNamedForGetsTheHandAlone()
    {
        Connect("Generic Controller", LeftController);
        leftHand.SendMessage("Start");
        leftHand.SendMessage("Update");
        // With no prefab named for the device, the hand is the only child and it is active.
        Assert.Equal(new[] { "Hand:True" }, Children());
    }

    [Fact]
    public void ShowControllerShowsTheControllerInsteadOfTheHand()
    {
        Connect("Left Controller", LeftController);
        leftHand.SendMessage("Start");
        leftHand.SendMessage("Update");
        // By default the controller model exists but is inactive while the hand shows.
        Assert.Equal(new[] { "Left Controller:False", "Hand:True" }, Children());

        presence.showController = true;
        leftHand.SendMessage("Update");
        Assert.Equal(new[] { "Left Controller:True", "Hand:False" }, Children());
    }

    [Fact]
    public void TheHandFollowsTriggerAndGripAndGetsZeroForAMissingFeature()
    {
        // Grip is left out to check that a missing feature reads as 0.
        var features = new Dictionary<string, float> { ["Trigger"] = 0.8f };
        Connect("Left Controller", LeftController, features);
        leftHand.SendMessage("Start");
        leftHand.SendMessage("Update");
        // Index 1 is the hand, after the controller model at index 0.
        Animator animator = Child(1).GetComponent<Animator>();
        Assert.Equal((0.8f, 0f), (animator.GetFloat("Trigger"), animator.GetFloat("Grip")));

        // The same dictionary is changed in place, and the next Update picks up 0.2 and 0.5, so
        // values are read every frame.
        features["Trigger"] = 0.2f;
        features["Grip"] = 0.5f;
        leftHand.SendMessage("Update");
        Assert.Equal((0.2f, 0.5f), (animator.GetFloat("Trigger"), animator.GetFloat("Grip")));
    }
}

public class SettingsDisplayTests
{
    [Fact]
    public void GetFieldsStoresTheLineOnceTypedAndKeepsItWhenCanceled()
    {
        var display = new GameObject("Settings").AddComponent<SettingsDisplay>();
        // Standard input holds one line; the second getFields finds end of input, which keeps
        // "alice" unchanged.
        Console.SetIn(new StringReader("alice\n"));
        display.getFields();
        display.gameObject.SendMessage("Update");
        Assert.Equal("alice", SettingsDisplay.input);

        display.getFields();
        display.gameObject.SendMessage("Update");
        Assert.Equal("alice", SettingsDisplay.input);
    }
}

public class TrackedDevicesTests
{
    [Fact]
    public void ToStringGivesTheValuesInOrderInTheCurrentCulture()
    {
        // A comma decimal separator makes "1,5" prove that to_string formats with the current
        // culture.
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        CultureInfo previous = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = comma;
        try
        {
            // Order is position x y z, then rotation x y z w: 1,5 0 2, then 0 0,25 0 1.
            Assert.Equal("1,5 0 2 0 0,25 0 1", new Headset(new Vector3(1.5f, 0, 2), new Quaternion(0, 0.25f, 0, 1)).to_string());
            Assert.Equal("0,5 -1", new LeftJoystick(new Vector2(0.5f, -1)).to_string());
        }
        finally
        {
            // Restored in finally so the comma culture does not leak into later tests.
            CultureInfo.CurrentCulture = previous;
        }
    }

    [Fact]
    public void DeepCopyIsAPlainCopyThatDoesNotFollowTheOriginal()
    {
        var controller = new LeftHandController(new Vector3(1, 2, 3), new Quaternion(4, 5, 6, 7));
        // The copy is a plain TrackableDevice, and the later changes to the original's fields do
        // not reach it.
        TrackableDevice copy = TrackableDevice.deep_copy(controller);
        controller.position.x = 9;
        controller.rotation.w = 9;
        Assert.Equal(typeof(TrackableDevice), copy.GetType());
        Assert.Equal("1 2 3 4 5 6 7", copy.to_string());

        var joystick = new RightJoystick(new Vector2(1, 2));
        // deep_copy is called on the instance here, with the joystick passed as its own argument.
        Joystick joystickCopy = joystick.deep_copy(joystick);
        joystick.position.y = 9;
        Assert.Equal(typeof(Joystick), joystickCopy.GetType());
        Assert.Equal("1 2", joystickCopy.to_string());
    }
}
