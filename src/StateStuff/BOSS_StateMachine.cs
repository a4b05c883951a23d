/*
 * A generic state machine: each State receives enter, update and exit calls with the owner, and
 * StateMachine forwards its own Update to the current state.
 */
namespace StateStuff {
    public abstract class State<T>
    {
        public abstract void EnterState(T _owner);
        public abstract void UpdateState(T _owner);
        public abstract void ExitState(T _owner);
    }

    public class StateMachine<T>
    {
        public T owner;

        public State<T> currentState { get; private set; }

        public StateMachine(T _owner)
        {
            owner = _owner;
            currentState = null;
        }

        public void ChangeState(State<T> newState)
        {
            // Exits the old state before entering the new one, and newState must not be null or
            // EnterState throws.
            if (currentState != null)
            {
                currentState.ExitState(owner);
            }

            currentState = newState;
            currentState.EnterState(owner);
        }

        public void Update()
        {
            // Does nothing until ChangeState has set a first state.
            if (currentState != null)
                currentState.UpdateState(owner);
        }
    }
}
