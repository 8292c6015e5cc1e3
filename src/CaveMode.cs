/*
 * Runs a first-person look-around mode with a camera under a rotatable pivot. EnterCaveMode and
 * ExitCaveMode switch between this camera and the main menu, including lights and tap handling.
 * Inside the mode, a tap casts a ray and sends OnClick to the hit collider. SelectNode then runs
 * FadeToNode, which zooms in, fades to black, hands the node to MainController and fades back.
 * CloseViewer runs FadeOutNode, which reverses this and restores tap handling. Update turns the
 * pivot with the arrow buttons. It also shows a move prompt when the camera has stayed still for a
 * while.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CaveMode : MonoBehaviour 
{	
	/// <summary>
	/// The child Camera and the gyro component are both taken from this object, and its transform
	/// is what the fades rotate and the mode switches reset.
	/// </summary>
	public GameObject CaveCamera;
	Camera mCamera;
	
	[HideInInspector]
	public MonoBehaviour mGyro;
	public GameObject caveModeTutorial;

	public GameObject Viewer;
	public UIButtonMessage ViewerReturnButton;
	public GameObject ViewerControlBlock;
	public UISprite fadeSprite;
	public GameObject CaveModeUI;
	public GameObject MainMenuUI;
	public Light[] MainLights;
	public GameObject mLights;
	public GameObject initialTutorial;
	public GameObject movePrompt;

	/// <summary>
	/// Realtime stamp of when tap handling came back after the viewer closed, or -1 when no hint is
	/// pending; 15 seconds after it, Update shows the TapMeTutorial objects.
	/// </summary>
	float disabledTime = -1f;
	/// <summary>
	/// Despite the name, this holds seconds accumulated while the camera stays still, not a
	/// timestamp; it is reset to 0 whenever the count must restart.
	/// </summary>
	float lastPromptTime = -1f;

	/// <summary>
	/// Only replaced when the camera has turned more than 5 degrees from it, so slow drift adds up
	/// until it crosses that threshold.
	/// </summary>
	Vector3 lastCameraDirection;

	public GameObject[] TapMeTutorial;

	/// <summary>
	/// Field-of-view bounds in degrees: FadeToNode narrows from maxFocus to minFocus and
	/// FadeOutNode widens back.
	/// </summary>
	public float minFocus = 4, maxFocus = 20;

	public Transform cameraPivot;

	bool turnLeft, turnRight;


	/// <summary>
	/// Relies on the static instance set in Awake. The tap handler is removed first so taps during
	/// the transition cast no rays; FadeOutNode adds it back.
	/// </summary>
	public static void SelectNode( Node n )
	{
		FingerGestures.OnTap -= instance.HandleFingerGesturesOnTap;
		instance.StartCoroutine( instance.FadeToNode( n ) );
	}
	
	public void LeftArrowDown()
	{
		turnLeft = true;
	}
	public void LeftArrowUp()
	{
		turnLeft = false;
	}
	public void RightArrowDown()
	{
		turnRight = true;
	}
	public void RightArrowUp()
	{
		turnRight = false;
	}
	
	public void TransSliderChange( float val )
	{
		// Sets only the alpha of the sphere's material, so val is expected in Color's 0..1 range.
		Color c = theSphere.material.color;
		c.a = val;
		theSphere.material.color = c;
	}

	static CaveMode instance;


	void Awake()
	{
		mCamera = CaveCamera.GetComponentInChildren<Camera>();
		
		// Without a gyroscope mGyro stays null; every use below checks for null, and FadeOutNode
		// then resets the pivot's first child instead.
		if ( SystemInfo.supportsGyroscope )
		{
		if ( Application.platform == RuntimePlatform.Android )
			mGyro = CaveCamera.GetComponent<GyroController>();
		else
			mGyro = CaveCamera.GetComponent<GyroControllah>();
		}
		else
			mGyro = null;
		
		instance = this;
	}
	
	void Update()
	{
		if ( turnLeft )
		{
			// 30 degrees per second around the vertical axis; holding both arrows cancels out.
			cameraPivot.transform.Rotate(0, -30*Time.deltaTime, 0 );
		}
		if ( turnRight )
			cameraPivot.transform.Rotate(0, 30*Time.deltaTime, 0 );
		
		// The arrow turning above works even when the cave UI is hidden; everything below needs it
		// shown.
		if ( !CaveModeUI.activeSelf )
			return;
		
		if ( disabledTime != -1f && Time.realtimeSinceStartup - disabledTime >= 15f )
		{
			foreach ( GameObject obj in TapMeTutorial )
				if ( obj != null )
					obj.SetActive(true);
			
			disabledTime = -1f;
		}
		
		float angle = Vector3.Angle(lastCameraDirection, mCamera.transform.forward);
		// Example: with no tutorial, viewer or prompt showing, keeping the camera within 5 degrees
		// for just over 10 seconds shows the prompt and restarts the count at 0.
		if ( !initialTutorial.activeSelf && !Viewer.activeSelf && !movePrompt.activeSelf )
		{
			if ( angle < 5)
			{
				lastPromptTime += Time.deltaTime;
				if ( lastPromptTime > 10f )
				{
					movePrompt.SetActive(true);
					lastPromptTime = 0;
				}
			}
			else
			{
				lastPromptTime = 0;
			}
		}
		else
		{
			lastPromptTime = 0;
		}
		
		if ( movePrompt.activeSelf )
		{
			// The prompt hides once the viewer opens or the camera turns more than 5 degrees.
			if ( Viewer.activeSelf || angle > 5 )
			{
				movePrompt.SetActive(false);
			}
		}
		
		if ( angle > 5 )
		{
			lastCameraDirection = mCamera.transform.forward;
		}
	}

	public Renderer theSphere;
	bool isClosing;
	bool ignoreFirstClick;
	
	IEnumerator FadeToNode(Node n)
	{
		CaveModeUI.SetActive(false);
		
		// For one realtime second val rises from 0 toward 1, e.g. at val 0.5 with defaults the
		// field of view is 20 - 0.5 * 16 = 12. The gyro is kept off so it cannot override the
		// slerp, which moves a quarter of the way toward the node each frame.
		float startTime = Time.realtimeSinceStartup;
		while(startTime+1f > Time.realtimeSinceStartup)
		{
			float val = 0 + (Time.realtimeSinceStartup-startTime);
			mCamera.fieldOfView = maxFocus - val * (maxFocus - minFocus);
			
			if ( mGyro != null )
				mGyro.enabled = false;	
			
			CaveCamera.transform.rotation = Quaternion.Slerp( CaveCamera.transform.rotation, 
		                                                 Quaternion.LookRotation( n.transform.position - CaveCamera.transform.position ), 
		                                                 0.25f);
			fadeSprite.color = fadeSprite.color.WithAlpha(val);
			
			yield return null;
		}
		// The last loop frame ends with val just below 1, so the final values are set exactly
		// here.
		fadeSprite.color = fadeSprite.color.WithAlpha(1f);
		mCamera.fieldOfView = minFocus;
		// Holds at full black for half a second before the scene is switched under the fade.
		yield return new WaitForSeconds(0.5f);
	
		foreach ( Light l in MainLights )
			l.enabled = true;
		mLights.SetActive(false);
		MainController.SelectNode( n );
		// The return button now sends its message to this object; FadeOutNode points it back to
		// MainController.
		instance.ViewerReturnButton.target = instance.gameObject;
		instance.CaveModeUI.SetActive(false);
	
		foreach ( GameObject obj in TapMeTutorial )
			if ( obj != null )
				obj.SetActive(false);
		// Cancels any pending tap-hint timer so the hints stay hidden while the viewer is open.
		disabledTime = -1f;

		startTime = Time.realtimeSinceStartup;
		while(startTime+1f > Time.realtimeSinceStartup)
		{
			float val = 1 - (Time.realtimeSinceStartup-startTime);
			fadeSprite.color = fadeSprite.color.WithAlpha(val);
			
			yield return null;
		}
		
		fadeSprite.color = fadeSprite.color.WithAlpha(0f);
	}
	
	/// <summary>
	/// Reverses FadeToNode. It blocks viewer controls during the fade-in and closes the viewer
	/// through MainController at full black. It then restores cave lights and widens the field of
	/// view while fading out.
	/// </summary>
	IEnumerator FadeOutNode()
	{
		ViewerControlBlock.SetActive(true);
		
		float startTime = Time.realtimeSinceStartup;
		while(startTime+1f > Time.realtimeSinceStartup)
		{
			float val = 0 + (Time.realtimeSinceStartup-startTime);
			fadeSprite.color = fadeSprite.color.WithAlpha(val);
			yield return null;
		}
		fadeSprite.color = fadeSprite.color.WithAlpha(1f);
		mCamera.fieldOfView = minFocus;
		
		Viewer.SetActive(false);
		MainController.instance.gameObject.SendMessage("CloseViewer");
		ViewerReturnButton.target = MainController.instance.gameObject;
		ViewerControlBlock.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		
		foreach ( Light l in MainLights )
			l.enabled = false;
		mLights.SetActive(true);
		
		startTime = Time.realtimeSinceStartup;
		while(startTime+1f > Time.realtimeSinceStartup)
		{
			float val = 1 - (Time.realtimeSinceStartup-startTime);
			fadeSprite.color = fadeSprite.color.WithAlpha(val);
			// val falls from 1 to 0, so the field of view grows from minFocus to maxFocus, e.g.
			// val 0.25 gives 20 - 16 * 0.25 = 16.
			mCamera.fieldOfView = maxFocus - (maxFocus - minFocus) * val;
			yield return null;
		}
		mCamera.fieldOfView = maxFocus;

		if ( mGyro != null )
			mGyro.enabled = true;
		else cameraPivot.GetChild(0).localRotation = Quaternion.identity;
		
		fadeSprite.color = fadeSprite.color.WithAlpha(0f);
	
		CaveModeUI.SetActive(true);
		// Taps come back only after the fade finishes, and the 15-second hint timer starts now.
		FingerGestures.OnTap += instance.HandleFingerGesturesOnTap;
		disabledTime = Time.realtimeSinceStartup;
	}
	
	void ToggleFullScreen()
	{
		MainController.instance.gameObject.SendMessage("ToggleFullScreen");
	}
	
	void CloseViewer()
	{
		// Stops a FadeToNode that may still be running so two fades do not write the sprite alpha
		// and field of view at once.
		StopAllCoroutines();
		StartCoroutine(FadeOutNode());
	}
	
	void EnterCaveMode()
	{
		CaveCamera.transform.localPosition = Vector3.zero;
		CaveCamera.transform.localRotation = Quaternion.identity;
		mCamera.orthographic = false;
		mCamera.fieldOfView = maxFocus;

		caveModeTutorial.SetActive(true);
		mCamera.enabled = true;
		// The gyro is enabled before ResetOrientation is sent; RequireReceiver makes Unity log an
		// error if no component handles that message.
		if ( mGyro != null )
			mGyro.enabled = true;
		if ( mGyro != null )
			mGyro.SendMessage("ResetOrientation",SendMessageOptions.RequireReceiver);
		CaveModeUI.SetActive(true);
		MainMenuUI.SetActive(false);
		FingerGestures.OnTap += HandleFingerGesturesOnTap;
		foreach ( Light l in MainLights )
			l.enabled = false;
		mLights.SetActive(true);
		// Makes the tap handler swallow the next tap after entering.
		ignoreFirstClick = true;
		lastPromptTime = 0;
		movePrompt.SetActive(false);
	}
	
	/// <summary>
	/// The first tap after entering is dropped, and taps are ignored while initialTutorial is
	/// showing. The ray uses Input.mousePosition rather than fingerPos, and only the nearest
	/// collider hit gets OnClick.
	/// </summary>
	void HandleFingerGesturesOnTap(Vector2 fingerPos)
	{
		if ( ignoreFirstClick )
		{
			ignoreFirstClick = false;
			return;
		}
		
		if ( initialTutorial.activeSelf )
			return;
		
		RaycastHit hit;
		Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
		if ( Physics.Raycast( ray, out hit ) )
		{
			hit.collider.SendMessage("OnClick");
		}
	}
	
	/// <summary>
	/// Undoes EnterCaveMode, setting the camera back to a 90 degree field of view with orthographic
	/// size 2.5, disabled.
	/// </summary>
	void ExitCaveMode()
	{
		CaveCamera.transform.localPosition = Vector3.zero;
		CaveCamera.transform.localRotation = Quaternion.identity;
		mCamera.orthographic = false;
		mCamera.fieldOfView = 90;
		mCamera.orthographicSize = 2.5f;
		mCamera.enabled = false;
		if ( mGyro != null )
			mGyro.enabled = false;
		CaveModeUI.SetActive(false);
		MainMenuUI.SetActive(true);
		FingerGestures.OnTap -= HandleFingerGesturesOnTap;
		
		foreach ( Light l in MainLights )
			l.enabled = true;
		mLights.SetActive(false);
		movePrompt.SetActive(false);
	}
}
