/*
 * Applies per-background visuals at scene start: Awake sets the offset and tiling of the shared
 * wall material, then Start assigns the wall texture and tints the bottom light and logo.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BG_Starter : MonoBehaviour
{
    public string bgname;
    public Texture WallTexture;
    public Material Wallmaterial;
    public float offset_x;
    public float offset_y;
    public float repeat_x;
    public float repeat_y;
    public Color BottomColor;
    public Color LogoColor;
    public Renderer Wall;
    public Renderer BottomLight;
    public Renderer BottomLogo;

    void Awake()
    {
        Wallmaterial.mainTextureOffset = new Vector2(offset_x, offset_y);
        Wallmaterial.mainTextureScale = new Vector2(repeat_x, repeat_y);
    }

    void Start()
    {
        // Renderer.material gives each renderer its own material instance, so these changes affect
        // only these three renderers.
        Wall.material.mainTexture = WallTexture;
        BottomLight.material.color = BottomColor;
        BottomLogo.material.color = LogoColor;
    }
}
