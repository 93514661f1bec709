/*
 * At start a coroutine downloads a CSV of user records with an HTTP Basic authorization header and
 * parses each usable line into a UserData. createAvatars then builds one "Avatar" prefab instance
 * per record, picks meshes and materials from a six-number code, and fills or anonymizes the info
 * panel. calculatePositoins builds a band of candidate points on a sphere around the player, and
 * distributeAvatars puts each avatar on a random free point facing the player. Each step calls the
 * next, and together they share the users, avatars and positions lists.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Networking;

using UnityEngine.UI;

public class AvatarInstantiator : MonoBehaviour
{
    /// <summary>
    /// Candidate spots built by calculatePositoins; each spot holds at most one avatar.
    /// </summary>
    private List<AvatarPosition> positions = new List<AvatarPosition>();
    /// <summary>
    /// Avatars that were built without error, in user order, so an index here need not match the
    /// same index in users.
    /// </summary>
    private List<GameObject> avatars = new List<GameObject>();
    private List<UserData> users = new List<UserData>();
    
    public string url = "https://avatars.example/10years/data/allPublicUserData.csv";
    public GameObject meshes;
    public GameObject player;

    /// <summary>
    /// These arrays are indexed directly by numbers from the avatar code: hairColors by the second,
    /// teintColors by the third and bodyColors by the fourth. An index outside an array throws, and
    /// that avatar is not added to avatars.
    /// </summary>
    public Material[] hairColors;
    public Material[] bodyColors;
    public Material[] teintColors;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(getData());
    }

    /// <summary>
    /// One CSV record, filled from columns 0 to 12 in the order getData assigns them; infoLine
    /// keeps the whole line so that createAvatars can split it again.
    /// </summary>
    public class UserData
    {
        public string infoLine;
        public string hash;
        public string title;
        public string name;
        public string surname;
        public string email;
        public string displayData;
        public string focus;
        public string company;
        public string draberoMeans;
        public string avatarcode;
        public string isAccompanied;
        public string isAlumi;
        public string accompaniedBy;

    }


    private string Recode(string proper)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(proper);
        return System.Text.Encoding.Default.GetString(bytes);
    }



    IEnumerator getData()
    {
        // The form is used only for its header dictionary; passing null post data makes WWW send a
        // GET request carrying these headers.
        WWWForm form = new WWWForm();
        Dictionary<string, string> headers = form.headers;

        headers["Authorization"] = "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("USERNAME_PLACEHOLDER:PASSWORD_PLACEHOLDER"));

        WWW www = new WWW(url, null, headers);
        // Execution resumes here once the download has finished, and the body is then split into
        // lines on '\n'.
        yield return www;

        string[] lines = www.text.Split('\n');
        www.Dispose();

        // On every line, before it is split, each of these two-character sequences is replaced by
        // the German letter it is paired with below.
        string replacementSmallAe = "Ã¤";
        string replacementSmallUe = "Ã¼";
        string replacementSmallOe = "Ã¶";
        string replacementBigAe = "Ã„";
        string replacementBigUe = "Ãœ";
        string replacementBigOe = "Ã–";
        string replacementSharpS = "ÃŸ";

        for (int i = 0; i < lines.Length; i++)
        {
            try
            {
                string currentLine = lines[i];

                currentLine = currentLine.Replace(replacementSmallAe, "ä");
                currentLine = currentLine.Replace(replacementSmallUe, "ü");
                currentLine = currentLine.Replace(replacementSmallOe, "ö");
                currentLine = currentLine.Replace(replacementBigAe, "Ä");
                currentLine = currentLine.Replace(replacementBigUe, "Ü");
                currentLine = currentLine.Replace(replacementBigOe, "Ö");
                currentLine = currentLine.Replace(replacementSharpS, "ß");

                // Skips blank lines, such as the empty string after a final newline.
                if (String.IsNullOrEmpty(currentLine))
                {
                    continue;
                }
                string[] values = currentLine.Split(',');
                // Lines with fewer than 12 columns are logged and dropped; the 13th column is
                // optional.
                if(values.Length < 12)
                {
                    Debug.Log("unsuited: "+i+" , with size: "+values.Length);
                    continue;
                }
                UserData data = new UserData();
                data.infoLine = currentLine;
                users.Add(data);
                data.hash = values[0];
                // Commas inside values arrive as '|' because ',' separates the columns, and they
                // are turned back into commas after the split. The hash, displayData,
                // isAccompanied and isAlumi columns are taken as they are.
                data.title = values[1].Replace('|',',');
                data.surname = values[2].Replace('|', ',');
                data.name = values[3].Replace('|', ',');
                data.company = values[4].Replace('|', ',');
                data.email = values[5].Replace('|', ',');
                data.displayData = values[6];
                data.focus = values[7].Replace('|', ',');
                data.draberoMeans = values[8].Replace('|', ',');
                data.isAccompanied = values[9];
                data.isAlumi = values[10];
                data.avatarcode = values[11].Replace('|', ',');
                data.accompaniedBy = values.Length > 12 ? values[12].Replace('|', ',') : string.Empty;

            }
            catch (Exception e)
            {
                // A failing line is only logged, and parsing goes on with the next one.
                Debug.Log("reading user line failed for index " + i + " | data: " + lines[i]+ " | error: "+e);
            }
        }
        // Avatars are built only after every line has been read.
        createAvatars();
    }

    private void createAvatars()
    {
        for (int i = 0; i < users.Count; i++)
        {
            UserData data = users[i];
            string code = data.avatarcode;
            string[] values = data.infoLine.Split(',');
            bool showData = false;
            // Only a line with exactly 13 columns may show personal data. Any other count clears
            // displayData, so the anonymous branch below is taken.
            if (values.Length != 13)
            {
                showData = false;
                data.displayData = string.Empty;
            }
            else
            {
                showData = true;
            }
            
            bool codeDetected = false;
            // Scans columns from the last down to index 1 (the hash column is never checked) for a
            // value that is neither empty nor "on" and that splits on '-' into exactly six
            // integers. Each match overwrites code, so the matching column with the lowest index
            // wins. For example, "3-1-0-2-4-1" qualifies, while "3-1-x-2-4-1" stops at x with
            // validCounter 2.
            for (int j = values.Length-1; j > 0; j--)
            {
                if (!String.IsNullOrEmpty(values[j]) && !(values[j] == "on"))
                {
                    string[] dataFields = values[j].Split('-');
                    if (dataFields.Length != 6)
                    {
                        continue;
                    }
                    int validCounter = 0;
                    
                    for(int k = 0; k < dataFields.Length; k++)
                    {
                        int z;
                        if (int.TryParse(dataFields[k], out z))
                        {
                            validCounter++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    if(validCounter == dataFields.Length)
                    {
                        codeDetected = true;
                        code = values[j];
                    }
                }
            }
            if (!codeDetected)
            {
                Debug.Log("inproper code detected in: " + data.infoLine);
            }
            if (!showData)
            {
                Debug.Log("inproper design detected in: " + data.infoLine);
            }
            // If no column qualified, code is still column 11 from getData. An empty code or one
            // with fewer than six parts skips the user, and non-numeric parts make int.Parse
            // throw, which the catch below logs.
            if (String.IsNullOrEmpty(code))
            {
                Debug.Log("code is null or empty! SKIPPED!");
                continue;
            }
            string[] parameters = code.Split('-');
            if (parameters.Length < 6)
            {
                Debug.Log("code is too small! SKIPPED!");
                continue;
            }

            try
            {
                int hair = int.Parse(parameters[0]);
                int hairColor = int.Parse(parameters[1]);
                int teintColor = int.Parse(parameters[2]);
                int bodyColor = int.Parse(parameters[3]);
                int body = int.Parse(parameters[4]);
                int glasses = int.Parse(parameters[5]);
                
                // Loads the prefab named "Avatar" from Resources and makes a new copy for each
                // user.
                GameObject avatar = Instantiate<GameObject>((Resources.Load("Avatar") as GameObject));

                // The controller gets the camera from the player's children, LWC by name, and its
                // mask and focus height from the avatar's own Infobox.
                avatar.GetComponent<AvatarController>().cam = player.GetComponentInChildren<Camera>();
                avatar.GetComponent<AvatarController>().lwc = GameObject.Find("LWC");
                avatar.GetComponent<AvatarController>().mask = avatar.GetComponentInChildren<Mask>();
                avatar.GetComponent<AvatarController>().infoSize = avatar.transform.Find("Infobox").GetComponent<RectTransform>().sizeDelta.y;
                avatar.transform.parent = GameObject.Find("LWC").transform;

                //partial synching and rather small mistakes
                hair = hair + 1;
                // Hair and body numbers are shifted up by one and wrapped into 0..16 and 0..7. For
                // example, hair 16 becomes 17 and then 0, and hair -2 becomes -1 and then 16.
                body = body + 1;
                if (hair > 16)
                {
                    hair = 0;
                }
                if (body > 7)
                {
                    body = 0;
                }
                if (hair < 0)
                {
                    hair = 16;
                }
                if (body < 0)
                {
                    body = 7;
                }

                // The numbers select the child named by that number under HairModels or
                // BodyModels, such as "0" to "16". If no such child exists, Find returns null and
                // the exception is caught below.
                avatar.transform.Find("Haare").GetComponent<MeshFilter>().mesh = meshes.transform.Find("HairModels").transform.Find(hair.ToString()).GetComponent<MeshFilter>().mesh;
                avatar.transform.Find("Koerper").GetComponent<MeshFilter>().mesh = meshes.transform.Find("BodyModels").transform.Find(body.ToString()).GetComponent<MeshFilter>().mesh;
                avatar.transform.Find("Haare").GetComponent<Renderer>().material = hairColors[hairColor];
                avatar.transform.Find("Koerper").GetComponent<Renderer>().material = bodyColors[bodyColor];
                // The skin material is shared by the head and both hands.
                avatar.transform.Find("Kopf").GetComponent<Renderer>().material = teintColors[teintColor];
                avatar.transform.Find("Hand1").GetComponent<Renderer>().material = teintColors[teintColor];
                avatar.transform.Find("Hand2").GetComponent<Renderer>().material = teintColors[teintColor];
                // Glasses are shown only when the sixth number is exactly 1.
                avatar.transform.Find("Brille").gameObject.SetActive(glasses == 1);
                Transform display = avatar.transform.Find("Infobox").Find("Mask").Find("BackgroundPanel");

                // Personal data is shown only for a 13-column line whose displayData is exactly
                // "on"; every other record shows the anonymous labels.
                if (!showData || !data.displayData.Equals("on"))
                {
                    display.Find("Name").GetComponent<Text>().text = "Anonym";
                    display.Find("Surname").GetComponent<Text>().text = "Anonym";
                    display.Find("Company").GetComponent<Text>().text = "Anonym";
                    display.Find("Focus").GetComponent<Text>().text = "Anonym";
                    display.Find("DraberoMeans").GetComponent<Text>().text = "Anonym";
                    avatar.transform.Find("Plattform").Find("Surname").Find("Text").GetComponent<Text>().text = "Anonymer Teilnehmer";
                }
                else
                {
                    display.Find("Name").GetComponent<Text>().text = data.title + data.name;
                    display.Find("Surname").GetComponent<Text>().text = data.surname;
                    display.Find("Company").GetComponent<Text>().text = data.company;
                    // Focus entries are separated by '<'. After "<<" is collapsed, empty pieces
                    // are dropped and the rest are joined with " | ", so "A<<B<C" becomes "A | B |
                    // C".
                    data.focus = data.focus.Replace("<<","<");
                    string[] focus = data.focus.Split('<');
                    string finalFocus = string.Empty;
                    for (int k = 0; k < focus.Length; k++)
                    {
                        if ((string.IsNullOrEmpty(focus[k]))){
                            continue;
                        }
                        if(finalFocus.Length > 0)
                        {
                            finalFocus += " | ";
                        }
                        finalFocus += focus[k];
                    }
                    display.Find("Focus").GetComponent<Text>().text = finalFocus;
                    display.Find("DraberoMeans").GetComponent<Text>().text = data.draberoMeans;
                    avatar.transform.Find("Plattform").Find("Surname").Find("Text").GetComponent<Text>().text = data.surname;
                }

                // Only avatars that got this far without an exception are placed later.
                avatars.Add(avatar);
            }
            catch (Exception e)
            {
                Debug.Log("avatar could not be created for user: " + i + " | error: " + e);
            }
        }

        // Positions are computed after all avatars exist, so the placement can cap its count by
        // both lists.
        calculatePositoins();
    }

    private void calculatePositoins()
    {
        // The outer angle j takes 20 values from 0.05 up to π, and the inner angle i takes 40
        // values from 0 to just under 2π, both in steps of π/20. This gives at most 800 points on
        // a sphere of radius 19 before filtering.
        int rad = 19;
        for (double j = 0.05f; j <= Mathf.PI; j += Mathf.PI / 20)
        {
            for (double i = 0; i <= 2 * Mathf.PI - 0.05f; i += Mathf.PI / 20)
            {
                {
                    float tmpX = rad * Mathf.Cos((float)j) * Mathf.Cos((float)i);
                    float tmpZ = rad * Mathf.Sin((float)i);
                    float tmpY = rad * Mathf.Sin((float)j) * Mathf.Cos((float)i);

                    // With a quarter-turn angle these formulas map (tmpX, tmpY, tmpZ) to about
                    // (-tmpY, tmpZ, tmpX); the terms multiplied by 0 add nothing.
                    float angle = Mathf.PI / 2;

                    float finX = Mathf.Cos(angle) * tmpX - Mathf.Sin(angle) * tmpY + 0 * tmpY;
                    float finY = 0 * tmpX + 1 * tmpZ + 0 * tmpY;
                    float finZ = Mathf.Sin(angle) * tmpX + Mathf.Cos(angle) * tmpY + 0 * tmpY;

                    Vector3 newPos = new Vector3(finX, finY, finZ);
                    Vector3 newFinPos = newPos + player.transform.position;
                
                    // Keeps points whose height offset gives a value strictly between -11 and 11.
                    // With the player at height 0, finY = 19·sin(i), so i = 27° (offset 8.6) is
                    // kept and i = 36° (offset 11.2) is dropped.
                    float playerY = player.transform.position.y - newPos.y;
                    if (playerY > -11 && playerY < 11)
                    {
                        // The player's position is added, and every point starts unoccupied.
                        AvatarPosition p = new AvatarPosition(newFinPos.x, newFinPos.y, newFinPos.z, false);
                        positions.Add(p);
                    }
                }
            }
        }
        distributeAvatars();
    }
    private void distributeAvatars()
    {
        // Places at most as many avatars as there are points; any extra avatars keep the position
        // they got when they were created.
        int length = avatars.Count;
        if (avatars.Count > positions.Count)
        {
            length = positions.Count;
        }
        for (int i = 0; i < length; i++)
        {
            bool search = false;
            while (!search)
            {
                // Retries random indices until it finds a free point. The search always ends,
                // because fewer avatars than points, or exactly as many, are placed and each one
                // takes a single point.
                int y = UnityEngine.Random.Range(0, positions.Count);

                if (!positions[y].getOccupied())
                {
                    search = true;
                    // The stored point is written as the local position under the LWC parent.
                    avatars[i].transform.localPosition = new Vector3(positions[y].getX(), positions[y].getY(), positions[y].getZ());
                    // Turns the avatar to face the player, using world up.
                    avatars[i].transform.LookAt(player.transform, Vector3.up);
                    positions[y].setOccupied(true);
                    break;
                }
            }
        }
    }
}

/// <summary>
/// Plain holder for one candidate point; only its occupied flag changes after it is built.
/// </summary>
public class AvatarPosition
{
    private float x;
    private float y;
    private float z;
    private bool occupied;

    public AvatarPosition(float pX, float pY, float pZ, bool pOccupied)
    {
        x = pX;
        y = pY;
        z = pZ;
        occupied = pOccupied;
    }

    public float getX()
    {
        return x;
    }

    public float getY()
    {
        return y;
    }

    public float getZ()
    {
        return z;
    }
    public bool getOccupied()
    {
        return occupied;
    }
    public void setOccupied(bool newOccupied)
    {
        occupied = newOccupied;
    }
}
