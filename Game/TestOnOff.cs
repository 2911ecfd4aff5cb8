using UnityEngine;

/// <summary>
/// Which server BlackBox talks to: the test script or the release one.
/// </summary>
public enum TestOnOff {
	Test_ON,
	Test_OFF
}
