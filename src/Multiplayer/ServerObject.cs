namespace Multiplayer
{
	/// <summary>
	/// Base of every object the server sends or receives: a server id and whether the object is
	/// complete enough for the server to accept it.
	/// </summary>
	public abstract class ServerObject<T> : DeepCloneable<T> where T : ServerObject<T>
	{
		public const string INVALID_ID = "invalid-server-object-id";

		private string _id;

		/// <summary>
		/// Leaves the id unset (null), for copies that take no server identity.
		/// </summary>
		public ServerObject()
		{
		}

		public ServerObject(string id)
		{
			_id = id;
		}

		public string id
		{
			get { return _id; }
		}

		public abstract bool compliant { get; }
	}
}
