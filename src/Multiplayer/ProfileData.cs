/*
 * Wraps a ServerBaseData: name is kept as a field called "name" that defaults to an empty string,
 * and DecodeObject builds a version-1 buffer reader over the object's buffer.
 */
using System;

namespace Multiplayer
{
	public class ProfileData : LocalShallowObject<ServerBaseData> 
	{
		private ProfileDataBufferReader _bufferReader;

		public ProfileData(ServerBaseData serverBaseData) : base(serverBaseData)
		{
			
		}

		public override void DecodeObject()
		{
			_bufferReader = new ProfileDataBufferReader_v1(serverObject.buffer);
		}

		#region Getter & Setters
		public string name
		{
			get { return (string)serverObject.GetField("name", String.Empty); }
			set { serverObject.SetField("name", value); }
		}

		public ProfileDataBufferReader buffer
		{
			// Null until DecodeObject has run.
			get { return _bufferReader; }
		}

		#endregion
	}
}
