/*
 * Shows a live device camera feed on the attached object, scaled to fill the camera view and
 * flipped by orientation and by which camera is used. Start hides the object and its buttons, and
 * ShowThumb reveals the play button. ResizeMaxThumb activates the object and runs StartCamera;
 * ResizeMinThumb and HideThumb run StopCamera, which releases the WebCamTexture and deactivates
 * the object. Both coroutines are started by name so StopCoroutine can cancel a pending start.
 */
using UnityEngine;
using System.Collections;

public class PhoneCamera : MonoBehaviour {
	WebCamTexture KameraTex;
	string deviceName;
		
	Transform background;
	/// <summary>
	/// Signs (+1 or -1) of the background's x and y scale, set by SetScaleFactor; a negative sign
	/// flips the image on that axis.
	/// </summary>
	int scaleFactorX = 1;
	int scaleFactorY = 1;
	
	DeviceOrientation lastOrientation = DeviceOrientation.LandscapeLeft;
	
	/// <summary>
	/// Index into WebCamTexture.devices; Start picks 1 when more than one device exists.
	/// </summary>
	int red_brojKamere = 0;
	Camera bgCamera;
	GameObject changeCamera;
	GameObject cameraPlay;
	Texture2D snap;
	// Use this for initialization
	void Start () {
		background = this.gameObject.transform;
		background.parent.localScale = new Vector3(1.1f,1.1f,background.parent.localScale.z);
		background.localScale =  new Vector3(7f,5f,background.parent.localScale.z);
		bgCamera =  Camera.main;
		changeCamera = GameObject.Find("Interfejs splash ekran_6");
		cameraPlay = GameObject.Find("CameraPlay");
		changeCamera.SetActive(false);
		cameraPlay.SetActive(false);
		// With the object inactive, Update does not run until ResizeMaxThumb activates it.
		this.gameObject.SetActive(false);
		if(WebCamTexture.devices.Length > 1){red_brojKamere = 1;}
		SetScaleFactor(lastOrientation);
			
	}

	// Update is called once per frame
	void Update () {
			// Orientations other than the two landscapes leave lastOrientation unchanged, so they
			// are checked again every frame.
			if(this.gameObject.activeSelf  && lastOrientation != Input.deviceOrientation ){
				SetScaleFactor(Input.deviceOrientation);
			}
	
		}
	
	/// <summary>
	/// Sign table: LandscapeLeft gives (-1, 1) for camera 1 and (1, 1) for camera 0; LandscapeRight
	/// gives (1, -1) and (-1, -1). Each camera's right-side signs are its left-side signs with both
	/// axes negated.
	/// </summary>
	void SetScaleFactor(DeviceOrientation deviceOrientation){
		if(deviceOrientation == DeviceOrientation.LandscapeLeft){
			
			if(red_brojKamere == 1){
				scaleFactorX = -1;scaleFactorY =  1;
			}else if(red_brojKamere == 0){
				scaleFactorX =  1;scaleFactorY =  1;
			}
			lastOrientation = DeviceOrientation.LandscapeLeft;
			setBackgroundScale();
		}else if(deviceOrientation == DeviceOrientation.LandscapeRight){
			if(red_brojKamere == 1){
				scaleFactorX = 1;scaleFactorY = -1;
			}else if(red_brojKamere == 0){
				scaleFactorX = -1;scaleFactorY = -1;
			}
			lastOrientation = DeviceOrientation.LandscapeRight;
			setBackgroundScale();
		}
		
	}
	
	public void ShowThumb(){
		if( WebCamTexture.devices.Length > 0 ){
			cameraPlay.SetActive(true);
		}
	}
	
	public void HideThumb(){
		
		if(this.gameObject.activeSelf  ){
			StopCoroutine("StartCamera");
			StartCoroutine("StopCamera");
		}
		cameraPlay.SetActive(false);
		
	}

	public void ResizeMaxThumb(){

			this.gameObject.SetActive(true);
		if( WebCamTexture.devices.Length >1 ){
			changeCamera.SetActive(true);
		}
		// Main Camera2's animation is stopped while the feed is open, and ResizeMinThumb plays it
		// again.
		GameObject.Find("Main Camera2").animation.Stop();
		StartCoroutine("StartCamera");
			
	}
	
	public void ResizeMinThumb(){
		if(this.gameObject.activeSelf  ){
			StopCoroutine("StartCamera");
			StartCoroutine("StopCamera");
			if( WebCamTexture.devices.Length > 1 ){
				changeCamera.SetActive(false);
			}
			GameObject.Find("Main Camera2").animation.Play();
		}

	}
	
	public void SwitchCamera(){
		// Toggles only between 0 and 1. StartCamera stops and destroys the old texture before
		// opening the other device.
		red_brojKamere = (red_brojKamere+1) % 2;
		StartCoroutine("StartCamera");
	}
	
	IEnumerator TakeSnapshot() {
		
		Debug.Log("Start - TakeSnapshot");

		this.gameObject.renderer.enabled = false;
		if(KameraTex == null){
			if( background.renderer.material.mainTexture != null){
				yield return new WaitForSeconds(1.2f);
				this.gameObject.renderer.enabled = true;
				yield break;
			}
			
			yield return new WaitForSeconds(1.5f);
			WebCamDevice[] devices = WebCamTexture.devices;
			if (WebCamTexture.devices != null) {
				deviceName = devices[red_brojKamere].name;
			}
			
			KameraTex = new WebCamTexture(deviceName, Screen.currentResolution.width, Screen.currentResolution.height, 30);
			KameraTex.Play();
			while(KameraTex.height < 50){yield return null;yield return null;}
			yield return new WaitForSeconds(1);
		}
		
		Resources.UnloadUnusedAssets();
		if(snap != null){Destroy(snap);}
		
		yield return null;
		
		snap = new Texture2D(KameraTex.width, KameraTex.height);
		snap.SetPixels(KameraTex.GetPixels());
		snap.Apply();
		background.renderer.material.mainTexture = snap;
		setBackgroundScale();
		yield return null;
		
		
		if(KameraTex.isPlaying){
			KameraTex.Stop();
			Destroy(KameraTex);
		}
			this.gameObject.renderer.enabled = true;
		
		Debug.Log("END - TakeSnapshot");
	}
			
	IEnumerator StartCamera() {
		Debug.Log("Start - StartCamera");

		Debug.Log("background.parent.localScale = " + background.parent.localScale);
		Debug.Log("background.localScale = " + background.localScale);

		Debug.Log("background.parent.localPosition = " + background.parent.localPosition);
		Debug.Log("background.localPosition = " + background.localPosition);

		
		// The material drops the texture and a frame passes before the old WebCamTexture is
		// destroyed.
		background.renderer.material.mainTexture = null;
		yield return null;
		
		if(KameraTex != null && KameraTex.isPlaying){
			KameraTex.Stop();
			Destroy(KameraTex);
		}
		
		Resources.UnloadUnusedAssets();
		
		
		WebCamDevice[] devices = WebCamTexture.devices;
		if (WebCamTexture.devices != null) {
			deviceName = devices[red_brojKamere].name;
		}
		
		// Requests half the screen resolution at 30 fps; the device may deliver a different size.
		KameraTex = new WebCamTexture(deviceName, Screen.currentResolution.width/2, Screen.currentResolution.height/2, 30);
		Debug.Log("KameraTex Screen.currentResolution.width = " + Screen.currentResolution.width + "Screen.currentResolution.height = " + Screen.currentResolution.height);
		KameraTex.requestedWidth = Screen.currentResolution.width/2;
		KameraTex.Play();
		background.renderer.material.mainTexture  = KameraTex;
		// Until frames arrive the texture reports a tiny size, so scaling waits for a height of at
		// least 50.
		while(KameraTex.height < 50){yield return null;yield return null;}
		SetScaleFactor(lastOrientation);
		setBackgroundScale();
		yield return null;
		
		Resources.UnloadUnusedAssets();
		

		Debug.Log("END - StartCamera");
	}

	/// <summary>
	/// Fits the object to the view at depth 10. Example: a 1280x720 feed gives a ratio of 0.5625; a
	/// 16:9 screen's aspect of 1.78 is larger, so with a view width of 10 the scale becomes (17.78,
	/// 10, 20), times the sign factors.
	/// </summary>
	void setBackgroundScale(){
		
		if(KameraTex != null){
			Vector3 screen_coordinate = new Vector3(0,0,10);
			Vector3 dist0 = bgCamera.ViewportToWorldPoint(screen_coordinate);
			screen_coordinate.Set(1,1,10);
			Vector3 distw =  bgCamera.ViewportToWorldPoint(screen_coordinate);
			
			float korekRatio = (float) KameraTex.height/ (float) KameraTex.width;
			if(Camera.main.aspect > korekRatio){
				background.localScale = new Vector3(scaleFactorX*KameraTex.width*(distw.x - dist0.x)/(float)KameraTex.height, scaleFactorY*(distw.x - dist0.x),  20f );//wight/h
			}
			else{
				background.localScale = new Vector3(scaleFactorX*(distw.y - dist0.y),  scaleFactorY*KameraTex.height*(distw.y - dist0.y)/(float)KameraTex.width, 20f );
			}
		}
	}
	
	IEnumerator StopCamera() {
		Debug.Log("Start - StopCamera");

		background.renderer.material.mainTexture = null;
		if(KameraTex != null && KameraTex.isPlaying){
			KameraTex.Stop();
			Destroy(KameraTex);
		}
		
		yield return null;
		Resources.UnloadUnusedAssets();
		
		

		Debug.Log("END - StopCamera");

		// Deactivating its own object ends this coroutine, so this must stay the last step.
		this.gameObject.SetActive(false);

	}
}
