/*
 * Gives typed read and write access to fields at fixed byte offsets inside a DataBuffer, with a
 * layout per data kind and version. DataBufferReader owns the shared header: type byte at 0x00,
 * version byte at 0x01 and a 16-bit length at 0x02–0x03, so every payload begins at 0x04. Its
 * static helpers move 1, 2 or 4 bytes at a given offset, converting multi-byte values with
 * ByteEncoding on both the read and the write path. Each abstract reader declares its fields as
 * virtual properties that read 0 and drop writes. Each _v1 subclass overrides them with concrete
 * offsets.
 */
using UnityEngine;

using static Multiplayer.Utils;

namespace Multiplayer
{

	public abstract class DataBufferReader
	{
		/// <summary>
		/// The header offsets are shared by every reader, so payload offsets in subclasses must
		/// start at 0x04 or later to avoid overwriting them.
		/// </summary>
		public const int DATA_OFFSET_BUFFER_TYPE = 0x00;
		public const int DATA_OFFSET_BUFFER_VERSION = 0x01;
		public const int DATA_OFFSET_BUFFER_LENGTH = 0x02;

		/// <summary>
		/// Every instance property reads and writes this buffer directly, so changes are visible to
		/// anyone else holding the same DataBuffer.
		/// </summary>
		DataBuffer _buffer;

		/// <summary>
		/// With this constructor, SetDataBuffer must be called before any instance property is
		/// used, since they all go through the stored buffer.
		/// </summary>
		public DataBufferReader () { }
		public DataBufferReader (DataBuffer buffer)
		{
			SetDataBuffer (buffer);
		}

		/// <summary>
		/// Replacing the buffer retargets all properties at once; offsets stay the same, so the new
		/// buffer must use this reader's layout.
		/// </summary>
		public void SetDataBuffer (DataBuffer buffer)
		{
			_buffer = buffer;
		}

		protected DataBuffer buffer {
			get { return _buffer; }
		}

		/// <summary>
		/// The static getters let code inspect a buffer's header before choosing which versioned
		/// reader to wrap it in.
		/// </summary>
		public static byte GetBufferType (DataBuffer buffer)	{
			return GetByte (buffer, DATA_OFFSET_BUFFER_TYPE);
		}

		public static byte GetBufferVersion (DataBuffer buffer) {
			return GetByte (buffer, DATA_OFFSET_BUFFER_VERSION);
		}

		public static byte GetBufferLength (DataBuffer buffer) {
			return GetByte (buffer, DATA_OFFSET_BUFFER_LENGTH);
		}

		public byte bufferType {
			get { return GetBufferType (buffer); }
			set { SetByte (value, buffer, DATA_OFFSET_BUFFER_TYPE); }
		}

		public byte bufferVersion {
			get { return GetBufferVersion (buffer); }
			set { SetByte (value, buffer, DATA_OFFSET_BUFFER_VERSION); }
		}

		/// <summary>
		/// Spans bytes 0x02 and 0x03 as one 16-bit value, which is why the first payload field of
		/// every layout sits at 0x04.
		/// </summary>
		public short bufferLength {
			get { return GetInt16 (buffer, DATA_OFFSET_BUFFER_LENGTH); }
			set { SetInt16 (value, buffer, DATA_OFFSET_BUFFER_LENGTH); }
		}

		/// <summary>
		/// Wraps the byte in a one-element array so the single-byte case can use the same
		/// DataBuffer.Set call as the wider types.
		/// </summary>
		public static void SetByte (byte b, DataBuffer buffer, int dstOffset)
		{
			byte[] b8 = { b };
			buffer.Set(b8, 0x00, dstOffset, 0x01);
		}

		public static byte GetByte (DataBuffer buffer, int srcOffset)
		{
			byte[] b8 = new byte[1];
			// Get fills b8 in place through the ref parameter, and element 0 is the byte found at
			// srcOffset.
			buffer.Get(ref b8, 0x00, srcOffset, 0x01);
			return b8[0];
		}

		/// <summary>
		/// Writes two bytes at dstOffset and dstOffset+1. The value goes through ByteEncoding.hton
		/// before storage, and GetInt16 reverses this with ntoh, so both sides must use the same
		/// pair for values to round-trip.
		/// </summary>
		public static void SetInt16 (short i16, DataBuffer buffer, int dstOffset)
		{
			var b16 = ByteEncoding.i16tob (i16);
			buffer.Set (ByteEncoding.hton (b16), 0x00, dstOffset, b16.Length);
		}

		/// <summary>
		/// Reads two bytes starting at srcOffset and converts them back with ntoh then btoi16, the
		/// mirror of SetInt16.
		/// </summary>
		public static short GetInt16 (DataBuffer buffer, int srcOffset)
		{
			var b16 = new byte[2];
			buffer.Get (ref b16, 0x00, srcOffset, b16.Length);
			return ByteEncoding.btoi16 (ByteEncoding.ntoh (b16));
		}

		/// <summary>
		/// Occupies four bytes, so the next field must begin at least 4 past dstOffset (for example
		/// 0x04 to 0x07, then 0x08).
		/// </summary>
		public static void SetInt32 (int i32, DataBuffer buffer, int dstOffset)
		{
			var b32 = ByteEncoding.i32tob (i32);
			buffer.Set (ByteEncoding.hton (b32), 0x00, dstOffset, b32.Length);
		}

		/// <summary>
		/// Mirrors SetInt32: four bytes from srcOffset are passed through ntoh and decoded with
		/// btoi32.
		/// </summary>
		public static int GetInt32 (DataBuffer buffer, int srcOffset)
		{
			var b32 = new byte[4];
			buffer.Get (ref b32, 0x00, srcOffset, b32.Length);
			return ByteEncoding.btoi32 (ByteEncoding.ntoh (b32));
		}
	}

// Match buffer

	public abstract class MatchDataBufferReader : DataBufferReader
	{
		/// <summary>
		/// Each field in this base returns 0 and ignores writes, so a layout that lacks a field
		/// reads as zero instead of failing.
		/// </summary>
		public MatchDataBufferReader (DataBuffer buffer) : base (buffer) {}

		public virtual int value1 { get { return 0; } set {} }
		public virtual int value2 { get { return 0; } set {} }
		public virtual int value3 { get { return 0; } set {} }
		public virtual int value4 { get { return 0; } set {} }

		public virtual short value5 { get { return 0; } set {} }
		public virtual short value6 { get { return 0; } set {} }
		public virtual short value7 { get { return 0; } set {} }
		public virtual short value8 { get { return 0; } set {} }

		public virtual byte value9 { get { return 0; } set {} }
		public virtual byte value10 { get { return 0; } set {} }
		public virtual byte value11 { get { return 0; } set {} }
		public virtual byte value12 { get { return 0; } set {} }
	}

	/// <summary>
	/// Layout for version 1: four 32-bit fields, four 16-bit fields and four single bytes packed
	/// back to back, filling 0x04 through 0x1f.
	/// </summary>
	public class MatchDataBufferReader_v1 : MatchDataBufferReader
	{
		/// <summary>
		/// The 32-bit fields step by 4: value1 covers 0x04–0x07 and value4 covers 0x10–0x13.
		/// </summary>
		public const int DATA_OFFSET_VALUE_1 = 0x04;
		public const int DATA_OFFSET_VALUE_2 = 0x08;
		public const int DATA_OFFSET_VALUE_3 = 0x0c;
		public const int DATA_OFFSET_VALUE_4 = 0x10;

		/// <summary>
		/// The 16-bit fields step by 2, starting right after value4 at 0x14; value8 ends at 0x1b.
		/// </summary>
		public const int DATA_OFFSET_VALUE_5 = 0x14;
		public const int DATA_OFFSET_VALUE_6 = 0x16;
		public const int DATA_OFFSET_VALUE_7 = 0x18;
		public const int DATA_OFFSET_VALUE_8 = 0x1a;

		/// <summary>
		/// The single bytes occupy 0x1c to 0x1f, so the whole v1 layout, header included, spans 32
		/// bytes.
		/// </summary>
		public const int DATA_OFFSET_VALUE_9 = 0x1c;
		public const int DATA_OFFSET_VALUE_10= 0x1d;
		public const int DATA_OFFSET_VALUE_11 = 0x1e;
		public const int DATA_OFFSET_VALUE_12 = 0x1f;

		public MatchDataBufferReader_v1 (DataBuffer buffer) : base (buffer) {}

		public override int value1 {
			get { return GetInt32 (buffer, DATA_OFFSET_VALUE_1); }
			set { SetInt32 (value, buffer, DATA_OFFSET_VALUE_1); }
		}

		public override int value2 {
			get { return GetInt32 (buffer, DATA_OFFSET_VALUE_2); }
			set { SetInt32 (value, buffer, DATA_OFFSET_VALUE_2); }
		}

		public override int value3 {
			get { return GetInt32 (buffer, DATA_OFFSET_VALUE_3); }
			set { SetInt32 (value, buffer, DATA_OFFSET_VALUE_3); }
		}

		public override int value4 {
			get { return GetInt32 (buffer, DATA_OFFSET_VALUE_4); }
			set { SetInt32 (value, buffer, DATA_OFFSET_VALUE_4); }
		}

		public override short value5 {
			get { return GetInt16 (buffer, DATA_OFFSET_VALUE_5); }
			set { SetInt16 (value, buffer, DATA_OFFSET_VALUE_5); }
		}

		public override short value6 {
			get { return GetInt16 (buffer, DATA_OFFSET_VALUE_6); }
			set { SetInt16 (value, buffer, DATA_OFFSET_VALUE_6); }
		}

		public override short value7 {
			get { return GetInt16 (buffer, DATA_OFFSET_VALUE_7); }
			set { SetInt16 (value, buffer, DATA_OFFSET_VALUE_7); }
		}

		public override short value8 {
			get { return GetInt16 (buffer, DATA_OFFSET_VALUE_8); }
			set { SetInt16 (value, buffer, DATA_OFFSET_VALUE_8); }
		}

		public override byte value9 {
			get { return GetByte (buffer, DATA_OFFSET_VALUE_9); }
			set { SetByte (value, buffer, DATA_OFFSET_VALUE_9); }
		}

		public override byte value10 {
			get { return GetByte (buffer, DATA_OFFSET_VALUE_10); }
			set { SetByte (value, buffer, DATA_OFFSET_VALUE_10); }
		}

		public override byte value11 {
			get { return GetByte (buffer, DATA_OFFSET_VALUE_11); }
			set { SetByte (value, buffer, DATA_OFFSET_VALUE_11); }
		}

		public override byte value12 {
			get { return GetByte (buffer, DATA_OFFSET_VALUE_12); }
			set { SetByte (value, buffer, DATA_OFFSET_VALUE_12); }
		}
	}

// Player slot buffer

	public abstract class SlotDataBufferReader : DataBufferReader
	{
		/// <summary>
		/// As in the match base, each field defaults to 0 and drops writes unless a versioned
		/// subclass overrides it.
		/// </summary>
		public SlotDataBufferReader (DataBuffer buffer) : base (buffer) {}

		public virtual short value1 { get { return 0; } set {} }
		public virtual short value2 { get { return 0; } set {} }
		public virtual short value3 { get { return 0; } set {} }
		public virtual short value4 { get { return 0; } set {} }
		public virtual short value5 { get { return 0; } set {} }
		public virtual short value6 { get { return 0; } set {} }
	}

	/// <summary>
	/// Version 1 packs six 16-bit fields from 0x04, two bytes apart, ending at 0x0f.
	/// </summary>
	public class SlotDataBufferReader_v1 : SlotDataBufferReader
	{
		public const int DATA_OFFSET_VALUE_1 = 0x04;
		public const int DATA_OFFSET_VALUE_2 = 0x06;
		public const int DATA_OFFSET_VALUE_3 = 0x08;
		public const int DATA_OFFSET_VALUE_4 = 0x0a;
		public const int DATA_OFFSET_VALUE_5 = 0x0c;
		public const int DATA_OFFSET_VALUE_6 = 0x0e;

		public SlotDataBufferReader_v1 (DataBuffer buffer) : base (buffer) {}

		public override short value1 {
			get { return GetInt16 (buffer, DATA_OFFSET_VALUE_1); }
			set { SetInt16 (value, buffer, DATA_OFFSET_VALUE_1); }
		}

		public override short value2 {
			get { return GetInt16 (buffer, DATA_OFFSET_VALUE_2); }
			set { SetInt16 (value, buffer, DATA_OFFSET_VALUE_2); }
		}
		public override short value3 {
			get { return GetInt16 (buffer, DATA_OFFSET_VALUE_3); }
			set { SetInt16 (value, buffer, DATA_OFFSET_VALUE_3); }
		}

		public override short value4 {
			get { return GetInt16 (buffer, DATA_OFFSET_VALUE_4); }
			set { SetInt16 (value, buffer, DATA_OFFSET_VALUE_4); }
		}

		public override short value5 {
			get { return GetInt16 (buffer, DATA_OFFSET_VALUE_5); }
			set { SetInt16 (value, buffer, DATA_OFFSET_VALUE_5); }
		}

		public override short value6 {
			get { return GetInt16 (buffer, DATA_OFFSET_VALUE_6); }
			set { SetInt16 (value, buffer, DATA_OFFSET_VALUE_6); }
		}
	}

// Profile data buffer

	public abstract class ProfileDataBufferReader : DataBufferReader
	{
		/// <summary>
		/// A versioned subclass must override a field for it to be stored; otherwise it reads as 0
		/// and writes are lost.
		/// </summary>
		public ProfileDataBufferReader (DataBuffer buffer) : base (buffer) {}

		public virtual byte localId { get { return 0; } set {} }
		public virtual byte level { get { return 0; } set {} }

		public virtual byte control { get { return 0; } set {} }
		public virtual byte technique { get { return 0; } set {} }
		public virtual byte vision { get { return 0; } set {} }
		public virtual byte power { get { return 0; } set {} }
		public virtual byte endurance { get { return 0; } set {} }

		public virtual byte teamRel { get { return 0; } set {} }
		public virtual byte coachRel { get { return 0; } set {} }
		public virtual byte fansRel { get { return 0; } set {} }

		public virtual int teamId1 { get { return 0; } set {} }
		public virtual int teamId2 { get { return 0; } set {} }
	}

	// Version 1 : localId, level, skills x 5, rel x 3,  teamId1, teamId2
	public class ProfileDataBufferReader_v1 : ProfileDataBufferReader
	{
		/// <summary>
		/// Ten single-byte fields run from 0x04 to 0x0d.
		/// </summary>
		public const int DATA_OFFSET_LOCAL_ID = 0x04;
		public const int DATA_OFFSET_LEVEL = 0x05;

		public const int DATA_OFFSET_CONTROL = 0x06;
		public const int DATA_OFFSET_TECHNIQUE = 0x07;
		public const int DATA_OFFSET_VISION = 0x08;
		public const int DATA_OFFSET_POWER = 0x09;
		public const int DATA_OFFSET_ENDURANCE = 0x0a;

		public const int DATA_OFFSET_TEAM_REL = 0x0b;
		public const int DATA_OFFSET_COACH_REL = 0x0c;
		public const int DATA_OFFSET_FANS_REL = 0x0d;

		/// <summary>
		/// The 32-bit team ids start at 0x11 and 0x15. Bytes 0x0e to 0x10 are neither read nor
		/// written here, and teamId2 ends at 0x18.
		/// </summary>
		public const int DATA_OFFSET_TEAM_ID_1 = 0x11;
		public const int DATA_OFFSET_TEAM_ID_2 = 0x15;

		public ProfileDataBufferReader_v1 (DataBuffer buffer) : base (buffer) {}

		public override byte localId {
			get { return GetByte (buffer, DATA_OFFSET_LOCAL_ID); }
			set { SetByte (value, buffer, DATA_OFFSET_LOCAL_ID); }
		}

		public override byte level {
			get { return GetByte (buffer, DATA_OFFSET_LEVEL); }
			set { SetByte (value, buffer, DATA_OFFSET_LEVEL); }
		}

		public override byte control {
			get { return GetByte (buffer, DATA_OFFSET_CONTROL); }
			set { SetByte (value, buffer, DATA_OFFSET_CONTROL); }
		}

		public override byte technique {
			get { return GetByte (buffer, DATA_OFFSET_TECHNIQUE); }
			set { SetByte (value, buffer, DATA_OFFSET_TECHNIQUE); }
		}

		public override byte vision {
			get { return GetByte (buffer, DATA_OFFSET_VISION); }
			set { SetByte (value, buffer, DATA_OFFSET_VISION); }
		}

		public override byte power {
			get { return GetByte (buffer, DATA_OFFSET_POWER); }
			set { SetByte (value, buffer, DATA_OFFSET_POWER); }
		}

		public override byte endurance {
			get { return GetByte (buffer, DATA_OFFSET_ENDURANCE); }
			set { SetByte (value, buffer, DATA_OFFSET_ENDURANCE); }
		}

		public override byte teamRel {
			get { return GetByte (buffer, DATA_OFFSET_TEAM_REL); }
			set { SetByte (value, buffer, DATA_OFFSET_TEAM_REL); }
		}

		public override byte coachRel {
			get { return GetByte (buffer, DATA_OFFSET_COACH_REL); }
			set { SetByte (value, buffer, DATA_OFFSET_COACH_REL); }
		}

		public override byte fansRel {
			get { return GetByte (buffer, DATA_OFFSET_FANS_REL); }
			set { SetByte (value, buffer, DATA_OFFSET_FANS_REL); }
		}

		public override int teamId1 {
			get { return GetInt32 (buffer, DATA_OFFSET_TEAM_ID_1); }
			set { SetInt32 (value, buffer, DATA_OFFSET_TEAM_ID_1); }
		}

		public override int teamId2 {
			get { return GetInt32 (buffer, DATA_OFFSET_TEAM_ID_2); }
			set { SetInt32 (value, buffer, DATA_OFFSET_TEAM_ID_2); }
		}
	}
}
