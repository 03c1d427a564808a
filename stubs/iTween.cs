// Replacement for the iTween tweening library: only Hash and ScaleTo, which MainMenu calls.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 from, to;
	float start;

	/// <summary>Pairs the arguments, name then value, into a table.</summary>
	public static Hashtable Hash (params object[] args) {
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Eases the target's localScale to the table's x, y and z over one second.</summary>
	public static void ScaleTo (GameObject target, Hashtable args) {
		var tween = target.AddComponent<iTween>();
		tween.from = target.transform.localScale;
		tween.to = new Vector3(Number(args["x"]), Number(args["y"]), Number(args["z"]));
		tween.start = Time.time;
	}

	static float Number (object value) => Convert.ToSingle(value, CultureInfo.InvariantCulture);

	void Update () {
		float done = Math.Min(1, Time.time - start);
		transform.localScale = from + (to - from) * (done * (2 - done));
		if (done >= 1) gameObject.Components.Remove(this);
	}
}
