/*
 * Serializable x and z range with defaults x from -1.4 to 1.4 and z from 0.2 to 0.35.
 */
using System;
using UnityEngine;

[Serializable]
public class GeneratorPositionLimit1
{
	
	public float minx;
	public float maxx;
	public float minz;
	public float maxz;

    public GeneratorPositionLimit1()
    {
        minx = -1.4f;
        maxx = 1.4f;
        minz = 0.2f;
        maxz = 0.35f;
    }

}
