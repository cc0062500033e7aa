/*
 * Dispatches events keyed by enum value: Subscribe chains a handler onto the delegate stored for
 * that value, and Emit invokes the chain with one argument.
 */
using System.Collections.Generic;

namespace PMod
{
    public enum VOID_EVENT { GAME_PHYSICS_START, GAME_PHYSICS_TICK, GAME_PHYSICS_STOP, GAME_UNPAUSED };
    public enum PAUSE_MENU_EVENT { GAME_PAUSED };

    public class EventBus : SingletonMonoBehaviour<EventBus>
    {
        private Dictionary<System.Enum, System.Action<object>> handlers = new Dictionary<System.Enum, System.Action<object>>();

        public void Subscribe(System.Enum e, System.Action<object> handler)
        {
            // A new key leaves h null, and null + handler is just handler.
            handlers.TryGetValue(e, out System.Action<object> h);
            handlers[e] = h + handler;
        }

        public void Emit(System.Enum e, object argument = null)
        {
            handlers.TryGetValue(e, out System.Action<object> h);
            h?.Invoke(argument);
        }
    }
}
