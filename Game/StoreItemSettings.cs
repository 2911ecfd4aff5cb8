/*
 * Holds a store item's kind, name and cost as inspector data; the kind starts as KindMenu.None.
 */
using UnityEngine;
using System;

[Serializable]
public class StoreItemSettings : MonoBehaviour
{
    public KindMenu itemKind;
    public string itemname;
    public int itemcost;
    public StoreItemSettings()
    {
        this.itemKind = KindMenu.None;
    }
    public virtual void Main()
    {
    }
}
