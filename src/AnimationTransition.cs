/*
 * Turns a progress value _t into a target frame of the shared wall animation sequence. It does
 * nothing once that frame is current; otherwise it sets the direction toward it, spreads
 * _transitionTime evenly over the frames and feeds the sequence this frame's Time.deltaTime.
 */
using UnityEngine;

public class AnimationTransition
{
	public double m_myCurrentTime;
	
	//NONE: 				 Not animating
	//T_FORWARD:			 Transition forward
	//T_BACKWARD:			 Transition backward
    public enum TRANSITION_FLAGS{NONE,T_FORWARD,T_BACKWARD};
	public TRANSITION_FLAGS m_myTransitionFlag;
	
	public AnimationSequence g_commonWallAniSeq = new AnimationSequence();
	
	public void TransitionForward(GameObject _obj, double _t, double _transitionTime)
	{
		// The cast truncates, so _t = 0.5 over 11 frames targets frame 5.
		int fIndex = (int)(_t * (g_commonWallAniSeq.GetNumAnimationFrames() - 1));

		if(fIndex == g_commonWallAniSeq.GetCurrAnimationIndex())
		{
			return;
		}
		if(fIndex >= g_commonWallAniSeq.GetCurrAnimationIndex())
		{
			g_commonWallAniSeq.SetAnimatingForward(true);
		}
		else
		{
			g_commonWallAniSeq.SetAnimatingForward(false);
		}
		
		// update in real-time
		g_commonWallAniSeq.SetAnimationInterval(_transitionTime / g_commonWallAniSeq.GetNumAnimationFrames());
		g_commonWallAniSeq.Update(Time.deltaTime);
	}
}
