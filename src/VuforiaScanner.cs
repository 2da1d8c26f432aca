using UnityEngine;
using System.Collections;
using Vuforia;
using ZXing;
using ZXing.QrCode;
using System;
[AddComponentMenu("System/VuforiaScanner")]
public class VuforiaScanner : MonoBehaviour 
{
	
    /// <summary>
    /// Set only at the end of InitializeCamera, so Update skips decoding until format and focus are
    /// configured.
    /// </summary>
    private bool cameraInitialized;
	private ZXing.BarcodeReader barCodeReader;
    public TextMesh theText;
	public TextMesh comText;
	/// <summary>
	/// Null when no s_TCP sits on this object; Update then treats the message as empty.
	/// </summary>
	s_TCP socket;
	
	private float timePassed = 0;
	private string lastcon = "";

    // Use this for initialization
	
    void Start()
    {
        this.barCodeReader = new BarcodeReader();
        socket = GetComponent<s_TCP>();
        StartCoroutine(InitializeCamera());
        Debug.Log("mi zo?");
    }

	/// <summary>
	/// Comparisons are case-sensitive. Only "True" activates this object, and only "False"
	/// deactivates the object named ARCamera; other strings do nothing.
	/// </summary>
	public void setActivate(string activ)
	{
		if(activ.Equals("True"))
		{	
			gameObject.SetActive(true);
		}
		if(activ.Equals("False"))
		{
			GameObject go = GameObject.Find("ARCamera");
			go.SetActive(false);
		}
	}
	public void lightSet(string state)
	{
		GameObject go;   
		go = GameObject.Find("lampWall");
		go.SetActive(false);
	}

    private IEnumerator InitializeCamera() // InitializeCamera needs to be called after VuforiaBehaviour is initialized
    {
        // Wait a bit before doing this, otherwise it might conflict with android splash screen, 
        // causing Unity Engine to hang while waiting for the permission dialog to react.
        yield return new WaitForSeconds(1.25f);

        // Registers RGB888 so GetCameraImage can later return frames in that format, which matches
        // the RGB24 layout handed to ZXing.
        var startSuccess = CameraDevice.Instance.SetFrameFormat(Vuforia.Image.PIXEL_FORMAT.RGB888, true);
        Debug.Log(String.Format("FormatSet : {0}", startSuccess));

        // If continuous autofocus is refused, normal focus is tried. The log reports only the
        // first attempt.
        var focusSuccess = CameraDevice.Instance.SetFocusMode(Vuforia.CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
        if (!focusSuccess)
        {
            CameraDevice.Instance.SetFocusMode(Vuforia.CameraDevice.FocusMode.FOCUS_MODE_NORMAL);
        }

        Debug.Log(String.Format("AutoFocus : {0}", focusSuccess));

        cameraInitialized = true;
    }

    // Update is called once per frame
    void Update() 
	{
		
		timePassed += Time.deltaTime;
		
		// Read every frame, not just on decode cycles, so incoming messages show without waiting
		// for the timer.
		string msg = socket != null ? socket.readSocket() : "";
		
		if (msg.Length>0)
		{
			comText.text="message: "+msg;	
		}
		
		// At 60 fps, deltaTime is about 0.0167, so roughly 150 frames pass before a scan. The
		// reset to 0 drops any overshoot.
		if (timePassed >= 2.5f)
		{
			timePassed = 0;
		}
		
		else
		{
			return;
		}
		
		if (cameraInitialized)
        {
            try
            {
                Vuforia.Image snap = CameraDevice.Instance.GetCameraImage(Vuforia.Image.PIXEL_FORMAT.RGB888);
                // No frame is available yet; the next attempt comes after another 2.5 seconds.
                if (snap == null)
                {
                    return;
                }
                // Pixels are read as BufferWidth by BufferHeight RGB24, three bytes per pixel.
                Result decoded = barCodeReader.Decode(snap.Pixels, snap.BufferWidth, snap.BufferHeight, RGBLuminanceSource.BitmapFormat.RGB24);
                if (decoded != null)
                {
                    theText.text = decoded.Text;
                    GameObject go = GameObject.Find("Manager");
                    
                    ManagerScript man = (ManagerScript)go.GetComponent(typeof(ManagerScript));
         
                    // Sharing the TextMesh means ManagerScript's trace line replaces the decoded
                    // text just shown.
                    man.theText = theText;
                    man.SetObjectVisibilty(decoded.Text.Replace("http://", ""), "true");
                    man.SetDeviceState(decoded.Text.Replace("http://", ""), "on");
                }
            }
            catch (Exception e)
            {
                // Any exception from capture, decoding or the manager calls is logged, and
                // scanning resumes on the next cycle.
                Debug.LogError(e.Message);
            }
        }
    }
}
