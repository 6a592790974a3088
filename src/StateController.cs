/*
 * Holds the scene lookup tables that StateDetails uses: card anchor transforms for each player's
 * CardLocation, and camera anchors by ECameraPosition. The static instance is set in Awake. Each
 * lookup returns the first entry with a matching key; when none matches, it logs a warning and
 * returns null. Camera moves go through CameraManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class StateController : MonoBehaviour
{
    public static StateController instance;
    
    public List<LocationDetails> IraCardLocations;
    public List<LocationDetails> RhinarCardLocations;

    public List<CameraPosition> CameraPositions;

    public GameObject onetoTen;
    public BlackoutController blackout;

    public CameraManager CameraManager;

    private void Awake()
    {
        StateController.instance = this;
    }

    /// <summary>
    /// Hides the onetoTen object and turns the blackout off. Every StateDetails.EnforceState call
    /// runs this.
    /// </summary>
    public void EnforceOneToTen()
    {
        this.onetoTen.SetActive(false);
        this.blackout.Off();
    }

    /// <summary>
    /// StateDetails passes a null result straight to CardAnimator.ForceToPosition.
    /// </summary>
    public Transform GetIraCardLocation(CardLocation _location)
    {
        var location = IraCardLocations.Find(_x => _x.cardLocation == _location);
        if (location == null)
        {
            Debug.LogWarning("Transform not found for Ira location " + _location);
            return null;
        }

        return location.transform;
    }

    public Transform GetRhinarCardLocation(CardLocation _location)
    {
        var location = RhinarCardLocations.Find(_x => _x.cardLocation == _location);
        if (location == null)
        {
            Debug.LogWarning("Transform not found for Rhinar location " + _location);
            return null;
        }

        return location.transform;
    }

    public Transform GetCameraPosition(ECameraPosition _location)
    {
        var location = CameraPositions.Find(_x => _x.cposition == _location);
        if (location == null)
        {
            Debug.LogWarning("Transform not found for Camera position " + _location);
            return null;
        }

        return location.transform;
    }

    /// <summary>
    /// Moves the camera by enum through CameraManager, not through the CameraPositions table that
    /// GetCameraPosition reads.
    /// </summary>
    public void SetCameraPosition(ECameraPosition _location)
    {
        this.CameraManager.MoveToPosition(_location);
    }
}

[Serializable]
public class LocationDetails
{
    public CardLocation cardLocation;
    public Transform transform;
}

[Serializable]
public class CameraPosition
{
    public ECameraPosition cposition;
    public Transform transform;
}
