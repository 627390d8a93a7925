/*
 * Holds an editable build name string; the component also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UpdateBuildTime : MonoBehaviour {

    public string buildName;

}
