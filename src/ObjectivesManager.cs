/*
 * Runs one level as a numbered script of steps and decides how the level ends. Start picks the
 * level from GameConstants.selectedLevel, or from the Inspector override, turns on that level's
 * child object and runs the level's LevelN method with the static objectiveCounter at 0. Each
 * later rise of the counter goes through CheckForUpdatedObjective, which calls the same LevelN
 * again so that its switch runs the case for the new step. A step either schedules its own advance
 * with a timed Invoke of ObjectiveUpdater or waits for a call to UpdateObjectiveCounter or
 * ObjectiveUpdater. The last step of each script calls ObjectivesCompleted, which records the
 * level and hands over to LevelManager, while GameOver, the reward methods and MakeLevelFail cover
 * the other endings, with at most one continue per level offered through AdsManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

//The step at which a level completes, set per level in the Inspector
[System.Serializable]
public class LevelObject
{
    /// <summary>
    /// Must equal the counter value of the step whose case calls ObjectivesCompleted, because
    /// CheckForUpdatedObjective finishes the level only when the two match. For the scripts below
    /// that is 9 for level 1, 6 for levels 2 to 5 and 7 to 9, 7 for level 6 and 11 for level 10;
    /// level 0 has no steps.
    /// </summary>
    public int levelObjectives;
}

//Levels for the Inspector override that runs a single level
public enum LevelNo
{
    /// <summary>
    /// Start casts the chosen value straight to an int level index, so the entries must stay in
    /// order from Level0 to Level10 with no explicit values.
    /// </summary>
    Level0,
    Level1,
    Level2,
    Level3,
    Level4,
    Level5,
    Level6,
    Level7,
    Level8,
    Level9,
    Level10
}

public class ObjectivesManager : MonoBehaviour
{
    public GameObject player;
    public GameObject playerCam;
    public LevelNo levelNO;
	/// <summary>
	/// When true, Start overwrites GameConstants.selectedLevel with levelNO, so the scene runs that
	/// level whatever was chosen before it loaded.
	/// </summary>
	public bool selectLevelhere = false;
    private static ObjectivesManager _instance = null;
    /// <summary>
    /// Indexed by GameConstants.selectedLevel in Start, so it needs at least selectedLevel + 1
    /// entries (11 to cover every level), or that lookup throws.
    /// </summary>
    public LevelObject[] levelObjects;
    public int currentWave;
    public ControlsManager controlsManager;
    public LevelManager levelManager;
    public SoundManager soundManager;
    public Interior interior;
    public Fading fader;
    public Animation lockerDoorAnim;
    public static ObjectivesManager instance
    {
        // Falls back to a scene search when called before Awake has run or after the previous
        // instance was destroyed, and returns null if no active ObjectivesManager is loaded.
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ObjectivesManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The instance lives with the gameplay scene: when the scene loads again, the old one is
    /// destroyed with it and reads as null, so the new one takes its place and starts the level.
    /// Any other copy destroys itself, so the static accessor keeps pointing at one object.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        { 
               _instance = this; 
           } 
        else if (_instance != this) 
           { 
               Destroy(gameObject); 
           }
    }

    /// <summary>
    /// These fields are static and outlive scene loads. Start resets them for each level.
    /// </summary>
    public static int objectiveCounter = 0;
    public static bool levelComplete = false;

    public static bool levelFailed = false;
    public static bool gameOver = false;

    /// <summary>
    /// Step count copied from levelObjects in Start, then compared with objectiveCounter to detect
    /// completion.
    /// </summary>
    private int currentLevelObjectives = 0;
    /// <summary>
    /// Counter value last sent to a LevelN method. A step runs only when objectiveCounter differs
    /// from it, so two checks at the same counter value run that step only once.
    /// </summary>
    private int lastObjective = 0;

    /// <summary>
    /// Root object of the running level. Its child 0 marks where the player spawns and respawns,
    /// and higher child indices are scene pieces that single steps switch on and off.
    /// </summary>
    private GameObject levelObject; 
    private int start;
    private int end;

    void OnMap()
    {
        
    }

    void OffMap()
    {
        
    }

    /// <summary>
    /// Invoked one second after completion is detected. It turns the player and camera back on,
    /// since most final steps switch them off for a closing scene, then lets LevelManager show the
    /// result and switches this manager's object off.
    /// </summary>
    void LevelComplete()
    {
         
        player.SetActive(true);
        playerCam.SetActive(true);
        levelManager.LevelComplete();
        gameObject.SetActive (false);
    }

    /// <summary>
    /// Acts only while levelFailed is set and clears it first, so a second call does nothing.
    /// Unlike MakeLevelFail, it also hides the player controls, the objective and the pause UI
    /// before LevelManager shows the failure.
    /// </summary>
    public void CheckForLevelFailed()
    {
        if(levelFailed)
        {
            levelFailed = false;
            controlsManager.HidePlayerControls();
            controlsManager.HideCurrentObjective();
            levelManager.LevelFailed();
            controlsManager.HidePause();
            gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// Ignored once levelComplete is true, so a failure that arrives during the one-second wait
    /// before LevelComplete cannot override a finished level. Time scale goes back to 1 first
    /// because GameOverEffects may have left it at 0. levelFailed stays true here until Start
    /// clears it for the next level.
    /// </summary>
    public void MakeLevelFail()
    {
        if(!levelComplete)
        {
            MakeTimeScaleNormal();
            playerCam.SetActive(true);
            levelFailed = true;
            levelManager.LevelFailed();
            gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// Offers one continue per level: Start clears GameConstants.rewardedVideo and the first call
    /// here sets it, so any later call goes straight to MakeLevelFail. On iOS and Android the offer
    /// also needs a rewarded video or a levelMini interstitial to be available, and without one the
    /// level fails at once. Other platforms always offer the first continue.
    /// </summary>
    public void GameOver()
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if(!GameConstants.rewardedVideo && (AdsManager.Instance.RewardedVideoAvaible() || AdsManager.Instance.InterstitialAvaible(Position.levelMini)))
            {
                GameConstants.rewardedVideo = true;
                controlsManager.HidePlayerControls();
                controlsManager.HideCurrentObjective();
                controlsManager.HidePause();
                // Deferred through Invoke rather than called directly. GameOverEffects then
                // freezes time and shows the game over screen.
                Invoke("GameOverEffects", 0);
            }
            else
            {
                MakeLevelFail();
            }
            
        }
        else
        {
            if(!GameConstants.rewardedVideo)
            {
                GameConstants.rewardedVideo = true;
                controlsManager.HidePlayerControls();
                controlsManager.HideCurrentObjective();
                controlsManager.HidePause();
                Invoke("GameOverEffects", 0);
            }
            else
            {
                MakeLevelFail();
            }
        }
        
    }

    /// <summary>
    /// Time scale 0 holds gameplay while the game over screen is up. GetReward and MakeLevelFail
    /// both set it back to 1.
    /// </summary>
    void GameOverEffects()
    {
        MakeTimeScaleStop();
        levelManager.GameOver();
    }

    /// <summary>
    /// rewardType 0 respawns the player through GetReward, and any other value goes to
    /// GetRewardBullets. On mobile, a rewarded video is shown and the type is bound in AdsManager,
    /// with nothing granted in this call. If only an interstitial is available, the reward is
    /// granted right after showing it, and with no AdsManager or no ad nothing is granted. On other
    /// platforms the reward is granted directly.
    /// </summary>
    public void ShowRewardedVideoToGetReward(int rewardType)
    {   
        if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if(AdsManager.Instance)
            {
                if(AdsManager.Instance.RewardedVideoAvaible())
                {
                    AdsManager.Instance.ShowRewardedVideo();
                    AdsManager.Instance.BindReward(rewardType);
                }
                else if(AdsManager.Instance.InterstitialAvaible(Position.levelMini))
                {
                    AdsManager.Instance.ShowAdd1(Position.levelMini);

                    if(rewardType == 0)
                    {
                        GetReward();
                    }
                    else
                    {
                        GetRewardBullets();
                    }
                    
                }
            }  
        }
        else
        {
            if(rewardType == 0)
            {
                GetReward();
            }
            else
            {
                GetRewardBullets();
            }
        }

        // Plays in every branch, including the ones where no reward is given.
        soundManager.playButtonSound();
    }

    /// <summary>
    /// Continues play after a game over by putting the player back at the level's spawn point,
    /// child 0 of levelObject, and restoring time and the gameplay UI.
    /// </summary>
    public void GetReward()
    {
        gameOver = false;
        // Kinematic is switched off while the transform is moved and switched on again afterwards,
        // so the body ends up kinematic, as MakeKienamatic leaves it.
        player.GetComponent<Rigidbody>().isKinematic = false;
        player.transform.position = levelObject.transform.GetChild(0).position;
        // Lifts the player 1 unit above the spawn point; a spawn at y = 2.5 puts the player at y =
        // 3.5.
        player.transform.position = new Vector3 (player.transform.position.x ,player.transform.position.y + 1f,player.transform.position.z);
        player.transform.rotation = levelObject.transform.GetChild(0).rotation;
        player.GetComponent<Rigidbody>().isKinematic = true;
        GameConstants.getRewardChecked = false;
        // Undoes the time scale of 0 that GameOverEffects set.
        MakeTimeScaleNormal();
        controlsManager.UnHidePlayerControls();
        controlsManager.UnHidePause();
        levelManager.HideGameOver();
        if(AdsManager.Instance)
        {
            // Clears the binding for reward type 0 that ShowRewardedVideoToGetReward may have
            // made.
            AdsManager.Instance.UnBindReward(0);
        }
    }

    /// <summary>
    /// Only clears the AdsManager binding for reward type 1. Nothing else in this class changes.
    /// </summary>
    public void GetRewardBullets()
    {
        if(AdsManager.Instance)
        {
            AdsManager.Instance.UnBindReward(1);
        }
    }

    /// <summary>
    /// Central dispatch after each counter change. The first branch needs the counter to equal the
    /// level's step count and levelComplete to be set, and only ObjectivesCompleted sets it
    /// mid-level. For level 2 with levelObjectives 6, step 6 calls ObjectivesCompleted, this method
    /// runs again with the counter at 6 and the level finishes. If the numbers differ, the nested
    /// run finds lastObjective already equal to the counter and does nothing, so no completion
    /// follows.
    /// </summary>
    public void CheckForUpdatedObjective()
    {
        if(objectiveCounter == currentLevelObjectives && levelComplete)
        {
            #region LevelUpdatedHere
            levelComplete = true;
            // Saves selectedLevel as the highest completed level if it is above the stored value.
            UpdateCompletedLevels(GameConstants.selectedLevel);
            controlsManager.HidePause();
            controlsManager.HidePlayerControls();
			ControlsManager.Instance.HideMapButton();
            // Waits one second before LevelComplete hands over to LevelManager.
            Invoke("LevelComplete",1);
            #endregion
        }
        else if(objectiveCounter != lastObjective)
        {
            // Recorded before the dispatch, so a nested call made from inside the step at the same
            // counter value does not count as a new step.
            lastObjective = objectiveCounter;
            #region LevelObjectiveUpdationHere
            // Level 0 has no script, so its counter changes do nothing here.
            switch(GameConstants.selectedLevel)
            {
                case 0:
                {
                    
                }
                break;

                case 1:
                {
                    Level1();
                }
                break;

                case 2:
                {
                    Level2();
                }
                break;

                case 3:
                {
                    Level3();
                }
                break;

                case 4:
                {
                    Level4();
                }
                break;

                case 5:
                {
                    Level5();
                }
                break;

                case 6:
                {
                    Level6();
                }
                break;

                case 7:
                {
                    Level7();
                }
                break;

                case 8:
                {
                    Level8();
                }
                break;

                case 9:
                {
                    Level9();
                }
                break;

                case 10:
                {
                    Level10();
                }
                break;
            }
            #endregion
        }
    } 
    
     /// <summary>
     /// Runs once per scene load and has to come before any step advance, because it resets the
     /// statics and sets levelObject and currentLevelObjectives, which the steps and the completion
     /// check read.
     /// </summary>
     void Start()
    {
        GameConstants.shouted = false;
        GameConstants.rewardedVideo = false;

        levelFailed = false;
        objectiveCounter = 0;
        levelComplete = false;
        lastObjective = 0;
        // Time.timeScale is global, so a scale of 0 or 0.4 left over from the previous level is
        // undone here.
        Time.timeScale = 1;
        GameConstants.MainMenuAdd = true;
        GameConstants.getRewardChecked = false;
        if(soundManager)
        {
            soundManager.PlayGamePlaySound();
        }
		if (selectLevelhere) {
			GameConstants.selectedLevel = (int)levelNO;
		}
		// The children of this object are the level roots in level order: selectedLevel 3
		// activates child 3. The other level children keep whatever state they have in the scene.
		levelObject = transform.GetChild(GameConstants.selectedLevel).gameObject;
        levelObject.SetActive(true);
        // Throws if levelObjects has no entry at selectedLevel.
        currentLevelObjectives = levelObjects[GameConstants.selectedLevel].levelObjectives;
        GameConstants.levelObjectiveTextNo = 0;
        GameConstants.tutorialCompleted = false;
        
        #region StartingLevelObjectives
        // Runs step 0 directly, without CheckForUpdatedObjective. lastObjective is 0, so the first
        // advance to 1 counts as a change and runs step 1.
        switch(GameConstants.selectedLevel)
        {
            case 0:
            {
                
            }
            break;


            case 1:
            {
                Level1();
            }
            break;

            case 2:
            {
                Level2();
            }
            break;

            case 3:
            {
                Level3();
            }
            break;

            case 4:
            {
                Level4();
            }
            break;

            case 5:
            {
                Level5();
            }
            break;

            case 6:
            {
                Level6();
            }
            break;

            case 7:
            {
                Level7();
            }
            break;

            case 8:
            {
                Level8();
            }
            break;

            case 9:
            {
                Level9();
            }
            break;

            case 10:
            {
                Level10();
            }
            break;
        }
        #endregion

        if(AdsManager.Instance)
        {
            AdsManager.Instance.screen = CurrentScreen.GamePlay;
        }

        if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if(AdsManager.Instance)
            {
                // Passes AdsManager a label built from the level index, for example "Level 4", on
                // mobile only.
                AdsManager.Instance.ShowStat("Level "+ GameConstants.selectedLevel);
            }
        }
    }

    /// <summary>
    /// Same placement as step 0 of each level, without the 1-unit lift that GetReward adds.
    /// </summary>
    private void PlacePlayer()
    {
        player.transform.position = levelObject.transform.GetChild(0).position;
        player.transform.rotation = levelObject.transform.GetChild(0).rotation;
    }

    /// <summary>
    /// Leaves the player's Rigidbody kinematic, so forces and collisions no longer move it.
    /// </summary>
    private void MakeKienamatic()
    {
        player.GetComponent<Rigidbody>().isKinematic = true;
    }

    #region LevelObjectives
    /// <summary>
    /// Step script for level 1, with cases 0 to 9. Each case runs once when the counter reaches its
    /// value. Cases that end with Invoke("ObjectiveUpdater", n) advance on their own after n
    /// seconds, and cases without it hold the level until a public advance method is called.
    /// </summary>
    void Level1()
    {
        switch(objectiveCounter)
        {
            // Step 0 starts a fade, places the player on child 0 and advances after the same 2
            // seconds that the fade-out waits.
            case 0:
            {
                // Only levels 1, 4, 6 and 10 call interior.SetActiveState at their start.
                interior.SetActiveState();
                FadeIn();    
                Invoke("FadeOut",2);
                player.transform.position = levelObject.transform.GetChild(0).position;
                player.transform.rotation = levelObject.transform.GetChild(0).rotation;
                ControlsManager.Instance.HideMapButton();
                Invoke("ObjectiveUpdater",2f);
            }
            break;

            // Level dialogue numbers run one below the level: 0 here, then 1 for level 2, up to 9
            // for level 10. This step waits for an advance.
            case 1:
            {
                GameConstants.levelObjectiveTextNo = 0;
                ControlsManager.Instance.UnHideObjectiveDialogue();
            }
            break;
            
            // Hands control to the player and replaces the dialogue with objective text 0.
            case 2:
            {
                ControlsManager.Instance.UnHidePlayerControls();
                ControlsManager.Instance.HideObjectiveDialogue();
                
                GameConstants.objectiveTextNo = 0;
                ControlsManager.Instance.UnHideCurrentObjective();
            }
            break;

            // Takes the controls away and shows the map button, then waits for an advance.
            case 3:
            {
                ControlsManager.Instance.HidePlayerControls();
                ControlsManager.Instance.UnHideMapButton();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 28;
                ControlsManager.Instance.UnHideCurrentObjective();
            }
            break;

            case 4:
            {
                // Turns on child 2 of the level before giving the controls back.
                levelObject.transform.GetChild(2).gameObject.SetActive(true);
                ControlsManager.Instance.UnHidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 1;
                ControlsManager.Instance.UnHideCurrentObjective();
            }
            break;

            // Takes the controls away and shows the action file button, with no advance scheduled,
            // so the level waits here.
            case 5:
            {
                ControlsManager.Instance.HideCurrentObjective();
                ControlsManager.Instance.HidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 2;
                ControlsManager.Instance.UnHideCurrentObjective();
                ControlsManager.Instance.UnHideActionFileButton();
            }
            break;

            // Hides the map button and objective and starts a fade, then advances after 2 seconds.
            case 6:
            {
                ControlsManager.Instance.HideMapButton();
                ControlsManager.Instance.HideCurrentObjective();
                FadeIn();    
                Invoke("FadeOut",2);
                Invoke("ObjectiveUpdater",2);
            }
            break;

            // Player and camera go off and child 4 comes on. They stay off until LevelComplete
            // turns them back on.
            case 7:
            {
                player.SetActive(false);
                playerCam.SetActive(false);
                levelObject.transform.GetChild(4).gameObject.SetActive(true);
                Invoke("ObjectiveUpdater",1f);
            }
            break;

            // Hides child 3 of the level and moves to the final step 2 seconds later.
            case 8:
            {
                levelObject.transform.GetChild(3).gameObject.SetActive(false);
                Invoke("ObjectiveUpdater",2);
            }
            break;
            
            // Final step. It completes the level only if levelObjects[1].levelObjectives is 9.
            case 9:
            {
                ControlsManager.Instance.HideCurrentObjective();
                ObjectivesCompleted();
            }
            break;
        }
        
    }

    /// <summary>
    /// Same opening as level 1 but without interior or map button handling, ending at step 6.
    /// </summary>
    void Level2()
    {
        switch(objectiveCounter)
        {
            case 0:
            {
                FadeIn();    
                Invoke("FadeOut",2);
                player.transform.position = levelObject.transform.GetChild(0).position;
                player.transform.rotation = levelObject.transform.GetChild(0).rotation;
                Invoke("ObjectiveUpdater",2);
            }
            break;

            case 1:
            {
                GameConstants.levelObjectiveTextNo = 1;
                ControlsManager.Instance.UnHideObjectiveDialogue();
            }
            break;
            
            case 2:
            {
                ControlsManager.Instance.UnHidePlayerControls();
                ControlsManager.Instance.HideObjectiveDialogue();
                
                GameConstants.objectiveTextNo = 3;
                ControlsManager.Instance.UnHideCurrentObjective();
            }
            break;

            // Shows text 9 for 3 seconds with the controls hidden, then advances on its own.
            case 3:
            {
                ControlsManager.Instance.HidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 9;
                ControlsManager.Instance.UnHideCurrentObjective();
                Invoke("ObjectiveUpdater",3);
            }
            break;


            // Gives the controls back with text 10 and turns on child 2, then waits for an
            // advance.
            case 4:
            {
                ControlsManager.Instance.UnHidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 10;
                ControlsManager.Instance.UnHideCurrentObjective();
                levelObject.transform.GetChild(2).gameObject.SetActive(true);
            }
            break;

            // Hides the controls, map button and objective, then moves to the final step after 2
            // seconds.
            case 5:
            {
                ControlsManager.Instance.HideMapButton();
                ControlsManager.Instance.HideCurrentObjective();
                ControlsManager.Instance.HidePlayerControls();
                Invoke("ObjectiveUpdater",2);
            }
            break;

            case 6:
            {
                ControlsManager.Instance.HideCurrentObjective();
                ObjectivesCompleted();
            }
            break;
        }
    }

    /// <summary>
    /// Levels 3 to 9 share one script: fade and spawn, dialogue, objective, action button, fade,
    /// closing scene, completion. They differ in their dialogue and objective text numbers; level 4
    /// and level 6 also call interior.SetActiveState, and level 6 adds a slow-motion step.
    /// </summary>
    void Level3()
    {
        switch(objectiveCounter)
        {
            case 0:
            {
                FadeIn();    
                Invoke("FadeOut",2);
                player.transform.position = levelObject.transform.GetChild(0).position;
                player.transform.rotation = levelObject.transform.GetChild(0).rotation;
                Invoke("ObjectiveUpdater",2);
            }
            break;

            case 1:
            {
                GameConstants.levelObjectiveTextNo = 2;
                ControlsManager.Instance.UnHideObjectiveDialogue();
            }
            break;
            
            case 2:
            {
                ControlsManager.Instance.UnHidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 11;
                ControlsManager.Instance.UnHideCurrentObjective();
            }
            break;

            // Shows the action button with the controls hidden and waits for an advance.
            case 3:
            {
                ControlsManager.Instance.HidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 12;
                ControlsManager.Instance.UnHideCurrentObjective();
                ControlsManager.Instance.UnHideActionButton();
            }
            break;

            // Starts a fade and moves on after 2 seconds, the same moment FadeOut is invoked.
            case 4:
            {
                ControlsManager.Instance.HideMapButton();
                FadeIn();    
                Invoke("FadeOut",2);
                Invoke("ObjectiveUpdater",2);
            }
            break;
            
            // Swaps child 2 for child 3 and turns the player and camera off, then allows 5 seconds
            // before step 6 completes the level.
            case 5:
            {
                ControlsManager.Instance.HideCurrentObjective();
                levelObject.transform.GetChild(2).gameObject.SetActive(false);
                levelObject.transform.GetChild(3).gameObject.SetActive(true);
                player.SetActive(false);
                playerCam.SetActive(false);
                Invoke("ObjectiveUpdater",5);
            }
            break;

            case 6:
            {
                ObjectivesCompleted();
            }
            break;
        }
    }

    /// <summary>
    /// Same script as level 3, with interior.SetActiveState at step 0, dialogue 3 and objective
    /// texts 13 and 12.
    /// </summary>
    void Level4()
    {
        switch(objectiveCounter)
        {
            case 0:
            {
                interior.SetActiveState();
                FadeIn();    
                Invoke("FadeOut",2);
                player.transform.position = levelObject.transform.GetChild(0).position;
                player.transform.rotation = levelObject.transform.GetChild(0).rotation;
                Invoke("ObjectiveUpdater",2);
            }
            break;

            case 1:
            {
                GameConstants.levelObjectiveTextNo = 3;
                ControlsManager.Instance.UnHideObjectiveDialogue();
            }
            break;
            
            case 2:
            {
                ControlsManager.Instance.UnHidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 13;
                ControlsManager.Instance.UnHideCurrentObjective();
            }
            break;

            case 3:
            {
                ControlsManager.Instance.HidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 12;
                ControlsManager.Instance.UnHideCurrentObjective();
                ControlsManager.Instance.UnHideActionButton();
            }
            break;

            case 4:
            {
                ControlsManager.Instance.HideMapButton();
                FadeIn();    
                Invoke("FadeOut",2);
                Invoke("ObjectiveUpdater",2);
            }
            break;
            
            case 5:
            {
                ControlsManager.Instance.HideCurrentObjective();
                levelObject.transform.GetChild(2).gameObject.SetActive(false);
                levelObject.transform.GetChild(3).gameObject.SetActive(true);
                player.SetActive(false);
                playerCam.SetActive(false);
                Invoke("ObjectiveUpdater",5);
            }
            break;

            case 6:
            {
                ObjectivesCompleted();
            }
            break;
        }
    }

    /// <summary>
    /// Same script as level 3, with dialogue 4 and objective texts 15 and 16.
    /// </summary>
    void Level5()
    {
        switch(objectiveCounter)
        {
            case 0:
            {
                FadeIn();    
                Invoke("FadeOut",2);
                player.transform.position = levelObject.transform.GetChild(0).position;
                player.transform.rotation = levelObject.transform.GetChild(0).rotation;
                Invoke("ObjectiveUpdater",2);
            }
            break;

            case 1:
            {
                GameConstants.levelObjectiveTextNo = 4;
                ControlsManager.Instance.UnHideObjectiveDialogue();
            }
            break;
            
            case 2:
            {
                ControlsManager.Instance.UnHidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 15;
                ControlsManager.Instance.UnHideCurrentObjective();
            }
            break;

            case 3:
            {
                ControlsManager.Instance.HidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 16;
                ControlsManager.Instance.UnHideCurrentObjective();
                ControlsManager.Instance.UnHideActionButton();
            }
            break;

            case 4:
            {
                ControlsManager.Instance.HideMapButton();
                FadeIn();    
                Invoke("FadeOut",2);
                Invoke("ObjectiveUpdater",2);
            }
            break;
            
            case 5:
            {
                ControlsManager.Instance.HideCurrentObjective();
                levelObject.transform.GetChild(2).gameObject.SetActive(false);
                levelObject.transform.GetChild(3).gameObject.SetActive(true);
                player.SetActive(false);
                playerCam.SetActive(false);
                Invoke("ObjectiveUpdater",5);
            }
            break;

            case 6:
            {
                ObjectivesCompleted();
            }
            break;
        }
    }

    /// <summary>
    /// Level 3's script with interior.SetActiveState, dialogue 5 and texts 17 and 18, plus an extra
    /// step 6, so completion comes at step 7.
    /// </summary>
    void Level6()
    {
        switch(objectiveCounter)
        {
            case 0:
            {
                interior.SetActiveState();
                FadeIn();    
                Invoke("FadeOut",2);
                player.transform.position = levelObject.transform.GetChild(0).position;
                player.transform.rotation = levelObject.transform.GetChild(0).rotation;
                Invoke("ObjectiveUpdater",2);
            }
            break;

            case 1:
            {
                GameConstants.levelObjectiveTextNo = 5;
                ControlsManager.Instance.UnHideObjectiveDialogue();
            }
            break;
            
            case 2:
            {
                ControlsManager.Instance.UnHidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 17;
                ControlsManager.Instance.UnHideCurrentObjective();
            }
            break;

            case 3:
            {
                ControlsManager.Instance.HidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 18;
                ControlsManager.Instance.UnHideCurrentObjective();
                ControlsManager.Instance.UnHideActionButton();
            }
            break;

            case 4:
            {
                ControlsManager.Instance.HideMapButton();
                FadeIn();    
                Invoke("FadeOut",2);
                Invoke("ObjectiveUpdater",2);
            }
            break;
            
            case 5:
            {
                ControlsManager.Instance.HideCurrentObjective();
                levelObject.transform.GetChild(2).gameObject.SetActive(false);
                levelObject.transform.GetChild(3).gameObject.SetActive(true);
                player.SetActive(false);
                playerCam.SetActive(false);
                Invoke("ObjectiveUpdater",5);
            }
            break;

            case 6:
            {
                // Turns on child 4 and slows time to 0.4. Invoke delays count scaled time, so the
                // 3-second wait lasts about 3 / 0.4 = 7.5 real seconds.
                levelObject.transform.GetChild(4).gameObject.SetActive(true);
                Time.timeScale = 0.4f;
                Invoke("ObjectiveUpdater",3);
            }
            break;

            case 7:
            {
                // Restores normal speed before completion, so the one-second delay before
                // LevelComplete runs at full speed.
                Time.timeScale = 1;
                ObjectivesCompleted();

            }
            break;

        }
    }

    /// <summary>
    /// Same script as level 3, with dialogue 6 and objective texts 19 and 20.
    /// </summary>
    void Level7()
    {
        switch(objectiveCounter)
        {
            case 0:
            {
                FadeIn();    
                Invoke("FadeOut",2);
                player.transform.position = levelObject.transform.GetChild(0).position;
                player.transform.rotation = levelObject.transform.GetChild(0).rotation;
                Invoke("ObjectiveUpdater",2);
            }
            break;

            case 1:
            {
                GameConstants.levelObjectiveTextNo = 6;
                ControlsManager.Instance.UnHideObjectiveDialogue();
            }
            break;
            
            case 2:
            {
                ControlsManager.Instance.UnHidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 19;
                ControlsManager.Instance.UnHideCurrentObjective();
            }
            break;

            case 3:
            {
                ControlsManager.Instance.HidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 20;
                ControlsManager.Instance.UnHideCurrentObjective();
                ControlsManager.Instance.UnHideActionButton();
            }
            break;

            case 4:
            {
                ControlsManager.Instance.HideMapButton();
                FadeIn();    
                Invoke("FadeOut",2);
                Invoke("ObjectiveUpdater",2);
            }
            break;
            
            case 5:
            {
                ControlsManager.Instance.HideCurrentObjective();
                levelObject.transform.GetChild(2).gameObject.SetActive(false);
                levelObject.transform.GetChild(3).gameObject.SetActive(true);
                player.SetActive(false);
                playerCam.SetActive(false);
                Invoke("ObjectiveUpdater",5);
            }
            break;

            case 6:
            {
                ObjectivesCompleted();
            }
            break;
        }
    }

    /// <summary>
    /// Same script as level 3, with dialogue 7 and objective texts 21 and 22.
    /// </summary>
    void Level8()
    {
        switch(objectiveCounter)
        {
            case 0:
            {
                FadeIn();    
                Invoke("FadeOut",2);
                player.transform.position = levelObject.transform.GetChild(0).position;
                player.transform.rotation = levelObject.transform.GetChild(0).rotation;
                Invoke("ObjectiveUpdater",2);
            }
            break;

            case 1:
            {
                GameConstants.levelObjectiveTextNo = 7;
                ControlsManager.Instance.UnHideObjectiveDialogue();
            }
            break;
            
            case 2:
            {
                ControlsManager.Instance.UnHidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 21;
                ControlsManager.Instance.UnHideCurrentObjective();
            }
            break;

            case 3:
            {
                ControlsManager.Instance.HidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 22;
                ControlsManager.Instance.UnHideCurrentObjective();
                ControlsManager.Instance.UnHideActionButton();
            }
            break;

            case 4:
            {
                ControlsManager.Instance.HideMapButton();
                FadeIn();    
                Invoke("FadeOut",2);
                Invoke("ObjectiveUpdater",2);
            }
            break;
            
            case 5:
            {
                ControlsManager.Instance.HideCurrentObjective();
                levelObject.transform.GetChild(2).gameObject.SetActive(false);
                levelObject.transform.GetChild(3).gameObject.SetActive(true);
                player.SetActive(false);
                playerCam.SetActive(false);
                Invoke("ObjectiveUpdater",5);
            }
            break;

            case 6:
            {
                ObjectivesCompleted();
            }
            break;
        }
    }

    /// <summary>
    /// Same script as level 3, with dialogue 8 and objective texts 23 and 24.
    /// </summary>
    void Level9()
    {
        switch(objectiveCounter)
        {
            case 0:
            {
                FadeIn();    
                Invoke("FadeOut",2);
                player.transform.position = levelObject.transform.GetChild(0).position;
                player.transform.rotation = levelObject.transform.GetChild(0).rotation;
                Invoke("ObjectiveUpdater",2);
            }
            break;

            case 1:
            {
                GameConstants.levelObjectiveTextNo = 8;
                ControlsManager.Instance.UnHideObjectiveDialogue();
            }
            break;
            
            case 2:
            {
                ControlsManager.Instance.UnHidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 23;
                ControlsManager.Instance.UnHideCurrentObjective();
            }
            break;

            case 3:
            {
                ControlsManager.Instance.HidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 24;
                ControlsManager.Instance.UnHideCurrentObjective();
                ControlsManager.Instance.UnHideActionButton();
            }
            break;

            case 4:
            {
                ControlsManager.Instance.HideMapButton();
                FadeIn();    
                Invoke("FadeOut",2);
                Invoke("ObjectiveUpdater",2);
            }
            break;
            
            case 5:
            {
                ControlsManager.Instance.HideCurrentObjective();
                levelObject.transform.GetChild(2).gameObject.SetActive(false);
                levelObject.transform.GetChild(3).gameObject.SetActive(true);
                player.SetActive(false);
                playerCam.SetActive(false);
                Invoke("ObjectiveUpdater",5);
            }
            break;

            case 6:
            {
                ObjectivesCompleted();
            }
            break;
        }
    }

    /// <summary>
    /// Starts like level 3 but goes on past the closing scene at step 5. Step 7 brings the player
    /// back with children 4 and 5 on, step 8 waits on the action button, step 9 fades, step 10
    /// swaps child 6 for child 7 and step 11 completes.
    /// </summary>
    void Level10()
    {
        switch(objectiveCounter)
        {
            case 0:
            {
                interior.SetActiveState();
                FadeIn();    
                Invoke("FadeOut",2);
                player.transform.position = levelObject.transform.GetChild(0).position;
                player.transform.rotation = levelObject.transform.GetChild(0).rotation;
                Invoke("ObjectiveUpdater",2);
            }
            break;

            case 1:
            {
                GameConstants.levelObjectiveTextNo = 9;
                ControlsManager.Instance.UnHideObjectiveDialogue();
            }
            break;
            
            case 2:
            {
                ControlsManager.Instance.UnHidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 25;
                ControlsManager.Instance.UnHideCurrentObjective();
            }
            break;

            case 3:
            {
                ControlsManager.Instance.HidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 26;
                ControlsManager.Instance.UnHideCurrentObjective();
                ControlsManager.Instance.UnHideActionButton();
            }
            break;

            case 4:
            {
                ControlsManager.Instance.HideMapButton();
                FadeIn();    
                Invoke("FadeOut",2);
                Invoke("ObjectiveUpdater",2);
            }
            break;
            
            case 5:
            {
               
                // Unlike levels 3 to 9, the map button is shown during this scene; step 9 hides it
                // again.
                ControlsManager.Instance.UnHideMapButton();
                ControlsManager.Instance.HideCurrentObjective();
                levelObject.transform.GetChild(2).gameObject.SetActive(false);
                levelObject.transform.GetChild(3).gameObject.SetActive(true);
                player.SetActive(false);
                playerCam.SetActive(false);
                Invoke("ObjectiveUpdater",2.5f);
            }
            break;

            // Fades between the scene and the second part, then moves on after 2 seconds.
            case 6:
            {
                FadeIn();    
                Invoke("FadeOut",2);
                Invoke("ObjectiveUpdater",2);
            }
            break;

            case 7:
            {
                // Reverses step 5, which turned the player and camera off.
                player.SetActive(true);
                playerCam.SetActive(true);
                ControlsManager.Instance.UnHidePlayerControls();
                ControlsManager.Instance.HideCurrentObjective();
                GameConstants.objectiveTextNo = 27;
                ControlsManager.Instance.UnHideCurrentObjective();
                levelObject.transform.GetChild(3).gameObject.SetActive(false);
                levelObject.transform.GetChild(4).gameObject.SetActive(true);
                levelObject.transform.GetChild(5).gameObject.SetActive(true);
            }
            break;

            // Takes the controls away and shows the action button, with no advance scheduled, so
            // the level waits here.
            case 8:
            {
                ControlsManager.Instance.HidePlayerControls();
                
                ControlsManager.Instance.UnHideActionButton();
                
            }
            break;

            case 9:
            {
                ControlsManager.Instance.HideMapButton();
                FadeIn();    
                Invoke("FadeOut",2);
                Invoke("ObjectiveUpdater",2);
            }
            break;
            
            case 10:
            {
                ControlsManager.Instance.HideCurrentObjective();
                levelObject.transform.GetChild(6).gameObject.SetActive(false);
                levelObject.transform.GetChild(7).gameObject.SetActive(true);
                player.SetActive(false);
                playerCam.SetActive(false);
                Invoke("ObjectiveUpdater",2.5f);
            }
            break;

            case 11:
            {
                ObjectivesCompleted();
            }
            break;
        }
    }
    #endregion

    /// <summary>
    /// Hides the shown objective, sets the text number and shows it again. The level scripts use
    /// the same three calls inline.
    /// </summary>
    void UpdateCurrentObjective(int nextObjective)
    {
        ControlsManager.Instance.HideCurrentObjective();
        GameConstants.objectiveTextNo = nextObjective;
        ControlsManager.Instance.UnHideCurrentObjective();
    }

    void HideWaveDialogue()
    {

    }

    void HideCurrentObjectiveDialogue()
    {
        controlsManager.HideCurrentObjective();
    }

    /// <summary>
    /// Sets levelComplete before the check so that the completion branch can match. It is called
    /// inside a step dispatch, so the counter still equals the step that called it.
    /// </summary>
    void ObjectivesCompleted()
    {
        ControlsManager.Instance.HideCurrentObjective();
        levelComplete = true;
        CheckForUpdatedObjective();
    }

    void EnablePlayer()
    {
        player.SetActive(true);
        controlsManager.UnHidePlayerControls();
    }
    void DisablePlayer()
    {
        player.SetActive(false);
        controlsManager.HidePlayerControls();
    }

    /// <summary>
    /// Keeps the highest completed level index in PlayerPrefs. GetInt returns 0 when the key is
    /// missing, so finishing level 0 never writes. With 3 saved, finishing level 2 leaves 3, and
    /// finishing level 5 stores 5.
    /// </summary>
    void UpdateCompletedLevels(int completedLevels)
    {
        int past = PlayerPrefs.GetInt(GameConstants.completedLevels);
        if(past < completedLevels)
            PlayerPrefs.SetInt(GameConstants.completedLevels,completedLevels);
    }

    public void MakeTimeScaleNormal()
    {
        Time.timeScale = 1;
    }

    public void MakeTimeScaleStop()
    {
        Time.timeScale = 0;
    }

    /// <summary>
    /// Raises the counter after a wait without running a step. Nothing acts on the change until the
    /// next CheckForUpdatedObjective, which finds it differing from lastObjective.
    /// </summary>
    IEnumerator ObjectiveUpdater(float seconds)
    {
        
        yield return new WaitForSeconds(seconds);
        objectiveCounter++;
    }

    /// <summary>
    /// Sets levelComplete after a wait. Completion still needs a check with the counter equal to
    /// the step count.
    /// </summary>
    IEnumerator Delay(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        levelComplete = true;
    }

    /// <summary>
    /// Public advance for steps that wait: raises the counter by one and runs the step for the new
    /// value, so each call runs exactly the next step.
    /// </summary>
    public void UpdateObjectiveCounter()
    {
        objectiveCounter++;
        CheckForUpdatedObjective();
    }

    /// <summary>
    /// Does the same work as UpdateObjectiveCounter. The timed Invoke calls in the level scripts
    /// use this name.
    /// </summary>
    public void ObjectiveUpdater()
    {
        objectiveCounter++;
        CheckForUpdatedObjective();
    }

    /// <summary>
    /// Raises the counter without running a step, like the ObjectiveUpdater coroutine.
    /// </summary>
    void DelayCounter()
    {
        objectiveCounter++;
    }


    /// <summary>
    /// Kept as a method so the scripts can call the fade directly and Invoke can reach its partner
    /// by name.
    /// </summary>
    void FadeIn()
    {
        fader.FadeIn1();
    }

    /// <summary>
    /// Called by name through Invoke, 2 seconds after FadeIn in each scripted fade.
    /// </summary>
    void FadeOut()
    {
        fader.FadeOut1();
    }

}
