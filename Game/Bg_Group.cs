/*
 * Serializable record holding a name, level, cost and texture.
 */
using UnityEngine;

[System.Serializable]
public class Bg_Group {
	public string name;
	public int lvl;
	public int cost;
	public Texture photo;
}
