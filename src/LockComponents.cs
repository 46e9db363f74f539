using System.Collections.Generic;

/// <summary>
/// Ids of the match components still busy (messages, celebrations, waits). The components are
/// locked while any id holds a lock; OnUnlock is raised when the last lock is released.
/// </summary>
public class LockComponents {

	private static LockComponents instance = null;

	public static LockComponents Instance {
		get {
			if (instance == null) {
				instance = new LockComponents();
			}
			return instance;
		}
	}

	public event System.Action OnUnlock;

	private HashSet<int> locks = new HashSet<int>();

	private LockComponents() {
	}

	public bool IsLocked {
		get { return locks.Count > 0; }
	}

	public bool IsAlreadyLockedBy(int id) {
		return locks.Contains(id);
	}

	public void Lock(int id) {
		locks.Add(id);
	}

	/// <summary>
	/// An id that holds no lock changes nothing.
	/// </summary>
	public void Unlock(int id) {
		if (locks.Remove(id) && locks.Count == 0 && OnUnlock != null) {
			OnUnlock();
		}
	}
}
