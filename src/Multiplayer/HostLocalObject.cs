/*
 * Wraps a server object in a local object that decodes it on import and encodes it on export. The
 * constructor gives each instance a uid from a static counter, then calls Init and then Import.
 * Import stores the object through ImportObject and then calls DecodeObject. Export runs the steps
 * the other way: EncodeObject, then ExportObject. Shallow objects keep and return the caller's
 * instance. Deep objects store and return DeepClone results.
 */
namespace Multiplayer
{

	public abstract class LocalObject <T> where T : ServerObject<T>
	{
		/// <summary>
		/// A static field in a generic class exists once per closed type, so each T has its own
		/// counter. The first uid for a given T is 1, because the counter is incremented before it
		/// is read.
		/// </summary>
		static ulong masterCounter = 0x00;
		ulong _uid;
		T _serverObject;

		public ulong uid { get { return _uid; } }
		public string serverId { get { return serverObject.id; } }
		/// <summary>
		/// Reads _serverObject directly, so it depends on Import having run, which the constructor
		/// guarantees.
		/// </summary>
		public bool serverCompliant { get { return _serverObject.compliant; } }
		protected T serverObject { get { return _serverObject; } set { _serverObject = value; } }

		public LocalObject (T obj)
		{
			_uid = ++masterCounter;
			// Init runs before Import so subclasses can create the containers that DecodeObject
			// fills. It runs inside the base constructor, before any derived constructor body.
			Init (obj);
			Import (obj);
		}

		public void Import (T obj)
		{
			ImportObject (obj);
			DecodeObject ();
		}

		public T Export ()
		{
			EncodeObject ();
			return ExportObject ();
		}

		protected abstract void ImportObject (T obj);
		protected abstract T ExportObject ();

		protected virtual void Init (T obj) { }
		public virtual void EncodeObject () { }
		public virtual void DecodeObject () { }

	}

	public abstract class LocalShallowObject<T> : LocalObject<T> where T : ServerObject<T>
	{
		public LocalShallowObject (T obj) : base (obj) {}

		/// <summary>
		/// Keeps the caller's object itself, so later changes the caller makes to it are seen here,
		/// and Export hands back that same instance.
		/// </summary>
		protected override void ImportObject (T obj) { serverObject = obj; }
		protected override T ExportObject () { return serverObject; }
	}

	public abstract class LocalDeepObject<T> : LocalObject<T> where T : ServerObject<T>
	{
		public LocalDeepObject (T obj) : base (obj) {}

		/// <summary>
		/// Stores a clone on import and returns another clone on export, so neither side's changes
		/// reach the other except through Import and Export.
		/// </summary>
		protected override void ImportObject (T obj) { serverObject = obj.DeepClone (); }
		protected override T ExportObject () { return serverObject.DeepClone (); }
	}

}
