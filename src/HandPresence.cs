/*
 * Finds the first XR input device that matches the configured characteristics and spawns a hand
 * model under this object. If a prefab's name matches the device name, it also spawns that
 * controller model. Each frame it then shows either the controller or the hand, and while the hand
 * is shown it drives the hand's Animator from the trigger and grip values. Until a matching device
 * is valid, Update retries the lookup every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.XR;

public class HandPresence : MonoBehaviour
{
    public bool showController = false;
    /// <summary>
    /// Filter for GetDevicesWithCharacteristics; when several devices match, only the first in the
    /// returned list is used.
    /// </summary>
    public InputDeviceCharacteristics controllerCharacteristics;
    public List<GameObject> controllerPrefabs;
    public GameObject handModelPrefab;
    private InputDevice targetDevice;
    private GameObject spawnedController;
    private GameObject spawnedHandModel;
    private Animator handAnimator;

    // Start is called before the first frame update
    void Start()
    {
        TryInitialize();
    }

    /// <summary>
    /// Does nothing when no device matches, leaving every field as it was, so Update's next invalid
    /// check simply tries again.
    /// </summary>
    void TryInitialize()
    {
        List<InputDevice> devices = new List<InputDevice>();
        InputDevices.GetDevicesWithCharacteristics(controllerCharacteristics, devices);


        if(devices.Count > 0)
        {
            targetDevice = devices[0];

            // A reconnect replaces the models spawned for the device before.
            if(spawnedController)
            {
                Destroy(spawnedController);
            }
            if(spawnedHandModel)
            {
                Destroy(spawnedHandModel);
            }

            // Needs an exact name match with the device; with none, no controller is spawned, and
            // showController then hides the hand with nothing shown instead.
            GameObject prefab = controllerPrefabs.Find(controller => controller.name == targetDevice.name);
            if(prefab)
            {
                spawnedController = Instantiate(prefab, transform);
            }
            spawnedHandModel = Instantiate(handModelPrefab, transform);
            handAnimator = spawnedHandModel.GetComponent<Animator>();
        }

    }
    /// <summary>
    /// Writes trigger and grip into the Animator floats "Trigger" and "Grip"; a failed read writes
    /// 0, so the hand relaxes instead of holding the last pose.
    /// </summary>
    void UpdateHandAnimation()
    { 
        float buttonValue;
        if(targetDevice.TryGetFeatureValue(CommonUsages.trigger, out buttonValue))
        {
            handAnimator.SetFloat("Trigger", buttonValue);
        }
        else
        {
            handAnimator.SetFloat("Trigger", 0);
        }

        if(targetDevice.TryGetFeatureValue(CommonUsages.grip, out buttonValue))
        {
            handAnimator.SetFloat("Grip", buttonValue);
        }
        else
        {
            handAnimator.SetFloat("Grip", 0);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // False before the first successful lookup and after the device is lost, which is what
        // triggers a respawn.
        if(!targetDevice.isValid)
        {
            TryInitialize();
        }
        else
        {
            if (showController)
            {
                if (spawnedHandModel)
                {
                    spawnedHandModel.SetActive(false);
                }
                if (spawnedController)
                {
                    spawnedController.SetActive(true);
                }
            }
            else
            {
                if (spawnedHandModel)
                {
                    spawnedHandModel.SetActive(true);
                }
                if (spawnedController)
                {
                    spawnedController.SetActive(false);
                }
                // The animation is only fed while the hand is visible.
                UpdateHandAnimation();
            }
        }
    }
}
