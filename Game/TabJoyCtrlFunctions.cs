using UnityEngine;
using System.Collections;

/// <summary>
/// Receives the offer wall's answers and leaves them in statics that Ruby_Sail_Logic polls:
/// st_got "GOT_TOTAL_POINT" with totaltappoint, st_spend "SPENT_POINT_PASSED" or "SPENT_POINT_FAILED"; empty when idle.
/// </summary>
public class TabJoyCtrlFunctions : MonoBehaviour {
	public static string st_got = string.Empty;
	public static string st_spend = string.Empty;
	public static int totaltappoint = 0;
	
	// Total points the player holds on the offer wall
	public virtual void GotTapPoints(string points) {
		totaltappoint = int.Parse(points);
		st_got = "GOT_TOTAL_POINT";
	}
	
	// Points were spent
	public virtual void SpentTapPoints(string points) {
		st_spend = "SPENT_POINT_PASSED";
	}
	
	// Spending failed
	public virtual void SpendTapPointsFailed(string error) {
		st_spend = "SPENT_POINT_FAILED";
	}
}
