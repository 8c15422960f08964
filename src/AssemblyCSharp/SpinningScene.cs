/*
 * Drives a spin screen: after an optional wobble warning, it watches the gyroscope's y rotation
 * rate, adds up the degrees turned, and moves through waiting, spinning, slowing and stopped
 * states before moving to the next scene. Start either shows the warning, which DismissWarning
 * clears, or calls WaitForSpin directly. Update reads the rate each frame, and EnterState performs
 * each state's side effects. Click turns the current rate into a tick period while spinning or
 * slowing. Stopped and NextScene run through delayed Invoke calls.
 */
using UnityEngine;
using UnityEngine.UI;
 
using Zenject;
 
namespace AssemblyCSharp
{
	public class SpinningScene : MonoBehaviour {
 
		/// <summary>
		/// State of spinning app.
		/// </summary>
		enum SpinState{
			Warning,
			WaitingForSpin,
			SpinStarted,
			Slowing,
			Stopped
		}
 
		/// <summary>
		/// Converts the gyro's radians per second to degrees per second; 1 rad/s gives about 57.3
		/// deg/s.
		/// </summary>
		private const float RAD2DEG = 57.2958f;
 
		private float yGyro;
		/// <summary>
		/// Threshold in radians per second, compared against the absolute y rate; readings at or
		/// below it count as no spin.
		/// </summary>
		private float sensitivity = 0.02f;
 
		/// <summary>
		/// The degrees of spin.
		/// </summary>
		private float degreesMoved;
 
		private float maximumSpinSpeed = 750f;
		private float minimumSpinSpeed = 400f;
		private float minimumSlowingSpeed = 300f;
 
		private float spinSpeedAdjusted = 0;
 
		private float clicksPerRevolution = 60;
		private float minSpeed;
 
		/// <summary>
		/// The time elapsed waiting for next audio click.
		/// </summary>
		private float nextActionTime = 0.0f;
 
		/// <summary>
		/// The period of clicks.
		/// </summary>
		private float period = 0f;
 
		/// <summary>
		/// The last played click.
		/// </summary>
		private float lastPlayedClick;
 
		private bool textFadedIn; 
		/// <summary>
		/// Set on the first Slowing frame so the delayed Stopped call is scheduled only once.
		/// </summary>
		private bool stopped;
 
		private SpinState spinState;
 
		public GameObject buttonOK;
 
		public GameObject woofyRun;
 
		private Image image;
 
		public GameObject spinTextOne;
		public GameObject shadowOne;
		public GameObject warning;
		public GameObject wobbleText;
		public GameObject wobbleShadow;
 
		SpinTextControl spinTextControl;
		SceneNavigation sceneNavigation;
 
		public AndroidAudioBypass.BypassAudioManager AudioManager;
 
		public AudioSource IosAudioStop;
 
		public AudioSource IosAudioSpin;
 
		public AndroidAudioBypass.BypassAudioSource DroidAudioStop;
 
		public AndroidAudioBypass.BypassAudioSource DroidAudioSpin;		
 
		AndroidAudioBypass.BypassAudioSource _audioStop;
 
		AndroidAudioBypass.BypassAudioSource _audioSpin;
 
		MasterScript masterScript;
 
		ILanguageService _languageService;
 
		[Inject]
		public void Construct(
			ILanguageService languageService
		) {
			_languageService = languageService;
		}
 
		void Start () {
 
			sceneNavigation = (SceneNavigation)FindObjectOfType(typeof(SceneNavigation));
 
			spinTextControl = (SpinTextControl)FindObjectOfType(typeof(SpinTextControl));
 
			// The Android bypass sources serve as the stop and spin sounds, with no platform
			// check.
			_audioStop = DroidAudioStop;
			_audioSpin = DroidAudioSpin;
			AudioManager.SetSoundSpeaker();
 
			spinTextOne.GetComponent <Text>().text = _languageService.Language.SpinPrompt;
			shadowOne.GetComponent <Text>().text = _languageService.Language.SpinPrompt;
 
			FileHelpers.CleanUpMoviesFiles();
 
			masterScript = (MasterScript)FindObjectOfType(typeof(MasterScript));
 
			// While the warning is shown, the prompt stays hidden and the gyro is not enabled
			// until DismissWarning runs.
			if(masterScript.showWobbleWarning){
				warning.SetActive(true);
				wobbleText.GetComponent <Text>().text = _languageService.Language.WobbleWarning;
				wobbleShadow.GetComponent <Text>().text = _languageService.Language.WobbleWarning;
				spinTextOne.SetActive(false);
				shadowOne.SetActive(false);
			}else{
				WaitForSpin();
			}
 
		}
 
		public void DismissWarning(){
			// Acts only while the warning is pending, so repeated taps cannot call WaitForSpin
			// twice; clearing the flag on the shared MasterScript makes a later Start that reads
			// it skip the warning.
			if(masterScript.showWobbleWarning){
				masterScript.showWobbleWarning = false;
				warning.SetActive(false);
				spinTextOne.SetActive(true);
				shadowOne.SetActive(true);
				WaitForSpin();
			}
		}
 
		/// <summary>
		/// Waiting for the device to be spun.
		/// </summary>
		private void WaitForSpin(){
			// Gyro readings are turned on only once waiting begins.
			Input.gyro.enabled = true;
 
			EnterState(SpinState.WaitingForSpin);
			spinTextControl.WaitingForSpin();
 
			if( Application.platform == RuntimePlatform.OSXEditor){
				buttonOK.SetActive(true);
			}
		}
 
		void Update () {
			// Takes the unbiased y rate and makes it non-negative, so spinning either way counts
			// the same.
			yGyro = -Input.gyro.rotationRateUnbiased.y;
			if(yGyro < 0){ yGyro = yGyro * (-1);}
			switch(spinState){
			case SpinState.WaitingForSpin:
				if(yGyro > sensitivity){
					// Degrees this frame = rate × 57.2958 × frame time; at 3 rad/s and 60 fps that
					// is about 2.9 degrees, so 90 degrees of steady turning takes about half a
					// second.
					degreesMoved += yGyro * RAD2DEG * Time.deltaTime;
					if(degreesMoved > 90f){
						EnterState(SpinState.SpinStarted);
					}
				}else{
					// Any pause below the threshold discards progress, so only one unbroken turn
					// past 90 degrees starts the spin.
					degreesMoved = 0f;
				}
				break;
			case SpinState.SpinStarted:
				// degreesMoved carries over from waiting, so the 180-degree total includes the
				// first 90; the state advances only once the rate has dropped to the threshold
				// after that total.
				if(yGyro > sensitivity){
					degreesMoved += yGyro * RAD2DEG * Time.deltaTime;
				}else{
					if(degreesMoved > 180f){
						EnterState(SpinState.Slowing);
					}
				}
				Click();
				break;
			case SpinState.Slowing:
				// Update keeps running while the 0.5 s Invoke is pending, so the flag keeps it
				// from being scheduled again each frame.
				if(!stopped){
					stopped = true;
					Invoke("Stopped", 0.5f);
				}
				Click();
				break;
			case SpinState.Stopped:
				break;
			}
		}
 
		/// <summary>
		/// Changes state that our app is in with respect to tracking spin.
		/// </summary>
		/// <param name="state">State.</param>
		void EnterState(SpinState state){
			switch(state){
			case SpinState.WaitingForSpin:
				Debug.Log("Waiting for spin...");
				break;
			case SpinState.SpinStarted:
				Debug.Log("Spinning has started!");
				minSpeed = minimumSpinSpeed;
				spinTextControl.Spinning();
				woofyRun.SendMessage("Run");
				_audioSpin.Play();
				break;	
			case SpinState.Slowing:
				Debug.Log("Spinning is slowing...");
				minSpeed = minimumSlowingSpeed;
				break;
			case SpinState.Stopped:
				Debug.Log("Spinning has stopped.");
				_audioSpin.Stop();
				_audioStop.Play();
				Invoke("NextScene", 1.0f);
				break;
			}
			spinState = state;
		}
 
		void Stopped(){
			EnterState(SpinState.Stopped);
		}
 
		void NextScene(){
			Resources.UnloadUnusedAssets();
			sceneNavigation.OptionOne();
		}
 
		/// <summary>
		/// Turns the rate into a tick period: at 6 rad/s the speed is about 344 deg/s, so one
		/// revolution takes about 1.05 s, and at 60 clicks per revolution the period is about 0.017
		/// s. nextActionTime advances by the previous frame's period before period is recomputed.
		/// </summary>
		void Click(){
 
			float spinSpeed = (yGyro * RAD2DEG);
 
			// At a zero rate the float division gives infinity, which the clamp below turns into a
			// 0.5 s period.
			float secondsPerRevolution = 360 / spinSpeed; 
 
			if(Time.time > nextActionTime){
				nextActionTime += period;
			}
 
			period = secondsPerRevolution / clicksPerRevolution;
 
			float dogSpeed = yGyro;
 
			if(dogSpeed > 2f) dogSpeed = 2f;
			if(dogSpeed < 0.7f && spinState != SpinState.Slowing) dogSpeed = 0.7f;
			if(dogSpeed < 0.5f) dogSpeed = 0.5f;
 
			// Caps the period for slow spins at 0.5 s.
			if(period > 0.5f) period = 0.5f;
			if(period < 0f) period = 0f;
 
		}
	}
}
