using UnityEngine;

/// <summary>
/// The shop's item panel; only its type is used here, as a field of WatchVideoController.
/// </summary>
public class ItemPnlController : MonoBehaviour {
}
