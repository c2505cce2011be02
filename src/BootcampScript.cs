/*
 * Runs the boot-camp tutorial as a sequence of steps, where each entry of tutorialDefinitions
 * pairs a task type with a message. NextTutorial fades out the old message, advances tutorialIndex
 * and shows the next text. After the last entry it terminates the session and loads the Menu
 * level. Each frame, Update tests the completion rule of the current step's type and starts
 * NextTutorial once that rule holds. tutorialIndex is -1 whenever no step is active, so Update
 * returns early during transitions, and the two wave steps start enemy waves and zero pistol
 * damage until each wave ends.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class BootcampScript : MonoBehaviour
{
	/// <summary>
	/// Message of the current step; a WAIT_5 step ends when this starts fading, or at once if it is
	/// null.
	/// </summary>
	private MessageScript tutorialMessage = null;
	/// <summary>
	/// Stays -1 before the first NextTutorial call and during each fade transition, so Update
	/// cannot complete the same step twice.
	/// </summary>
	private int tutorialIndex = -1;
	private int tutorial_wasdState = 0;
	/// <summary>
	/// Summed absolute raw mouse axes times deltaTime. For example, at 60 fps with a raw Mouse X of
	/// 1 per frame, it passes 0.7 after just over 42 frames.
	/// </summary>
	private float tutorial_mouseMovement = 0f;

	/// <summary>
	/// Type ids are matched against element 0 of each definition, so every id must differ from the
	/// others.
	/// </summary>
	private static int USE_WASD = 0;
	private static int USE_MOUSE = 1;
	private static int USE_JUMP = 8;
	private static int USE_LMB = 2;
	private static int USE_RMB = 3;
	private static int USE_RMB_2 = 5;
	private static int USE_RELOAD = 6;
	private static int USE_SWITCH = 7;
	
	private static int WAIT_5 = 9;
	private static int APPROACH_TENT = 10;
	private static int USE_TENT = 11;
	
	private static int PICKUP_AMMO = 12;
	private static int PICKUP_TOOLBOX = 13;
	private static int TRIGGER_WAVE_1 = 14;
	
	private static int TRIGGER_WAVE_2 = 15;

	/// <summary>
	/// Each entry is {type id, message}, and the array order is the play order. Element 0 is
	/// unboxed with an (int) cast, so it must be an int. Reaching the final entry removes player
	/// control.
	/// </summary>
	private static object[][] tutorialDefinitions = {
		new object[] 
			{WAIT_5,
			"Welcome to the Boot Camp!\n Here you will learn how to play Foreign Legion."},
		new object[] 
			{USE_WASD,
			"Use the \"W, A, S, and D\" keys to move around."},
		new object[] 
			{USE_MOUSE,
			"Use the mouse to look around."},
		
		new object[] 
			{WAIT_5,
			"The town looks peaceful for now.\n" +
			"Let's explore a little bit."},
		new object[] 
			{USE_JUMP,
			"To clear obstacles you can also jump.\n" +
			"Try pressing the \"SPACEBAR\"."},

		//weapon tutes
		new object[] 
			{WAIT_5,
			"Your weapons are your primary tools.\n" +
			"Currently, you are holding a pistol."},
		new object[] 
			{USE_LMB,
			"Use the \"Left Mouse Button\" to fire your pistol."},
		new object[] 
			{USE_RMB,
			"You can also look over the shoulder.\n" +
			"Try pressing the \"Right Mouse Button\"."},
		new object[] 
			{WAIT_5,
			"You can now fire much more accurately.\n" +
			"However, you move much slower."},
		new object[] 
			{WAIT_5,
			"You can easily switch back.\n" +
			"Just press the \"Right Mouse Button\" again."},
		new object[] 
			{WAIT_5,
			"This way you'll fire less accurately,\n" +
			"but you will move around much faster."},
		new object[] 
			{USE_RELOAD,
			"Press the \"R\" key to reload your weapon."},
		new object[] 
			{WAIT_5,
			"Do you see the radar on the top-right?\n" +
			"The white arrow on the radar is you."},
		
		new object[]
			{WAIT_5,
			"Quick, take cover! An enemy is approaching!"},
		new object[] 
			{TRIGGER_WAVE_1,
			"Look for a red dot on your radar. That's him!\n" +
			"Shoot him in the head."},
		new object[] 
			{WAIT_5,
			"Special type of kills give you more score.\n" +
			"Headshots and explosions in particular..."},

		new object[] 
			{APPROACH_TENT,
			"Let's call in for some supplies.\n" +
			"Look for a tent icon on your radar."},
		new object[] 
			{USE_TENT,
			"This is your base of operations.\n" +
			"Walk through the tent to request air support."},
			
		new object[] 
			{WAIT_5,
			"Supplies will now be dropped in town.\n" +
			"Simply find them and pick them up."},
		new object[] 
			{WAIT_5,	
			"Supplies help you recover ammunition.\n" +
			"There are also tools to repair the town hall."},
			
		new object[] 	
			{WAIT_5,
			"Another enemy is approaching!\n" +
			"This one will try to destroy the town hall."},
		new object[] 
			{TRIGGER_WAVE_2,
			"Your mission is to protect the town hall.\n" +
			"Stop him! Shoot his explosives!"},
		
		new object[] 
			{USE_SWITCH,
			"That pistol isn't your only weapon.\n" +
			"Use the \"Mouse Wheel\" to change weapons."},
		new object[] 
			{WAIT_5,
			"These will help you in battle.\n" +
			"Some can even take out entire enemy groups."},

	 	new object[] 
			{WAIT_5,
			"You did well, soldier.\n" +
			"Do you think you're ready for the real deal?"}
	};

	// Use this for initialization
	public void Start () {
		// tutorialMessage is still null here, so this first call moves the index from -1 to 0
		// without waiting.
		StartCoroutine( NextTutorial() );
		// Weapon switching stays blocked until the USE_SWITCH step sets this flag back to true,
		// and it stays true after that.
		FLSystem.allowWeaponSwitch = false;
	}
	
	private static Weapon GetPistol() {
		ThirdPersonController player = FLSystem.GetInstance().GetPlayerController();
		// The wave steps call this every frame to get the pistol whose damage they change.
		return player.SwitchToWeapon(Weapons.PISTOL);
	}

	// Update is called once per frame
	public void Update () {
		//DEFINE ALL THE COMPLETION CASES...
		
		if(tutorialIndex == -1 || FLSystem.endSequenceMode)
			return;

		// The index is always valid here: NextTutorial resets an index of Length to -1 before any
		// yield, so Update never sees it.
		object[] toCheck = tutorialDefinitions[tutorialIndex];
		int type = (int)toCheck[0]; //first part of array element is task type/id
		
		bool complete = false;
		
		//BASIC
		
		//WASD
		if(type == USE_WASD) {
			// Raw axes skip input smoothing, so the 0.25 thresholds react as soon as a key is
			// pressed.
			float vertical = Input.GetAxisRaw("Vertical");
			float horizontal = Input.GetAxisRaw("Horizontal");
			
			//bits: 0->up ; 1->down ; 2->right ; 3->left
			if(vertical > 0.25f)
				tutorial_wasdState |= 1;
			if(vertical < -0.25f)
				tutorial_wasdState |= 2;
			
			if(horizontal > 0.25f)
				tutorial_wasdState |= 4;
			if(horizontal < -0.25f)
				tutorial_wasdState |= 8;
			
			//CHECK THAT WE HAVE MOVED 2+ DIFFERENT ANGLES
			complete = Utils.CountBits(tutorial_wasdState) >= 2;
		}
		//MOUSE MOVEMENT
		else if (type == USE_MOUSE) {
			tutorial_mouseMovement += Mathf.Abs(Input.GetAxisRaw("Mouse X")) * Time.deltaTime;
			tutorial_mouseMovement += Mathf.Abs(Input.GetAxisRaw("Mouse Y")) * Time.deltaTime;
			complete = tutorial_mouseMovement > 0.7f;
		}
		//FIRE!!
		else if (type == USE_LMB) {
			complete = Utils.ShootButton();
		}
		//ADS
		else if (type == USE_RMB) {
			complete = Utils.ZoomButton();
		}
		//RELOAD
		else if (type == USE_RELOAD) {
			complete = Utils.ReloadButtonDown();
		
		}
		//SWITCH
		else if (type == USE_SWITCH) {
			FLSystem.allowWeaponSwitch = true;
			complete = Utils.SwitchWeaponWheel() != 0;
		}
		//JUMP
		else if (type == USE_JUMP) {
			// GetButton is true while the key is held, so holding space completes the step on the
			// first checked frame.
			complete = Input.GetButton("Jump");
		}
		//WAIT FOR EXPIRE
		else if (type == WAIT_5) {
			// WAIT_5 messages are shown with a duration of 5, so the step ends once the message
			// begins to fade.
			if(tutorialMessage)
				complete = tutorialMessage.IsFadingOut();
			else
				complete = true;
		}
		//APPROACH TENT
		else if (type == APPROACH_TENT) {
			Transform tentTF = FLHUD.GetInstance().tentTransform;
			
			//tent no longer exists => completion
			complete = !tentTF || Utils.GetAtlasDistance(FLSystem.GetInstance().GetPlayer().transform, tentTF) < 30f;
		}
		//USE TENT
		else if (type == USE_TENT) {
			TentScript ts = FLHUD.GetInstance().GetTentScript();
			// The step completes once the tent is gone or no longer usable.
			complete = !ts || !ts.CanUse();
		}
		//PICKUP AMMO
		else if (type == PICKUP_AMMO) {
			TentScript ts = FLHUD.GetInstance().GetTentScript();
			complete = ts.GetPickup(PickupType.Ammo) == null;
		}
		//PICKUP REPAIR
		else if (type == PICKUP_TOOLBOX) {
			TentScript ts = FLHUD.GetInstance().GetTentScript();
			complete = ts.GetPickup(PickupType.Repair) == null;
		}
		//TRIGGER WAVE 1
		else if (type == TRIGGER_WAVE_1) {
			WaveSpawner ws = WaveSpawner.GetInstance();
			if(ws) {
				int wsIndex = ws.GetWaveIndex();
				Weapon pistol = GetPistol();
				// On the step's first frame the index is 0, so the wave is started with zero body
				// damage; headshotDamage is left unchanged here, unlike in wave 2.
				if(wsIndex == 0) {
					//before wave 
					pistol.bulletDamage = 0;
					ws.NextWave();
				} else if (wsIndex == 1 && ws.GetWave() == null) {
					//started wave 1, is it over?
					pistol.bulletDamage = FLSystem.playerDamagePistol;
					complete = true;
				}
			}
		}
		//TRIGGER WAVE 2
		else if (type == TRIGGER_WAVE_2) {
			WaveSpawner ws = WaveSpawner.GetInstance();
			if(ws) {
				int wsIndex = ws.GetWaveIndex();
				Weapon pistol = GetPistol();
				// Wave 2 zeroes both body and headshot damage, and both are restored from the
				// FLSystem values once GetWave returns null.
				if(wsIndex == 1) {
					//before wave 
					pistol.bulletDamage = 0;
					pistol.headshotDamage = 0;
					ws.NextWave();
				} else if (wsIndex == 2) {
					//started wave 2, is it over?
					Wave wave = ws.GetWave();
					if(wave == null) {
						pistol.bulletDamage = FLSystem.playerDamagePistol;
						pistol.headshotDamage = FLSystem.playerDamagePistolHeadshot;
						complete = true;
					}
				}
			}
		}
		
		// The coroutine runs synchronously up to its first yield, so tutorialIndex is already -1
		// on later frames and no second coroutine starts.
		if(complete)
			StartCoroutine(NextTutorial());
	}

	private IEnumerator NextTutorial() {
		int wasIndex = tutorialIndex;
		tutorialIndex = -1;
		if(tutorialMessage) {
			tutorialMessage.FadeOut(0.5f);
			// The one-second wait covers the 0.5 s fade before the next message appears.
			yield return new WaitForSeconds(1f);
		}

		tutorialIndex = wasIndex + 1;
		if(tutorialIndex < tutorialDefinitions.Length) {
			//INIT FOR TUTORIAL, DISPLAY MESSAGE
			object[] tutorial = tutorialDefinitions[tutorialIndex];
			int type = (int)tutorial[0];
			object msg = tutorial[1];
			
			// Steps other than WAIT_5 get a duration of -1, and their message is faded out by the
			// next call of this coroutine.
			tutorialMessage =
				FLSystem.GetInstance().ShowMessage((string)msg,
					(type == WAIT_5)?5:-1);

			//LAST MESSAGE, TAKE AWAY PLAYER CONTROL
			if(tutorialIndex == (tutorialDefinitions.Length-1)) {
				ThirdPersonController ctrl = FLSystem.GetInstance().GetPlayerController();
				// The final entry is a WAIT_5 step, so the player cannot move while it shows, and
				// its expiry leads to the exit branch.
				ctrl.SetControllable(false);
			}	
		} else {
			// Keeps Update idle during the 0.5 s before Terminate and the menu load.
			tutorialIndex = -1;
			tutorialMessage = null;
			yield return new WaitForSeconds(0.5f);
			FLSystem.GetInstance().Terminate();
			Persistent.ingameMenu = Persistent.MENUSTART_DIFFMENU;
			Application.LoadLevel("Menu");
		}
	}
}
