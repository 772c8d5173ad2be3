/*
 * Turns mouse, gyroscope, accelerometer or on-screen joystick input into a plane rotation vector.
 * Start picks the control type and passes it to ChangeControl. On Android or iPhone this is the
 * saved preference, or gyro when supported, else accelerometer; elsewhere it is mouse.
 * ChangeControl enables the gyro, lays out the joystick and shows the calibrate button as needed.
 * GetRotation reads the active mode into normalized inputs fVa and fHa each frame, then scales
 * them by sensitivity and frame time into rotation. Update runs only in touch mode, reading
 * touches and moving the knob texture.
 */
using UnityEngine;

public class InputCtrl : MonoBehaviour {

	[HideInInspector]
	public enum CtrlTypes {None = -1, Mouse, Gyro, Acc, TouchCtrl}
	[HideInInspector]
	public CtrlTypes ctrlType;
	[HideInInspector]
	public float fAccSens = 2.5f;
	[HideInInspector]
	public bool bUpInverted = false;
	[HideInInspector]
	public float fRotMax = 60.0f;	// Max rotation of Plane in x ans z axis
	[HideInInspector]
	public float fRotMult = 90.0f;	// multiplier of rotation
	[HideInInspector]
	public float fRotX = 0.0f;
	[HideInInspector]
	public float fRotY = 0.0f;
	[HideInInspector]
	public float fRotZ = 0.0f;
	
	public GUITexture guiJoyBg;
	public GUITexture guiJoyButton;
	
	/// <summary>
	/// Vertical and horizontal input, written by the active mode in GetRotation before gain and
	/// clamping.
	/// </summary>
	private float fVa;
	private float fHa;
	
	private bool bTouchScreen = false;
	
	// Accelerometer rotation filter
	private Vector3 vAccCal = Vector3.zero;
	private Vector3 vAccCur = Vector3.zero;
	private Vector3 vAccLast = Vector3.zero;

	// Gyroscope rotation filter
	private Quaternion quaGyroCalInv = Quaternion.identity;
	private Vector3 vGyro = Vector3.zero;
	
	// Touch control
	private int iTouchNoMoveCtrl = -1;
	private float fJoyCenterX;
	private float fJoyCenterY;
	private Vector3 vRot = Vector3.zero;
	/// <summary>
	/// Overwritten by InitTextures with 15% of the screen height.
	/// </summary>
	private float fJoyR = 100.0f;
	private float fJoyRotX = 0.0f;
	private float fJoyRotMaxX = 90.0f;
	private float fJoyRotMinX = -90.0f;
	private float fJoyRotY = 0.0f;
	private float fJoyRotMaxY = 90.0f;
	private float fJoyRotMinY = -90.0f;
	
	void Start () {
		// Perform control initialization
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			bTouchScreen = true;
			// Restore previous control type from prefs
			ctrlType = (CtrlTypes)PlayerPrefs.GetInt("iCtrlType",(int)CtrlTypes.None);
			// None is also the default when no preference is stored.
			if(ctrlType == CtrlTypes.None)
			{
				if(SystemInfo.supportsGyroscope)
					ctrlType = CtrlTypes.Gyro;
				else
					ctrlType = CtrlTypes.Acc;
			}
		}
		else
			ctrlType = CtrlTypes.Mouse;
		ChangeControl(ctrlType);
	}
	
	void Update ()
	{
		if(ctrlType != CtrlTypes.TouchCtrl)
			return;
		CheckTouches();
		SetJoyTextures();
	}
	
	// Switch control type
	public void ChangeControl(CtrlTypes newCtrlType)
	{
		if(newCtrlType == CtrlTypes.Gyro)
			InitGyro();
		else
			StopGyro();
			
		if(newCtrlType == CtrlTypes.TouchCtrl)
		{
			// Recentres the joystick so entering touch mode starts with zero input.
			fJoyRotX = fJoyRotY = 0.0f;
			InitTextures();
			SetJoyTextures();
		}

		guiJoyButton.gameObject.SetActive(newCtrlType == CtrlTypes.TouchCtrl);
		guiJoyBg.gameObject.SetActive(newCtrlType == CtrlTypes.TouchCtrl);
		
		// The calibrate button is toggled only when a Player-tagged object with a Player component
		// exists.
		if(GameObject.FindGameObjectWithTag("Player") != null)
		{
			Player player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
			if(player != null)
				player.guiCalibrate.gameObject.SetActive(newCtrlType == CtrlTypes.Acc || newCtrlType == CtrlTypes.Gyro);
		}
		
		ctrlType = newCtrlType;
	}

	// Calibrate sensors
	public void Calibrate()
	{
		switch(ctrlType)
		{
			case CtrlTypes.Acc:
				CalibrateAcc();
				break;
			case CtrlTypes.Gyro:
				CalibrateGyro();
				break;
		}
	}
	
	private void CalibrateAcc()
	{
		vAccCal = AccToAngle();
		vAccCur = vAccCal;
		vAccLast = vAccCur;
	}
	
	private void CalibrateGyro()
	{
		quaGyroCalInv = Quaternion.Inverse(Input.gyro.attitude);
	}
	
	/// <summary>
	/// Signed difference wrapped into -180..180, e.g. 350 and 10 give 340, returned as -20; it
	/// wraps once only.
	/// </summary>
	private float GetMinAngle(float f1, float f2)
	{
		float angle = f1 - f2;
		if(angle > 180.0f)
			return angle-360.0f;
		else if(angle < -180.0f)
			return 360.0f+angle;
		else
			return angle;
	}
	
	// Rotation calculation function. Must be called every frame
	public Vector3 GetRotation(float fTrRotZ)
	{
		if(ctrlType == CtrlTypes.Gyro)
		{
			vGyro = GetGyroscopeRotation() * Vector3.forward;
			fVa = vGyro.y;
			fHa = vGyro.x;
		}
		else if(ctrlType == CtrlTypes.Acc)
		{
			vAccLast = AccToAngle()*0.3f + vAccLast*0.7f; // Filter out acc deviation
			// Subtracting the calibration reference makes the pose at calibration read as zero,
			// and dividing by 90 maps a 90 degree tilt to 1.
			vAccCur = vAccLast - vAccCal;
			fVa = -vAccCur.x/90.0f;
			fHa = -vAccCur.y/90.0f;
		}
		else if(ctrlType == CtrlTypes.TouchCtrl)
		{
			// Joystick angles span -90..90, so this yields -1..1, then 0.35 damps it: full right
			// gives 0.35, or 0.525 after the 1.5 gain.
			fHa = 2.0f * fJoyRotX / (fJoyRotMaxX-fJoyRotMinX);
			fVa = -2.0f * fJoyRotY / (fJoyRotMaxY-fJoyRotMinY);
			fHa *= 0.35f;
			fVa *= 0.35f;
		}
		else if(ctrlType == CtrlTypes.Mouse)
		{
			// Mouse offset from the screen centre, -1 at one edge and 1 at the other.
			fVa = (Input.mousePosition.y - Screen.height*0.5f) / (Screen.height*0.5f);
			fHa = (Input.mousePosition.x - Screen.width *0.5f) / (Screen.width *0.5f);
		}
		// The 1.5 gain saturates any input beyond two thirds of full range.
		fVa = -Mathf.Clamp( fVa*1.5f, -1.0f, 1.0f );
		fHa = Mathf.Clamp( fHa*1.5f, -1.0f, 1.0f );
		
		// X and Y accumulate over frames, X clamped to fRotMax; Z is recomputed each frame as a
		// bank proportional to fHa, e.g. fHa 1, dt 0.02, sensitivity 2.5 gives 72, clamped to 60.
		fRotX += (bTouchScreen ? -fAccSens : fAccSens)*fVa * Time.deltaTime * fRotMult * (bUpInverted ?	-1.0f : 1.0f);
		fRotY += fHa * Time.deltaTime * fRotMult * fAccSens;
		fRotZ =   fHa * Time.deltaTime * fRotMult * 100.0f/fAccSens;
		fRotX = Mathf.Clamp(fRotX, -fRotMax, fRotMax);
		fRotZ = Mathf.Clamp(fRotZ, -fRotMax, fRotMax);
	
		vRot.x = fRotX;
		vRot.y = fRotY;
		
		// When fTrRotZ and the negated bank differ by more than 2*deltaTime the bank wins;
		// otherwise fTrRotZ passes through.
		if(Mathf.Abs(fTrRotZ+fRotZ) > 2.0f*Time.deltaTime)
			vRot.z = -fRotZ;
		else
			vRot.z = fTrRotZ;

		return vRot;
	}
	
	private void InitGyro()
	{
		Input.gyro.enabled = true;
		Input.gyro.updateInterval = 0.0167f;			// Sensor update rate - 60 values per second.
	}

	private void StopGyro()
	{
		if(Input.gyro != null)
			Input.gyro.enabled = false;
	}
	
	private Quaternion GetGyroscopeRotation()
	{
		return quaGyroCalInv * Input.gyro.attitude;
	}
	
	private Vector3 AccToAngle()
	{
		float azimuth = Mathf.Atan2(Input.acceleration.z, Input.acceleration.y);
		float baseOfSquare = Mathf.Sqrt(Mathf.Pow(Input.acceleration.y, 2.0f) + Mathf.Pow(Input.acceleration.z, 2.0f));
		float pitch = Mathf.Atan2(Input.acceleration.x, baseOfSquare);
		
		float ay = azimuth * Mathf.Rad2Deg;
		float pax = -pitch * Mathf.Rad2Deg;
		
		// Folds angles near ±180 towards 0: 170 becomes 10 and -170 becomes -10.
		if(ay < 0.0f)
			ay = (ay + 180.0f) * -1.0f;
		else
			ay = 180.0f - ay;
		
		return new Vector3(ay, pax, pax);
	}

	// Touches analysis
	private void CheckTouches()
	{
		for(int i=0; i<Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			float x = t.position.x;
			float y = t.position.y;
			// A touch claims the joystick only if it begins within fJoyR of its centre; other
			// fingers are then ignored.
			if(t.phase == TouchPhase.Began)
			{
				float r = Mathf.Sqrt( (x-fJoyCenterX)*(x-fJoyCenterX) + (y-fJoyCenterY)*(y-fJoyCenterY));
				if(r <= fJoyR)
				{
					iTouchNoMoveCtrl = t.fingerId;
					CalculateRotationFromTouchCoordinate(x, y);
				}
			}
			else if(t.phase == TouchPhase.Canceled || t.phase == TouchPhase.Ended)
			{
				// Releasing the claiming finger recentres the joystick.
				if(iTouchNoMoveCtrl == t.fingerId)
				{
					iTouchNoMoveCtrl = -1;
					fJoyRotX = fJoyRotY = 0.0f;
				}
			}
			else
			{
				if(iTouchNoMoveCtrl == t.fingerId)
					CalculateRotationFromTouchCoordinate(x, y);
			}
		}
	}

	private void InitTextures()
	{
		// For a 1000 pixel high screen: radius 150, background side 300, centre at pixel
		// (180,180), knob 45% of the background. Positions are divided by screen size because
		// GUITexture positions are screen fractions.
		float x = Screen.height*0.15f;
		fJoyR = x;
		float w = 2.0f * x;
		float h = 2.0f * x;
		float x1 = w * 0.6f;
		float y1 = h * 0.6f;
		fJoyCenterX = x1;
		fJoyCenterY = y1;
		guiJoyBg.pixelInset = new Rect(-w*0.5f, -h*0.5f, w, h);
		guiJoyButton.pixelInset = new Rect(-w*0.45f*0.5f, -h*0.45f*0.5f, w*0.45f, h*0.45f);
		x1 /= Screen.width;
		y1 /= Screen.height;
		guiJoyBg.transform.position = new Vector3(x1, y1, 0.0f);
		guiJoyButton.transform.position = new Vector3(x1, y1, 0.0f);
	}
	
	private void CalculateRotationFromTouchCoordinate(float fX, float fY)
	{
		// Maps the offset from centre, clamped to one radius, linearly onto -90..90, e.g. -r gives
		// -90, 0 gives 0, +r gives 90.
		fJoyRotX = Mathf.Clamp(( fX-fJoyCenterX)/fJoyR, -1.0f, 1.0f) + 1.0f;
		fJoyRotX /= 2.0f;
		fJoyRotX = fJoyRotMinX + (fJoyRotMaxX-fJoyRotMinX)*fJoyRotX;
		
		fJoyRotY = Mathf.Clamp(( fY-fJoyCenterY)/fJoyR, -1.0f, 1.0f) + 1.0f;
		fJoyRotY /= 2.0f;
		fJoyRotY = fJoyRotMinY + (fJoyRotMaxY-fJoyRotMinY)*fJoyRotY;
	}
	
	private void SetJoyTextures()
	{
		// Variables normalize
		float x = 2.0f * fJoyRotX /(fJoyRotMaxX-fJoyRotMinX);
		float y = 2.0f * fJoyRotY /(fJoyRotMaxY-fJoyRotMinY);
		
		// The knob distance is clamped to the radius, so a full diagonal, x and y both 1, lands on
		// the rim at 45 degrees rather than 1.41 radii out.
		float fLength = Mathf.Clamp(Mathf.Sqrt(x*x+y*y) * fJoyR, 0.0f, fJoyR);
		float fAngle = Mathf.Atan2(y, x);
		if(fAngle < 0.0f)
			fAngle+=2.0f*Mathf.PI;
			
		x = fJoyCenterX + Mathf.Cos(fAngle)*fLength;
		y = fJoyCenterY + Mathf.Sin(fAngle)*fLength;
		x /= Screen.width;
		y /= Screen.height;
		guiJoyButton.transform.position = new Vector3(x, y, 0.0f);
	}
	
}
