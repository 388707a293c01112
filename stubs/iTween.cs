// Stand-in for the iTween library, written from its callers: MoveTo slides an object's y to the
// hash's "y" over "time" seconds after "delay", on the easeOutExpo curve (the only "easetype"
// passed), as a component on the moved object that the frame loop updates.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	float fromY, toY, startTime, duration;
	bool moving, done;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.toY = Convert.ToSingle(args["y"]);
		tween.duration = Convert.ToSingle(args["time"]);
		tween.startTime = Time.time + Convert.ToSingle(args["delay"]);
	}

	void Update()
	{
		if (done || Time.time < startTime)
		{
			return;
		}
		if (!moving)
		{
			moving = true;
			fromY = transform.position.y;
		}
		float t = (Time.time - startTime) / duration;
		done = t >= 1f;
		Vector3 p = transform.position;
		p.y = done ? toY : fromY + (toY - fromY) * (1f - (float)Math.Pow(2, -10 * t));
		transform.position = p;
	}
}
