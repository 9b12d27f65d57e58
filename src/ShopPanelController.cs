using UnityEngine;

/// <summary>
/// The shop panel; only its type is used here, as a field of WatchVideoController.
/// </summary>
public class ShopPanelController : MonoBehaviour {
}
