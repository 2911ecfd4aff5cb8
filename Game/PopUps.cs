/*
 * Serializable holders for a popup group and its O and X buttons.
 */
using UnityEngine;

[System.Serializable]
public class PopUps {

public ESC_Pop escpop;

//------------scriptBase------------------------
public PopUps()
{
// Filled here so escpop is never null.
escpop=new ESC_Pop();
}

}


[System.Serializable]
public class ExitAskPop
{
public GameObject group;
public Transform obutton;
public Transform xbutton;
}


[System.Serializable]
public class ESC_Pop
{
public GameObject group;
public Transform obutton;
public Transform xbutton;
}
