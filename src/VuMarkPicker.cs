using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Vuforia;
using UnityEngine.UI;
using static GSFU_Demo_Utils;

public class VuMarkPicker : MonoBehaviour
{ 
    //Variables
    public VuMarkTarget vumark; //The VuMarkTarget that we want to read the id from
    private VuMarkManager mVuMarkManager; //We use a VuMarkManager to check the id

    private Image topImg; //Image component that displays the top list items
    private Image bottomImg; //Image component that displays the bottom list items

    private List<Content> topList; //All content items in the top area will be added here
	public List<Content> bottomList; //All content items in the bottom area will be added here

    private int currentTop; //Keeps track of which index the shown content item is at in the topList
	[HideInInspector]
	public int currentBottom; //Keeps track of which index the shown content item is at in the bottomList

	public GameObject topLbl; //Label GameObject in top area -- Turned off once an entry is loaded
	public GameObject bottomLbl; //Label GameObject in bottom area -- Turned off once an entry is loaded

	public Transform panel; //Panel that the Canvas will follow after scanning a VuMark
    public GameObject topPanel; //GameObject holding the Image component used to display the top items
	public GameObject bottomPanel; //GameObject holding the Image component used to display the bottom items

	public Button topNextBt; //Allows switching items in the top area upwards
	public Button topPrevBt; //Allows switching items in the top area downwards
	public Button botNextBt; //Allows switching items in the bottom area upwards
	public Button botPrevBt; //Allows switching items in the bottom area downwards

	public GameObject threesixtyImg; //This UI element indicates that the content item in the bottom area supports 360 display
	public GameObject playButton; //This UI element indicates that the content item in the bottom area is a video or supports 360 display

	public GameObject navPointPrefab; //This prefab gets instantiated depending on how many items are in the topList/bottomList
	public Transform topNavPoints; //Panel for the top navigation points are parented to
	public Transform bottomNavPoints; //Panel for the bottom navigation points are parented to
	[HideInInspector]
	public string selectedType; //Used by the TransitionManager to check the datatype of the content item currently in focus

	public Material panoramaSkyboxMat; //The 360 image is used as skybox in a Panorama VirtualEnvironment that the TransitionManager switches to
    private bool entryPrepared; //True when PrepareOneEntry has finished
    private bool loadingStarted; //True while PrepareOneEntry is running
    private int lastLoadedId = -1; //Prevent the currently seen content entry from being re-read
	public Color orange = new Color(241/255f, 158/255f, 24/255f, 1); //The activated navigation point will be colored orange
	public GameObject meka;
	public GameObject pepper;

	public Canvas ARCanvas;
	private bool arCanvasActive;
	private bool lerping;
	private Vector3 targetScale;
	private float lerpDuration;

	public static ContentEntry conEntry = default(ContentEntry); //Content entry that FillLists reads its properties from
	public static bool spriteSheetInitialized = false; //Set once the spreadsheet data is available

	public struct ContentEntry
	{
		public int id;
		public string[] areas;
		public string[] datatypes;
		public Sprite[] contentSprites;
		public string[] contentURLs;
		public Sprite[] thumbnailSprites;
	}

	void OnEnable()
	{
		panel.localScale = Vector3.zero;
	}

    // Use this for initialization
    void Start()
    {

        mVuMarkManager = TrackerManager.Instance
            .GetStateManager().GetVuMarkManager(); //set up the VuMarkManager

        topImg = topPanel.GetComponent<Image>(); //get the Image component that displays the top list items, so we don't need to call this every time we set a new sprite
        bottomImg = bottomPanel.GetComponent<Image>(); //get the Image component that displays the bottom list items, so we don't need to call this every time we set a new sprite
    }

    // Update is called once per frame
    void Update()
    {
		if (ARCanvas.enabled) {
			if (!arCanvasActive) {
				if (panel.localScale.x == 0) {
					arCanvasActive = true;
					panel.localScale = Vector3.zero;
					lerping = true;
					targetScale = new Vector3 (2f, 2f, 2f);
					lerpDuration = 0;
				}
			}
		} else {
			arCanvasActive = false;
		}


		if (lerping) {
			lerpDuration += Time.deltaTime;
			panel.localScale = Vector3.Lerp (panel.localScale, targetScale, lerpDuration/10f);
		}
		
        if (spriteSheetInitialized) //We need to wait for this boolean to continue, or our VuMarkIDs can't be matched to a content entry
        {
            foreach (VuMarkBehaviour bhv in mVuMarkManager.GetActiveBehaviours()) //Check every VuMark available in our database
            {
                vumark = bhv.VuMarkTarget;
                InstanceId id = vumark.InstanceId; //Get the id of the VuMark
				int instanceId = Int32.Parse(id.ToString()); //Convert id to a int we can use for comparisons
				if (lastLoadedId == instanceId) //We already read this id last time, and since we don't want to keep filling our lists with the same item over and over, we skip it for now
				{
					return;
				}
				else if (!loadingStarted) //We didn't start loading what we've just read yet
				{
					entryPrepared = false;
					StartCoroutine (PrepareOneEntry (instanceId)); //Prepare the content for the item we've read, so if our dataset allowed for more than one item, we would need to call this every frame for all of them
					ClearARCanvas(); //Remove all currently loaded content first so no old stuff remains if we need to load a list with less entries
					panel.localScale = Vector3.zero;
					lerping = true;
					targetScale = new Vector3 (2f, 2f, 2f);
					lerpDuration = 0;
				}

                if (entryPrepared) //PrepareOneEntry has run successfully
                {
                    topList = new List<Content>(); //make a new top list
                    bottomList = new List<Content>(); //make a new bottom list
                    currentBottom = 0; //make sure we set the position correctly for the following switches through the list, the first call of next/prev should change to the first/last item accordingly
                    currentTop = 0; //make sure we set the position correctly for the following switches through the list, the first call of next/prev should change to the first/last item accordingly
					topLbl.SetActive (false); //turn off top label
					bottomLbl.SetActive (false); //turn off bottom label
					lerping = true;
					lerpDuration = 0;
					targetScale = SpreadSheetData.GetScale(instanceId) * 3.5f;
					panel.localPosition = SpreadSheetData.GetPosition(instanceId);
					panel.localRotation = Quaternion.Euler( SpreadSheetData.GetRotation(instanceId));
					FillLists(instanceId); //Fill in the content from our content entry into our lists
                    SetButtons(topList.Count > 1, bottomList.Count > 1); //Toggle arrows to allow switching list items. Only show them if we actually have multiple items
					InstantiateNavPoints(); //Instantiate new navigation points for the new list
					loadFirst(instanceId); //Assign first content items to their part of the panel
					LoadRobot(SpreadSheetData.GetName(instanceId));
					lastLoadedId = instanceId; //Remember that we've already loaded this entry, so we don't fill the lists again every time we see it
					loadingStarted = false;
                }
            }
        }

    }

	private void ClearARCanvas(){
		loadingStarted = true;
		topLbl.SetActive (true); //turn on top label
		bottomLbl.SetActive (true); //turn on bottom label
		topImg.sprite = null; //Remove old sprite in top area (if any were there before)
		bottomImg.sprite = null; //Remove old sprite in bottom area (if any were there before)

		foreach (Transform child in topNavPoints) { //Remove old top navigation points from previous entry
			Destroy (child.gameObject);
		}

		foreach (Transform child in bottomNavPoints) { //Remove old bottom navigation points from previous entry
			Destroy (child.gameObject);
		}

		SetButtons (false, false); //Set all switch buttons inactive
	}

    private void FillLists(int id) //Fill lists from conEntry based on match between given id and content entry id
    {
        if(conEntry.id == id) //If the given ID matches the content entry ID, we have the right entry (makes things generic across entries, so the for loops would load content from any content entry ID)
        {
            for(int i = 0;i < conEntry.areas.Length;i++)
            {
                if(conEntry.areas[i].Equals("top"))
                {
                    topList.Add(new Content(conEntry.areas[i], conEntry.datatypes[i], conEntry.contentSprites[i], conEntry.contentURLs[i], conEntry.thumbnailSprites[i])); //Fill top list
                }
                else
                {
                    bottomList.Add(new Content(conEntry.areas[i], conEntry.datatypes[i], conEntry.contentSprites[i], conEntry.contentURLs[i], conEntry.thumbnailSprites[i])); //Fill bottom list
                }
            }
        }
    }

    private void InstantiateNavPoints() //Instantiates new navigation points for the top and bottom of our panel, based on how many items are in our lists
    {
        for(int i = 0;i < topList.Count;i++)
        {
			GameObject tempGO = Instantiate (navPointPrefab, topNavPoints); //Spawn navigation point
			if (i == 0) {
				tempGO.GetComponent<Image> ().color = Color.black; //Set navigation point color
			}
        }

		for(int i = 0;i < bottomList.Count;i++)
		{
			GameObject tempGO = Instantiate(navPointPrefab, bottomNavPoints);//Spawn navigation point
			if (i == 0) {
				tempGO.GetComponent<Image> ().color = Color.black; //Set navigation point color
			}
		}
    }

	private void LoadRobot(string name){
		if (name.Equals ("Apartment")) {
			meka.SetActive (true);
			pepper.SetActive (false);
		} else if (name.Equals ("Central Lab Facilities")) {
			pepper.SetActive (true);
			meka.SetActive (false);
		} else{
			meka.SetActive (false);
			pepper.SetActive (false);
		}
	}

    private IEnumerator PrepareOneEntry(int id) //Takes an ID to prepare a content entry with it. In this case, it's one based on VuMark IDs
    {
        foreach (TableEntry entry in SpreadSheetData.entries) //Find the same ID in the content sheet entries as the one we read from the VuMark
        {
            if (entry.id == id)
            {
                ContentEntry tempConEntry = new ContentEntry();
                tempConEntry.id = entry.id;
                tempConEntry.areas = SpreadSheetData.GetContentareas(entry.id);
                tempConEntry.datatypes = SpreadSheetData.GetDatatypes(entry.id); //Fill temporary ContentEntry properties
                tempConEntry.contentURLs = SpreadSheetData.GetContentURLs(entry.id);
                tempConEntry.contentSprites = new Sprite[tempConEntry.contentURLs.Length];
                tempConEntry.thumbnailSprites = new Sprite[tempConEntry.contentURLs.Length]; //Make sprites the same length as there are areas, so we match up positions correctly

				conEntry = tempConEntry; //Refresh field that the properties are read from when calling FillLists

                for(int i = 0;i < tempConEntry.contentSprites.Length;i++) //Go through all content items in the given ContentEntry
                {
                    string type = tempConEntry.datatypes[i]; //Check the datatypes of our item
                    if(type.Equals("img") || type.Equals("panimg")) //Load normal images and panorama images
                    {
                        yield return StartCoroutine(PrepareContent(SpreadSheetData.GetContentURLs(entry.id)[i], i)); //Download the sprite for later use
                    }
                }
                for (int i = 0; i < tempConEntry.thumbnailSprites.Length ; i++) //Go through all content items in the given ContentEntry
                {
					string thumb = SpreadSheetData.GetThumbnailURLs (entry.id) [i]; //Get thumbnail URL from spreadsheet based on current entry ID and item index
					if (!thumb.Equals ("-")) { //If the item has a thumbnail URL, download it
						yield return StartCoroutine (PrepareThumbnail (thumb, i));  //Download the sprite for later use
					}
                }
                break; //Leave foreach loop, since we have the entry we are interested in
            }
        }
        entryPrepared = true;
		yield return 0;
    }

    public void nextTop() //Switch between the top panel items forwards
    {
        if(currentTop == topList.Count-1) //Check if we are at the end of the topList
        {
            topImg.sprite = topList[0].GetContent(); //set the first item in the topList as the image for the panel
			topNavPoints.GetChild(currentTop).GetComponent<Image>().color = orange; //Recolor old top navigation point
			currentTop = 0; //make sure we keep track of how far along the topList we are currently at
			topNavPoints.GetChild(currentTop).GetComponent<Image>().color = Color.black; //Recolor new top navigation point
        }
        else
        {
            topImg.sprite = topList[currentTop + 1].GetContent(); //set the next item in the topList as the image for the panel
			topNavPoints.GetChild(currentTop).GetComponent<Image>().color = orange; //Recolor old top navigation point
			currentTop++; //make sure we keep track of how far along the topList we are currently at
			topNavPoints.GetChild(currentTop).GetComponent<Image>().color = Color.black; //Recolor new top navigation point
        }
    }

    public void prevTop() //Switch between the top panel items backwards
    {
        if (currentTop == 0) //Check if we are at the start of the topList
        {
            topImg.sprite = topList[topList.Count - 1].GetContent(); //set the last item in the topList as the image for the panel
			topNavPoints.GetChild(currentTop).GetComponent<Image>().color = orange; //Recolor old top navigation point
			currentTop = topList.Count - 1; //make sure we keep track of how far along the topList we are currently at
			topNavPoints.GetChild(currentTop).GetComponent<Image>().color = Color.black; //Recolor new top navigation point
        }
        else
        {
            topImg.sprite = topList[currentTop - 1].GetContent(); //set the previous item in the topList as the image for the panel
			topNavPoints.GetChild(currentTop).GetComponent<Image>().color = orange; //Recolor old top navigation point
			currentTop--; //make sure we keep track of how far along the topList we are currently at
			topNavPoints.GetChild(currentTop).GetComponent<Image>().color = Color.black; //Recolor new top navigation point
        }
    }

	public void nextBot() //Switch between the bottom panel items forwards
	{
		string type = string.Empty;
		if(currentBottom == bottomList.Count-1)
		{
			type = bottomList[0].GetDatatype();
			if(type.Equals("video") || type.Equals("v360")) //If the item is a movie or 360 movie, set thumbnail
			{
				bottomImg.sprite = bottomList[0].GetThumbnail(); //set the first item in the bottom list as the image for the panel
			}
			else if (type.Equals ("img") || type.Equals ("panimg")) // if the item is an image or a panorama image, set content
			{
				bottomImg.sprite = bottomList[0].GetContent(); //set the first item in the bottom list as the image for the panel
			}
			bottomNavPoints.GetChild(currentBottom).GetComponent<Image>().color = orange; //Recolor old bottom navigation point
			currentBottom = 0; //make sure we keep track of how far along the bottomList we are currently at
			bottomNavPoints.GetChild(currentBottom).GetComponent<Image>().color = Color.black; //Recolor new bottom navigation point
		}
		else
		{
			type = bottomList[currentBottom+1].GetDatatype();
			if(type.Equals("video") || type.Equals("v360")) //If the item is a movie or 360 movie, set thumbnail
			{
				bottomImg.sprite = bottomList[currentBottom+1].GetThumbnail(); //set the next item in the bottom list as the image for the panel
			}
			else if (type.Equals ("img") || type.Equals ("panimg")) // if the item is an image or a panorama image, set content
			{
				bottomImg.sprite = bottomList[currentBottom+1].GetContent(); //set the next item in the bottom list as the image for the panel
			}
			bottomNavPoints.GetChild(currentBottom).GetComponent<Image>().color = orange; //Recolor old bottom navigation point
			currentBottom++; //make sure we keep track of how far along the bottomList we are currently at
			bottomNavPoints.GetChild(currentBottom).GetComponent<Image>().color = Color.black; //Recolor new navigation point
		}
		SetElements(type);
	}

	public void prevBot() //Switch between the bottom panel items backwards
	{
		string type = string.Empty;
		if(currentBottom == 0)
		{
			type = bottomList[bottomList.Count - 1].GetDatatype();
			if(type.Equals("video") || type.Equals("v360")) //If the item is a movie or 360 movie, set thumbnail
			{
				bottomImg.sprite = bottomList[bottomList.Count - 1].GetThumbnail(); //set the last item in the bottom list as the image for the panel
			}
			else if (type.Equals ("img") || type.Equals ("panimg"))
			{
				bottomImg.sprite = bottomList[bottomList.Count - 1].GetContent(); //set the last item in the bottom list as the image for the panel
			}
			bottomNavPoints.GetChild(currentBottom).GetComponent<Image>().color = orange; //Recolor old bottom navigation point
			currentBottom = bottomList.Count - 1; //make sure we keep track of how far along the bottomList we are currently at
			bottomNavPoints.GetChild(currentBottom).GetComponent<Image>().color = Color.black; //Recolor new bottom navigation point
		}
		else
		{
			type = bottomList[currentBottom-1].GetDatatype();
			if(type.Equals("video") || type.Equals("v360")) //If the item is a movie or 360 movie, set thumbnail
			{
				bottomImg.sprite = bottomList[currentBottom-1].GetThumbnail(); //set the previous item in the bottom list as the image for the panel
			}
			else if (type.Equals ("img") || type.Equals ("panimg"))
			{
				bottomImg.sprite = bottomList[currentBottom-1].GetContent(); //set the previous item in the bottom list as the image for the panel
			}
			bottomNavPoints.GetChild(currentBottom).GetComponent<Image>().color = orange; //Recolor old bottom navigation point
			currentBottom--; //make sure we keep track of how far along the bottomList we are currently at
			bottomNavPoints.GetChild(currentBottom).GetComponent<Image>().color = Color.black; //Recolor new bottom navigation point
		}
		SetElements(type);
	}

	private void SetButtons(bool setTop, bool setBottom) //Enables switching of area items, only if they contain more than one item
    {
		topNextBt.gameObject.SetActive(setTop);
		topPrevBt.gameObject.SetActive(setTop); //Turn top buttons active or inactive

		botNextBt.gameObject.SetActive(setBottom);
		botPrevBt.gameObject.SetActive(setBottom); //Turn bottom buttons active or inactive

		topNextBt.interactable = setTop;
		topPrevBt.interactable = setTop; //Turn top buttons active or inactive

		botNextBt.interactable = setBottom;
		botPrevBt.interactable = setBottom; //Turn bottom buttons active or inactive
    }

    public void loadFirst(int id)//Set open state for panel, by picking the first item of each area and assigning it to the panel's Image component
    {
        if (topList.Count > 0) //Check if we have anything in top area
        {
			if (topList [0].GetDatatype().Equals("img")) //Only an image is assigned here as the first top item
            {
                topImg.sprite = topList[0].GetContent(); //Assign first item in top area as openState
            }
        }
        if (bottomList.Count > 0) //Check if we have anything in bottom area
        {
			string type = bottomList[0].GetDatatype();
			if(type.Equals("video") || type.Equals("v360")) //If the item is a movie or 360 movie, set thumbnail
			{
				bottomImg.sprite = bottomList[0].GetThumbnail(); //assign thumbnail associated with the video to the panel,so we don't have to do it every time it's referenced
			}
			else if (type.Equals ("img") || type.Equals ("panimg"))
			{
				bottomImg.sprite = bottomList[0].GetContent();
			}
			SetElements (type);
        }
    }

	private void SetElements(string type)
	{
		threesixtyImg.SetActive (type.Equals ("v360") || type.Equals ("panimg")); //Turn on 360 symbol if bottom item supports 360 playback
		playButton.SetActive (type.Equals ("v360") || type.Equals ("video") || type.Equals ("panimg")); //Turn on Play symbol if bottom item is a movie or supports 360 playback
		selectedType = type; //used to check item's datatype in TransitionManager
	}

    private IEnumerator PrepareContent(string url, int spriteIndex) //Gets the content for an ImageView, VideoView or a panorama image
    {
        WWW www = new WWW(url); //Download the image
        yield return www;
        Texture2D texture = www.texture; //Each read of www.texture makes a new texture, so read it once
        www.Dispose();
        conEntry.contentSprites[spriteIndex] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0)); //Create sprite and save it
    }

    private IEnumerator PrepareThumbnail(string url, int thumbnailIndex) //Downloads the thumbnail for a VideoView/v360 VideoView and saves it to the conEntry
    {
        WWW www = new WWW(url);
        while (!www.isDone) yield return 0; //Wait for texture to complete downloading
        yield return www;
        Texture2D texture = www.texture;
        www.Dispose();

        conEntry.thumbnailSprites[thumbnailIndex] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0)); //Create sprite and save it
    }
}
