using UnityEngine;
using System;

[System.Serializable]
public class Hole_Area_Checker : MonoBehaviour {
    public Main_Ctrl importmain;

    /// <summary>
    /// Sets the shared flag once any Dolls-tagged collider stays in the hole area. Nothing here
    /// clears it again.
    /// </summary>
    void OnTriggerStay(Collider hit) {
        if (hit.gameObject.tag == "Dolls" && !Main_Ctrl.abouttodrop) { Main_Ctrl.abouttodrop = true; } }

    // Checks If Dolls is currently Over Hole Area

}
