/*
 * Wraps a ServerBaseData; DecodeObject builds a version-1 slot buffer reader over its buffer, and
 * buffer returns null until then.
 */
namespace Multiplayer
{
	public class SlotData : LocalShallowObject<ServerBaseData> 
	{
		private SlotDataBufferReader _bufferReader;

		public SlotData(ServerBaseData serverBaseData) : base(serverBaseData)
		{
			
		}

		public override void DecodeObject()
		{
			_bufferReader = new SlotDataBufferReader_v1(serverObject.buffer);
		}

		#region Getter & Setters
		public SlotDataBufferReader buffer
		{
			get { return _bufferReader; }
		}
		#endregion
	}
}
