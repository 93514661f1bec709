using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.SceneManagement;
using System.Linq;

public class UIController : MonoBehaviour {

    // Variables

    GameObject currentUI;
    GameObject nextUI;
    bool moveUI = false;
    HorizontalScrollSnap[] scrollChoices;
    public GameObject[] hairStyles;
    public GameObject[] bodyTypes;
    public GameObject[] choiceButtons;
    public Material[] hairColors;
    public Material[] bodyColors;
    public Material[] skinColors;
    int currentHairStyle;
    int currentBodyType;
    public GameObject charactercreatorpanel;
    public GameObject confirmationpanel;
    public GameObject glasses;
    public Scrollbar scroll;
    public HorizontalScrollSnap hairColorSnap;
    public HorizontalScrollSnap bodyColorSnap;
    // Use this for initialization
    void Start () {


        scrollChoices = GameObject.Find("MenuCanvas").GetComponentsInChildren<HorizontalScrollSnap>(true);

        for (int i = 0; i < scrollChoices.Length; i++)
        {
            if (scrollChoices[i].name.Contains("Color")) // Set next and previous button inactive, then turn off color editing runthrough 
            {
                scrollChoices[i].NextButton.SetActive(false);
                scrollChoices[i].PrevButton.SetActive(false);
                scrollChoices[i].gameObject.SetActive(false); 
            }
            
        }
        changeHairColor(hairColorSnap);
        changeBodyColor(bodyColorSnap);

        charactercreatorpanel.SetActive(false);
    }
	
    public void moveToNextUI()
    {
        moveUI = true; // sets boolean trigger for scene effects to true and moves UI canvases on screen. 
    }

    public void changeChoicetype()
    {
        if (GameObject.Find("ChoiceToggles").GetComponent<ToggleGroup>().ActiveToggles().FirstOrDefault().name == "ShapeToggle")
        { 

            for (int i = 0; i < scrollChoices.Length; i++)
            {
                if (!scrollChoices[i].name.Contains("Color")) // if toggle choice is Shapes, display the next and previous buttons as well as gameobject; 
                {
                    scrollChoices[i].NextButton.SetActive(true);
                    scrollChoices[i].PrevButton.SetActive(true);
                    scrollChoices[i].enabled = true;
                    scrollChoices[i].gameObject.GetComponent<ScrollRect>().enabled = true;

                }
                else
                {
                    scrollChoices[i].NextButton.SetActive(false);
                    scrollChoices[i].PrevButton.SetActive(false);
                    scrollChoices[i].gameObject.SetActive(false);

                }
            }
        }
        else
        {
            for (int i = 0; i < scrollChoices.Length; i++)
            {
                if (!scrollChoices[i].name.Contains("Color")) // if toggle is set to Colour, set next and prev buttons inactive, as well as gameobject of shape choices.
                {
                    scrollChoices[i].NextButton.SetActive(false);
                    scrollChoices[i].PrevButton.SetActive(false);
                    scrollChoices[i].enabled = false;
                    scrollChoices[i].gameObject.GetComponent<ScrollRect>().enabled = false;

                }
                else
                {
                    scrollChoices[i].NextButton.SetActive(true);
                    scrollChoices[i].PrevButton.SetActive(true);
                    scrollChoices[i].gameObject.SetActive(true);

                }
            }
        }
    }

    public void changeModel(HorizontalScrollSnap thisHSS)
    {
        int lastPage = thisHSS.GetComponentsInChildren<Image>().Length - 2; // -2 means without the navigation and skins images
        int currentPage = thisHSS.CurrentPage;

        if(currentPage == lastPage)
        {
            thisHSS.NextButton.GetComponent<Button>().interactable = false;
            thisHSS.PrevButton.GetComponent<Button>().interactable = true;
        }
        else if (currentPage == 0)
        {
            thisHSS.NextButton.GetComponent<Button>().interactable = true;
            thisHSS.PrevButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            thisHSS.NextButton.GetComponent<Button>().interactable = true;
            thisHSS.PrevButton.GetComponent<Button>().interactable = true;
        }
       
    }

    public void changeHairColor(HorizontalScrollSnap thisHSS)
    {
        int currentPage = thisHSS.CurrentPage;

        if (currentPage == 4)
        {
            thisHSS.NextButton.GetComponent<Button>().interactable = false;
            thisHSS.PrevButton.GetComponent<Button>().interactable = true;
        }
        else if (currentPage == 0)
        {
            thisHSS.NextButton.GetComponent<Button>().interactable = true;
            thisHSS.PrevButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            thisHSS.NextButton.GetComponent<Button>().interactable = true;
            thisHSS.PrevButton.GetComponent<Button>().interactable = true;
        }

        for (int i = 0; i < hairStyles.Length; i++)
        {
            hairStyles[i].GetComponent<Renderer>().material = hairColors[currentPage];
        }
    }

    public void changeBodyColor(HorizontalScrollSnap thisHSS)
    {
        int currentPage = thisHSS.CurrentPage;

        if (currentPage == 6)
        {
            thisHSS.NextButton.GetComponent<Button>().interactable = false;
            thisHSS.PrevButton.GetComponent<Button>().interactable = true;
        }
        else if (currentPage == 0)
        {
            thisHSS.NextButton.GetComponent<Button>().interactable = true;
            thisHSS.PrevButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            thisHSS.NextButton.GetComponent<Button>().interactable = true;
            thisHSS.PrevButton.GetComponent<Button>().interactable = true;
        }

        for (int i = 0; i < bodyTypes.Length; i++)
        {
            bodyTypes[i].GetComponent<Renderer>().material = bodyColors[currentPage];
        }
    }

	[SerializeField] 
	
    public void setSkinColor(int avatarSkinCodeValue)
    {
        GameObject[] heads = GameObject.FindGameObjectsWithTag("Head"); // sets all gameobjects with tag Head to variable 'heads';
                                                                        // changes the color of all matching head objects in scene to appearance skin color tone.

        for (int i = 0; i < heads.Length;i++)
        {
            heads[i].GetComponent<Renderer>().material = skinColors[avatarSkinCodeValue];
        }

        print(heads.Length);
        GameObject.Find("Hand1").GetComponent<Renderer>().material = skinColors[avatarSkinCodeValue];
        GameObject.Find("Hand2").GetComponent<Renderer>().material = skinColors[avatarSkinCodeValue];
    }

    public void changeSkinTone() // called from toggle group in editor
    {
        GameObject[] heads = GameObject.FindGameObjectsWithTag("Head"); // sets all gameobjects with tag Head to variable 'heads';
                                                                        // changes the color of all matching head objects in scene to appearance skin color tone.

        for (int i = 0; i < heads.Length; i++)
        {
            heads[i].GetComponent<Renderer>().material = skinColors[1];
        }
        print(heads.Length);
        GameObject.Find("Hand1").GetComponent<Renderer>().material = skinColors[1];
        GameObject.Find("Hand2").GetComponent<Renderer>().material = skinColors[1];
    }

    public void fairTone() // called from button in editor
    {
        GameObject[] heads = GameObject.FindGameObjectsWithTag("Head"); // sets all gameobjects with tag Head to variable 'heads';
                                                                        // changes the color of all matching head objects in scene to appearance skin color tone.

        for (int i = 0; i < heads.Length; i++)
        {
            heads[i].GetComponent<Renderer>().material = skinColors[0];
            
        }
        print(heads.Length);
        GameObject.Find("Hand1").GetComponent<Renderer>().material = skinColors[0];
        GameObject.Find("Hand2").GetComponent<Renderer>().material = skinColors[0];
    }

    public void stillFairTone() // called from button in editor
    {
        GameObject[] heads = GameObject.FindGameObjectsWithTag("Head"); // sets all gameobjects with tag Head to variable 'heads';
                                                                        // changes the color of all matching head objects in scene to appearance skin color tone.

        for (int i = 0; i < heads.Length; i++)
        {
            heads[i].GetComponent<Renderer>().material = skinColors[1];
        }
        print(heads.Length);
        GameObject.Find("Hand1").GetComponent<Renderer>().material = skinColors[1];
        GameObject.Find("Hand2").GetComponent<Renderer>().material = skinColors[1];
    }

    public void middleTone() // called from button in editor
    {
        GameObject[] heads = GameObject.FindGameObjectsWithTag("Head"); // sets all gameobjects with tag Head to variable 'heads';
                                                                        // changes the color of all matching head objects in scene to appearance skin color tone.

        for (int i = 0; i < heads.Length; i++)
        {
            heads[i].GetComponent<Renderer>().material = skinColors[2];
        }
        print(heads.Length);
        GameObject.Find("Hand1").GetComponent<Renderer>().material = skinColors[2];
        GameObject.Find("Hand2").GetComponent<Renderer>().material = skinColors[2];
    }

    public void littleDarkTone() // called from button in editor
    {
        GameObject[] heads = GameObject.FindGameObjectsWithTag("Head"); // sets all gameobjects with tag Head to variable 'heads';
                                                                        // changes the color of all matching head objects in scene to appearance skin color tone.

        for (int i = 0; i < heads.Length; i++)
        {
            heads[i].GetComponent<Renderer>().material = skinColors[3];
            
        }
        print(heads.Length);
        GameObject.Find("Hand1").GetComponent<Renderer>().material = skinColors[3];
        GameObject.Find("Hand2").GetComponent<Renderer>().material = skinColors[3];
    }

    public void darkTone() // called from button in editor
    {
        GameObject[] heads = GameObject.FindGameObjectsWithTag("Head"); // sets all gameobjects with tag Head to variable 'heads';
                                                                        // changes the color of all matching head objects in scene to appearance skin color tone.

        for (int i = 0; i < heads.Length; i++)
        {
            heads[i].GetComponent<Renderer>().material = skinColors[4];
        }
        print(heads.Length);
        GameObject.Find("Hand1").GetComponent<Renderer>().material = skinColors[4];
        GameObject.Find("Hand2").GetComponent<Renderer>().material = skinColors[4];
    }

    public void toggleGlasses(bool glassesChoice) // called from toggle box (glasses) in editor;
    {
        glasses.SetActive(glassesChoice); // sets glasses gameobject to corresponding bool value
    }

    public void openThankYouMessage() // called from button in editor (save & proceed btn);
    {

        GameObject.Find("AvatarDataPanel").SetActive(false); // finds gameobject, deactivates it
        SceneManager.LoadScene("LWCscene"); // loads the next scene right away
    }

    public void showConfirmationMessage() // called from button in editor 
    {
        charactercreatorpanel.SetActive(false);
        confirmationpanel.SetActive(true);
     
    }

    private void Update() 
    {
        if (Input.GetAxis("Mouse ScrollWheel") != 0)
            scroll.value += (Input.GetAxis("Mouse ScrollWheel")/2);
    }
}
