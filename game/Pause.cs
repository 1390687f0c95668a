/*
 * One static pause flag, shared by the type, not per instance.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{
	public static bool isPaused;
}
