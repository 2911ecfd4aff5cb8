using UnityEngine;

/// <summary>
/// Kind of a shop item (StoreItemSettings).
/// </summary>
public enum KindMenu {
	None
}
