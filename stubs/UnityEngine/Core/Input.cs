// Stand-in for the Unity engine: Input (touches, keys, mouse, gyro), fed by the host (StandIn.Host.Touches, Keys...).

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public Vector2 position { get; set; }

		public Vector2 deltaPosition { get; set; }

		public float deltaTime { get; set; }

		public TouchPhase phase { get; set; }
	}

	public sealed class Gyroscope
	{
		/// <summary>
		/// gravity stays as set, (0, -1, 0) at first, and enabled is only stored; Unity reads
		/// gravity from the device sensor that enabled switches.
		/// </summary>
		public Vector3 gravity { get; set; } = new Vector3(0f, -1f, 0f);

		public bool enabled { get; set; }
	}

	public static class Input
	{
		static readonly Gyroscope s_Gyro = new Gyroscope();

		public static int touchCount
		{
			get { return StandIn.Host.Touches.Count; }
		}

		public static Touch[] touches
		{
			get { return StandIn.Host.Touches.ToArray(); }
		}

		public static Touch GetTouch(int index)
		{
			return StandIn.Host.Touches[index];
		}

		public static Vector3 mousePosition
		{
			get { return StandIn.Host.MousePosition; }
		}

		public static Gyroscope gyro
		{
			get { return s_Gyro; }
		}

		public static bool GetKey(KeyCode key)
		{
			return StandIn.Host.KeysHeld.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return StandIn.Host.KeysDown.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return StandIn.Host.KeysUp.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return StandIn.Host.MouseButtonsHeld.Contains(button);
		}
	}
}
