/*
 * Chase state for field players whose Enter, Execute and Exit do nothing. The Entity overloads
 * only cast to FieldPlayer, which throws for other entity types. Player.SetFollowBehavior switches
 * into this state by its ID, the hash code of its name. The typed OnMessage does not override
 * EntityState's, so messages delivered as Entity use the base handling.
 */
using UnityEngine;

namespace AI.PlayerFieldStates
{
    public class ChaseBall : EntityState
    {
        

        private static string stateName = "ChaseBall";
        private static int id = stateName.GetHashCode();
        public static int ID { get { return id; } }
        public override int StateID { get { return id; } }

        private const float activationRange = 4f;

        public static EntityState Create()
        {
            return ScriptableObject.CreateInstance<ChaseBall>();
        }

        public override void Enter(Entity entity)
        {
            Enter((FieldPlayer)entity);
        }

        public override void Execute(Entity entity)
        {
            Execute((FieldPlayer)entity);
        }

        public override void Exit(Entity entity)
        {
            Exit((FieldPlayer)entity);
        }

        public void Enter(FieldPlayer entity)
        {

        }

        private void CheckForBall(FieldPlayer entity)
        {

        }

        public void Execute(FieldPlayer entity)
        {

        }

        public void Exit(FieldPlayer entity)
        {

        }

        public void OnMessage(FieldPlayer entity,EntityMessage iMessage)
        {
            
        }
    }

}
