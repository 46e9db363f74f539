using System;

namespace Multiplayer
{
	/// <summary>
	/// This is a generic class for providing encapsulation and behaviour execution in specific cases.
	/// </summary>
	public abstract class Command
	{
		#region Private members
		/// <summary>
		/// Shared by every command type and incremented without locking, so uids are only unique
		/// while commands are constructed on one thread. The first command gets uid 1.
		/// </summary>
		private static ulong masterCounter = 0;
		private string id;
		private ulong uid;
		
		private int optionsFlags;
		#endregion
		
		public Command(string id) : this(id, 0)
		{
		}
		
		public Command(string id, int optionsFlags)
		{
			this.id = id;
			// The pre-increment means no command ever has uid 0.
			this.uid = ++masterCounter;
			this.optionsFlags = optionsFlags;
		}
		
		public abstract void Dispose();
		
		public abstract void Execute();
		
		#region Public methods
		/// <summary>
		/// Gets the ID.
		/// </summary>
		/// <value>
		/// The ID.
		/// </value>
		public string ID { get { return id; } }
		
		/// <summary>
		/// Gets the UID.
		/// </summary>
		/// <value>
		/// The UID.
		/// </value>
		public ulong UID { get { return uid; } }
		
		/// <summary>
		/// base.Equals is reference equality, so this is true only for the same instance; the uid
		/// comparison adds nothing beyond that.
		/// </summary>
		public override bool Equals (object obj)
		{
			Command cmd = obj as Command;
			if (cmd == null) return false;
			else return (base.Equals (obj) && uid == cmd.UID);
		}

		public bool Equals (Command cmd)
		{
			// Throws on a null argument, unlike the object overload, because base.Equals is called
			// on this with null and then cmd.UID is read.
			return (base.Equals (cmd) && uid == cmd.UID);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}




		/// <summary>
		/// Gets the options flags.
		/// </summary>
		/// <value>
		/// The options flags.
		/// </value>
		public int OptionsFlags { get { return optionsFlags; } }
		
		#region Options methods
		/// <summary>
		/// ORs the option values together; an empty list gives 0. For example, options 0x1 and 0x4
		/// give 0x5.
		/// </summary>
		public static int GetEncodingMask(params CommandOpt[] elements)
		{
			int mask = 0;
			for (int i = 0; i < elements.Length; i++)
			{
				mask |= ((int)elements[i]);
			}
			return mask;
		}
		
		public static bool CheckMask(int mask, params CommandOpt[] elements)
		{
			int elementsMask = GetEncodingMask(elements);
			// True only if every requested bit is set. An empty list always returns true, since 0
			// & mask == 0.
			return ((mask & elementsMask) == elementsMask);
		}
		
		public static void AddToMask(ref int mask, params CommandOpt[] elements)
		{
			int elementsMask = GetEncodingMask(elements);
			mask = (mask | elementsMask);
		}
		
		public static void SubToMask(ref int mask, params CommandOpt[] elements)
		{
			int elementsMask = GetEncodingMask(elements);
			// Clears only the given bits and leaves the others as they were.
			mask = (mask & (~elementsMask));
		}
		
		/// <summary>
		/// Determines whether this instance has the passed options.
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance has options the specified options; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='options'>
		/// If set to <c>true</c> options.
		/// </param>
		public bool HasOptions(params CommandOpt[] options)
		{
			return CheckMask(optionsFlags, options);
		}
		
		/// <summary>
		/// Sets the command options.
		/// </summary>
		/// <param name='options'>
		/// Options to be set.
		/// </param>
		public void SetOptions(params CommandOpt[] options)
		{
			AddToMask(ref optionsFlags, options);
		}
		
		/// <summary>
		/// Unsets the command options
		/// </summary>
		/// <param name='options'>
		/// Options to be unset.
		/// </param>
		public void UnsetOptions(params CommandOpt[] options)
		{
			SubToMask(ref optionsFlags, options);
		}
		#endregion
		#endregion

		protected void RaiseEvent<TActionParam>(Action<TActionParam> action, TActionParam param)
		{
			if (action != null)
			{
				action(param);
			}
		}

		protected void RaiseEvent<TActionParam1, TActionParam2>(Action<TActionParam1, TActionParam2> action,
			TActionParam1 param1, TActionParam2 param2)
		{
			if (action != null)
			{
				action(param1, param2);
			}
		}
	}
}
