/*
 * Builds a row of one-character copies of a template UILabel under this object, then each frame
 * sets every copy's height from a sine of its x, with phase growing over time so the wave travels.
 * SetText rebuilds the row that Update animates.
 */
using UnityEngine;
using System.Collections.Generic;
public class LabelWaveEffectMono : MonoBehaviour {
	private List<Transform> childList = new List<Transform>();

	public UILabel label;

	public float freq = 1.0f;
	public float phase = 1.0f;
	public float amplitude = 1.0f;
	public float basey = 1.0f;
	public float speed = 1.0f;

	void Awake()
	{
		SetText("hello world");
	}

	public void SetText(string text)
	{
		if (label == null) return;

		GlobalFunction.ClearChild(transform);
		childList.Clear();

		float posX = 0;
		for (int i = 0; i < text.Length; i++) {
			GameObject obj = GameObject.Instantiate(label.gameObject);
			obj.transform.parent = transform;
			obj.transform.localScale = Vector3.one;

			UILabel letterLabel = obj.GetComponent<UILabel>();
			letterLabel.text = text.Substring(i,1);

			obj.transform.localPosition = new Vector3(posX,0,0);
			// Widths accumulate, so each letter starts where the previous one ended.
			posX += letterLabel.width;

			childList.Add(obj.transform);
		}
	}

	void Update()
	{
		phase += Time.deltaTime * speed;
		for (int i = 0; i < childList.Count; i++) {
			// x is never changed, so only height varies; for example x=10, freq=0.1, phase=0 gives
			// sin(1)*amplitude+basey.
			float y = Mathf.Sin(childList[i].localPosition.x * freq + phase) * amplitude + basey;
			childList[i].localPosition = new Vector3(childList[i].localPosition.x,y,0);
		}
	}
}
