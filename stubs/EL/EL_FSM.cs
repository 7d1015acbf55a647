// Stand-in for the maker's EL framework: EL_FSM and EL_FSMState, a state machine keyed by state ID.
using System.Collections.Generic;

public class EL_FSM<S, O>
{
	internal O mOwner;
	Dictionary<S, EL_FSMState<S, O>> mStates = new Dictionary<S, EL_FSMState<S, O>>();
	EL_FSMState<S, O> mCurrent;

	public void Initialize( O iOwner ) { mOwner = iOwner; }

	public void AddState( S iID, EL_FSMState<S, O> iState )
	{
		iState.mFSM = this;
		iState.mID = iID;
		mStates[iID] = iState;
	}

	public void ChangeState( S iID ) { ChangeState( iID, false ); }

	// The first change always enters; a change to the current state is ignored unless forced.
	public void ChangeState( S iID, bool iIsForce )
	{
		if( mCurrent != null && !iIsForce && EqualityComparer<S>.Default.Equals( mCurrent.mID, iID ) ) { return; }
		EL_FSMState<S, O> next;
		if( !mStates.TryGetValue( iID, out next ) ) { UnityEngine.Debug.LogError( "EL_FSM: no state " + iID ); return; }
		if( mCurrent != null ) { mCurrent.Exit(); }
		mCurrent = next;
		next.Enter();
	}

	public S GetCurrentState() { return mCurrent != null ? mCurrent.mID : default( S ); }

	public void Update() { if( mCurrent != null ) { mCurrent.Update(); } }

	public int Interrupt( int iParameter ) { return mCurrent != null ? mCurrent.Interrupt( iParameter ) : 0; }
}

public class EL_FSMState<S, O>
{
	internal EL_FSM<S, O> mFSM;
	internal S mID;

	public O GetThis() { return mFSM.mOwner; }
	public EL_FSM<S, O> GetFSM() { return mFSM; }
	public S GetID() { return mID; }

	public virtual void Enter() { }
	public virtual void Update() { }
	public virtual void Exit() { }
	public virtual int Interrupt( int iParameter ) { return 0; }
}
