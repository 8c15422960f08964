/*
 * Runs the camera-record and patting part of the game. StartRecording captures about 2.3 seconds
 * of video with NatCam, or only waits in the macOS editor, and then switches to a slow-motion
 * title that fades and grows before moving to the next scene. BecomeActive swaps the patting
 * canvas for the video canvas, points the preview at the live feed and arms the pat detector.
 * PatTheDog then counts pats against the scene's pat total and the pee threshold from
 * PatCountHelpers. PatTheDog relies on references found in Start and on patCount set in
 * BecomeActive.
 */
using UnityEngine;
using NatCamU.Core.UI;
using NatCamU.Core;
using NatCamU.Extended;
using UnityEngine.UI;
using E7.Native;
using AssemblyCSharp;
using Zenject;

public class CamRecord : NatCamBehaviour
{
    /// <summary>
    /// Pats counted since this component was created; this class never resets it.
    /// </summary>
    private int timesPatted;
    /// <summary>
    /// The pat number at which the dog pees, fixed once in Start.
    /// </summary>
    private int triggerPats;
    
    //GameObjects
    public GameObject VideoCanvas;
    public GameObject PattingCanvas;
    public GameObject slowmoText;
    public GameObject slowmoShadow;
    public GameObject videoImage;
    public GameObject woofyFace;
    public GameObject RecordingIcon;
    public GameObject TxtPeesOnNumber;
    public GameObject camImage;
    public GameObject alternateA, alternateAShadow;

    //Ref Objects
    private MasterScript masterScript;
    private SceneNavigation sceneNavigation;
    private PattingScene pattingScene;
    private LerpPatDetector _lerpPatDetector;
    private WoofyAudio woofyAudio;
    private PatCount patCount;

    //Local VARS
    private bool fadeText;
    private bool detectPats;
    private Text sloMoText;
    private Text sloMoShadow;
    private Text alterAText;
    private Text alterAShadow;

    //other objects
    private RectTransform rectTransform;
    /// <summary>
    /// Injected by Zenject through Construct, and supplies the localised slow-motion text.
    /// </summary>
    private ILanguageService _languageService;

    [Inject]
    public void Construct(ILanguageService languageService)
    {
        _languageService = languageService;
    }
    
    public override void Start ()
    {
        base.Start();
       
        // Pats are accepted from the start, and nothing in this class turns this off.
        detectPats = true;
    
        // Get References
        masterScript = (MasterScript)FindObjectOfType(typeof(MasterScript));
        sceneNavigation = (SceneNavigation)FindObjectOfType(typeof(SceneNavigation));
        pattingScene = (PattingScene)FindObjectOfType(typeof(PattingScene));
        _lerpPatDetector = (LerpPatDetector)FindObjectOfType(typeof(LerpPatDetector));
        triggerPats = PatCountHelpers.NumberOfPatsBeforeDogPees();

        // Audio is optional, so every bark first checks woofyAudio for null.
        var woofer = GameObject.Find("WoofyAudio");

        if (woofer != null)
        {
            woofyAudio = woofer.GetComponent<WoofyAudio>();
        }
    }
		
    // Update is called once per frame
    void Update()
    {
        // Fade out 'slow motion' text
        if (fadeText == true)
        {
            // Color is a struct, so the copies are changed here and written back below.
            var newAlpha = sloMoText.color;
            var newAlphaShadow = sloMoShadow.color;
            // At 0.7 alpha per second, a fade from full alpha reaches the 0.2 floor after 0.8 /
            // 0.7, about 1.14 seconds.
            newAlpha.a -= Time.deltaTime * 0.7f;
            newAlphaShadow.a -= Time.deltaTime * 0.7f;

            // Next Screen
            if (newAlpha.a <= 0.2f)
            {
                newAlpha.a = 0.2f;
                newAlphaShadow.a = 0.2f;
                fadeText = false;
                // Fires once, because fadeText is cleared just above.
                Invoke("NextScene", 0.2f); // http://answers.unity3d.com/questions/815027/calling-function-after-a-fixed-time.html
                Debug.Log("next scene");
            }

            sloMoText.color = newAlpha;
            sloMoShadow.color = newAlphaShadow;
            
            // The alternate texts take the same alpha values as the main text and its shadow.
            alterAText.color = newAlpha;
            alterAShadow.color = newAlphaShadow;
            
            // Scale grows by one unit per second on both axes, about 1.14 over the fade, and the
            // shadow is given the text's scale rather than its own.
            var temp = slowmoText.transform.localScale;
            temp.x += Time.deltaTime;
            temp.y += Time.deltaTime;
            slowmoText.transform.localScale = temp;
            slowmoShadow.transform.localScale = temp;
        }
    }
		
    public void StartRecording()
    {
        Debug.Log("Starting Recording");

        // In the macOS editor nothing is recorded; slow motion starts after the same delay, and
        // since OnVideoSave never runs, masterScript.savedVideo stays unset.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            Invoke("SlowMotion", 2.3f);
        }
        else
        {
            // OnVideoSave runs once the file is saved, and it is what starts slow motion on
            // devices.
            NatCam.StartRecording(OnVideoSave);
            Invoke("StopRecording", 2.3f); // http://answers.unity3d.com/questions/815027/calling-function-after-a-fixed-time.html
        }
    }
		
    private void StopRecording()
    {
        Debug.Log("Stopping Recording");
        NatCam.StopRecording();
    }
		
    /// <summary>
    /// Stores the saved path on MasterScript for later scenes, releases the camera, then shows the
    /// slow-motion title.
    /// </summary>
    private void OnVideoSave(SaveMode mode, string path)
    {
        Debug.Log("Saved video to path: " + path);
        masterScript.savedVideo = path;
        // This line is really important for memory management
        NatCam.Release();
        SlowMotion();
    }

    // Release NatCam when exiting
    void OnDestroy()
    {
        NatCam.Release();
    }
		
    /// <summary>
    /// Called by a child pat detector, which passes itself so it can be destroyed.
    /// </summary>
    public void BecomeActive(GameObject other)
    {
        // When child detector has been patted, then start playback
        Destroy(other); // Destroy the child one
        Resources.UnloadUnusedAssets();
        PattingCanvas.SetActive(false);
        VideoCanvas.SetActive(true);
        woofyFace.SetActive (true);

        patCount = (PatCount)FindObjectOfType(typeof(PatCount));
        // Shows the full pat total before any pat is counted.
        patCount.DogPatted(pattingScene.NumberOfPats);

        // This is really important for memory management. It means that if a NatCam object already exist,
        // it doesn't try creating another one
        NatCamPreview prev = FindObjectOfType<NatCamPreview>();

        if (prev != null)
        {
            // On Android the first activation applies rotation 0 and sets RotateNatCam, so every
            // later activation applies a 180-degree rotation.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (masterScript.RotateNatCam == true)
                {
                    prev.Apply(NatCam.Preview, Orientation.Rotation_180, NatCamU.Core.ScaleMode.FillView);
                }
                else
                {
                    prev.Apply(NatCam.Preview, Orientation.Rotation_0, NatCamU.Core.ScaleMode.FillView);
                    masterScript.RotateNatCam = true;
                } 
            }
            else if (preview != null)
            {
                preview.texture = NatCam.Preview;
            }
        }
        else
        {
            Debug.Log("Nat cam preview object not found");
        }
			
        _lerpPatDetector.SetReadyToPat();
    }

    public override void OnStart()
    {
    }

    private void NextScene()
    {
        sceneNavigation.OptionTwo();
    }

    private void RestartGame()
    {
        Destroy(camImage);
        // This line is really important for memory management
        NatCam.Release();
        Destroy (woofyFace);
        Resources.UnloadUnusedAssets();
        sceneNavigation.OptionFour();
    }
		
    public void PatTheDog()
    {
        if (detectPats == true)
        {
            
            timesPatted += 1;
            Debug.Log("Times dog patted: " + timesPatted);

            // With threshold T and scene total N: reaching T while T ≤ N starts the peeing;
            // reaching N before T ends the round; any earlier pat counts down. For N=10 and T=7,
            // pats 1–6 show 9 to 4, pat 7 shows 3 and pees, and later pats match no branch. For
            // T=12, pat 10 shows 0 and triggers the cymbal.
            if (timesPatted == triggerPats && timesPatted <= pattingScene.NumberOfPats)
            {
                if (woofyAudio != null)
                {
                    woofyAudio.PlayRandomWoofyBark();
                }
                
                patCount.DogPatted(pattingScene.NumberOfPats - timesPatted);
                _lerpPatDetector.SetDogPissing();
                // SendMessage calls the named method on the components of woofyFace.
                woofyFace.SendMessage("FastPee");
            }
            else if (timesPatted == pattingScene.NumberOfPats && timesPatted < triggerPats)
            {
                //Play noise on woofy
                
                if (woofyAudio != null)
                {
                    woofyAudio.PlayRandomWoofyBark();
                }
                
                patCount.DogPatted(0);
                Invoke("PlayCymbal", 0.7f);
                woofyFace.SendMessage("Pat");
            }
            else if (timesPatted < triggerPats && timesPatted < pattingScene.NumberOfPats)
            {
                if (woofyAudio != null)
                {
                    woofyAudio.PlayRandomWoofyBark();
                }
                
                patCount.DogPatted(pattingScene.NumberOfPats - timesPatted);
                woofyFace.SendMessage("Pat");
            }
        }
    }

    // Used by above
    private void PlayCymbal()
    {
        // Part of the end of a round: PatTheDog schedules this 0.7 s after the last pat.
        if (woofyAudio != null)
        {
            woofyAudio.PlayWoofyNoise(WoofyAudio.WoofyNoiseType.Cymbal);
        }
        // The restart follows 1.5 s after the cymbal, 2.2 s after the final pat.
        Invoke("RestartGame", 1.5f);
    }
		
    /// <summary>
    /// Replaces the camera view with the slow-motion title. The Text references are fetched here,
    /// and fadeText is set only after that, so Update's fade cannot run on null texts.
    /// </summary>
    private void SlowMotion()
    {
        Destroy(camImage);
        // This line is really important for memory management
        NatCam.Release();
        VideoCanvas.SetActive(false);
        PattingCanvas.SetActive(true);
        slowmoText.SetActive(true);
        slowmoShadow.SetActive(true);
        sloMoText = slowmoText.GetComponent<Text>();
        sloMoShadow = slowmoShadow.GetComponent<Text>();
        alterAText = alternateA.GetComponent<Text>();
        alterAShadow = alternateAShadow.GetComponent<Text>();
        
        sloMoText.text = _languageService.Language.SlowMotionText;
        sloMoShadow.text = _languageService.Language.SlowMotionText;
        
        // For this one localised value, both texts are replaced with a plain spelling and the
        // alternate text objects are shown alongside; Update fades them with the main text.
        if (_languageService.Language.SlowMotionText == "Cᾶmara lenta")
        {
            sloMoText.text = "Camara lenta";
            sloMoShadow.text = "Camara lenta";
            alternateA.SetActive(true);
            alternateAShadow.SetActive(true);
        }
        fadeText = true;
        woofyFace.SetActive(false);
    }   
}
