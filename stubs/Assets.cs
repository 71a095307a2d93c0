// Stand-ins for the third-party assets the scripts call: iTween's camera fade and the minimap's
// MapCanvasController.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	/// <summary>How far the camera is faded: 0 clear, 1 covered.</summary>
	public float amount;
	float target, speed;

	public static Hashtable Hash(params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static GameObject CameraFadeAdd() {
		var fade = Engine.scene.Find(g => g.GetComponent<iTween>() != null);
		return fade ?? new GameObject("iTween Camera Fade").AddComponent<iTween>().gameObject;
	}

	/// <summary>Fades the camera to args["amount"] over args["time"] seconds.</summary>
	public static void CameraFadeTo(Hashtable args) {
		var fade = CameraFadeAdd().GetComponent<iTween>();
		fade.target = (float)args["amount"];
		fade.speed = System.Math.Abs(fade.target - fade.amount) / (float)args["time"];
	}

	void Update() {
		amount = amount < target ? System.Math.Min(target, amount + speed * Time.deltaTime) : System.Math.Max(target, amount - speed * Time.deltaTime);
	}
}

/// <summary>The minimap: it follows playerTransform.</summary>
public class MapCanvasController : MonoBehaviour {
	public Transform playerTransform;
}
