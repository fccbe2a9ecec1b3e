/*
 * Holds a scroll position field and defines no behaviour.
 */
using UnityEngine;

public class DetectLeaksDisplay : MonoBehaviour 
{
	Vector2 scrollPosition = Vector2.zero;
}
