/*
 * Start picks the texture at the index where myname appears in name_array, then sets a vertical
 * texture offset of 0.5 when im_on (true by default) and 0 otherwise.
 */
using UnityEngine;
using System;

[Serializable]
public class Sushi_M_Parts_Ctrl : MonoBehaviour
{
    public string myname;
    public Texture[] sushitexture;
    public string[] name_array;
    public bool im_on;
    public Sushi_M_Parts_Ctrl()
    {
        this.im_on = true;
    }
    public virtual void Start()
    {
        int i = 0;
        // With no match the material keeps its texture; with several matches, the last one wins.
        for (i = 0; i < name_array.Length; i++)
        {
            if (myname == name_array[i])
            {
                base.renderer.material.mainTexture = sushitexture[i];
            }
        }
        if (this.im_on)
        {
            base.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0.5f));
        }
        else
        {
            base.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
        }
    }
    public virtual void Main()
    {
    }
}
