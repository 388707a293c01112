using UnityEngine;

/// <summary>
/// A run of animation frames and the index of the one showing, stepped on a clock.
/// </summary>
public class AnimationSequence
{
	public Object[] m_frames = new Object[0];
	private int m_currIndex;
	private bool m_animatingForward = true;
	private double m_interval;
	private double m_clock;

	public int GetNumAnimationFrames()
	{
		return m_frames.Length;
	}

	public int GetCurrAnimationIndex()
	{
		return m_currIndex;
	}

	public void SetAnimatingForward(bool _forward)
	{
		m_animatingForward = _forward;
	}

	public void SetAnimationInterval(double _interval)
	{
		m_interval = _interval;
	}

	// Steps one frame in the set direction each time the clock passes the interval, staying inside
	// the frames.
	public void Update(float _dt)
	{
		m_clock += _dt;
		while(m_interval > 0 && m_clock >= m_interval)
		{
			m_clock -= m_interval;
			int next = m_currIndex + (m_animatingForward ? 1 : -1);
			m_currIndex = System.Math.Max(0, System.Math.Min(next, m_frames.Length - 1));
		}
	}
}
