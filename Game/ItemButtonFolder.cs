/*
 * Plain serializable holders pairing two Transforms per tab; ItemButtonFolder creates one of each
 * tab in its field initializers, so all four groups exist before anything is assigned.
 */
using UnityEngine;
using System;

[Serializable]
public class CrainTab
{
    public Transform C1;
    public Transform C2;
}
[Serializable]
public class JoyTab
{
    public Transform J1;
    public Transform J2;
}
[Serializable]
public class BoxTab
{
    public Transform Bo1;
    public Transform Bo2;
}
[Serializable]
public class BGTab
{
    public Transform Bg1;
    public Transform Bg2;
}
[Serializable]
public class ItemButtonFolder
{
    public CrainTab crain = new CrainTab();
    public JoyTab joy = new JoyTab();
    public BoxTab box = new BoxTab();
    public BGTab bg = new BGTab();
}
