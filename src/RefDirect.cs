/*
 * Downloads a JSON list of redirect entries from FttpUrl + JsonName and randomly assigns them to
 * the ButtonsImage slots, with Android and iOS links and an icon for each slot. Start begins
 * LoadJSONData, which on success stores the text and calls ParseJson. ParseJson fills the link
 * lists, starts one LoadImage per filled slot and enables up to two buttons. SuccessLoad is set by
 * ParseJson, cleared by any failed icon download, and read by TryShowRefButtons when scene 2
 * loads.
 */
using System;
using UnityEngine;
using System.Text;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine.Networking;
using Random = UnityEngine.Random;

public class RefDirect : MonoBehaviour
{

    private string url;
    private string JsonUrl;
    public string FttpUrl;
    public string JsonName;
    public GameObject[] ButtonsImage;
    public GameObject RefBtns;
    private List<string> AndroidRedirectUrls;
    private List<string> IosRedirectUrls;
    public bool SuccessLoad = false;

    [SerializeField, TextArea(3, 25)]
    private string JsonData;
    private string userAgent = "Mozilla/5.0 (Windows NT x.y; Win64; x64; rv:10.0) Gecko/20100101 Firefox/10.0";
    Dictionary<string, string> UserAgent = new Dictionary<string, string>(1);
    void Start()
    {
        //Рэфка начала работу

        JsonUrl = FttpUrl + JsonName;
        Debug.Log("JsonUrl = " + JsonUrl);


        UserAgent.Add("User-Agent", userAgent);
        StartCoroutine(LoadJSONData(JsonUrl));
    }

    IEnumerator LoadJSONData(string jsonUrl)
    {
        // Supplying a body makes WWW send a POST carrying the User-Agent header.
        using var www = new WWW(JsonUrl, Encoding.UTF8.GetBytes("data"), UserAgent);

        yield return www;

        // A network error ends the coroutine before parsing, so SuccessLoad stays false and no
        // buttons appear.
        if(www.error != null)
        {
            Debug.Log("www error" + www.error);
            yield break;
        }

        Debug.Log("Finish Load JSON Data, url= " + jsonUrl);
        JsonData = www.text;
        ParseJson();
        yield break;
    }



    public void OpenUrl(int Url_Index)
    {
        // Entry i was added for ButtonsImage[i], so Url_Index must be below the number of entries
        // ParseJson added.
        url = AndroidRedirectUrls[Url_Index];
        Application.OpenURL(url);
        Debug.Log("Open url: {0}" + url);
        
    }

    private void OnLevelWasLoaded(int level)
    {
        // Scene 2 shows the buttons if loading succeeded, scene 0 hides every slot and RefBtns,
        // and other scenes change nothing.
        if(level == 2 )
        {
            TryShowRefButtons();
        }
        else if (level == 0)
        {
            foreach (GameObject btn in ButtonsImage)
            {
                btn.SetActive(false);
            }
            RefBtns.SetActive(false);
        }
    }

    private void ParseJson()
    {

        Debug.Log("Start Parsing Json");
        // An exception before SuccessLoad is set leaves it false, so RefBtns is never activated.
        try
        {
            IosRedirectUrls = new List<string>(ButtonsImage.Length);
            AndroidRedirectUrls = new List<string>(ButtonsImage.Length);
            JSONNode parsedJson = JSON.Parse(JsonData);

            List<int> shuffledIndices = new List<int>(parsedJson.Count);
            for (int i = 0; i < parsedJson.Count; i++)
            {
                shuffledIndices.Add(i);
            }

            // Each position is swapped with a random position anywhere in the list, so 5 entries
            // end as some ordering of 0..4.
            for (int i = 0; i < shuffledIndices.Count; i++)
            {
                int tempIndex = shuffledIndices[i];
                int randomIndex = UnityEngine.Random.Range(0, shuffledIndices.Count);
                shuffledIndices[i] = shuffledIndices[randomIndex];
                shuffledIndices[randomIndex] = tempIndex;
            }

            
            Debug.Log("N count: " + parsedJson.Count.ToString());
            for (int i = 0; i < ButtonsImage.Length; i++)
            {
                // Slots beyond the entry count get no link or icon; for example, 3 entries and 4
                // buttons fill slots 0 to 2.
                if (i < parsedJson.Count)
                {
                    AndroidRedirectUrls.Add(parsedJson[shuffledIndices[i]]["android"].Value);
                    IosRedirectUrls.Add(parsedJson[shuffledIndices[i]]["ios"].Value);
                    Debug.Log("Ios links add " + parsedJson[shuffledIndices[i]]["ios"].Value);
                    Debug.Log("Android links add " + parsedJson[shuffledIndices[i]]["android"].Value);
                    StartCoroutine(LoadImage(i, FttpUrl + "icons/" + parsedJson[shuffledIndices[i]]["icon"].Value));
                }
            }
            // This is set before the icon coroutines finish, so a later failed download can still
            // clear it.
            SuccessLoad = true;

            // At most two buttons are enabled: 0 or 1 entries enable that many, and any larger
            // count enables 2.
            if (shuffledIndices.Count < 2)
            {
                EnableBtns(shuffledIndices.Count);
            }
            else
            {
                EnableBtns(2);
            }
        }
        catch(Exception e) 
        {
            Debug.Log(e.Message + e.StackTrace);
        }
    }

    void EnableBtns(int amount)
    {
        for(int i = 0; i < amount ; i++)
        {
            ButtonsImage[i].SetActive(true);
        }

        Debug.Log("Btns Length =  " + amount);
    }

    public void TryShowRefButtons()
    {
        if (SuccessLoad)
        {
            RefBtns.SetActive(true);
            
        }
        Debug.Log("Enable RefBtns ");
    }

    IEnumerator LoadImage(int index, string pictureURL)
    {
        Debug.Log("Start Download img "+ pictureURL);
        if (index < ButtonsImage.Length)
        {
            using var www = new WWW(pictureURL);
            yield return www;
            Debug.Log("Img download complete");
            // The texture is filled before the error check, but it is only assigned to the slot's
            // RawImage if the download succeeded.
            Texture2D newImg = new Texture2D(200, 200, TextureFormat.ARGB32, false);
            www.LoadImageIntoTexture(newImg);
            if (www.error == null)
                ButtonsImage[index].GetComponent<RawImage>().texture = newImg;
            else
            {
                SuccessLoad = false;
                Debug.Log("SuccessLoad = false");
            }
        }
    }
}
