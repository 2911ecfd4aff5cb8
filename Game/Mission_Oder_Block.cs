/*
 * One order row: complete decides whether the V mark or the quantity text shows, applied in Start
 * and again on any Reset call.
 */
using UnityEngine;
using System;

[Serializable]
public class Mission_Oder_Block : MonoBehaviour
{
    public TextMesh ordernametext;
    public TextMesh orderqantext;
    public Renderer Vmark;
    public bool complete;
    public virtual void Start()
    {
        Reset();
    }
    public virtual void Reset()
    {
        // Exactly one of the two renderers ends up enabled.
        if (complete == false)
        {
            Vmark.enabled = false;
            orderqantext.renderer.enabled = true;
        }
        else
        {
            Vmark.enabled = true;
            orderqantext.renderer.enabled = false;
        }
    }
    public virtual void Main()
    {
    }
}
