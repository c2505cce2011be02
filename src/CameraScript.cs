using UnityEngine;

//short hand camera script for intro and outro, loaded to play the damn thing
[System.Serializable]
public class CameraScript : MonoBehaviour {
	/// <summary>
	/// Several CameraScripts on one camera play in component order: each runs for timer seconds,
	/// then enables the next and destroys itself.
	/// </summary>
	public CameraAction action = CameraAction.LookAtTarget;
	public Transform target;
	public float transformSpeed = 1f;
	public float timer = 10f;
	public Vector3 transformVector = Vector3.forward;
	// Use this for initialization
	public void Start () {
		//we need a valid transform
		if(!camera)
			throw new System.Exception("No camera attached!");
		
		//we need a target for this action...
		if(action == CameraAction.LookAtTarget || action == CameraAction.MoveToTarget)
			if(!target) 
				throw new System.Exception("No lookat target defined");	
		
		// Only the first component starts enabled; the others wait their turn.
		Component[] all_cams = GetComponents(typeof(CameraScript));
		//we are not the first, so disable!
		if(all_cams[0] != this)
			enabled = false;
	}
	
	// Update is called once per frame
	public void Update () {
		//info: http://unity3d.com/support/documentation/ScriptReference/Transform-localRotation.html
		if(timer > 0) {
			timer -= Time.deltaTime;
			Vector3 look_off = new Vector3();			
			
			//DO THE THING
			if(action == CameraAction.LookAtTarget) {
				transform.LookAt(target);
			} else if (action == CameraAction.MoveToTarget) {
				//direction
				look_off = target.position - transform.position;
				transform.Translate(look_off.normalized * Time.deltaTime * transformSpeed, Space.World);
			} else if (action == CameraAction.Translate) {
				transform.Translate(transformVector * Time.deltaTime * transformSpeed);
			} else if (action == CameraAction.Rotate) {
				transform.Rotate(transformVector, Time.deltaTime * transformSpeed);
			} else if (action == CameraAction.MoveToTransformVector) {
				// transformVector is used here as a world-space destination, not a direction.
				look_off = transformVector - transform.position;
				transform.Translate(look_off.normalized * Time.deltaTime * transformSpeed, Space.World);	
			}
		} else {
			Component[] all_cams = GetComponents(typeof(CameraScript));
			// The component at index 0 is still this one until Destroy takes effect, so index 1 is
			// the next in the chain.
			if(all_cams.Length > 1)
				(all_cams[1] as CameraScript).enabled = true;
			//SELF DESTRUCT, WE DIE AND INSTANCE GETS ACTIVE COMPONENT
			Object.Destroy(this);
		}	
	}
}
