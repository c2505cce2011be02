using UnityEngine;
using System;

[Serializable]
public class BomberScript : MonoBehaviour
{
	public float bombRadius = 20f;
	public int 	 bombDamage = 1000;
	
	private int killCount = 0;
	
	// Use this for initialization
	public void Start()
	{
		AnimationEvent e = null;

		// The clip is shared by every bomber, so only the first one adds the events.
		if (Array.Exists(animation.clip.events, ev => ev.functionName == "DropBomb")) return;

		// 107 frames at 30 fps is about 3.57 seconds; the three bombs drop 0.1 s apart up to that
		// time.
		float totalLength = 107 / 30f;
		
		float[] bombTimes = new float[]{totalLength - 0.1f, totalLength - 0.05f, totalLength};

		foreach(float time in bombTimes)
		{
			e = new AnimationEvent();
			e.time = time;
			e.functionName = "DropBomb";
			animation.clip.AddEvent(e);
		}	
		
		// Vanish
		e = new AnimationEvent();
		// Vanish fires at the clip's own end, which can come after the bomb drops.
		e.time = animation.clip.length;
		e.functionName = "Vanish";
		animation.clip.AddEvent(e);
	}
	
	// Drop a bomb down
	public void DropBomb()
	{
		// Make raycast towards ground
		RaycastHit hit = new RaycastHit();
		
		if (Physics.Raycast(transform.position, new Vector3(0, -1, 0), out hit))
		{
			FLSystem.GetInstance().SpawnAirraidExplosion(hit.point, Quaternion.identity);
		    killCount += FLSystem.ApplySplashDamage(hit.point, bombRadius, bombDamage, bombDamage, FLSystem.DMG_SPLASH_RADIO);
			
			// Kill a bunch?
			if(Persistent.useSteam && killCount >= 5)
				SteamPlugin.UnlockAchievement(eAchievement.Aerial_Bombarment);
		}
	}
	
	// Remove self
	public void Vanish()
	{
		Destroy(gameObject);
	}

    public void Main()
    {
    }
}
