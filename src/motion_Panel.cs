using UnityEngine;

/// <summary>
/// Only the type of menu_in_game's unused mPanel field.
/// </summary>
public class motion_Panel : MonoBehaviour {
}
