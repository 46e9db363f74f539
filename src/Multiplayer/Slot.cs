/*
 * Wraps a ServerSlot with a SlotData whose buffer reader holds five numeric values, exposed here
 * as Occasion, Success, Failure, PlayerGoal and OpponentGoal. The remaining getters read the
 * server slot directly.
 */
namespace Multiplayer
{
	public class Slot : LocalShallowObject<ServerSlot> 
	{
		private SlotData _slotData;

		public Slot(ServerSlot serverSlot) : base(serverSlot)
		{

		}

		private ServerSlot serverSlot { get { return serverObject; } set { serverObject = value; } }

		/// <summary>
		/// Builds _slotData, which DecodeObject and data both dereference, so this must run first.
		/// </summary>
		protected override void Init(ServerSlot serverSlot)
		{
			_slotData = new SlotData(serverSlot.slotData);
		}

		public override void DecodeObject()
		{
			_slotData.Import(serverSlot.slotData);
		}

		#region Getters

		public string profileId { get { return serverSlot.profileId; } }
		public ServerSlotStatus status { get { return serverSlot.status; } }
		public string creationDate { get { return serverSlot.created; } }
		public string lastUpdatedDate { get { return serverSlot.updated; } }
		public SlotDataBufferReader data { get { return _slotData.buffer; } }
		#endregion
		#region Getter & Setter
		/// <summary>
		/// Each of the five properties maps to one buffer value, value1 through value5 in order,
		/// and narrows the int to short when writing.
		/// </summary>
		public int Occasion
		{
			get { return data.value1; }
			set { data.value1 = (short)value; }
		}

		public int Success
		{
			get { return data.value2; }
			set { data.value2 = (short)value; }
		}

		public int Failure
		{
			get { return data.value3; }
			set { data.value3 = (short)value; }
		}

		public int PlayerGoal
		{
			get { return data.value4; }
			set { data.value4 = (short)value; }
		}

		public int OpponentGoal
		{
			get { return data.value5; }
			set { data.value5 = (short)value; }
		}
		#endregion
	}
}
