// Stand-in for iTween (the tweening library): moves an object to a target position over a time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool isLocal;
	float time;
	float elapsed;
	Vector3 from;
	Vector3 to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>
	/// Moves target to "x"/"y" (other coordinates stay) over "time" seconds, in local space when
	/// "islocal" is true. The ease is linear; a new move replaces the one running on target.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>();
		if (tween == null)
			tween = target.AddComponent<iTween>();

		tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.elapsed = 0;
		tween.from = tween.isLocal ? target.transform.localPosition : target.transform.position;
		tween.to = new Vector3(
			args.ContainsKey("x") ? Convert.ToSingle(args["x"]) : tween.from.x,
			args.ContainsKey("y") ? Convert.ToSingle(args["y"]) : tween.from.y,
			tween.from.z);
		tween.enabled = true;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0 ? Math.Min(elapsed / time, 1f) : 1f;
		Vector3 pos = new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
		if (isLocal)
			transform.localPosition = pos;
		else
			transform.position = pos;
		if (t >= 1f)
			enabled = false;
	}
}
