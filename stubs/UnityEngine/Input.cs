// Stand-in for UnityEngine (the Unity engine): touch, mouse and key input and the screen, driven by Host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, Escape = 27 }
	public enum DeviceOrientation { LandscapeLeft = 3, LandscapeRight = 4 }
	public enum ScreenOrientation { LandscapeLeft = 3, LandscapeRight = 4 }
	public enum iPhoneScreenOrientation { LandscapeLeft = 3, LandscapeRight = 4 }
	public enum iPhoneNetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public struct Touch
	{
		internal TouchPhase ph;
		internal Vector2 pos;
		public TouchPhase phase { get { return ph; } }
		public Vector2 position { get { return pos; } }
	}

	public struct iPhoneTouch { }

	public struct Resolution
	{
		public int width { get { return Host.screenWidth; } }
		public int height { get { return Host.screenHeight; } }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static Resolution currentResolution { get { return new Resolution(); } }
		public static ScreenOrientation orientation { get { return ScreenOrientation.LandscapeLeft; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class iPhoneSettings
	{
		public static iPhoneNetworkReachability internetReachability { get { return Host.offline ? iPhoneNetworkReachability.NotReachable : iPhoneNetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static iPhoneScreenOrientation screenOrientation { get { return iPhoneScreenOrientation.LandscapeLeft; } }
	}

	public static class Input
	{
		internal static Queue<Touch> queued = new Queue<Touch>();
		internal static List<KeyCode> queuedKeys = new List<KeyCode>();
		static Touch[] current = new Touch[0];
		static List<KeyCode> keysUp = new List<KeyCode>();
		static bool held, down, up;
		static Vector3 mouse;

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }

		internal static void BeginFrame()
		{
			keysUp = new List<KeyCode>(queuedKeys);
			queuedKeys.Clear();
			if (queued.Count == 0) return;
			Touch t = queued.Dequeue();
			current = new Touch[] { t };
			mouse = new Vector3(t.pos.x, t.pos.y, 0);
			down = t.ph == TouchPhase.Began;
			up = t.ph == TouchPhase.Ended || t.ph == TouchPhase.Canceled;
			held = !up;
		}

		internal static void MouseDownMessage()
		{
			if (!down) return;
			Camera cam = Camera.main;
			RaycastHit hit;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(mouse), out hit)) Engine.Send(hit.collider.go, "OnMouseDown", null, false);
		}

		internal static void EndFrame()
		{
			current = new Touch[0];
			down = up = false;
			keysUp.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			queued.Clear();
			queuedKeys.Clear();
			held = false;
			mouse = Vector3.zero;
		}
	}
}
