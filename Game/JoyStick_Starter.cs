/*
 * Publishes the joystick's transform, speed, rotate and auto-stop settings to static Main_Ctrl
 * fields in Awake, applies its texture, and computes a speed rating in Start.
 */
using UnityEngine;
using System;

[System.Serializable]
public class JoyStick_Starter : MonoBehaviour {

    public string setjoyname;
    public float setjoyspeed;
    public bool setjoyautostop;
    public bool setjoyrotate;
    private float maxrate = 8f;
    private float minjoyspeed = 1;
    private float maxjoyspeed;
    public int joyspeedrate;

    private Main_Ctrl importmain;
    public Texture joytexture;
    public Material joymaterial;

    void Awake() {
    	
        Main_Ctrl.joystickhandle = transform;
        Main_Ctrl.current_joyspeed = setjoyspeed;
        Main_Ctrl.jogshuttle_enable = setjoyrotate;
        Main_Ctrl.autostop_enable = setjoyautostop;
        joymaterial.mainTexture = joytexture;
    }

    void Start() {
        GetJoyAutoRate();
    }
    
    public virtual void GetJoyAutoRate() {
        // With maxjoyspeed left at 0 this is 8*(1-setjoyspeed)+1, truncated: speed 0.5 gives 5,
        // speed 1 gives 1.
        joyspeedrate = (int)((maxrate / (minjoyspeed - maxjoyspeed) * (minjoyspeed - setjoyspeed)) + 1);
    }
}
