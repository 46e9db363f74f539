namespace Multiplayer.Policy
{
	/// <summary>
	/// Base of every operation policy: a name for the operation and whether the variant reads or
	/// writes. The caches swap Exec and NoExec variants as the session's auth changes.
	/// </summary>
	public abstract class OperationPolicy
	{
		private string		_name;
		private PolicyType	_type;

		public OperationPolicy( string name, PolicyType type )
		{
			_name = name;
			_type = type;
		}

		public string name
		{
			get { return _name; }
		}

		public PolicyType type
		{
			get { return _type; }
		}
	}
}
