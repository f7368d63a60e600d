using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton of the gameplay scene that only holds its UI objects and switches them on or off; each
/// Hide/UnHide pair drives one object.
/// </summary>
public class ControlsManager : MonoBehaviour {

    //Single Instance of the Controls manager to disable or enable controls
    private static ControlsManager _instance;
    public GameObject pauseButton;
    public GameObject playerContols;
    public GameObject objectiveDialogue;
    public GameObject currentObjectiveDialogue;
    public GameObject mapButton;
    public GameObject map;
    public GameObject actionButton;
    public GameObject actionButtonFile;
    public GameObject[] floorMap;

    private bool mapSelected = false;

    private Text zombieCountText;
    private Text bulletsCountText;
    private Text waveText;

    private void Awake()
    {
        if (_instance == null)
        {
            //If I am the first instance, make me the Singleton
            _instance = this;
            // The instance lives with its scene, so a reloaded scene's copy takes its place with
            // that scene's Inspector references.
        }
        else
        {
            //If a Singleton already exists and you find
            //another reference in scene, destroy it!
            if (this != _instance)
                Destroy(this.gameObject);
        }
    }

    //Using this method we can have one instance of Control Manager
    public static ControlsManager Instance
    {
        get
        {
            if(_instance == null)
            {
                // Covers access before any Awake has run; this still returns null when no
                // ControlsManager exists in the loaded scenes.
                _instance = FindObjectOfType<ControlsManager>();
            }
            return _instance;
        }
    }

    //If we have action file close to player, unhide this button
    public void UnHideActionFileButton()
    {
        actionButtonFile.SetActive(true);
    }

    public void HideActionFileButton()
    {
        actionButtonFile.SetActive(false);
    }

    //If we have action to do, unhide this button
    public void UnHideActionButton()
    {
        actionButton.SetActive(true);
    }

    public void HideActionButton()
    {
        actionButton.SetActive(false);
    }

    //If we have map close to player, unhide this button
    public void UnHideMapButton()
    {
        mapButton.SetActive(true);
    }

    public void HideMapButton()
    {
        mapButton.SetActive(false);
    }

    //Unhide the map when player clicks on Map button
    public void UnHideMap()
    {
        // On level 1 the first map opening counts once toward the objective; mapSelected stays
        // true for the life of this instance, which ends with its scene.
        if (GameConstants.selectedLevel == 1 && !mapSelected)
        {
            mapSelected = true;
            ObjectivesManager.instance.UpdateObjectiveCounter();
        }
        map.SetActive(true);
    }

    public void HideMap()
    {
        map.SetActive(false);
    }

    //Toggle between maps
    public void ToggleMap()
    {
        // floorNo alternates between 0 and 1; any value other than 0 switches to floor 0. floorMap
        // needs at least two entries.
        if (GameConstants.floorNo == 0)
        {
            GameConstants.floorNo = 1;
            floorMap[0].SetActive(false);
            floorMap[1].SetActive(true);
        }
        else
        {
            GameConstants.floorNo = 0;
            floorMap[0].SetActive(true);
            floorMap[1].SetActive(false);
        }
    }

    //Unhide the objective dialogue
    public void UnHideObjectiveDialogue()
    {
        objectiveDialogue.SetActive(true);
    }

    public void HideObjectiveDialogue()
    {
        objectiveDialogue.SetActive(false);
    }

    //Unhide the current objective dialogue
    public void UnHideCurrentObjective()
    {
        currentObjectiveDialogue.SetActive(true);
    }

    public void HideCurrentObjective()
    {
        currentObjectiveDialogue.SetActive(false);
    }

    //Unhide pause button
    public void UnHidePause()
    {
        pauseButton.SetActive(true);
    }

    public void HidePause()
    {
        pauseButton.SetActive(false);
    }

    //Hide and unhide player controls
    public void HidePlayerControls()
    {
        playerContols.SetActive(false);
    }

    public void UnHidePlayerControls()
    {
        playerContols.SetActive(true);
    }

}
