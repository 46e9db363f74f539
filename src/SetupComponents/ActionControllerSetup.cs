/*
 * Setup step that, on Init, makes one instance of every handler registered in the action-handler
 * factory and adds it to the action controller under its registered key. Deinit only clears the
 * components' controller reference.
 */
using System;

namespace SetupComponents
{
	public class ActionControllerSetup : GameSetupComponent
	{
		private ActionControllerSetup()
		{
		}
		
		private static readonly int id = "ActionControllerSetup".GetHashCode();

		public static int ID
		{
			get
			{
				return id;
			}
		}

		public static ActionControllerSetup Create()
		{
			return new ActionControllerSetup();
		}
		
		public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
		{
			ConfigureController(setupComponents.actionController);
		}

		public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents)
		{
			setupComponents.actionController = null;
		}

		private void ConfigureController(ActionController actionController)
		{
			ObjectFactory<int, BaseActionHandler> actionFactory = Factories.ActionHandler.GetFactory();
	
            // Each entry pairs a handler type key with a creator delegate, and invoking it makes a
            // fresh handler for this setup.
            foreach (var registeredHandler in actionFactory)
            {
            	int handlerType = registeredHandler.Key;
            	Func<BaseActionHandler> handler = registeredHandler.Value;
            	
            	BaseActionHandler actionHandler = handler.Invoke();
            	
            	actionController.AddAction(handlerType, actionHandler);
            }
		}
	}
}
