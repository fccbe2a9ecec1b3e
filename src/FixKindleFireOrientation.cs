/*
 * Holds a static list of device model strings and defines no behaviour that uses them.
 */
using System.Runtime;
using UnityEngine;
using elbeRo;

[AddComponentMenu("ELBERO/General/Fix Kindle Fire Orientation")]
public class FixKindleFireOrientation : MonoBehaviour
{
    private static string[] kindleModels = new[]
        {
            "Amazon KFTT",
            "Amazon KFJWI",
            "Amazon KFJWA",
            "Amazon KFAPWA",
            "Amazon KFAPWI",
            "Amazon KFTHWA",
            "Amazon KFTHWI",
            "Amazon KFSOWI"
        };
}
