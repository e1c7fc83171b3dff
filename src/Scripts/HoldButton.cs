/*
 * Extends the UI Button so a press reports whether it was held: pointer down records the time and
 * fires onDown, and pointer up compares the elapsed time with timer, sets _Hold and fires onUp.
 * While pressed it switches off vertical scrolling on a ScrollRect three levels up, so a held
 * button inside a scroll list does not scroll it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

[AddComponentMenu("Catlandia/HoldButton")]
public class HoldButton : Button {
	[SerializeField]
	public bool _Hold;
	[Serializable]
	public class ButtonDownEvent : UnityEvent { }
	[Serializable]
	public class ButtonUpEvent : UnityEvent { }

	[SerializeField]
	private ButtonDownEvent _onDown = new ButtonDownEvent();

	[SerializeField]
	private ButtonUpEvent _onUp = new ButtonUpEvent();
	public float timer = 0.2f;

	protected HoldButton() {
	}
	private float downTime = 0f;
	public void StartTimer (){
		_Hold = false;
		downTime = Time.time;
	}
	public void EndTimer (){
		// With timer 0.2, a release 0.3 seconds after the press sets _Hold true and one after 0.1
		// sets it false.
		if (Time.time - downTime > timer){
			_Hold = true;
		}else{
			_Hold = false;
		}
		downTime = 0f;
	}

	public override void OnPointerDown(PointerEventData eventData) {
		base.OnPointerDown(eventData);
		if (transform.parent != null && transform.parent.transform.parent != null && transform.parent.transform.parent.transform.parent != null){
			if (transform.parent.transform.parent.transform.parent.GetComponent<ScrollRect>() != null){
				transform.parent.transform.parent.transform.parent.GetComponent<ScrollRect>().vertical = false;
			}
		}
		// The scroll lock applies for any mouse button, but timing and events run only for the
		// left one.
		if (eventData.button != PointerEventData.InputButton.Left)
			return;
		StartTimer();
		_onDown.Invoke();
	}

	public ButtonDownEvent onDown {
		get { return _onDown; }
		set { _onDown = value; }
	}


	public override void OnPointerUp(PointerEventData eventData) {
		
		base.OnPointerUp(eventData);
		if (transform.parent != null && transform.parent.transform.parent != null && transform.parent.transform.parent.transform.parent != null){
			if (transform.parent.transform.parent.transform.parent.GetComponent<ScrollRect>() != null){
				transform.parent.transform.parent.transform.parent.GetComponent<ScrollRect>().vertical = true;
			}
		}
		if (eventData.button != PointerEventData.InputButton.Left)
			return;
		EndTimer();
		_onUp.Invoke();
	}

	public ButtonUpEvent onUp {
		get { return _onUp; }
		set { _onUp = value; }
	}
}
