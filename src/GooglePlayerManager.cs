/*
 * Shows the signed-in Google player's name, image URL and profile picture in UI elements. Awake
 * activates Play Games, and Start begins two sign-ins whose callbacks store the name and URL in
 * fields and start the image download. Update copies those fields into the assigned Text and
 * RawImage every frame, so the values appear once the callbacks and download finish.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using System.Collections;

public class GooglePlayerManager : MonoBehaviour
{
    void Awake()
    {
        GooglePlayGames.PlayGamesPlatform.Activate();
    }

    private string googlePlayername = string.Empty;
    private string googleImageURl = string.Empty;

    public string getUserGoogleDisplayName()
    {

        // The display name reaches googlePlayername asynchronously in this callback; the string
        // this method returns does not depend on it.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                googlePlayername = GooglePlayGames.PlayGamesPlatform.Instance.GetUserDisplayName();
                // googleAuthTextDisplay must be assigned, because each success callback writes to
                // it.
                googleAuthTextDisplay.text = "==AUTH OK==1==";
            }
            else
            {
                Debug.LogError("====getUserGoogleDisplayName=====AUTH ERROR");
            }
        });
        return "aksgkjas";
    }
    public string getUserGoogleProfilePic()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                googleImageURl = GooglePlayGames.PlayGamesPlatform.Instance.GetUserImageUrl();
                googleAuthTextDisplay.text = "==AUTH OK==2==";
                // The download reads googleImageURl, so it starts only after the URL is set in
                // this callback.
                StartCoroutine(LoadImage());
            }
            else
            {
                Debug.LogError("===getUserGoogleProfilePic====AUTH ERROR");
            }

        });

        return "aksgkjas";
    }
    /// <summary>
    /// Returns null at once; the texture read in the callback reaches the UI later through
    /// default2DTexture in Update.
    /// </summary>
    public Texture2D GetProfilePicture()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                default2DTexture = (Texture2D)Social.localUser.image;
                googleAuthTextDisplay.text = "==AUTH OK==3==";
            }
            else
            {
                Debug.LogError("==GetProfilePicture====AUTH ERROR");
            }

        });
        return null;
    }

    Texture2D default2DTexture;


    #region userName and imageURl viewing
    public Text nameText;
    public Text urlText;
    public RawImage profilePicTexture;
    #endregion
    public Text googleAuthTextDisplay;
    public Text errorTextDisplay;

    // Use this for initialization
    void Start()
    {

        getUserGoogleDisplayName();
        getUserGoogleProfilePic();
        LoadFromInternet();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.nameText != null)
        {
            this.nameText.text = googlePlayername;
        }
        if (this.urlText != null)
        {
            this.urlText.text = googleImageURl;
        }
        // Until a texture exists, the else branch writes to errorTextDisplay every frame, so that
        // field must be assigned.
        if (this.profilePicTexture != null && default2DTexture != null)
        {
            this.profilePicTexture.texture = default2DTexture;
        }
        else
        {
            Debug.LogError("==default2DTexture==is null====");
            errorTextDisplay.text = "==default2DTexture==is null====";
        }
    }

    private IEnumerator LoadImage()
    {
        Texture2D tex = new Texture2D(4, 4, TextureFormat.DXT1, false);

        using (WWW www = new WWW(googleImageURl))
        {
            // Waits for the download to finish before its data is loaded into tex.
            yield return www;
            www.LoadImageIntoTexture(tex);
            this.default2DTexture = tex;
        }
    }
    public void LoadFromInternet()
    {
    }
}
