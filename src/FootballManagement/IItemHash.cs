namespace FootballManagement
{
	/// <summary>
	/// Base of every record a saver keeps: an id, the hash the record is looked up by, and a dirty
	/// flag that tells the saver the record changed since the last save.
	/// </summary>
	public abstract class IItemHash
	{
		protected bool dirty;
		/// <summary>
		/// Marks a change to the part of the record kept in the global configuration, which is
		/// shared by every save slot.
		/// </summary>
		protected bool globalDirty;

		/// <summary>
		/// Written as the "id" key of the record's saved entry.
		/// </summary>
		public virtual string ID { get; set; }

		public virtual int HashCode { get; set; }

		public bool Dirty
		{
			get { return dirty; }
		}

		/// <summary>
		/// Called by the saver once the record has been written.
		/// </summary>
		public void Clean()
		{
			dirty = false;
		}
	}
}
