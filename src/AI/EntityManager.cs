using System.Collections.Generic;

namespace AI
{
	/// <summary>
	/// Every entity that has run Init, by ID, so a message can be sent to an entity by its ID.
	/// An entity registered again under the same ID replaces the first; Clear forgets them all.
	/// </summary>
	public static class EntityManager
	{
		private static Dictionary<int, Entity> entities = new Dictionary<int, Entity>();

		public static void RegisterEntity(Entity entity)
		{
			entities[entity.ID] = entity;
		}

		/// <summary>
		/// A message to an ID that is not registered is dropped.
		/// </summary>
		public static void SendMessage(int receiverID, EntityMessage message)
		{
			Entity receiver;
			if (entities.TryGetValue(receiverID, out receiver))
			{
				receiver.HandleMessage(message);
			}
		}

		public static void Clear()
		{
			entities.Clear();
		}
	}
}
