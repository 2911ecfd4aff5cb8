// Stand-in for the text-mesh font plug-in (EasyFontTextMesh) and the device-info bridge (AdManager): SIM country and phone code come from SIM_COUNTRY and PHONE_CODE.
using System;
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
	public string Text = "";
	public Color FontColorTop = Color.white, FontColorBottom = Color.white;
}

public class AdManager : MonoBehaviour
{
	public static string gotSimInfo = "", gotUserLoc = "";
	public virtual void GetInfo()
	{
		gotSimInfo = Environment.GetEnvironmentVariable("SIM_COUNTRY") ?? "US";
		gotUserLoc = (Environment.GetEnvironmentVariable("PHONE_CODE") ?? "1") + "," + gotSimInfo;
	}
}
