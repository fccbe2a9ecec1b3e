// Stands in for NGUI's UIRect (the NGUI plugin is not here): the base of NGUI's widgets and panels, with the
// started flag that NGUI sets once Start ran and the game's pool sets by reflection.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	protected bool mStarted = false;

	protected virtual void Start()
	{
		mStarted = true;
	}
}
