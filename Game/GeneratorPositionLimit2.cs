/*
 * Serializable x and z range with defaults x from 0.2 to 1.4 and z from -1.4 to 1.4.
 */
using System;
using UnityEngine;

[Serializable]
public class GeneratorPositionLimit2
{
	
	public float minx;
	public float maxx;
	public float minz;
	public float maxz;

    public GeneratorPositionLimit2()
    {
        minx = 0.2f;
        maxx = 1.4f;
        minz = -1.4f;
        maxz = 1.4f;
    }

}
