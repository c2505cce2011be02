using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Score screen state machine: a won round counts bonuses up in MS_SCORE, then moves to
/// MS_HIGHSCORE; a lost round starts straight on the highscore table.
/// </summary>
[Serializable]
public class FLScore : MonoBehaviour
{
	// =================
	// Basic GUI objects
	// =================	
	public GUISkin 	     guiSkin;
	public GameObject    persistentPrefab;
	public Vector2       scoreSize   = new Vector2(1024, 724);
	public int	         mainMenuSpacer = 10;

	// Overlay animation textures (Finished outline part)
	public Texture 		 overlayTexture;
	public Texture		 bucketTexture;

	// Animation colors
	public Color		 overlayColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	public Color		 bucketColor  = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	
	// Round results first, then the highscore table
	private static int   MS_SCORE		= 0;
	private static int   MS_HIGHSCORE	= 1;
	/// <summary>
	/// UV rects are in 0..1 of a 1024x1024 atlas; drawn size is width * 1024 * placer.y, e.g. 424 *
	/// 1.25 = 530 virtual pixels wide.
	/// </summary>
	private static Rect  roundResultsUV	= Utils.UVRect1024(514, 676, 424, 55);
	public static Rect  highscoreUV		= Utils.UVRect1024(582, 750, 360, 70);
	private int 		 menuState		= MS_SCORE;
	
	// ===================
	// Round/Total Results
	// ===================
	
	// Score summary
	public  TotalScore 	totalScore;
	/// <summary>
	/// Counts up from zero towards totalScore; the drawn bonuses read this copy, so the table
	/// animates while the real values stay fixed.
	/// </summary>
	private TotalScore 	runningScore = new TotalScore();
	
	// Time/Civilians/Killchain/Chicken score varytimes
	public	Vector4		runningScorePeriods = new Vector4(0.03f, 0.03f, 0.03f, 0.03f);
	private	float		runningScoreTimer = 0f;
	
	// Size of result screen in 1024x1024 texture
	public Vector2		roundresultPlacer = new Vector2(-44, 1.25f);
	
	// Text per 1024x1024 virtual screen
	private float		virtualHeight = 1024;
	public  int	        firstLineOffsetY = 30;
	public  int	        spacer1 = 18;

	// Table spacing (real pixels)
	public Vector4 		tableSpacing = new Vector4(45, 570, 850, 990-2);

	// Button boundaries (real pixels)
	public Rect			scoreNextButtonRect     = new Rect(810, 600, 170, 32);
	public Rect			highscoreNextButtonRect = new Rect(810, 600, 170, 32);

	// Small text on different screen parts
	private GUIStyle	labelStyle;
	
	// Bonuses (set same in all scripts)
	public int 			timeBonus = 50;
	public int 			civilianBonus = 50;
	public int 			killchainBonus = 50;
	public int 			chickenBonus = 50;
	
	// Total score animation
	public int			totalScoreTextOffsetY = 10;
	public Vector2 		totalScorePlacer = new Vector2(481, 397);
	public float		totalScoreScale = 2;
	public Rect			bucketTextureScreenRect = new Rect(-56, 0, 160, 160);
	/// <summary>
	/// Drives the total reveal: above 0 the total and sheet fade in, above 1 the Next button
	/// appears, and at 12 the coroutine ends.
	/// </summary>
	private float 		totalScoreAlpha = 0f;
	public float		totalScoreAlphaSpeed = 0.5f;
	public Vector2		highscorePlacer = new Vector2(-44, 1.25f);
	
	
	// ===============
	// Highscore Table
	// ===============
	
	// Spacings and table movement (Real pixels)
	public Vector3  	highscoreTableSpacing = new Vector3(98, 408, 758);
	public Vector4		highscoreTableSpacingSteam = new Vector4(98, 408, 758, 800);
	public float		spacer2 = 10;
	public int			highscoreMaxNameLength = 16;
	
	/// <summary>
	/// Remembered so the mouse-over sound plays once per new tooltip and not on every repaint.
	/// </summary>
	private string		lastToolTip = String.Empty;
	
	// Colors
	public Color		scoreNormalColor = Color.white;
	public Color		scoreHighlightedColor = Color.red;
	/// <summary>
	/// Stays -1 until the upload reports a rank; while it is -1 no table row matches, so none is
	/// highlighted.
	/// </summary>
	public int			newGlobalRank    = -1;		// If >= 0, this is the position of new global record

    // =================
    // Unity AI methods (awake/start)
    // =================	
    // Awake script
    public void Awake()
    {
        // Error checking
        if (!guiSkin)
            throw new Exception("Please assign guiSkin");
        if (!overlayTexture)
            throw new Exception("Please assign overlayTexture");
        if (!bucketTexture)
            throw new Exception("bucketTexture missing!");
        if (!persistentPrefab)
            throw new Exception("Please assign persistentPrefab");

        // Must run before Start, which reads Persistent.totalScore and Persistent.useSteam.
        Persistent.Bootstrap(persistentPrefab);

        Sounds.SetPlayerAudio(Camera.main.audio);
        Sounds.InitSounds(Sounds.SOUNDS_MENU);
    }

	// Start this.
	public void Start()
	{
        // Takes the score handed over by the finished round and clears it, so a later visit to
        // this scene starts with an empty score.
        if (Persistent.totalScore != null)
        {
            totalScore = Persistent.totalScore;
            Persistent.totalScore = null;
        }
        else {
            totalScore = new TotalScore();
        }

		// First steam
		if(Persistent.useSteam) SteamPlugin.RequestLeaderboard(Persistent.difficulty - 1, true);
	
		// Change state
		if (totalScore.hasWon)
		{
			menuState = MS_SCORE;
			StartCoroutine(DoScoreUpdate());
		} 
		else 
		{
			menuState = MS_HIGHSCORE;
			// A lost round gets no bonuses, so the round score is the whole total shown as "Your
			// score".
			totalScore.totalScore = totalScore.roundScore;
		}

        Persistent.SetLockCursor(false);
        Persistent.GetInstance().settings.Validate();
	}

    // Set matrix helper
    private static void SetMatrix(Vector2 offset, float scale)
    {
        GUI.matrix = Matrix4x4.TRS(
            new Vector3(offset.x, offset.y, 0f),
            Quaternion.identity,
            new Vector3(scale, scale, 1f)
        );
    }	

    // Render
    public void OnGUI()
    {
		// Menu skin
		GUI.skin = guiSkin;

		if (Event.current.type == EventType.repaint)
			Persistent.GetInstance().RenderMouseCursor();

		// Font size
        if (labelStyle == null)
            labelStyle = guiSkin.GetStyle("Label");

		// Prevent resizing e.g. to fullscreen
		float fy = Screen.height/virtualHeight;

        // Overlay texture at the edge of screen
        Graphics.DrawTexture(
            new Rect(
                0,
                0, 
                Screen.width,
                Screen.height
            ),
            overlayTexture,
            new Rect(
                0, 
                0.375f,
                1,
                0.625f
            ),
            0,
            0,
            0,
            0,
            overlayColor,
            null
        );

		// Virtual screen
        SetMatrix(
            new Vector2(
                0.5f * (Screen.width - fy * scoreSize.x),
                0.5f * (Screen.height - fy * scoreSize.y)
            ),
            fy
        );

		// Choose menu
		if (menuState == MS_SCORE)
		{
			// Round result menu
			GUI.Window(42, new Rect(0, 0, scoreSize.x, scoreSize.y), DoScoreMenu, String.Empty, GUI.skin.GetStyle("window"));
		}
		else {
			// Steam highscore list
			if(Persistent.useSteam)
			{
				// Highscore menu + steam leaderboard support
				GUI.Window(43, new Rect(0, 0, scoreSize.x, scoreSize.y), DoHighScoreMenuSteam, String.Empty, GUI.skin.GetStyle("window"));
			}
			// Without Steam there is no table, so the round goes on to the menu as the table's Next does
			else {
				Persistent.ingameMenu = Persistent.MENUSTART_MAINMENU;
				Application.LoadLevel("Menu");
			}
		}
	
		// Reset virtual screen
		GUI.matrix = Matrix4x4.identity;
		
		Persistent.GetInstance().DrawVignette();
    }
	
	// Draw text at given textcoordinates
	public void DrawText(int x, int y, string text, TextAnchor textAnchor)
	{
		// Width comes from the text itself, so x and y set the top-left corner whatever the
		// anchor.
		Vector2 textSize = labelStyle.CalcSize(new GUIContent(text));
		
		// Could be negative width?! No... -> +1 anyway...
		DrawText(new Rect(x, y, textSize.x + 1, textSize.y), text, textAnchor);
	}
	
	// Draw text inside a rect.
	public void DrawText(Rect rect, string text, TextAnchor textAnchor)
	{
		// labelStyle is the skin's shared Label style, so the alignment stays set for every later
		// label that uses it.
		labelStyle.alignment = textAnchor;
															
		GUI.Label(rect, text, labelStyle);
	}
	
	// Play roll sound
	private static void PlayRoll() {			
		// Audio already running, dont run two at the same
		if(!Sounds.PlayerIsPlaying())
			Sounds.PlayerPlay("ScoreCounter", Sounds.VOLUME_SCORECOUNTER);
	}

    // =================
    // Custom GUI methods
    // =================
	
	// Display round score screen: save points, new record?, etc...
	public void DoScoreMenu(int windowID)
	{
		GUIStyle guiStyle = GUI.skin.GetStyle("Label");
		float lineHeight = guiStyle.lineHeight;
			
			// Round results
		Rect itemRect = new Rect(scoreSize.x / 2, roundresultPlacer.x, roundresultPlacer.y * roundResultsUV.width * 1024, roundresultPlacer.y * roundResultsUV.height * 1024);
		itemRect.x = itemRect.x - 0.5f * itemRect.width;
			
			Graphics.DrawTexture (itemRect, overlayTexture, roundResultsUV, 0, 0, 0, 0, overlayColor, null);
			
			// Start of table
			float currentY = itemRect.y + itemRect.height + firstLineOffsetY;
			
			// Three columns from tableSpacing: label x..y, multiplier text y..z, value z..w.
			Rect labelRect = new Rect(tableSpacing.x, 0, tableSpacing.y-tableSpacing.x, lineHeight);
			Rect multiplierRect = new Rect(tableSpacing.y, 0, tableSpacing.z-tableSpacing.y, lineHeight);		// Between second and third
			Rect valueRect = new Rect(tableSpacing.z, 0, tableSpacing.w-tableSpacing.z, lineHeight);
			
			labelRect.y = multiplierRect.y = valueRect.y = currentY;
			currentY += lineHeight;
			
			DrawText(labelRect, "ROUND SCORE", TextAnchor.UpperLeft);
			DrawText(valueRect, string.Empty + totalScore.roundScore, TextAnchor.UpperRight);
			
			currentY += 2*spacer1;
			labelRect.y = multiplierRect.y = valueRect.y = currentY;
			
			DrawText(labelRect, "TIME BONUS", TextAnchor.UpperLeft);
			DrawText(multiplierRect, string.Empty + runningScore.timeLeft + " x " + timeBonus, TextAnchor.UpperRight);
			int timebonus = runningScore.timeLeft * timeBonus;
			DrawText(valueRect, string.Empty + timebonus, TextAnchor.UpperRight);
			currentY += lineHeight + spacer1;
			labelRect.y = multiplierRect.y = valueRect.y = currentY;
			
			DrawText(labelRect, "CIVILIAN BONUS", TextAnchor.UpperLeft);
			DrawText(multiplierRect, string.Empty + runningScore.civiliansLeft + " x " + civilianBonus, TextAnchor.UpperRight);
			int civiBonus = runningScore.civiliansLeft * civilianBonus;
			DrawText(valueRect, string.Empty + civiBonus, TextAnchor.UpperRight);
			currentY += lineHeight + spacer1;
			labelRect.y = multiplierRect.y = valueRect.y = currentY;
			
			DrawText(labelRect, "KILLCHAIN BONUS", TextAnchor.UpperLeft);
			DrawText(multiplierRect, string.Empty + runningScore.maxKillchain + " x " + killchainBonus, TextAnchor.UpperRight);
			int killBonus = runningScore.maxKillchain * killchainBonus;
			DrawText(valueRect, string.Empty + killBonus, TextAnchor.UpperRight);
			currentY += lineHeight + spacer1;
			labelRect.y = multiplierRect.y = valueRect.y = currentY;
			
			DrawText(labelRect, "CHICKEN BONUS", TextAnchor.UpperLeft);
			DrawText(multiplierRect, string.Empty + runningScore.chickens + " x " + chickenBonus, TextAnchor.UpperRight);
			int chickBonus = runningScore.chickens * chickenBonus;
			DrawText(valueRect, string.Empty + chickBonus, TextAnchor.UpperRight);
	
			// Draw total score (and bonuses - with 50 pixel offset (unless spacer is changed...) -> maybe configurable parameter?
			currentY = lineHeight + 2 * spacer1 + currentY + spacer1 + totalScoreTextOffsetY;
			
			if (totalScoreAlpha > 0)
			{
				// Total score sheet ("ropy")
				float oldAlpha = GUI.color.a;
				
				Color fadedColor = GUI.color;
				fadedColor.a = totalScoreAlpha;
				// GUI.color returns a copy, so the changed alpha only takes effect when it is
				// assigned back.
				GUI.color = fadedColor;			// Setting .color just copies the given r,g,b,a to local copy...
				
				DrawText(new Rect(0, currentY, scoreSize.x, lineHeight), "TOTAL SCORE", TextAnchor.UpperCenter);				// Go down by a line wide enough...
	
				Color restoredColor = GUI.color;
				restoredColor.a = oldAlpha;
				GUI.color = restoredColor;			// Set back oldalpha...
			}
			
			// Move down
			currentY += lineHeight;
			
			// Total score (sum of everything)
			int roundBonuses = totalScore.roundScore + timebonus + civiBonus + killBonus + chickBonus;
			
			if(totalScoreAlpha > 1.0f)
			{
				if (GUI.Button (scoreNextButtonRect, CreateContent("Next")))
				{
					// Roundbonuses = old totalscore
					if(totalScore.totalScore == 0)
					{
						totalScore.totalScore = roundBonuses;
						
						// Upload score
						if(Persistent.useSteam) SteamPlugin.UploadScore(roundBonuses, Persistent.difficulty - 1);
					}
					
					PlaySelectSound();
	
					menuState = MS_HIGHSCORE;
				}
			}
			
			if (totalScoreAlpha > 0)
			{
				// Draws the total a second time under a larger matrix, totalScoreScale times the
				// virtual screen scale; the matrix is not restored before the window ends.
				float scale = totalScoreScale * Screen.height/virtualHeight;
		
				SetMatrix(new Vector2(
					0.5f * (Screen.width - scale * scoreSize.x),
					0.5f * (Screen.height - scale * scoreSize.y)),
					scale
				);
					
				// Draw this alpha/2 around center...
				float oldAlpha = GUI.color.a;
				Color fadedColor = GUI.color;
				fadedColor.a = totalScoreAlpha;
				GUI.color = fadedColor;	// Setting .color just copies the given r,g,b,a to local copy...
						
				string sum = string.Empty + roundBonuses;
				Vector2 size = guiStyle.CalcSize(new GUIContent(sum));
						
				DrawText(new Rect(totalScorePlacer.x, totalScorePlacer.y, size.x, size.y), sum, TextAnchor.UpperLeft);
				
				// Draw scoresheet at and around of the static score
				int bucketIndex = (int)(totalScoreAlpha * 16);
				bucketIndex = Mathf.Clamp(bucketIndex, 0, 15);
				Rect bucketRect = GetAnimBucketRect(bucketIndex);
				Rect bucketScreenRect = bucketTextureScreenRect;
					
				bucketScreenRect.x = bucketScreenRect.x + totalScorePlacer.x + size.x;
				bucketScreenRect.y = bucketScreenRect.y + totalScorePlacer.y - 0.5f * bucketScreenRect.height;
								
				Graphics.DrawTexture(bucketScreenRect, bucketTexture, bucketRect, 0, 0, 0, 0, bucketColor, null);
					
				// Reset color..
				Color restoredColor = GUI.color;
				restoredColor.a = oldAlpha;
				GUI.color = restoredColor;			// Setting color doesnt set alpha... (allow for future texture uses)
			}
		
		UpdateMouseOver();
	}
	
	// Texture coordinates of a bucket animation frame (4x4 grid)
	public Rect GetAnimBucketRect(int index)
	{
		// Frames go left to right, rows from the top of the texture down, because UV y starts at
		// the bottom; e.g. index 5 gives (0.25, 0.5).
		return new Rect((index % 4) * 0.25f, 0.75f - (index / 4) * 0.25f, 0.25f, 0.25f);
	}
	
		// Display highscores in Steam
	public void DoHighScoreMenuSteam(int windowID)
	{
				// Highscore text (You are xth, to the game...) + Boss picture
				Rect itemRect = new Rect(scoreSize.x / 2, highscorePlacer.x, highscorePlacer.y * highscoreUV.width * 1024, highscorePlacer.y * highscoreUV.height * 1024);
				itemRect.x = itemRect.x - 0.5f * itemRect.width;
				Graphics.DrawTexture (itemRect, overlayTexture, highscoreUV, 0, 0, 0, 0, overlayColor, null);

				// Table first item height pixels
				float currentY = itemRect.y + itemRect.height + spacer2;				
		
				// Rects
				Rect posRect    = new Rect(highscoreTableSpacingSteam.x, currentY, highscoreTableSpacingSteam.y - highscoreTableSpacingSteam.x, labelStyle.lineHeight + spacer2);
				Rect nameRect   = new Rect(highscoreTableSpacingSteam.y, currentY, highscoreTableSpacingSteam.z - highscoreTableSpacingSteam.y, labelStyle.lineHeight + spacer2);
				Rect scoreRect  = new Rect(highscoreTableSpacingSteam.z, currentY, highscoreTableSpacingSteam.w - highscoreTableSpacingSteam.z, labelStyle.lineHeight + spacer2);
				Rect titleRect  = new Rect(highscoreTableSpacingSteam.x, currentY, highscoreTableSpacingSteam.w - highscoreTableSpacingSteam.x, labelStyle.lineHeight + 3 * spacer2);
				
				DrawText(titleRect, Language.difficultyTexts[Persistent.difficulty - 1], TextAnchor.UpperCenter);
				currentY += titleRect.height;
				
				// All lines same height, modify later if needed...
				titleRect.height = posRect.height = nameRect.height = scoreRect.height = labelStyle.lineHeight + spacer2;
		
				// And same offset...
				titleRect.y = posRect.y = nameRect.y = scoreRect.y = currentY;
				
				// Get top 5
				Leaderboard info = SteamPlugin.GetLeaderboard(Persistent.difficulty - 1);
				
			// A null board or one still loading shows a wait line; OnGUI runs every frame, so this
			// redraws until the state changes.
			if(info == null || info.state == SteamPlugin.LBS_INIT || info.state == SteamPlugin.LBS_LOADING_BOARD || info.state == SteamPlugin.LBS_LOADING_ENTRIES)
			{
				DrawText(titleRect, "Retrieving scoreboard data", TextAnchor.MiddleCenter);
				currentY += titleRect.height;
			} else if(info.state == SteamPlugin.LBS_ERROR) {
		        DrawText(posRect, "Error loading scoreboard", TextAnchor.MiddleCenter);
				currentY += titleRect.height;
			} else if(info.state == SteamPlugin.LBS_DONE)
			{
				GUI.color = scoreNormalColor;
				
				// Global rank not got yet, retry later until the upload is done
				if(totalScore.hasWon && newGlobalRank == -1)
				{
					// Results at or above SUS_DONE carry the rank as an offset; the board is
					// requested again so the new entry shows up.
					int result = SteamPlugin.GetScoreUploadState(Persistent.difficulty - 1);
					
					// Got results
					if(result >= SteamPlugin.SUS_DONE)
					{
						// Store new rank
						newGlobalRank = result - SteamPlugin.SUS_DONE;
											
						// Reload info in the future
						SteamPlugin.RequestLeaderboard(Persistent.difficulty - 1, false);
					}
				}
			
				// Actual number...
				GUI.color = scoreNormalColor;
											
				for (int i = 0; i < info.entryCount; i++)
				{
					LeaderboardEntry entry = info.entries[i];
					
					// Highlight own highscore
					int rank = entry.GetPosition();
																																		
					if(newGlobalRank == rank)
						GUI.color = scoreHighlightedColor;
						
					DrawText(posRect,   string.Empty + rank, TextAnchor.UpperLeft);
					DrawText(nameRect,  entry.GetName(),     TextAnchor.UpperLeft);
					DrawText(scoreRect, string.Empty + entry.GetScore(), TextAnchor.UpperRight);
					
					if(newGlobalRank == rank)
						GUI.color = scoreNormalColor;
						
					currentY += posRect.height;
					
					posRect.y = nameRect.y = scoreRect.y = currentY;
				}
			}
			
			currentY += spacer2;
			// Highlight color is set for "Your score" and reset afterwards so later drawing
			// returns to normal.
			GUI.color = scoreHighlightedColor;
			DrawText(new Rect(highscoreTableSpacingSteam.x, currentY, highscoreTableSpacingSteam.w - highscoreTableSpacingSteam.x, labelStyle.lineHeight), "Your score: " + totalScore.totalScore, TextAnchor.UpperCenter); 
			GUI.color = scoreNormalColor;	// Back...
			
				if (GUI.Button (highscoreNextButtonRect, CreateContent("Next")))
				{
					Persistent.ingameMenu = Persistent.MENUSTART_MAINMENU;
	
					PlaySelectSound();
	
					Application.LoadLevel("Menu");
				}
		
		UpdateMouseOver();
	}

    // Play sound helper
    private static void PlaySelectSound()
    {
        Sounds.PlayerPlay("Select", Sounds.VOLUME_MENU_SELECT);
    }
	
	/// <summary>
	/// Tooltip is the button text itself, so UpdateMouseOver can tell when the pointer moves onto a
	/// button.
	/// </summary>
	private static GUIContent CreateContent(string text)
	{
		return new GUIContent(text, text);
	}
	
	private void UpdateMouseOver()
	{
		// Checked only on repaint, where GUI.tooltip holds the hovered control.
		if(Event.current.type == EventType.repaint && GUI.tooltip != lastToolTip)
		{
			if(GUI.tooltip != String.Empty)
				Sounds.PlayerPlay("MouseOver", Sounds.VOLUME_MENU_MOUSEOVER);
				
			lastToolTip = GUI.tooltip;
		}
	}
		
    // ==============
    // Coroutine for scores
    // ==============
	// Do update until animation complete.
	public IEnumerator DoScoreUpdate()
	{	
		// Update until the total score animation has finished
		while(true)
		{
			// Update running time, civilians, killchain and chickens (small modulo check...)
			runningScoreTimer += Time.deltaTime;
			
			// Update all the time (same as counter)
			if(runningScore.timeLeft < totalScore.timeLeft)
			{
				while(runningScoreTimer > runningScorePeriods.x && runningScore.timeLeft < totalScore.timeLeft)
				{
					// Points added
					++runningScore.timeLeft;
					runningScoreTimer  -= runningScorePeriods.x;
					
					// Count to the last number...
					if(runningScore.timeLeft == totalScore.timeLeft)
					{
						// Play sound
						Sounds.PlayerPlay("Score_Time", Sounds.VOLUME_SCORETIME);
						
						// Waiting for the jingle mid-loop means the next category starts only
						// after it finishes.
						yield return new WaitForSeconds(Sounds.GetClipLength("Score_Time"));
					}
				}
							
				PlayRoll();
			}
			else if(runningScore.civiliansLeft < totalScore.civiliansLeft)
			{
				while(runningScoreTimer > runningScorePeriods.y && runningScore.civiliansLeft < totalScore.civiliansLeft)
				{
					++runningScore.civiliansLeft;
					runningScoreTimer -= runningScorePeriods.y;
					
					if(runningScore.civiliansLeft == totalScore.civiliansLeft)
					{
						// Play sound
						Sounds.PlayerPlay("Score_Civilians", Sounds.VOLUME_SCORECIVILIANS);
						
						yield return new WaitForSeconds(Sounds.GetClipLength("Score_Civilians"));
					}
				}
				
				PlayRoll();
			}
			else if(runningScore.maxKillchain < totalScore.maxKillchain)
			{
				while(runningScoreTimer > runningScorePeriods.z && runningScore.maxKillchain < totalScore.maxKillchain)
				{
					++runningScore.maxKillchain;
					runningScoreTimer -= runningScorePeriods.z;
					
					if(runningScore.maxKillchain == totalScore.maxKillchain)
					{
						// Play sound
						Sounds.PlayerPlay("Score_Killchain", Sounds.VOLUME_SCOREKILLCHAIN);
						
						yield return new WaitForSeconds(Sounds.GetClipLength("Score_Killchain"));
					}
				}
				
				PlayRoll();
			}
			else if(runningScore.chickens < totalScore.chickens)
			{
				bool finished = false;
				
				while(runningScoreTimer > runningScorePeriods.w && runningScore.chickens < totalScore.chickens)
				{
					++runningScore.chickens;
					runningScoreTimer -= runningScorePeriods.w;
					
					if(runningScore.chickens == totalScore.chickens)
					{
						// Play sound
						Sounds.PlayerPlay("Score_Chicken", Sounds.VOLUME_SCORECHICKEN);
						
						yield return new WaitForSeconds(Sounds.GetClipLength("Score_Chicken"));
						
						finished = true;
					}
				}
				
				// After the final jingle the loop moves on to the total, so the roll sound would
				// start too late.
				if(!finished)	// Otherwise too late to even try to play roll
					PlayRoll();
			}
			else 
			{
				Sounds.PlayerPlay("Score_Final", Sounds.VOLUME_SCOREFINAL);
			
				while(true)
				{
					// Runs every frame until alpha passes 12; with speed 0.5 that is about 24
					// seconds.
					totalScoreAlpha += totalScoreAlphaSpeed * Time.deltaTime;
				
					if(totalScoreAlpha > 12f)
						yield break;
				
					yield return null;
				}
			}
		
			yield return null;
		}
	}

    public void Main()
    {
    }
}
