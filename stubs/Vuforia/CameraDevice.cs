// Stand-in for Vuforia's CameraDevice (AR camera library): the phone camera's focus mode and
// direction. Stop, Deinit, Init and Start keep their state, in that order, as the device does;
// it starts as the back camera, running.
using UnityEngine;

namespace Vuforia
{
	public class CameraDevice
	{
		public enum FocusMode
		{
			FOCUS_MODE_NORMAL,
			FOCUS_MODE_TRIGGERAUTO,
			FOCUS_MODE_CONTINUOUSAUTO,
			FOCUS_MODE_INFINITY,
			FOCUS_MODE_MACRO,
		}

		public enum CameraDirection
		{
			CAMERA_DEFAULT,
			CAMERA_BACK,
			CAMERA_FRONT,
		}

		static CameraDevice instance;

		public static CameraDevice Instance
		{
			get
			{
				if (instance == null) instance = new CameraDevice();
				return instance;
			}
		}

		static CameraDevice() { Engine.resetting += () => instance = null; }

		CameraDirection direction = CameraDirection.CAMERA_BACK;
		bool initialized = true, started = true;

		public FocusMode focusMode { get; private set; }

		public bool SetFocusMode(FocusMode mode)
		{
			focusMode = mode;
			return true;
		}

		public CameraDirection GetCameraDirection() { return direction; }

		public bool Init(CameraDirection cameraDirection)
		{
			if (initialized) return false;
			initialized = true;
			direction = cameraDirection;
			return true;
		}

		public bool Deinit()
		{
			if (!initialized || started) return false;
			initialized = false;
			return true;
		}

		public bool Start()
		{
			if (!initialized || started) return false;
			started = true;
			return true;
		}

		public bool Stop()
		{
			if (!started) return false;
			started = false;
			return true;
		}

		public bool isRunning { get { return started; } }
	}
}
