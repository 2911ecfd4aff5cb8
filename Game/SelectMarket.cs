using UnityEngine;

/// <summary>
/// The store the build is made for; its name is sent to the server and picks the billing path.
/// </summary>
public enum SelectMarket {
	LGU_Plus,
	IOS_AppStore,
	Google_Play
}
