/*
 * Fades this object out and then removes it: the alpha of each child MeshRenderer material falls
 * linearly from 1 at startFade seconds after Start to 0 at endFade, after which the object is
 * destroyed.
 */
using UnityEngine;

[System.Serializable]
public class FadeOutPrefab : MonoBehaviour {
	public float startFade = 3;
	public float endFade = 4;
	private float startTime = 0;

	public void Start () {
		startTime = Time.time;
	}

	public void Update () {
		float fade = Time.time-startTime;
		if(fade > startFade){
			if(fade > endFade){
				Destroy(gameObject);
				}else{
				float alpha = 1-(fade-startFade)/(endFade-startFade);
				foreach(MeshRenderer mr in gameObject.GetComponentsInChildren(typeof(MeshRenderer))){
					Color color = mr.material.color;
					color.a = alpha;
					mr.material.color = color;
				}
			}
		}
	}
}
