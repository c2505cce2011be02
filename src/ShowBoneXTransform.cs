/*
 * Debug display of this object's local x: Update clears the DebugText text, then LateUpdate, which
 * runs after every Update, appends the grandparent's name and offset and logs values outside -10
 * to -1.
 */
using UnityEngine;

[System.Serializable]
public class ShowBoneXTransform : MonoBehaviour {

	public void Update () {
	    GameObject.Find("/DebugText").guiText.text = string.Empty;
	}

	public void LateUpdate () {
	    string name = transform.parent.parent.name;
	    float off = transform.localPosition.x;
	    GameObject.Find("/DebugText").guiText.text += "\n" + name + ": " + off;
	    
	    if(off < -10f || off > -1f)
	      Debug.Log("out of bound: " + name + " -> " + off);
	}
}
